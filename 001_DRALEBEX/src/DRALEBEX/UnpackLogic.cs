/*
 * Prepares the persistent data folder by unpacking bundles shipped in StreamingAssets, driven as a
 * chain of steps that starts when BeginLoad adds this component. Awake asks for permission, then
 * the chain reads the bundled version file and decides whether an unpack is needed. It then reads
 * bundle counts from Description.bytes, clears the persistent folder, unpacks each numbered bundle
 * and saves the version. It ends by raising UNPACK_FINISHED. NextStep is the only dispatcher: each
 * step moves on by calling it from a button callback, an event handler or the end of a coroutine.
 * UnpackInWindows is a separate synchronous path that reads the same files through StreamTool.
 */
namespace DRALEBEX
{
    using System.IO;
    using System.Text;
    using UnityEngine;
    using System.Collections;
    using System.Collections.Generic;

    public class UnpackLogic :MonoBehaviour
    {
        public const string MARK_SIGN = "MARK_SIGN_UNPACKED";

        /// <summary>
        /// Bundled resource and app versions parsed by GetVersionInfo; they are written into
        /// VersionInfo only after StartLoad has unpacked every bundle.
        /// </summary>
        private string originalResVersion = string.Empty;
        private string originalAppVersion = string.Empty;
        /// <summary>
        /// Installed resource version, loaded from the persistent folder when its version file
        /// exists.
        /// </summary>
        private string persistantVersion = string.Empty;

        public static void BeginLoad()
        {
            GameLogic.Instance.gameObject.AddComponent<UnpackLogic>();
        }
        /// <summary>
        /// Uses only the first Int32 of Description.bytes as the bundle count, the same value
        /// GetFileCount stores as BigFileCount. It then unpacks 1.bytes through N.bytes in order on
        /// the calling thread, e.g. a count of 3 reads 1.bytes, 2.bytes and 3.bytes.
        /// </summary>
        public static void UnpackInWindows()
        {
            int fileCount = 0;

            string descriptorPath = StringTools.Format("{0}/{1}",Application.streamingAssetsPath, "Description.bytes");
            using(StreamTool tDescriptor = new StreamTool(descriptorPath))
            {
                fileCount = tDescriptor.In.ReadInt32();
            }

            for (int i = 1; i <= fileCount; i++)
            {
                string filePath = StringTools.Format("{0}/{1}.bytes", Application.streamingAssetsPath, i);

                byte[] buf = null;
                using (StreamTool tFile = new StreamTool(filePath))
                {
                    buf = tFile.In.ReadBytes(tFile.BytesAvaliable);
                }
                MergeLogic.Record.Unpack(buf, DirTool.PersistantPath);
            }
        }
        /// <summary>
        /// The progress panel is shown only when permission is missing; RequestPermission checks
        /// again and hides the panel from its button callbacks.
        /// </summary>
        private void Awake()
        {
            //申请权限
            if (!SdkMgr.Ins.HadPermission())
            {
                ShowLoadProgressPanel();
            }
            NextStep(UNPACK_STATUS.REQUEST_PERMISSION);
        }
        /// <summary>
        /// START_LOAD clears everything under the persistent path before unpacking, and the retry
        /// after a failed bundle comes back through here, so each attempt starts from an empty
        /// folder.
        /// </summary>
        private void NextStep(UNPACK_STATUS status)
        {
            switch(status)
            {
                case UNPACK_STATUS.REQUEST_PERMISSION:
                    RequestPermission();
                break;
                case UNPACK_STATUS.CHECK_VERSION:
                    StartCoroutine(GetVersionInfo());
                break;
                case UNPACK_STATUS.GET_FILE_COUNT:
                    StartCoroutine(GetFileCount());
                break;
                case UNPACK_STATUS.START_LOAD:
                    DelectDir(DirTool.PersistantPath);
                    StartCoroutine(StartLoad());
                break;
                case UNPACK_STATUS.END:
                    E_GameEvent.sNotifier.DispatchAndRemove("UNPACK_FINISHED", null);
                break;
            }
        }
        /// <summary>
        /// Shows a two-button prompt built from static texts 4 to 7. On confirm with
        /// GameConfig.bWaitPermissionRequest set, the chain pauses until the REQUEST_PERMISSION
        /// event reaches OnRequestPermissionResult. Without that flag, or on cancel, it moves
        /// straight on to the version check. If permission is already held, no prompt is shown.
        /// </summary>
        private void RequestPermission()
        {
            if (!SdkMgr.Ins.HadPermission())
            {
                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("RequestPermission");
                }
                UIPanelManager.SetPanelProgressDepthZero();
                PanelTipsWithBtn.TipParams tParams = new PanelTipsWithBtn.TipParams();
                tParams.PanelType = 0;
                tParams.BtnTips = X_TextLoader.GetStaticText( 4);
                string tStr =X_TextLoader.GetStaticText( 5);

                tParams.Title = X_TextLoader.GetStaticText(6);
                tParams.BtnCancelTips = X_TextLoader.GetStaticText(7);
                tParams.NoteContent = tStr;
                tParams.ShowCancelBtn = true;

                PanelTipsWithBtn tPanel = UIPanelManager.ShowTipsWithBtnInTopCanvas(tParams);
                tPanel.BtnCallback = () =>
                {
                    if (GameConfig.bWaitPermissionRequest)
                    {
                        E_GameEvent.sNotifier.Regist("REQUEST_PERMISSION", OnRequestPermissionResult);
                        SdkMgr.Ins.RequestPermission();
                        HideLoadProgressPanel();
                    }
                    else
                    {
                        SdkMgr.Ins.RequestPermission();
                        HideLoadProgressPanel();
                        NextStep(UNPACK_STATUS.CHECK_VERSION);
                    }
                };
                tPanel.BtnCloseCallBack = () =>
                {
                    HideLoadProgressPanel();
                    NextStep(UNPACK_STATUS.CHECK_VERSION);
                };
            }
            else
            {
                NextStep(UNPACK_STATUS.CHECK_VERSION);
            }
        }


        /// <summary>
        /// Removes itself after advancing, so a later REQUEST_PERMISSION event does not run the
        /// version check again.
        /// </summary>
        private void OnRequestPermissionResult(ref EventArguments e)
        {
            NextStep(UNPACK_STATUS.CHECK_VERSION);
            e.Remove(OnRequestPermissionResult);
        }
        /// <summary>
        /// Reads the bundled version file, which needs at least two non-empty lines of the form
        /// key:value. It keeps the part after the first colon, e.g. "res:1.2.3" gives "1.2.3".
        /// Fewer lines, or a line without a colon, throws IndexOutOfRangeException.
        /// </summary>
        private IEnumerator GetVersionInfo()
        {
            //版本文件都是流行StreamingAssets下拿的 都是 包内版本
            string path = DirTool.StreamingPath + "/" + VersionInfo.VERSION_DATA;
            path = GetWWWPath(path);
            WWW www = new WWW(path);
            if (!www.isDone)
            {
                yield return www;
            }
            if (www.error != null)
            {
                //更新失败
            }

            
            char[] split = { '\r', '\n' };

            //读取包内文件
            string[] tempVer = www.text.Split(split, System.StringSplitOptions.RemoveEmptyEntries);
            originalResVersion = tempVer[0].Split(new char[] { ':' })[1];
            originalAppVersion = tempVer[1].Split(new char[] { ':' })[1];           

            www.Dispose();
            
            string versionFile = DirTool.PersistantPath + "/" + VersionInfo.VERSION_DATA;
            bool firstInstall = false;
            // Differs on the first launch of a build, and StartLoad stores the new build time only
            // after a complete unpack, so an interrupted unpack is done again on the next launch.
            firstInstall = PlayerPrefs.GetString("AppBuildTime", string.Empty) != VersionInfo.GetAppBuildTime();
            if (firstInstall)
            {
                // Clears the stored Steam versions so they are not carried over from an older
                // build.
                PlayerPrefs.SetString("SteamAppVersion", string.Empty);
                PlayerPrefs.SetString("SteamResVersion", string.Empty);
                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("AppBuildTime ");
                }
            }

            // With no installed version file there is nothing to compare, so the chain always goes
            // on to unpack.
            if (File.Exists(versionFile))
            {
                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("First Install PersistantPath = "+ DirTool.PersistantPath);
                }
                VersionInfo.LoadVersion(DirTool.PersistantPath);

                persistantVersion = VersionInfo.FullResVersion;
                // Unpacks again for a new build, an empty installed version, or a higher bundled
                // version. Otherwise the installed files are kept and the chain
                // finishes.
                if (firstInstall || persistantVersion == string.Empty || CheckResVersion(originalResVersion, persistantVersion))
                {
                    NextStep(UNPACK_STATUS.GET_FILE_COUNT);
                }
                else
                {
                    VersionInfo.FullResVersion = persistantVersion;
                    ShowLoadProgressPanel();
                    NextStep(UNPACK_STATUS.END);
                }
            }
            else
            {
                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("already Install PersistantPath = "+ DirTool.PersistantPath);
                }
                NextStep(UNPACK_STATUS.GET_FILE_COUNT);
            }
        }

        /// <summary>
        /// Returns the third dotted part as an integer, e.g. "1.2.37" gives 37; fewer than three
        /// parts throws IndexOutOfRangeException.
        /// </summary>
        private int GetTempVersion(string mFullResVersion)
        {
            string[] data = mFullResVersion.Split('.');
            return int.Parse(data[2]);
        }

        /// <summary>
        /// Returns true when oldV is higher than newV, comparing the first three dotted parts in
        /// order, e.g. "1.2.3" against "1.2.1". Fewer than three parts throws
        /// IndexOutOfRangeException, and a non-numeric part throws FormatException.
        /// </summary>
        private bool CheckResVersion(string oldV, string newV)
        {
            string[] split1 = oldV.Split('.');
            string[] split2 = newV.Split('.');

            for (int i = 0; i < 3; i++)
            {
                int oldPart = int.Parse(split1[i]);
                int newPart = int.Parse(split2[i]);
                if (oldPart != newPart)
                {
                    return oldPart > newPart;
                }
            }
            return false;
        }

        /// <summary>
        /// 检查steam版本，如果没有就需要下载了
        /// </summary>
        private bool CheckSteamVersion(string oldV, string newV, string appVer)
        {
            // Both preferences are cleared first, so the app version read back is empty and any
            // non-empty appVer makes the result true.
            bool needDownload = false;
            //测试 清掉SteamVersion重新下载包
            PlayerPrefs.SetString("SteamAppVersion", string.Empty);
            PlayerPrefs.SetString("SteamResVersion", string.Empty);
            if (PlayerPrefs.GetString("SteamAppVersion", string.Empty) != appVer)
            {
                needDownload = true;
            }
            else
            {
                string tempStr = PlayerPrefs.GetString("SteamResVersion", string.Empty);
                if (tempStr != null)
                {
                    needDownload = CheckResVersion(tempStr, newV);
                }
            }
            return needDownload;
        }
        /// <summary>
        /// Description.bytes holds three Int32 values in order: the bundle count that drives
        /// StartLoad, a count kept as SmallFileCount, and a value kept as TotalSizeM.
        /// </summary>
        private IEnumerator GetFileCount()
        {
            string filePath = string.Format("{0}/{1}", StreamingAsset, "Description.bytes");
            filePath = GetWWWPath(filePath);
            WWW www = new WWW(filePath);
            if (!www.isDone)
            {
                yield return www;
            }
            if (www.error != null)
            {
                //更新失败
            }
            byte[] tData = www.bytes;
            using (StreamTool tDescriptor = new StreamTool(tData))
            {
                BigFileCount = tDescriptor.In.ReadInt32();
                SmallFileCount = tDescriptor.In.ReadInt32();
                TotalSizeM = tDescriptor.In.ReadInt32();
            }

            www.Dispose();

            NextStep(UNPACK_STATUS.START_LOAD);
        }

        private string GetWWWPath(string str)
        {
            string path = string.Empty;
            switch(Application.platform)
            {
                case RuntimePlatform.Android:
                    path = str;
                break;
                case RuntimePlatform.IPhonePlayer:
                case RuntimePlatform.OSXEditor:
                case RuntimePlatform.OSXPlayer:
                case RuntimePlatform.WindowsEditor:
                case RuntimePlatform.WindowsPlayer:
                    path = StringTools.Format("file://{0}", str);
                break;
            }
            return path;
        }
        public int BigFileCount { get; private set; }
        public int SmallFileCount { get; private set; }
        public int TotalSizeM { get;private set; }
        public string StreamingAsset
        {
            get
            {
                return DirTool.StreamingPath;
            }
        }
        /// <summary>
        /// Deletes every file and subfolder directly under srcPath but keeps srcPath itself.
        /// Attributes are reset to Normal first, because File.Delete refuses read-only files.
        /// srcPath must exist, and any exception is rethrown to the caller.
        /// </summary>
        public static void DelectDir(string srcPath)
        {
            try
            {
                DirectoryInfo dir = new DirectoryInfo(srcPath);
                FileSystemInfo[] fileinfo = dir.GetFileSystemInfos();  
                foreach (FileSystemInfo fi in fileinfo)
                {
                    fi.Attributes = FileAttributes.Normal;
                    if (!fi.FullName.Filled())
                        continue;
                    if (fi is DirectoryInfo)
                    {
                        DirectoryInfo subdir = new DirectoryInfo(fi.FullName);
                        subdir.Delete(true);
                    }
                    else
                    {
                        File.Delete(fi.FullName);
                    }
                }
            }
            catch (System.Exception ex)
            {
                throw;
            }
        }
        /// <summary>
        /// Unpacks bundles 1 to BigFileCount one at a time, waiting on each WWW request before
        /// calling Unpack for that bundle. When an unpack throws, a message with a retry button is
        /// shown; the retry restarts from START_LOAD, and this coroutine stops without saving any
        /// version.
        /// </summary>
        private IEnumerator StartLoad()
        {
            ShowLoadProgressPanel();
            //获取持久化路径
            string localPath = DirTool.PersistantPath;
            int loadedIdx = 1;
 
            while (loadedIdx <= BigFileCount)
            {
                string filePath = string.Format(@"{0}/{1}.bytes", StreamingAsset, loadedIdx);
                filePath = GetWWWPath(filePath);
                WWW www = new WWW(filePath);

                while (!www.isDone)
                {
                    if (www.error != null)
                    {
                        break;
                    }
                    yield return www;
                }

                byte[] tData = www.bytes;
                try
                {
                    MergeLogic.Record.Unpack(tData, localPath);
                }
                catch(System.Exception ex)
                {
                    if (GameMarker.Instance != null)
                    {
                        GameMarker.Instance.AddLogInfo("uppackLogic Exception");
                    }

                    string str_message = X_TextLoader.GetStaticText(2);
                    string str_title = X_TextLoader.GetStaticText(6);
                    string str_button = X_TextLoader.GetStaticText(4);
                    PanelTipsWithBtn tPanel = UIPanelManager.ShowTipsWithBtn(str_message, str_title, str_button);
                    tPanel.BtnCallback = () => { NextStep(UNPACK_STATUS.START_LOAD); };
                    www.Dispose();
                    yield break;
                }
                www.Dispose();


                // Progress as a share of bundles done, e.g. bundle 2 of 8 gives 25.
                float tValue = 1.0f * loadedIdx / BigFileCount;
                UIPanelManager.RefreshProgressPanelValue((int)(tValue * 100));

                loadedIdx++;
            }

            // The version is saved only after every bundle has succeeded, so the next
            // GetVersionInfo compares against a complete install.
            VersionInfo.FullResVersion = originalResVersion;
            VersionInfo.AppVersion = originalAppVersion;

            VersionInfo.SaveVersion(DirTool.PersistantPath);

            // The build time is recorded last; it is the marker GetVersionInfo uses to decide that
            // this build has already unpacked.
            if (PlayerPrefs.GetString("AppBuildTime", string.Empty) != VersionInfo.GetAppBuildTime())
            {
                PlayerPrefs.SetString("AppBuildTime", VersionInfo.GetAppBuildTime());
                if (GameMarker.Instance != null)
                {
                    GameMarker.Instance.AddLogInfo("PlayerPrefs.SetString  AppBuildTime = "+VersionInfo.GetAppBuildTime());
                }
            }

            NextStep(UNPACK_STATUS.END);
        }

        public static void ShowLoadProgressPanel()
        {
            UIPanelManager.ShowLoadProgressPanel(PanelLoadBattleLogic.ELoadPanelType.LOAD_PROGRESS, string.Empty, true);
        }
        public static void HideLoadProgressPanel()
        {
            UIPanelManager.HideLoadProgressPanel();
        }
    }
}
