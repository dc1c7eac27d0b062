/*
 * Builds lookup indexes over the store's x_mall_conf rows and loads store images.
 * InitMallConfigList takes the row list and rebuilds the dictionaries keyed by item id, big type,
 * small type and store id. It also builds a hot list sorted by descending hot value, then starts
 * loading images for the rows whose big type is 0. Each image comes from a PNG cached in
 * persistentDataPath, named by the icon string's hash code, or else from the icon URL, after which
 * it is cached. Either way it becomes a Sprite stored under the row id, and
 * LOAD_STORE_TEXTURE_SUCCESS is dispatched with that id. The getters return the shared lists, and
 * return null before initialization or for an unknown key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using dataconfig;
using UnityEngine;
namespace DRALEBEX
{
    public class MallConfigExt
    {
        /// <summary>
        /// Replaced by whatever list InitMallConfigList receives, including null.
        /// </summary>
        private static List<x_mall_conf> MallItemList = new List<x_mall_conf>();
        private static Dictionary<int, List<x_mall_conf>> MallItemIdList;
        private static Dictionary<int, List<x_mall_conf>> MallBigTypeList;
        private static Dictionary<int, List<x_mall_conf>> MallSmallTypeList;
        private static List<x_mall_conf> MallHotItemList = null;
        private static List<x_mall_conf> NeedDownloadImageList = null;
        /// <summary>
        /// Public and keyed by each row's id, so other code can read a row directly by store id.
        /// </summary>
        public static Dictionary<int, x_mall_conf> MallStoreIdItemList;
        public static void InitMallConfigList(List<x_mall_conf> list)
        {
            MallItemList = list;
            InitMallTypeConfigList();
        }
        private static void InitMallTypeConfigList()
        {
            // A null or empty list leaves the earlier indexes and sprites untouched and starts no
            // image loading.
            if (MallItemList != null && MallItemList.Count > 0)
            {
                // All six collections are created together on the first non-empty call, so
                // checking one of them is enough.
                if (MallItemIdList == null)
                {
                    MallItemIdList = new Dictionary<int, List<x_mall_conf>>();
                    MallBigTypeList = new Dictionary<int, List<x_mall_conf>>();
                    MallSmallTypeList = new Dictionary<int, List<x_mall_conf>>();
                    MallStoreIdItemList = new Dictionary<int, x_mall_conf>();
                    MallHotItemList = new List<x_mall_conf>();
                    NeedDownloadImageList = new List<x_mall_conf>();
                }
                // Clearing on every call makes a second initialization replace the old rows
                // instead of adding to them.
                MallItemIdList.Clear();
                MallBigTypeList.Clear();
                MallSmallTypeList.Clear();
                MallStoreIdItemList.Clear();
                MallHotItemList.Clear();
                NeedDownloadImageList.Clear();

                List<x_mall_conf>.Enumerator em = MallItemList.GetEnumerator();
                while (em.MoveNext())
                {
                    x_mall_conf item = em.Current;
                    int itemId = item.itemid;
                    if (!MallItemIdList.ContainsKey(itemId))
                    {
                        MallItemIdList[itemId] = new List<x_mall_conf>();
                    }
                    MallItemIdList[itemId].Add(item);
                    int bigType = item.storebigtype;
                    if (!MallBigTypeList.ContainsKey(bigType))
                    {
                         MallBigTypeList[bigType] = new List<x_mall_conf>();
                    }
                    MallBigTypeList[bigType].Add(item);
                    if (bigType == 0)//钻石商店的配置要先加载
                    {
                        NeedDownloadImageList.Add(item);
                    }
                    int smallType = item.storesmalltype;
                    if (!MallSmallTypeList.ContainsKey(smallType))
                    {
                        MallSmallTypeList[smallType] = new List<x_mall_conf>();
                    }
                    MallSmallTypeList[smallType].Add(item);
                    int StoreId = item.id;//商店唯一id
                    // Dictionary.Add throws on a repeated id, which stops indexing partway through
                    // and skips the sort and the image loading.
                    MallStoreIdItemList.Add(StoreId,item);
                    int hot = item.hot;
                    // A row joins the hot list only when it is active (active == 1) and its hot
                    // value is positive.
                    if (hot > 0 && item.active == 1)
                    {
                        MallHotItemList.Add(item);
                    }
                }
                //倒序
                MallHotItemList.Sort((a, b) =>
                {
                    // Returning b.hot - a.hot sorts in descending order. For hot values 5 and 2
                    // the comparer returns -3, so 5 comes first. List.Sort does not keep the
                    // relative order of rows with equal hot values.
                    return b.hot - a.hot;
                }
                );
                StartDownloadImage();
            }
        }
        public static List<x_mall_conf> GetMallConfigListByItemId(int itemId)
        {
            if (MallItemIdList != null && MallItemIdList.ContainsKey(itemId))
            {
                return MallItemIdList[itemId];
            }
            return null;
        }
        public static List<x_mall_conf> GetMallConfigListByBigType(int bigType)
        {
            if (MallBigTypeList != null && MallBigTypeList.ContainsKey(bigType))
            {
                return MallBigTypeList[bigType];
            }
            return null;
        }
        public static List<x_mall_conf> GetMallConfigListBySmallType(int smallType)
        {
            if (MallSmallTypeList != null && MallSmallTypeList.ContainsKey(smallType))
            {
                return MallSmallTypeList[smallType];
            }
            return null;
        }
        public static List<x_mall_conf> GetMallHotItemList()
        {
            if(MallHotItemList != null)
            {
                return MallHotItemList;
            }
            return null;
        }

         /// <summary>
         /// Holds the handles of the server downloads started by the most recent StartDownloadImage
         /// and is cleared at the start of each call.
         /// </summary>
         static private List<IDisposable> mListCorountine = new List<IDisposable>();

        private static XDictionary<int, Sprite> mTextureDic = new XDictionary<int, Sprite>();
        /// <summary>
        /// The {0} slot is filled with the icon string's GetHashCode, so one icon string always
        /// maps to one cache file.
        /// </summary>
        private static string dirPath = Application.persistentDataPath + "/StorePublicImg_{0}.png";

        static Comparison<x_mall_conf> sz;

        private static void StartDownloadImage()
        {
            if(NeedDownloadImageList != null && NeedDownloadImageList.Count > 0)
            {
                if(mListCorountine == null)
                {
                    mListCorountine = new List<IDisposable>();
                }
                mListCorountine.Clear();
                for (int i = 0, len = NeedDownloadImageList.Count; i < len; i++) 
                {
                    var item = NeedDownloadImageList[i];
                    if(item != null)
                    {
                        bool bDwonLoad = IsNeedToLoadImgFromServer(item.icon);
                        // A cached PNG is loaded from disk. Otherwise the icon string is treated
                        // as a URL and downloaded.
                        if(!bDwonLoad)//不需要重新下载
                        {
                            CommonCoroutine.RunCorountine(LoadLocalActivitySprite(item.icon, item.id));
                        }
                        else
                        {
                            IDisposable coroutine = CommonCoroutine.RunCorountine(DownOperationActivitySprite(item.icon, item.id));
                            // Only server downloads are tracked here; local loads are not kept.
                            if (!mListCorountine.Contains(coroutine))
                            {
                                mListCorountine.Add(coroutine);
                            }
                        }
                           
                    }

                }
            }
        }

        private static bool IsNeedToLoadImgFromServer(string imgPath)
        {
            try
            {
                // A null imgPath, or any exception from building the path or from File.Exists,
                // lands in the catch block and returns true, so the image is downloaded.
                int hashCode = imgPath.GetHashCode();
                StringBuilder strBuidler = new StringBuilder();
                strBuidler.AppendFormat(dirPath, hashCode);
                string p = strBuidler.ToString();
                if (File.Exists(p))
                {
                    return false;
                }
                return true;
            }
            catch(Exception e)//非法字符
            {
              
            }
            return true;
      
        }

        private static System.Collections.Generic.IEnumerator<bool> LoadLocalActivitySprite(string imgPath, int activityId)
        {
            int hashCode = imgPath.GetHashCode();
            StringBuilder strBuidler = new StringBuilder();
            strBuidler.Append("file:///");
            strBuidler.AppendFormat(dirPath, hashCode);
            string path = strBuidler.ToString();
            WWW www = new WWW(path);
            // Yields once per step until the request is done.
            while (!www.isDone)
            {
                yield return true;
            }
            // On an error no sprite is stored and no event is dispatched for this id.
            if (www.error != null)
            {
            }
            else
            {
                Texture2D t2d = www.texture;
                if (t2d != null)
                {
                    SaveSprite(activityId, t2d);
                }
            }
            www.Dispose();
        }

        public static System.Collections.Generic.IEnumerator<bool> DownOperationActivitySprite(string path, int activityId)
        {
            int hashCode = path.GetHashCode();
            WWW www = new WWW(path);
            while (!www.isDone)
            {
                yield return true;
            }
            if (www.error != null)
            {
                // Each failure starts a new coroutine for the same URL, and that retry is not
                // added to mListCorountine.
                CommonCoroutine.RunCorountine(DownOperationActivitySprite(path, activityId));
            }
            else
            {
                Texture2D t2d = www.texture;
                if (t2d != null)
                {
                    // FixTransparency is called on the downloaded texture before the sprite and
                    // the PNG cache are made from it; the local-load path does not call it.
                    RemoveWhiteBorder.FixTransparency(t2d);
                    SaveSprite(activityId, t2d);
                    SaveImg(t2d, path);
                }
            }
            www.Dispose();
        }
        private static void SaveImg(Texture2D texture, string path)
        {
            if (null != texture && !string.IsNullOrEmpty(path))
            {
                // The hash is taken from the same string that IsNeedToLoadImgFromServer hashes
                // (item.icon), so the next initialization finds this file.
                int hashCode = path.GetHashCode();
                byte[] buf = texture.EncodeToPNG();
                try
                {
                    StringBuilder strBuidler = new StringBuilder();
                    strBuidler.AppendFormat(dirPath, hashCode);
                    // A failed write is swallowed, and the image is downloaded again on a later
                    // run.
                    File.WriteAllBytes(strBuidler.ToString(), buf);
                }
                catch (Exception e)
                {

                }
            }

        }

        /// <summary>
        /// Returns null until the sprite for this id has loaded; LOAD_STORE_TEXTURE_SUCCESS reports
        /// when it is ready.
        /// </summary>
        public static Sprite GetPublicImage(int id)
        {
            if (mTextureDic.ContainsKey(id))
            {
                return mTextureDic[id];
            }
            return null;
        }
        private static void SaveSprite(int id, Texture2D texture)
        {
            Sprite getSprite = Sprite.Create(
                texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            // A reload for the same id replaces the earlier sprite, and the event is dispatched
            // again.
            if (mTextureDic.ContainsKey(id))
            {
                mTextureDic[id] = getSprite;
            }
            else
            {
                mTextureDic.Add(id, getSprite);
            }
            PanelEvents.notifier.DispatchCmdInt("LOAD_STORE_TEXTURE_SUCCESS", id);
        }
    }
}
