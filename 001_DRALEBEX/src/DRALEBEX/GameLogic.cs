using System;
using System.Text;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Pb = global::Proto;
using ProtoBuf;
using UnityEngine.SceneManagement;
using TBL;
   

namespace DRALEBEX
{
    
    public class GameLogic : MonoBehaviour
    {
        public static int count = 0;

        public static GameLogic Instance { get; private set; }

        public static string RES_DOWNLOAD_ADDR = "http://cdn.example/pstrike/";
        public static string RES_DOWNLOAD_ADDR2 = "http://cdn.example/pstrike/";
        private static bool bFirstCheckVersion = true;
        private string downLoadPackNameForShow = string.Empty;
        private static bool bShowingErrorPopTips = false;

        private double packSize = 0;
        private float lastProgressDownloaded = 0;
        private DateTime lastReturnTime;
        private WWW www;
        private IEnumerator DownLoadDiffPackCoroutine;
        private IEnumerator DownLoadDiffPackInfoCoroutine;
        private IEnumerator DownLoadUICoroutine;

        public bool bInitHelpShift = false;
        private bool bTableLoadComplete = false;
        private bool mReadTableOver = false;

        public UILogicController mUILogic;
        public ReconnectLogic mReconnector;
        public GameLogin mGameLogin;
        public BattleToMainSceneLogic SceneChangeLogic;
        public LocalNotification mLocalNotification;
        private int DefaultScreenWidth = 0;
        private int DefaultScreenHeight = 0;

        private static bool IsInitted = false;
        private bool mAlreadyBegin = false;
        private bool isFocus = false;
        [SerializeField]
        private bool mCreateScene = true;
        private bool bNeedReconnectone = false;

        private const string BuglyAppIDForiOS = "YOUR_BUGLY_IOS_APP_ID";

        private const string BuglyAppIDForAndroid = "YOUR_BUGLY_ANDROID_APP_ID";

        public bool PreviewMode = true;//是否预览模式
        public bool bNeedSendResLoadFinish = true;//发送资源加载完成事件

        private Action mRepeatingCallback = null;
        private bool updateTokenGet = false;
        private bool mDriveFrame = false;
        private double mElapsedTime = 0.0D;
        private DateTime dt;

        private DateTime mDataTimeFromBack = System.DateTime.Now;
        private DateTime mDataTime = System.DateTime.Now;

        XArray<System.Func<float, bool>> mNetHandlers = new XArray<System.Func<float, bool>>();

        
        private void Initialize()
        {
            Application.targetFrameRate = 30;
            
            Application.runInBackground = true;
            Screen.orientation = ScreenOrientation.AutoRotation;
            Screen.autorotateToLandscapeLeft = true;
            Screen.autorotateToLandscapeRight = true;
            Screen.autorotateToPortrait = false;
            Screen.autorotateToPortraitUpsideDown = false;

            ScreenResolutionMgr.Ins.Init();

        #if LUA_DEVELOP_MODE
                Debug.unityLogger.logEnabled = true;
                
        #else
                Debug.unityLogger.logEnabled = false;
        #endif
                GameConfig.GamePlatFormMode = PlatFormMode.MobileMode;

                if(SystemInfo.supportsStencil > 0)
                    Shader.globalMaximumLOD = 200;
                else
                    Shader.globalMaximumLOD = 100;

            if(GameMarker.Instance!=null)
                GameMarker.Instance.AddLogInfo("InitAppModules Initialize");

            GlobalLogic.SetUpActionClass();

            GlobalLogic.SetUpProtobufMsg();

            GlobalLogic.SetUpUtils();

            UnpackRes();
        }
        void Awake()
        {
            if (IsInitted)
                return;

            Instance = this;

            Screen.sleepTimeout = SleepTimeout.NeverSleep;

            if(GameConfig.OpenBugly)
                InitBuglySDK();

            if (Application.platform != RuntimePlatform.WindowsEditor)
                Application.logMessageReceived += OnLogCallback;
            
        }
        public void OnLogCallback(string condition, string stackTrace, LogType type)
        {
        }
        void InitBuglySDK()
        {
            BuglyAgent.ConfigDebugMode(false);
            BuglyAgent.ConfigDefault(String.Empty, "ob07_77848", String.Empty, 0);

            #if UNITY_IPHONE
            BuglyAgent.InitWithAppId(BuglyAppIDForiOS);
            #elif UNITY_ANDROID
            BuglyAgent.InitWithAppId(BuglyAppIDForAndroid);
            #endif
            
            BuglyAgent.EnableExceptionHandler();
            BuglyAgent.SetScene(3450);
            Logger.isCurrentLogError = (int)DRALEBEXLoggerType.kP31Client;
            BuglyAgent.Enabled();

        }

        public void NeedUpDataCallBack()
        {
            ServerVersionInfo serverInfo = GetCurrntServersionInfo();
            string url = string.Empty;

            if (serverInfo != null && serverInfo.apkDownUrl != string.Empty)
            {
                url = serverInfo.apkDownUrl;
            }

            Application.OpenURL(url != string.Empty ? url : "http://play.google.com/store/apps/details?id=com.example.DRALEBEX3");
            Instance.QuitGame();
        }

        public void CheckVersion(bool firstCheck = true)
        {
            bFirstCheckVersion = firstCheck;

            string checkVersiondowLoadPath;
            if (firstCheck)
            {
                checkVersiondowLoadPath = RES_DOWNLOAD_ADDR;
            }
            else
            {
                checkVersiondowLoadPath = RES_DOWNLOAD_ADDR2;
            }

            if (VersionInfo.AppVersion == GameConfig.ServerAppVersion)
            {
                UnpackLogic.HideLoadProgressPanel();
            }

            if (GameConfig.DefaultAppVersion == GameConfig.ServerAppVersion)
            {
                UnpackLogic.HideLoadProgressPanel();
                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.VERSION_UPDATE_FINSHED);
                return;
            }

            bool bVerInfo = true;
            if (GameConfig.bCheckCodeVersion)
            {
                bVerInfo = VersionInfo.CheckCodeVersion(GameConfig.mAppBuildTime);
            }

            if (bVerInfo == false || VersionInfo.AppVersion != GameConfig.ServerAppVersion)
            {
                UIPanelManager.SetPanelProgressDepthZero();
                PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(-80), null, null);
                panel.BtnCallback = () =>
                {
                    NeedUpDataCallBack();
                };
                panel.BtnCloseCallBack = () =>
                {
                    NeedUpDataCallBack();
                };

                return;
            }

            int clientResVersion = VersionInfo.ResVersion;
            string[] sResVersion = GameConfig.ServerResVersion.Split('.');
            int serverResVersion = int.Parse(sResVersion[2]);
            int diffVersionCount = serverResVersion - clientResVersion;

            if (diffVersionCount > 0)
            {
                if (diffVersionCount < AssetBundleCheckVersion.DIFF_VERSION_COUNT)
                {
                    DownLoadDiffPack(checkVersiondowLoadPath, clientResVersion, serverResVersion);
                }
                else
                {
                    PanelTipsMultiText resLogic = UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(-80), 
                        false, false, 0);
                    resLogic.CloseCallBack = () =>
                    {
                        NeedUpDataCallBack();
                    };
                }
            }
            else
            {
                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.VERSION_UPDATE_FINSHED);
            }
        }

        private void DownLoadDiffPack(string downLoadPath, int currentVersion, int newVersion)
        {
            UIPanelManager.ShowLoadProgressPanel(PanelLoadBattleLogic.ELoadPanelType.LOAD_PROGRESS, string.Empty, false);

            string platformName = "/" + ChannelConfig.currentClientChannel.hotUpdateFolder;
          
            
            platformName = platformName + "/";

            int curVersionNumber = VersionInfo.AppVersionNumber;      

            int midVersionNumber = VersionInfo.AppVersionMidNumber;

            string packName = StringTools.Format("{0}_{1}_{2}.bytes", AssetBundleUtility.GetPlatformName(), currentVersion, newVersion);
            downLoadPackNameForShow = StringTools.Format("{0}_{1}", currentVersion, newVersion);

            string diffPackPath = downLoadPath + platformName + midVersionNumber + "/" + curVersionNumber + "/" + newVersion + "/" + packName;
            string packInfoPath = downLoadPath + platformName + midVersionNumber + "/" + curVersionNumber + "/" + newVersion + "/" + "FileInfo.txt";

            lastReturnTime = System.DateTime.Now;

            if (DownLoadDiffPackCoroutine != null || DownLoadDiffPackInfoCoroutine != null)
            {
                StopCoroutine(DownLoadDiffPackCoroutine);
                StopCoroutine(DownLoadDiffPackInfoCoroutine);
                CancelInvoke("UpdateDownloadSpeed");
                www = null;
            }

            DownLoadDiffPackInfoCoroutine = DownLoadPackInfo(packInfoPath, packName);
            DownLoadDiffPackCoroutine = DownLoadPack(diffPackPath);
            StartCoroutine(DownLoadDiffPackInfoCoroutine);
            StartCoroutine(DownLoadDiffPackCoroutine);
            InvokeRepeating("UpdateDownloadSpeed", 0f, 1f);
        }

        public IEnumerator DownLoadPackInfo(string path, string packName)
        {
            WWW www = new WWW(path);

            if (!www.isDone)
                yield return www;

            if (www.error != null)
            {
                WWWDownLoadFail();
            }
            else
            {
                if (www.bytes != null)
                {
                    string[] packSizeLines = www.text.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);

                    for (int i = 0; i < packSizeLines.Length; i++)
                    {
                        if (packSizeLines[i].Split(':')[0].Contains(packName))
                        {
                            packSize = Convert.ToDouble(packSizeLines[i].Split(':')[1]);
                        }
                    }
                }

                www.Dispose();
                www = null;
            }
        }
        
        public IEnumerator DownLoadPack(string path)
        {
            

            www = new WWW(path);
            if (!www.isDone)
                yield return www;

            if (www.error != null)
            {
                WWWDownLoadFail();
                yield break;
            }

            if (www.bytes != null)
            {
                using (StreamTool stream = new StreamTool(www.bytes))
                {
                    UpdateData.UnpackAndSaveToLocalPath(stream);
                }
                string[] versionParts = VersionInfo.FullResVersion.Split('.');

                string newClientResVersion = StringTools.Format("{0}.{1}.{2}", versionParts[0], versionParts[1], VersionInfo.ResVersion + 1);
                VersionInfo.FullResVersion = GameConfig.ServerResVersion;
                VersionInfo.AppVersion = GameConfig.ServerAppVersion;

                VersionInfo.SaveVersion(DirTool.PersistantPath);

                UIPanelManager.HideLoadProgressPanel();

                www.Dispose();
                www = null;

                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.VERSION_UPDATE_FINSHED);
            }
        }

        private void WWWDownLoadFail()
        {
            if (bShowingErrorPopTips == true)
            {
                return;
            }
            bShowingErrorPopTips = true;
            UIPanelManager.SetPanelProgressDepthZero();
            StateEnum.PanelTipsWithTwoBtnParam tipsParam = StateEnum.PanelTipsWithTwoBtnParam.Get();
            tipsParam.Title = ExtensionMethods.GetStringById(375);
            tipsParam.Content = ExtensionMethods.GetStringById(6005);
            tipsParam.RightBtnTip = ExtensionMethods.GetStringById(11010);
            tipsParam.LeftBtnTip = null;
            tipsParam.BtnLeftCallBack = null;
            tipsParam.BtnRightCallBack = delegate()
            {
                bShowingErrorPopTips = false;
                CheckVersion(!bFirstCheckVersion);
            };
            
            UIPanelManager.ShowTipsWithTwoBtn(tipsParam);
        }

        private void UpdateDownloadSpeed()
        {
            if (www != null)
            {
                float progressDelta = www.progress - lastProgressDownloaded;
                double downLoadCount = packSize * progressDelta;
                TimeSpan timeDif = (System.DateTime.Now - lastReturnTime);
                double timeInterval = timeDif.TotalSeconds;
                int downLoadSpeed = (int)(downLoadCount / timeInterval);
                string str = ExtensionMethods.GetStringById(286, new string[]{downLoadPackNameForShow,
                                                                             ConvertBytes(packSize),
                                                                             ConvertBytes(downLoadSpeed)
                                                                            });

                UIPanelManager.RefreshProgressPanelText(str);

                lastProgressDownloaded = www.progress;
                lastReturnTime = System.DateTime.Now;
            }
        }

        private void UpdateProgress()
        {
            if (www != null)
            {
                int progress = (int)(www.progress * 100);
                UIPanelManager.RefreshProgressPanelValue(progress);
            }
        }

        private string ConvertBytes(double len)
        {
            string[] sizes = { "Bytes", "KB", "MB", "GB", "TB" };
            int order = 0;
            while (len >= 1024 && order + 1 < sizes.Length)
            {
                order++;
                len = len / 1024;
            }

            return string.Format("{0:0.##} {1}", len, sizes[order]);
        }

        public void OnVersionFinished(ref EventArguments e)
        {
            e.Remove(OnVersionFinished);

            if (LuaConfig.LuaEnabled)
            {
                LuaEntrance.Dispose();
                LuaEntrance.Init();
            }
            else
            {
                LuaConfig.OPEN_LUA_TEST = false;
            }

            LoadConfig();
            GetPathMap();
            X_TextLoader.ReinitTextConfig();
            Instance.TableLoadComplete = true;
            PanelEvents.notifier.DispatchCmd(PanelEvents.PANEL_OPEN_ACCOUNT_VIEW);
            if (!SdkMgr.Ins.HadPermission())
            {
                PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
                param.PanelType = 0;
                param.BtnTips = ExtensionMethods.GetStringById(11010);
                string contents = ExtensionMethods.GetStringById(7011);
                param.NoteContent = contents;
                param.ShowCancelBtn = true;
                var hintPanel = UIPanelManager.ShowTipsWithBtnInTopCanvas(param);
                hintPanel.BtnCallback = () => 
                {
                    SdkMgr.Ins.RequestPermission();
                    LoginMgr.Instance.TryLogin();
                };
                hintPanel.BtnCloseCallBack = () =>
                {
                    LoginMgr.Instance.TryLogin();
                };
            }
            else
            {
                LoginMgr.Instance.TryLogin();
            }
        }
        void GetPathMap()
        {
            string filePath = StringTools.Format("{0}/{1}", DirTool.PersistantPath, "Path_Map.txt");

            if (File.Exists(filePath))
            {
                DirTool.PathMap.Clear();

                List<string> lines = new List<string>();


                using (StreamTool streamTool = new StreamTool(filePath, false))
                {
                    lines = streamTool.ReadStrings();
                    for (int i = 0; i < lines.Count; i++)
                    {
                        string[] ss = lines[i].Split(',');
                        if (DirTool.PathMap.ContainsKey(ss[0]))
                        {
                            Debug.LogError("same key:" + ss[0]);
                        }
                        else
                        {
                            DirTool.PathMap.Add(ss[0], ss[1]);
                        }
                    }

                }
            }
        }

        private void UnpackRes()
        {
            E_GameEvent.sNotifier.Regist(E_GameEvent.UNPACK_FINISHED, OnUnpackFinished);
            UnpackLogic.BeginLoad();
        }

        private void OnUnpackFinished(ref EventArguments e)
        {
            e.Remove(OnUnpackFinished);
            MAudioManager.Instance.Initialize();
            MultiLansMgr.Ins.Init();
            X_TextLoader.InitTextConfig();
            
            LoginMgr.Instance.UnpackResFinished();

            if (GameMarker.Instance != null)
                GameMarker.Instance.AddLogInfo("UnpackResFinished");
        }

        public void RequestServerInfo()
        {
            if (InitServerInfoTool.Instance.onCheckServerConfigOK == null)
                InitServerInfoTool.Instance.onCheckServerConfigOK = this.OnCheckServerConfigSuccess;
            if (InitServerInfoTool.Instance.onCheckServerConfigFail == null)
                InitServerInfoTool.Instance.onCheckServerConfigFail = this.OnCheckServerConfigFail;
            if (InitServerInfoTool.Instance.onCheckServerConfigEnd == null)
                InitServerInfoTool.Instance.onCheckServerConfigEnd = this.OnCheckServerConfigEnd;

            UIPanelManager.RefreshConnnectServerProgress(50.0f);
            UIPanelManager.SetPanelProgressDepthZero();

            int panelType = 1;
            UIPanelManager.ShowWaitingPanel(panelType,null,false,
                                            -1,11010
                                           );

            StartCoroutine(InitServerInfoTool.Instance.RequestServerInfo());
        }

        private void ShowRequestServerInfoTips()
        {
            UIPanelManager.ShowTipsWithoutBtnForCanvas2(ExtensionMethods.GetStringById(14026), true);
        }

        private void OnCheckServerConfigSuccess()
        {
            if(GameMarker.Instance!=null)
                GameMarker.Instance.AddLogInfo("OnCheckServerConfigSuccess");

            Debug.Log("OnCheckServerConfigSuccess");
            UIPanelManager.HideWaitingPanel();
            X_TextLoader.ReinitTextConfig();
            var info = GetCurrntServersionInfo();
            if (info != null)
            {
                ModelActiveConfig.IsGuideModeOpen = info.openGuideMode;
                if (info.hotFixUrl != string.Empty && info.hotFixUrl.Length > 5)
                    RES_DOWNLOAD_ADDR2 = info.hotFixUrl;

                if (GameMarker.Instance!=null)
                    GameMarker.Instance.bOpenFeature = info.IsOpenGameMarker;

                if(info.serverNotice.Filled())
                {
                    var hintPanel = UIPanelManager.ShowTipsWithBtn(info.serverNotice);
                    hintPanel.BtnCallback = () =>
                    {
                        ShowNotice(info);
                    };
                    hintPanel.BtnCloseCallBack = () =>
                    {
                        ShowNotice(info);
                    };

                }
                else
                    ShowNotice(info);
            }
            else
            {
                var endPanel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(11020), null, null);
                endPanel.BtnCallback = () =>
                {
                    Instance.QuitGame();
                };
                endPanel.BtnCloseCallBack = () =>
                {
                    Instance.QuitGame();
                };
            }
            
        }

        private void ShowNotice(ServerVersionInfo info)
        {
            string noticeid = PlayerPrefs.GetString("noticeid", string.Empty);
            if (info.IsNeedToShowNotice && info.NoticeContentURL.Filled() && noticeid != info.NoticeID)
            {
                if (info.NoticeID != string.Empty)
                    PlayerPrefs.SetString("noticeid", info.NoticeID);

                var noticePanel = UIPanelManager.ShowNoticeBeforeLogin(info.NoticeContentURL, null, null);
                noticePanel.CloseCallback = () =>
                {
                    OnTips(info);
                };
            }
            else
                OnTips(info);
        }

        private void OnTips(ServerVersionInfo info)
        {
            if (info.serverState)
            {
                string loginUrl = info.serverLoginURL;
                if (PlayerPrefs.HasKey(GameConfig.SelectZoneIDKey))
                {
                    int curRegionID = PlayerPrefs.GetInt(GameConfig.SelectZoneIDKey);
                    if (info.allserverLoginLists.ContainsKey(curRegionID) && info.allserverLoginLists[curRegionID] != string.Empty)
                        loginUrl = info.allserverLoginLists[curRegionID];
                }
                GameConfig.ServerAppVersion = info.AppVersion;
                GameConfig.ServerResVersion = info.ResVersion;
                GameConfig.bCheckCodeVersion = info.checkCodeVersion;
                GameConfig.bWaitPermissionRequest = info.IsOpenPermissionRequest;
                GameConfig.bAccountSceneIsInLogin = info.AccountSceneIsInLogin;
                if (info.appBuildTime != string.Empty)
                    GameConfig.mAppBuildTime = info.appBuildTime;
                else
                    GameConfig.mAppBuildTime = VersionInfo.GetAppBuildTime();

                GameConfig.AutoLoginServer = new ServerInfo("official", loginUrl, 9001);

                E_GameEvent.sNotifier.Regist(E_GameEvent.VERSION_UPDATE_FINSHED, Instance.OnVersionFinished);
                Instance.CheckVersion();
            }
            else
            {
                var endPanel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(11020), null, null);
                endPanel.BtnCallback = () =>
                {
                    Instance.QuitGame();
                };
                endPanel.BtnCloseCallBack = () =>
                {
                    Instance.QuitGame();
                };
            }
        }

        private void OnCheckServerConfigFail()
        {
            Debug.Log("OnCheckServerConfigFail");
            StartCoroutine(InitServerInfoTool.Instance.RequestServerInfo());
        }

        private void OnCheckServerConfigEnd()
        {
            Debug.Log("OnCheckServerConfigEnd");
            UIPanelManager.HideWaitingPanel();
            var hintPanel = UIPanelManager.ShowTipsWithBtn(ExtensionMethods.GetStringById(6004), null, null);
            hintPanel.BtnCallback = () =>
            {
                
                int panelType = 1;
                UIPanelManager.ShowWaitingPanel(panelType, null, false,
                                                -1, 11010
                                               );

                StartCoroutine(InitServerInfoTool.Instance.RequestServerInfo());
            };
        }

        public void ConnectLoginServer()
        {
            if (GameConfig.AutoLogin)
            {

                if(GameMarker.Instance!=null)
                    GameMarker.Instance.AddLogInfo("ConnectLoginServer");

                DataManager.Instance.GlobalData.IsSilentLogin = false;
                DataManager.Instance.GlobalData.CurServer = GameConfig.AutoLoginServer;
                NetworkManager.Instance.LoginServer();
            }
        }

        
        private void LoadConfig()
        {
            TableManager.Instance.TableLoad();

        }

        public void RefreshResolution()
        {
            InitScreenResolution();
            bool isHighResolution = HighWithDefaultResolution();
            int width = DefaultScreenWidth;
            int height = DefaultScreenHeight;
            
            if (isHighResolution)
            {
                width = 1920;
                height = width * DefaultScreenHeight / DefaultScreenWidth;
            }
            else
            {
                width = 1024;
                height = width * DefaultScreenHeight / DefaultScreenWidth;
            }
            if (width != Screen.width || height != Screen.height)
            {
                Screen.SetResolution(width, height, true);
            }
       
        }
        
        private void InitScreenResolution()
        {
            if (DefaultScreenWidth == 0 || DefaultScreenHeight == 0)
            {
                int width = Screen.width;
                int height = Screen.height;

                DefaultScreenWidth = Mathf.Max(width, height);
                DefaultScreenHeight = Mathf.Min(width, height);
            }
        }
        
        public bool HighWithDefaultResolution()
        {
            int width = DefaultScreenWidth <= DefaultScreenHeight ? DefaultScreenHeight
                                                               : DefaultScreenWidth;
            int height = DefaultScreenWidth <= DefaultScreenHeight ? DefaultScreenWidth 
                                                               : DefaultScreenHeight;

            return width >= 1920 || (height) >= 1080 ? true : false;
        }

        private ServerVersionInfo GetCurrntServersionInfo()
        {            
            string serverVersionKey = "official_" + VersionInfo.ChannelInfo + "_" + VersionInfo.AppVersion;
            ServerVersionInfo sInfo = ServerVersionInfo.GetVersionConfig(serverVersionKey);
            
            if (sInfo == null)
            {
                serverVersionKey = "official_" + VersionInfo.AppVersion;
                sInfo = ServerVersionInfo.GetVersionConfig(serverVersionKey);
            }
            
            return sInfo;
        }

        // Use this for initialization
        void Start()
        {
            if (IsInitted)
                return;
            IsInitted = true;

            UIPanelManager.Init();

            MainViewTipsLogic.Instance.Init();

            mReconnector = new ReconnectLogic();

            LoginMgr.Instance.Init();

            mUILogic = new UILogicController();
            mUILogic.Init();

            mGameLogin = new GameLogin();
            SceneChangeLogic = new BattleToMainSceneLogic();

            PingInfoCache.SetUp();
            
            mLocalNotification = new LocalNotification();
            InitEvent();

            Initialize();

            StartCoroutine(MultiLansMgr.Ins.Clear());
        }

        void InitEvent()
        {
            E_GameEvent.sNotifier.Regist(E_GameEvent.TABLE_CONFIG_READY, OnConfigReady);
            E_NetMsg.sPipe.Regist(E_NetMsg.PANEL_NET_WAITING_OPEN, OpenNetWaitingPanel);
            E_NetMsg.sPipe.Regist(E_NetMsg.PANEL_NET_WAITING_CLOSE, CloseNetWaitingPanel);

            BridgeMatch.Instance.Regist(E_NetMatchCmd.GAME_NOTIFY_UNSYNC, OnNotifyUnsync);

            MatchServers.Instance.InitEvent();
        }

        public void SetRepeating(Action fn)
        {
            if (null == mRepeatingCallback)
            {
                InvokeRepeating("RepeatingHandler", 0, GameConfig.FrameTime);
                mRepeatingCallback = fn;
            }
        }

        public void CancelRepeating(Action fn)
        {
            if (null != mRepeatingCallback)
            {
                CancelInvoke("RepeatingHandler");
                mRepeatingCallback = null;
            }
        }

        void RepeatingHandler()
        {
            if (null != mRepeatingCallback)
            {
                mRepeatingCallback();
            }
        }

        void OpenNetWaitingPanel(ref PipeMsg msg)
        {
            GlobalLogic.gTimer.SetTimeout(ShowWaitingPanel, 5.0f);
        }

        void ShowWaitingPanel(TimeoutInfo t)
        {
            int panelType = 1;
            UIPanelManager.ShowWaitingPanel(panelType, null, false,
                                            -1, 11010
                                           );
        }

        void CloseNetWaitingPanel(ref PipeMsg msg)
        {
            GlobalLogic.gTimer.RemoveTimeout(ShowWaitingPanel);

            UIPanelManager.HideWaitingPanel();
        }

        private void OnConfigReady(ref EventArguments e)
        {
            mReadTableOver = true;
            MAudioManager.Instance.Play(EGameAudio.GENERAL_UI_LOGINBGMUSIC, Instance.transform);
            DataManager.Instance.GlobalData.IsPlayMainViewBgMusic = false;
            if (SceneChangeLogic != null)
                SceneChangeLogic.InitShadowData();

            LoadShowModeAnimationInfo();
            LoadSpriteName2AtlasConfigInfo();
            E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.ALL_READY);
        }

        public void LoadShowModeAnimationInfo()
        {
            List<TBL.X_Hero.Data.Values> values = TBL.X_Hero.Data.list;
            for (int i = 0, total = values.Count; i < total; i++)
            {
                TBL.X_Hero.Data.Values vs = values[i];
                if (vs.id > 10000)
                {
                    continue;
                }

                if (!vs.show_model.Filled())
                    continue;

                int skincount = UIGlobalFunction.Instance.GetHeroSkinCount(vs.id);
                if (skincount == 0)
                    continue;

                for (int skinIndex = 1; skinIndex <= skincount; skinIndex++ )
                {
                    string key = vs.show_model + "_" + skinIndex;
                    var sInfo = "ModelShow_" + key;
                    try
                    {
                        AnimationTimeInfo mInfo = AnimationTimeInfo.GetInfo(sInfo);

                        if (mInfo != null)
                        {
                            if (!DataManager.Instance.GlobalData.mDicShowModeAnimationTimeInfo.ContainsKey(key))
                            {
                                DataManager.Instance.GlobalData.mDicShowModeAnimationTimeInfo.Add(key, mInfo);
                            }
                        }
                    }
                    catch (System.Exception)
                    {
                    	
                    }
                }
            }
        }

        public void LoadConfigOnTourists()
        {
            LoadSpriteName2AtlasConfigInfo();
        }

        private void LoadSpriteName2AtlasConfigInfo()
        {
            XDictionary<string, List<string>> allInfo = SpriteName2Atlas.GetInfo("Altas2SpriteName");
            if (allInfo != null)
            {
                DataManager.Instance.GlobalData.DicAltas2SpriteNames = allInfo;
            }
        }

        public void LoadShowModeCameraPosInfo()
        {
            List<TBL.X_Hero.Data.Values> values = TBL.X_Hero.Data.list;
            for (int i = 0, total = values.Count; i < total; i++)
            {
                TBL.X_Hero.Data.Values vs = values[i];
                if (vs.id > 10000)
                {
                    continue;
                }

                if (!vs.show_model.Filled())
                    continue;

                var cInfo = "ModelShowCameraPos_"+ vs.show_model;
                try
                {
                    Dictionary<string, StateEnum.CameraForShowModePosInfo> mCameraPosInfo = HeroShowModeCameraPosInfo.GetInfo(cInfo);
                    if (mCameraPosInfo != null)
                    {
                        if (!DataManager.Instance.GlobalData.DicHeroShowModeCamerPos.ContainsKey(cInfo))
                        {
                            DataManager.Instance.GlobalData.DicHeroShowModeCamerPos.Add(cInfo, mCameraPosInfo);
                        }
                    }
                }
                catch (System.Exception)
                {
                    
                }

            }
        }

        private void OnNotifyUnsync(IExtensible rspt)
        {
            if (GameConfig.CanShowSyncTips)
            {
                UIPanelManager.ShowTipsWithText("糟糕，你的游戏不同步了( *^_^* )");
            }
        }
        
        public void AddNetHandler(Func<float, bool> fn)
        {
            mNetHandlers.AddDelay(fn);
        }

        public void RemoveNetHandler(Func<float, bool> fn)
        {
            mNetHandlers.RemoveDelay(fn);
        }

        // Update is called once per frame
        void Update()
        {
            mNetHandlers.Flush();
            for (int i = 0, total = mNetHandlers.Count; i < total; i++)
            {
                mNetHandlers[i](0.0f);

            }

            if (bNeedReconnectone)
            {
                bNeedReconnectone = false;
                NetworkManager.Instance.ReconnectoneHeartBeat();
            }

            if (mDriveFrame)
            {

                DateTime dt = DateTime.Now;
                TimeSpan timeDif = dt - mDataTime;
                mDataTime = dt;
                double delta = (double)timeDif.TotalSeconds;
                mElapsedTime += delta;
                if (mElapsedTime >= GameConfig.FrameTime)
                {
                    mElapsedTime -= GameConfig.FrameTime;
                }
            }

            GlobalLogic.gTimer.Tick(Time.deltaTime);

            if (LuaEntrance.IsInited)
            {
                LuaMsgPipe.LuaUpdate(Time.deltaTime);  
            }
            
            if (mReconnector != null)
            {
                mReconnector.Update();
            }
            
            UpdateProgress();
            
            if (!updateTokenGet)
            {
            }
            

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (!SimpleSingleton<GlobalFunction>.Instance.IsInBattleScene())
                {
                    if (GameMarker.Instance != null)
                        GameMarker.Instance.OnClickEscapeKey();

                    if (TableLoadComplete)
                    {
                		UIPanelManager.HidePanelByEsc();
                    }
                }
            }


            if (FuncOpenUtils.IsOpen(E_BlockFuncion.CRITICAL_LOG_FUNCTION))
            {
                PerformanceStatistic.Update();
                PerformanceStatistic.AddDelaySample(DataManager.Instance.GlobalData.CurSelectedMatchServerPing);
            }

        }

        void LateUpdate()
        {
            GlobalLogic.gLateTimer.Tick(Time.deltaTime);
            // 不往这里挪后时间不准
            GlobalLogic.gGlobalTimer.Tick(Time.deltaTime);

            if (LuaEntrance.IsInited)
            {
                LuaMsgPipe.LuaLateUpdate(Time.deltaTime);
            }
            BatteryLogic.Instance.Update(Time.deltaTime);
            DateChangeChecker.Instance.Update(Time.deltaTime);
        }

        public void RemoveAllTimerHander()
        {
            GlobalLogic.gTimer.RemoveAllHander();
            GlobalLogic.gLateTimer.RemoveAllHander();
        }

        void OnDestroy()
        {
        }

        void OnApplicationPause(bool pause)
        {
            GameConfig.Focus = !pause;
            mDataTime = System.DateTime.Now;
            mElapsedTime = 0.0f;
            if (!pause)
            {
                TimeSpan timeDif = mDataTime - mDataTimeFromBack;
                E_AppEvent.sNotifier.DispatchCmd(E_AppEvent.LAUNCH_FROM_BACKGROUND);
                if (bTableLoadComplete)
                {
                    float floatValue = E_ConstantValue.GetFloatValue(9002);
                    if (timeDif.TotalSeconds > floatValue)
                    {
                        mDataTimeFromBack = mDataTime;
                        E_AppEvent.sNotifier.DispatchCmd(E_AppEvent.BACKGROUND_TO_FRONT_OVERTIME);
                    }
                }
            }
            else
            {
                mDataTimeFromBack = System.DateTime.Now;
                E_AppEvent.sNotifier.DispatchCmd(E_AppEvent.SWITCH_TO_BACKGROUND);
            }
        }

        void OnApplicationFocus(bool focus)
        {
            GameConfig.Focus = focus;
            mDataTime = System.DateTime.Now;
            mElapsedTime = 0.0f;

            if (!GameConfig.Launched)
            {
                GameConfig.Launched = true;
                E_AppEvent.sNotifier.DispatchCmd(E_AppEvent.LAUNCH);
            }

            isFocus = focus;

            if (isFocus)
            {
                if (DataManager.Instance.GlobalData.IsLoggedIn && !Application.isEditor)
                {
                    bNeedReconnectone = true;
                }          

                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.APPLICATION_GET_FOCUS);

            }
            else
            {
                E_GameEvent.sNotifier.DispatchCmd(E_GameEvent.APPLICATION_LOST_FOCUS);
            }


        }

        void OnApplicationQuit()
        {
            GameConfig.Focus = false;
            E_AppEvent.sNotifier.DispatchCmd(E_AppEvent.QUIT);


            if (NetworkManager.HasInstance())
            {
                NetworkManager.Instance.Dispose(false);
            }
            if (NetworkManagerMatch.HasInstance())
            {
                NetworkManagerMatch.Instance.Dispose(false, true);
            }

            KVFacade.StartToShutDown();


            GameConfig.ConnectedServer = false;
            GameConfig.Launched = false;
            
            NetworkMatchStatus.SetInTheStateOfConfromtation(false);

            if (PingManager.Instance != null)
                PingManager.Instance.Dispose();


        }
        public void RunFrameDriverUpdateHandle()
        {
            mElapsedTime = 0.0f;
            mDataTime = System.DateTime.Now;
            mDriveFrame = true;
        }

        public void CutDownFrameDriverUpdateHandle()
        {
            mDriveFrame = false;

            mElapsedTime = 0.0f;
        }

        public void QuitGame()
        {
            SdkMgr.Ins.LogoutHelpshift();
            ScreenResolutionMgr.Ins.UnInit();
            Application.Quit();
        }

        public void ChangeTargetFPS(int fps)
        {
            Application.targetFrameRate = fps;
        }

        public bool TableLoadComplete
        {
            get
            {
                return bTableLoadComplete;
            }
            set
            {
                bTableLoadComplete = value;
            }
        }

        public void StartStatistics()
        {
            PerformanceStatistic.Reset();
            PerformanceStatistic.sampleFps = false;

            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.CRITICAL_LOG_FUNCTION))
                return;

            startBatteryValue = (int)(BatteryLogic.Instance.BatteryPercent * 100);
            PerformanceStatistic.Start();

        }
        public void StopStatistics()
        {
            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.CRITICAL_LOG_FUNCTION))
                return;

            endBatteryValue = (int)(BatteryLogic.Instance.BatteryPercent * 100);
            PerformanceStatistic.Stop();
        }

        //ClientCriticalLog
        int startBatteryValue;
        int endBatteryValue;

        public void SendFPSStatisticToServer()
        {

            if (!FuncOpenUtils.IsOpen(E_BlockFuncion.CRITICAL_LOG_FUNCTION))
                return;


            proto.ClientCriticalLog req = new proto.ClientCriticalLog();

          
            string tempstr = string.Empty;
            uint heroid = 0;

            uint mySid = DataManager.Instance.mFightListInfo.GetMySelfSid();
            FightListInfo mFightListInfo = DataManager.Instance.mFightListInfo;
            for (int index = 0; index < mFightListInfo.mMyTeamInfo.Count; index++)
            {
                proto.PbFullGameRole fulltank = mFightListInfo.mMyTeamInfo[index].mGameRole;
                if (fulltank.match_role.sid == mySid)
                {
                    heroid = mFightListInfo.mMyTeamInfo[index].mBattleGameoRole.hero_id;
                    break;
                }
            }

            tempstr += "|userid = " + GameConfig.uid.ToString();
            tempstr += "|heroid = " + heroid.ToString();
            tempstr += "|gameid = " + VMConfig.mUniGameID.ToString();
            tempstr += "|mapname = " + SceneManager.GetActiveScene().name;

            tempstr += "|nettype = " + Application.internetReachability.ToString();
            tempstr += PerformanceStatistic.userDeviceInfo.GetFullInfo();

           
            tempstr += "|startbattert = " + startBatteryValue.ToString();
            tempstr += "|endbattert = " + endBatteryValue.ToString();
            tempstr += "|usebattert = " + (startBatteryValue - endBatteryValue).ToString();

            tempstr += "|instancecount = " + PerformanceStatistic.mInstanceCount.ToString();
            tempstr += "|avgfps = " + PerformanceStatistic.avgFps.ToString();
            tempstr += "|minfps = " + PerformanceStatistic.MinFps.ToString();
            tempstr += "|maxfps = " + PerformanceStatistic.MaxFps.ToString();
            tempstr += "|count = " + PerformanceStatistic.count.ToString();

            for (int index = 0; index < PerformanceStatistic.distributes.Length; index++)
            {
                PerformanceStatistic.Distribute de = PerformanceStatistic.distributes[index];
                tempstr += string.Format("|{0} = {1} ({2:F2}%)", de.name, de.count,
                    PerformanceStatistic.count != 0 ? de.count * 100.0/ PerformanceStatistic.count : 0);
            }

            for (int index = 0; index < PerformanceStatistic.delayDistributes.Length; index++)
            {
                PerformanceStatistic.Distribute de = PerformanceStatistic.delayDistributes[index];
                tempstr += string.Format("|{0} = {1} ({2:F2}%)", de.name, de.count,
                    PerformanceStatistic.count != 0 ? de.count * 100.0 / PerformanceStatistic.count : 0);
            }

            tempstr += "|";
            req.msg = tempstr;
            NetworkManager.Instance.SendCmd(E_NetZoneCmd.CLIENT_CRITICAL_LOG, req);
            
        }

    }
}
