using ProtoBuf;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using proto;
using System.IO;

namespace DRALEBEX
{
    public class PanelOperationTipLogic : BasePanelLogic
    {
        #region Data
        private PanelOperationTipModel potd = SimpleSingleton<DataManager>.Instance.OperationTipData;

        private List<System.IDisposable> mListCorountine = new List<System.IDisposable>();
        private string dirPath = Application.persistentDataPath + "/OperationImg_{0}.png";//文件命名：HashCode
        #endregion

        #region init
        #region BasePanel

        public override void Active()
        {
            mView = UIPanelManager.ShowPanelByCanvas2(UI_PANEL_NAME.PANEL_OPERATION_TIP, null);
            if (mView == null)
            {
                return;
            }
            mView.mLogic = this;
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("PANEL_OPEN_OPERATION_VIEW", Open);
            SimpleSingleton<BridgeZone>.Instance.Regist((int)E_NetZoneCmd.MAIN_CLIENT_GET_TIPS_URL_LIST_RSP, OnGetOperationTipsData);
            PanelEvents.notifier.Regist("LOAD_OPERATION_TEXTURE_SUCCESS", UpdateSprite);
        }

        private void Open(ref EventArguments e)
        {
            if (potd.OperationTipsInfo != null && potd.OperationTipsInfo.Count > 0)
            {
                Active();
            }
            else
            {
                SimpleSingleton<MainViewTipsLogic>.Instance.ExcuteNextStep();
            }
        }

        private void OnGetOperationTipsData(ProtoBuf.IExtensible rsp)
        {
            ClientGetTipsUrlListRsp msg = rsp as ClientGetTipsUrlListRsp;
            if (msg != null && msg.ret != null && msg.ret.ret == 0 && msg.tips_info_list != null && potd != null)
            {
                potd.OperationTipsInfo = msg.tips_info_list;
                StartLoadActivtyImage();
            }
        }

        private void StartLoadActivtyImage()
        {
            if (mListCorountine == null)
            {
                mListCorountine = new List<System.IDisposable>();
            }
            mListCorountine.Clear();
            List<TipsInfo> tipsInfoList = potd.OperationTipsInfo;
            for (int i = 0; i < tipsInfoList.Count; i++)
            {
                TipsInfo tipData = tipsInfoList[i];
                if (tipData == null) continue;
                bool isNeedToLoadImgFromServer = IsNeedToLoadImgFromServer(tipData.image_id);

                if (!isNeedToLoadImgFromServer)//本地存在就加载本地的
                {
                    CommonCoroutine.RunCorountine(LoadLocalActivitySprite(tipData.image_id, tipData.activity_id), null, null);
                }
                else
                {
                    System.IDisposable coroutineObj = CommonCoroutine.RunCorountine(DownOperationActivitySprite(tipData.image_id, tipData.activity_id), null, null);
                    if (!mListCorountine.Contains(coroutineObj))
                    {
                        mListCorountine.Add(coroutineObj);
                    }
                }
            }
        }


        public IEnumerator<bool> DownOperationActivitySprite(string path, int activityId)
        {
            int hashCode = path.GetHashCode();
            WWW www = new WWW(path);
            while (!www.isDone)
            {
                yield return true;
            }

            if (www.error != null)
            {
                #if CARD_DEBUG
                Debug.LogError(www.error + " path=" + path);
                #endif
            }
            else
            {
                Texture2D texture = www.texture;

                if (texture != null)
                {
                    RemoveWhiteBorder.FixTransparency(texture);
                    CreateSprite(texture, activityId);
                    //保存文件
                    SaveImg(texture, path);
                    #if CARD_DEBUG
                    Debug.LogWarning("[Tips]:下载图片到本地");
                    #endif
                }
            }
            www.Dispose();
        }
        #endregion      

        private void SaveImg(Texture2D texture, string path)
        {
            if (null != texture && !string.IsNullOrEmpty(path))
            {
                int hashCode = path.GetHashCode();
                byte[] pic = texture.EncodeToPNG();
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat(dirPath, hashCode);
                try
                {
                    File.WriteAllBytes(builder.ToString(), pic);
                }
                catch (System.Exception)
                {
                }
            }
        }

        private IEnumerator<bool> LoadLocalActivitySprite(string imgPath, int activityId)
        {
            int hashCode = imgPath.GetHashCode();
            StringBuilder strBuidler = new StringBuilder();
            strBuidler.Append("file:///");
            strBuidler.AppendFormat(dirPath, hashCode);
            string path = strBuidler.ToString();
            #if CARD_DEBUG
            Debug.LogWarning("[Tips]:LOAD TIP IMG=" + path);
            #endif
            WWW www = new WWW(path);
            while (!www.isDone)
            {
                yield return true;
            }
            if (www.error != null)
            {
#if CARD_DEBUG
                Debug.LogError(www.error + " path=" + path);
#endif
            }
            else
            {
                Texture2D texture = www.texture;
                if (texture != null)
                {
                    CreateSprite(texture, activityId);
                }
            }
            www.Dispose();
        }


        private void CreateSprite(Texture2D texture, int activityId)
        {
            Sprite sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            if (potd != null)
            {
                potd.AddSprite(activityId, sprite);
            }
            PanelEvents.notifier.DispatchCmdInt("LOAD_OPERATION_TEXTURE_SUCCESS", activityId);
        }

        /// <summary>
        /// 本地是否存在改图片
        /// </summary>
        /// <param name="imgPath"></param>
        /// <returns></returns>
        private bool IsNeedToLoadImgFromServer(string imgPath)
        {
            try
            {
                int hashCode = imgPath.GetHashCode();
                StringBuilder strBuilder = new StringBuilder();
                strBuilder.AppendFormat(dirPath, hashCode);

                string path = strBuilder.ToString();
                #if CARD_DEBUG
                Debug.LogWarning("[Tips]:Path=" + path);
                #endif
                if (File.Exists(path))
                {
                    return false;
                }
                return true;
            }
            catch (System.Exception e)
            {
                #if CARD_DEBUG
                Debug.LogError("[Tips]IsNeedToLoadImgFromServer=" + e.Message);
                #endif

            }
            return true;
        }

        private void UpdateSprite(ref EventArguments e)
        {
            if (mView != null && mView.IsOpen())
            {
                int activityId = (int)(e.param as IntValue);
                #if CARD_DEBUG
                Debug.LogWarning("[Tips] ACTIVITY ID=" + activityId);
                #endif
                (mView as PanelOperationTipView).UpdateSprite(activityId);
            }
        }
        #endregion

        #region update
        public override void Update()
        {

        }
        public override void OnDestroy()
        {
            base.OnDestroy();
        }
        #endregion

        #region IDispose

        private bool mDisposed = false;

        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;

            base.Dispose();
            var notifier = PanelEvents.notifier;
            if (notifier != null)
            {
                PanelEvents.notifier.Remove("PANEL_OPEN_OPERATION_VIEW", Open);
                PanelEvents.notifier.Remove("LOAD_OPERATION_TEXTURE_SUCCESS", UpdateSprite);
            }
            var bridgeZone = SimpleSingleton<BridgeZone>.Instance;
            if (bridgeZone != null)
            {
                bridgeZone.Remove((int)E_NetZoneCmd.MAIN_CLIENT_GET_TIPS_URL_LIST_RSP, OnGetOperationTipsData);
            }
            RemoveAllDownImgCoroutine();

            potd = potd.TryDispose();

        }

        public void RemoveAllDownImgCoroutine()
        {
            if (mListCorountine != null)
            {
                mListCorountine = mListCorountine.TryDispose();
            }
        }
        #endregion

    }
}
