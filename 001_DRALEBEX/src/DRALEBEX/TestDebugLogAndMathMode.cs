using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using System.Collections.Generic;
using TBL;
using System;
using X_Mode = TBL.X_Mode;

namespace DRALEBEX
{
public class TestDebugLogAndMathMode : MonoBehaviour
{
    #region 切换ip的相关代码
    public GameObject mIpObj;
    public GameObject btn1;
    public GameObject btn2;
    public GameObject btn3;
    public GameObject btn4;
    public Dropdown dropDown;
    public Dropdown selectModeDropDown;
    public Toggle toggle;
    public Text fpsLab;
    public Text score;
    public bool mShowIpChoice = true;
    public InputField inputIp;
    public Toggle mServerLog;
    public Button mBtnTrained;
    public Button mBtnTrained2;
    public Toggle mRecordToggle;
    public InputField mReplaySpeed;
    public GameObject mSpeedInputObj;

    public GameObject obj;
    public InputField UidInputField;
    public InputField GameIdInputFiled;
    public Button BtnStartReplay;

    private ReplayLogic replayLogic;

    public Text AlphaNote;
    public Text mHeroSid;
    public bool mShowLoggerBtn = false;
    public bool OpenTestBtns = false;
	private string mCurIp;
    [HideInInspector]
    public bool mIsLogWindOpen = false;
    [HideInInspector]
    public bool isLogWindBtnShow = false;


    [UnityEngine.HideInInspector]
    public string sRenderQualityTex = string.Empty;
    void Start()
    {
        if (mShowIpChoice && mIpObj != null && dropDown.gameObject != null)
        {
            SetServerIPChoices();
            mIpObj.SetActive2(true);
            dropDown.gameObject.SetActive2(true);
            int curIndex = PlayerPrefs.GetInt("selectserverdropdownidx");

            dropDown.value = curIndex;
            OnServerIpChange(curIndex);
            dropDown.onValueChanged.AddListener(OnServerIpChange);
        }

        InitEvent();
        int speed = 0;
        if (null != mReplaySpeed)
        {
            int.TryParse(mReplaySpeed.text, out speed);
        }
        GameConfig.REPLAY_SPEED = speed > 0 ? speed : 0;

        if (null != mRecordToggle)
        {
            mRecordToggle.isOn = false;
        }
        if(null != mServerLog)
        {
            mServerLog.isOn = false;
        }
        DataManager.Instance.GlobalData.isRecoding = false;

        E_GameRenderQuality curRenderQuality = E_GameRenderQuality.Low;

#if UNITY_ANDROID && !UNITY_EDITOR
        curRenderQuality =  ObtainRenderQuality.CheckDevice_Android();
#else
        curRenderQuality = SystemInfo.graphicsDeviceName.CheckRenderQuality();
#endif
        sRenderQualityTex = " RenderQuality :" + curRenderQuality.ToString() + "_GPU Name :" + SystemInfo.graphicsDeviceName;

        if (null != mHeroSid)
        {
#if !UNITY_EDITOR
        PanelEvents.notifier.RemoveAll("TEST_CLOSE_NET_IN_BACK");
#endif
            mHeroSid.gameObject.SetActive2(false);
        }

        if (null != AlphaNote)
        {
            AlphaNote.gameObject.SetActive2(false);
        }
    }

    public void SetTestBtnState(bool active)
    {
        if (!mShowLoggerBtn)
        {
            return;
        }
        mBtnTrained.gameObject.SetActive2(active);
        mBtnTrained2.gameObject.SetActive2(active);
        mSpeedInputObj.gameObject.SetActive2(active);
        mRecordToggle.gameObject.SetActive2(active);
        selectModeDropDown.gameObject.SetActive2(active);
    }

    private void OnSelectMode(int curIndex)
    {
    }

    private void OnServerIpChange(int curIndex)
    {

        if (curIndex >= GameConfig.ServerList.Count)
        {
            return;
        }

        if (curIndex >= GameConfig.ServerList.Count)
        {
            return;
        }

        int selectServerIndex = dropDown.value;
        if (selectServerIndex == GameConfig.ServerList.Count - 1)
        {
            if (inputIp.gameObject != null)
            {
                inputIp.gameObject.SetActive(true);
                inputIp.onValueChanged.AddListener(OnInputIpChange);
                inputIp.text = PlayerPrefs.GetString("inputip");
            }
        }
        else
        {
            if (inputIp.gameObject != null)
            {
                inputIp.gameObject.SetActive(false);
            }
            DataManager.Instance.GlobalData.CurServer = GameConfig.ServerList[selectServerIndex];
        }

        PlayerPrefs.SetInt("selectserverdropdownidx", selectServerIndex);
    }

    private void OnInputIpChange(string ip)
    {
        ServerInfo tmpInfo = GameConfig.ServerList[GameConfig.ServerList.Count - 1];
        tmpInfo.ServerIp = ip;
        PlayerPrefs.SetString("inputip", ip);
        DataManager.Instance.GlobalData.CurServer = tmpInfo;
    }

    private void setSelectModeDropDwon()
    {
    }

    private void SetServerIPChoices()
    {
        List<string> items = new List<string>();
        foreach (ServerInfo curServerInfo in GameConfig.ServerList)
        {
            items.Add(curServerInfo.ServerName);
        }
        dropDown.ClearOptions();
        dropDown.AddOptions(items);
        dropDown.value = 0;
        mCurIp = dropDown.captionText.text;
        DataManager.Instance.GlobalData.CurServer = GameConfig.ServerList[dropDown.value];
    }

    // Update is called once per frame
    public void Update()
    {
        if (null != fpsLab && fpsLab.isActiveAndEnabled)
        {
            float fps = 1 / Time.deltaTime;
            fpsLab.SetText(fps.ToString("0"));
        }

        if (Input.GetMouseButtonDown(0))
        {
            if (DataManager.Instance.GlobalData.IsInBattleScene() || !mShowLoggerBtn)
            {
                return;
            }

            t2 = Time.realtimeSinceStartup;
            if (t2 - t1 < 0.2)
            {
                ShowDebugBtn();
            }
            t1 = t2;
        }
    }

    private float t1 = 0.0f;
    private float t2 = 0.0f;
    private void ShowDebugBtn()
    {
        isLogWindBtnShow = !isLogWindBtnShow;
        btn1.gameObject.SetActive(isLogWindBtnShow);
        btn2.gameObject.SetActive(isLogWindBtnShow);
        btn3.gameObject.SetActive(isLogWindBtnShow);
        btn4.gameObject.SetActive(isLogWindBtnShow);
    }
    private void InitEvent()
    {
        if (
            null != btn1 && null != btn2 && null != btn3 && null != btn4 &&
            null != mBtnTrained && null != mBtnTrained2 &&
            null != mServerLog &&
            null != mReplaySpeed && null != mRecordToggle
        )
        {
            UGUIClickHandler.Get(btn1).onPointerClick += ShowLogWind;
            UGUIClickHandler.Get(btn2).onPointerClick += ShowPreLog;
            UGUIClickHandler.Get(btn3).onPointerClick += ShowNextLog;
            UGUIClickHandler.Get(btn4).onPointerClick += ClearLog;

            UGUIClickHandler.Get(mBtnTrained.transform).onPointerClick += ClickStartBtnTrainedCallBack;
            UGUIClickHandler.Get(mBtnTrained2.transform).onPointerClick += ClickBtnReplayCallBack;
            mRecordToggle.onValueChanged.AddListener(OnToggleChanged);
            mReplaySpeed.onValueChanged.AddListener(OnSpeedTimesChanged);
            mServerLog.onValueChanged.AddListener(OnServerLogToggleChanged);
        }

        PanelEvents.notifier.Regist("GAME_SCORE_CHANGED", OnScoreChange);
        E_GameEvent.sNotifier.Regist("BATTLE_SCENE_READY", BattleSceneReady);
        PanelEvents.notifier.Regist("PANEL_MAIN_OPEN", OnOpenMainView);
        PanelEvents.notifier.Regist("PANLE_OPEN_SELECT_HERO", OnOpenSelectHero);

        PanelEvents.notifier.Regist("GAME_LOAD_BATTLE_SCENE_PROCESS", LoadProcessChanged);

        

        UGUIClickHandler.Get(BtnStartReplay.gameObject).onPointerClick += StartReplay;
        E_GameEvent.sNotifier.Regist("REPLAY_FINISHED", ReplayFinished);
    }

    private void ReplayFinished(ref EventArguments e)
    {
        if(replayLogic != null)
        {
            replayLogic.Dispose();
        }
        replayLogic = null;
    }



    private bool StartReplay(GameObject obj, PointerEventData data)
    {
        if (null != UidInputField && null != GameIdInputFiled)
        {
            replayLogic = new ReplayLogic();
            replayLogic.Start(GameIdInputFiled.text, UidInputField.text);
        }
        return true;
    }

    private void OnOpenMainView(ref EventArguments e)
    {
        if (null == obj)
        {
            return;
        }

        if (mIpObj != null)
        {
            mIpObj.SetActive2(false);
        }

        if (!OpenTestBtns)
        {
            obj.SetActive2(false);
            return;
        }
        obj.SetActive2(true);

        setSelectModeDropDwon();

        selectModeDropDown.onValueChanged.AddListener(OnSelectMode);

        SetTestBtnState(true);
    }

    public void ShowReplayBtns(bool showBtn)
    {
        bool finalActive = GameConfig.showReplayBtns && showBtn;
        BtnStartReplay.transform.parent.gameObject.SetActive2(finalActive);
    }

    private void OnOpenSelectHero(ref EventArguments e)
    {
        if (null != obj)
        {
            obj.SetActive2(false);
        }
    }

    private void OnTestCloseNet(ref EventArguments e)
    {
        if(null != mHeroSid)
        {
            mHeroSid.SetText(GameConfig.testText);
            mHeroSid.transform.SetAsLastSibling();
        }
    }

    private void LoadProcessChanged(ref EventArguments e)
    {
        FloatValue curValue = e.param as FloatValue;
        if (null == mHeroSid)
        {
            return;
        }
        mHeroSid.SetText("加载场景：" + curValue.value + "%\n"+sRenderQualityTex);
    }

    private bool ClickStartBtnTrainedCallBack(GameObject obj, PointerEventData data)
    {
        VMConfig.NetworkMode = false;       
        ///一定要在加载场景前调用
		VMConfig.NetworkMode = false;
        
        DataManager.Instance.GlobalData.CurSceneModeType = GameConfig.TRAIN_MODE;
        SetBattleSceneName(DataManager.Instance.GlobalData.CurSceneModeType);
        PanelEvents.notifier.DispatchCmd("PANLE_OPEN_SELECT_HERO", null);

        return true;
    }

    private void SetBattleSceneName(int curMode)
    {
        X_Mode.Data.Values curValue;
        if (X_Mode.Data.map.TryGetValue(curMode, out curValue))
        {
            DataManager.Instance.GlobalData.SetMapName(GameConfig.TRAIN_MAP);
            return;
        }
    }

    private bool ClickBtnReplayCallBack(GameObject obj, PointerEventData data)
    {
        return true;
    }

    private void OnReceivLoadProcess(ref EventArguments e)
    {
        
    }

    private void OnToggleChanged(bool isOn)
    {
        DataManager.Instance.GlobalData.isRecoding = isOn;
    }

    private void OnServerLogToggleChanged(bool isOn)
    {
    }

    private void OnSpeedTimesChanged(string times)
    {
        int speed;
        int.TryParse(times, out speed);
        GameConfig.REPLAY_SPEED = speed>0?speed:0;
    }

    private void BattleSceneReady(ref EventArguments e)
    {
    }

    private void OnScoreChange(ref EventArguments e)
    {
    }
    #endregion

    private void OnLoginRsp(ProtoBuf.IExtensible rsp)
    {
        HideSelectServerIPDropDown();
        DataManager.Instance.GlobalData.isRePlay = false;
    }

	public void HideToggle(ref EventArguments e)
	{
        if (SceneManager.GetSceneByName("Login") == SceneManager.GetActiveScene())
        {
            toggle.gameObject.SetActive(false);
        }
        else
        {
            toggle.gameObject.SetActive(true);
        }
	}

    private void HideSelectServerIPDropDown()
    {
        if (null != dropDown)
        {
            dropDown.gameObject.SetActive(false);
            mServerLog.gameObject.SetActive(false);
        }

		if(null != inputIp)
		{
			inputIp.gameObject.SetActive(false);
		}
    }

    private bool ShowLogWind(GameObject obj, PointerEventData data)
    {
        mIsLogWindOpen = !mIsLogWindOpen;
        if (mIsLogWindOpen)
        {
            PanelEvents.notifier.DispatchCmd("GAME_OPEN_LOG_WIND", null);
        }
        else
        {
            PanelEvents.notifier.DispatchCmd("GAME_CLOSE_LOG_WIND", null);
        }
        return true;
    }

    private bool ShowPreLog(GameObject obj, PointerEventData data)
    {
        PanelEvents.notifier.DispatchCmd("GAME_PRE_LOG_PAGE", null);
        return true;
    }

    private bool ShowNextLog(GameObject obj, PointerEventData data)
    {
        PanelEvents.notifier.DispatchCmd("GAME_NEXT_LOG_PAGE", null);
        return true;
    }

    private bool ClearLog(GameObject obj, PointerEventData data)
    {
        PanelEvents.notifier.DispatchCmd("GAME_CLEAR_LOG", null);
        return true;
    }

}
}
