using UnityEngine;
using System;

namespace DRALEBEX
{
    public class ScreenResolutionMgr
    {
        private const string SCREEN = "SRmgr_screen";
        private const string RESOLUTION = "SRmgr_resolution";

        private static ScreenResolutionMgr INSTANCE;
        public XList<Resolution> ResolutionList = new XList<Resolution>();
        //窗口化时设置的分辨率
        private float ScreenRatio = 9.0f / 16.0f;

        public ScreenResolutionMgr()
        {
        }

        public static ScreenResolutionMgr Ins
        {
            get
            {
                if (null == INSTANCE)
                {
                    INSTANCE = new ScreenResolutionMgr();
                }

                return INSTANCE;
            }
        }

        public void Init()
        {
            if(!SystemSetModel.IsSteam)
            {
                return;
            }

            InitResolutionList();

            Cursor.lockState = CursorLockMode.Confined;

            InitEvent();
            
        }

        public void UnInit()
        {
            RemoveEvent();
        }

        void InitEvent()
        {
            E_GameEvent.sNotifier.Regist("APPLICATION_GET_FOCUS", OnApplicationGetFocus);
        }

        void RemoveEvent()
        {
            if (null != E_GameEvent.sNotifier)
            {
                E_GameEvent.sNotifier.Remove("APPLICATION_GET_FOCUS", OnApplicationGetFocus);
            }
        }

        void InitResolutionList()
        {
            ResolutionList.Clear();

            var resolutions = Screen.resolutions;

            var length = resolutions.Length;

            for (int i = 0; i < length; ++i)
            {
                if(ResolutionList.Contains(resolutions[i]))
                {
                    continue;
                }

                ResolutionList.Add(resolutions[i]);
            }

            Resolution maxRes = resolutions[length - 1];

            ScreenRatio = maxRes.height * 1.0f / maxRes.width;
        }

        public int Resolution
        {
            get
            {
                int lastIdx = ResolutionList.Count - 1;
                int res = -1;
                if (PlayerPrefs.HasKey(RESOLUTION))
                {
                    res = PlayerPrefs.GetInt(RESOLUTION);
                }

                if (res < 0 || res > lastIdx)
                {
#if UNITY_STANDALONE_WIN
                    res = lastIdx;
#else
					res = Mathf.CeilToInt(lastIdx * 0.5f);
#endif
                    this.Resolution = res;
                }

                return res;
            }
            set
            {
                PlayerPrefs.SetInt(RESOLUTION, value);
            }
        }

        public int FullScreen
        {
            get
            {
                if (PlayerPrefs.HasKey(SCREEN))
                {
                    return PlayerPrefs.GetInt(SCREEN);
                }

                return 0;
            }
            set
            {
                PlayerPrefs.SetInt(SCREEN, value);
            }
        }
        
        public void setScreenAndResolution()
        {
            bool isFull = FullScreen == 0;
            int res = Resolution;

            if (res < ResolutionList.Count)
            {
                Resolution resolution = ResolutionList[res];

                if (isFull)
                {
                    resolution.height = (int)(resolution.width * ScreenRatio);
                }

                Screen.SetResolution(resolution.width, resolution.height, isFull);
               
            }
            else
            {
                Screen.SetResolution(1920, 1080, isFull);
            }


            //全屏和窗口模式之间切换时可能会出现操作游戏时卡死的现象
            GlobalLogic.gTimer.SetTimeout((t) => { SetCursor(t); }, 0.5f);
        }

        /// <summary>
        /// 设置缓存延迟设置一次鼠标锁住模式
        /// </summary>
        private void SetCursor(TimeoutInfo t)
        {
            E_GameEvent.sNotifier.DispatchCmd("CHECK_CURSOR_LOCKSTATE", null);
        }

        void OnApplicationGetFocus(ref EventArguments e)
        {
            SetCursor(null);
        }

    }

}
