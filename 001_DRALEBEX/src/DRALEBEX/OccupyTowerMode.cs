using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
#if LOGIC_SERVER || UNITY_EDITOR
#endif

namespace DRALEBEX
{
    public class OccupyTowerMode : BaseGameSceneTop, IntefaceGameMode
    {
        #region UI
        private PanelBattleResultRankLogic logic;
        private GameObject mReadyCdView;
        private GameObject mModeView;

        private GameObject mProcessView;
        UnityEngine.UI.Image mTeamTag;
        Text mMyTeamProcessText;
        Text mOhterTeamProcessText;
        Text mPlayerCount;
        Image mMyTeamProcess;
        Image mOtherTeamProcess;
        CanvasGroup mCvansGrounpProcess;
        private Text mCdReady;
        private Text mNote;
        private Text mCdTime;
        private Image mCDImage;

        private GameObject mBossLifeState;
        private Slider mBossHpSlider;
        private Text mBossHpText;
        private Text mBossNameText;
        private Slider mSliderBoss;
        private Image mBossFillImg;

        private Sequence mBossRedTweener;
        private GameObject mBossRedKuang;
        private CanvasGroup mBossRedAlpha;
        private GameObject mBossBlueRahmen;
        private GameObject mBossRedRahmen;
        private Text mBossLiveTimeText;
        private Text mBossNote;

        //氛围组件
        protected GameObject mNoteContainer;
        protected GameObject mRedBackImgObj;
        protected GameObject mBlueBackImgObj;
        protected GameObject mRedFrame;
        protected GameObject mBlueFrame;
        protected Image mRedBackImg;
        protected Image mBlueBackImg;
        protected Text mNoteText;
        protected CanvasGroup mNoteCanvasGroup;
        #endregion
        private LFixed mBeginBattleCD = LFixed.zero;
        private float mGameCostTime = 0;
        float mTimeHelper = 0;
        private bool mIsBattelBegin = false;

        private bool isStartCheckBattleTime = false;

        private bool havePlayedBeginAudio = false;

        private PanelBattleSceneTopView view;
        private TBL.X_Mode.Data.Values mSceneConfig;
        TBL.X_Mode.Data.Values mPVPConfig;


        private UnityEngine.GameObject mEffectPointe;
        private List<GameObject> mPointsImgs = new List<GameObject>(3);

        private bool CanChangeLeft = true;
        private bool CanChangeRight = true;
        private float mLastRightPro = 0;
        private float mLastLeftPro = 0;
        private Vector3 mLastLeftPos;
        private Vector3 mLastRightPos;
        private GameObject mMyTeamBigBg;
        private GameObject mMyTeamBigPro;
        private GameObject mOtherTeamBigBg;
        private GameObject mOtherTeamBigPro;

        private GameObject mTowerStateContent;
        private TowerStateLogic mLeftTowerLogic;
        private TowerStateLogic mRightTowerLogic;
        private Image mBossSliderImg;
        private GameViewData mGameData;
        private float mBossCreateTime;
        private bool mIsFirstBig = true;
        readonly LFixed MAX_RATIO = Fix.ToFix(100);
        private int mCurBossOwerTeamID;
        private int mBossLastHp;
        public OccupyTowerMode(PanelBattleSceneTopView gameSceneView)
        {
            view = gameSceneView;
        }
        public void Init()
        {
            mModeView = CreateModeUI(UIPanelPrefabPathConfig.THREE_TOWER_MODE_VIEW, view.transform);
            mProcessView = mModeView.FindChildObj("Process");
            mCvansGrounpProcess = mProcessView.GetComponent<CanvasGroup>();
            mMyTeamProcessText = mProcessView.GetChildUIScript<Text>("MyTeamProcessText");
            mOhterTeamProcessText = mProcessView.GetChildUIScript<Text>("OtherTeamProcessText");
            mMyTeamProcess = mProcessView.GetChildUIScript<Image>("BulePanel/MyTeamProcess");
            mOtherTeamProcess = mProcessView.GetChildUIScript<Image>("RedPanel/OtherTeamProcess");
            mPlayerCount = mProcessView.GetChildUIScript<Text>("Point2/Text");
            mTeamTag = mProcessView.GetChildUIScript<Image>("MyTeam");


            mBossLifeState = mModeView.FindChildObj("Boss");
            mBossHpSlider = mBossLifeState.GetChildUIScript<Slider>("Slider");
            mBossNote = mModeView.GetChildUIScript<Text>("BossNote");
            mSliderBoss = mBossLifeState.GetChildUIScript<Slider>("Slider2");
            mBossHpText = mBossLifeState.GetChildUIScript<Text>("BossHpText");
            mBossSliderImg = mBossLifeState.GetChildUIScript<Image>("Slider/Fill Area/Fill");
            mBossRedRahmen = mBossLifeState.FindChildObj("BossHead/RedRahmen");
            mBossBlueRahmen = mBossLifeState.FindChildObj("BossHead/BlueRahmen");
            mBossLiveTimeText = mBossLifeState.GetChildUIScript<Text>("TimeBackGround/TimeText");
            mBossNameText = mBossLifeState.GetChildUIScript<Text>("Note");
            mCdTime = mModeView.GetChildUIScript<Text>("TowerState/TimeText");
            mBossFillImg = mBossLifeState.GetChildUIScript<Image>("FillImg");

            mBossRedAlpha = mBossLifeState.GetChildUIScript<CanvasGroup>("Slider/RedKuang");
            mBossRedKuang = mBossLifeState.FindChildObj("Slider/RedKuang");
            if(mBossRedKuang != null)
            {
                mBossRedKuang.SetActive(false);
            }
            mReadyCdView = mModeView.FindChildObj("ReadyCd");
            mCdReady = mModeView.GetChildUIScript<Text>("ReadyCd/Cd");
            mNote = mModeView.GetChildUIScript<Text>("ReadyCd/Note");
            mNote.SetTextById(8);

            //氛围组件
            mNoteContainer = view.FindChildObj("Note");
            mRedBackImgObj = mNoteContainer.FindChildObj("Fail");
            mBlueBackImgObj = mNoteContainer.FindChildObj("Success");
            mRedBackImg = mNoteContainer.GetChildUIScript<Image>("Fail");
            mBlueBackImg = mNoteContainer.GetChildUIScript<Image>("Success");
            mRedFrame = mNoteContainer.FindChildObj("Red");
            mBlueFrame = mNoteContainer.FindChildObj("Blue");
            mNoteText = mNoteContainer.GetChildUIScript<Text>("Text");
            mNoteCanvasGroup = mNoteContainer.GetComponent<CanvasGroup>();


            mMyTeamBigBg = mProcessView.FindChildObj("BulePanel");
            mMyTeamBigPro = mMyTeamBigBg.FindChildObj("MyTeamProcess");
            mOtherTeamBigBg = mProcessView.FindChildObj("RedPanel");
            mOtherTeamBigPro = mOtherTeamBigBg.FindChildObj("OtherTeamProcess");
            mTowerStateContent = mModeView.FindChildObj("TowerState");
            mLeftTowerLogic = new TowerStateLogic(mTowerStateContent.FindChildObj("MyTeamProcess"));
            mRightTowerLogic = new TowerStateLogic(mTowerStateContent.FindChildObj("OtherTeamProcess"));

            GameObject obj = mProcessView.FindChildObj("Point1");
            if(obj != null)
            {
                obj.SetActive2(false);
            }
            obj = mProcessView.FindChildObj("Point3");
            if (obj != null)
            {
                obj.SetActive2(false);
            }

            mEffectPointe = mProcessView.FindChildObj("Point2/ui_tuitaqiangdian_fx");
            
            string childPath = "Point2/WhiteTeamIcon2";
            mPointsImgs.Add(mProcessView.FindChildObj(childPath));
            childPath = "Point2/BlueTeamIcon2";
            mPointsImgs.Add(mProcessView.FindChildObj(childPath));
            childPath = "Point2/RedTeamIcon2";
            mPointsImgs.Add(mProcessView.FindChildObj(childPath));
            

            logic = GameLogic.Instance.mUILogic.mBattleResultRank;
            mCDImage = view.GetChildUIScript<Image>("Cd");

            InitData();
            InitEvent();
            Reset();


        }
        #region EVENT
        void InitEvent()
        {
            E_BattleEvent.sNotifier.Regist("GAME_BOSS_DEAD", OnBossDead);
            E_BattleEvent.sNotifier.Regist("GAME_BOSS_START_CREATE", OnBossStartCreate);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(UpdateTowerHp);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(UpdateGameTime);
        }



        
        private void OnBossStartCreate(ref EventArguments e)
        {
            VMEscortTowerSceneData mSceneData = mGameData.CurFrameBuffer.mSceneData as VMEscortTowerSceneData;
            if (mSceneData != null)
            {
                if(mPVPConfig == null)
                {
                    if(TBL.X_Mode.Data.map.TryGetValue(mSceneData.GameMode, out mPVPConfig))
                    {
                        
                    }
                }
                if(mPVPConfig != null)
                {
                    mBossCreateTime = mPVPConfig.show_time;
                    mCurBossOwerTeamID = (int)(e.param as IntValue);
                    SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(ShowBossCreateTime);
                }

            }
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(PlayBossCreateAudio, 2);
            SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(PlayBossCreateSucAudio, mBossCreateTime);
        }
        private void PlayOccupyFinishedAudio()
        {
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            
            int audioId = 0;
            int curTeamID = mGameData.Player.Model.TeamId;
            if (curTeamID == 0) //A队
            {
                if(mSceneData.OccupyPointsData.Point_TeamA_P >= MAX_RATIO)
                {
                    audioId = 300015;   //我方夺取胜利
                }
                else
                {
                    audioId = 300016;   //敌方占领管卡
                }

            }
            else
            {
                if (mSceneData.OccupyPointsData.Point_TeamB_P >= MAX_RATIO)
                {
                    audioId = 300015;
                }
                else
                {
                    audioId = 300016;
                }
            }
            SimpleSingleton<MAudioManager>.Instance.Play(audioId, GameLogic.Instance.transform);
        }
        private void PlayBossCreateAudio(TimeoutInfo f)
        {
        }
        private void PlayBossCreateSucAudio(TimeoutInfo f)
        {
            SimpleSingleton<MAudioManager>.Instance.Play(300027, GameLogic.Instance.transform);        //Boss出生成功
        }

        private bool ShowBossCreateTime(float t)
        {
            if(view != null && view.IsOpen())
            {
                if(mBossCreateTime <= LFixed.kEpsilon)
                {
                    OnCreateBossEnd();
                    return true;
                }
                mBossCreateTime -= (float)GameConfig.FTime;
                if (mBossNote != null)
                {
                    if (!mBossNote.gameObject.activeSelf)
                    {
                        mBossNote.gameObject.SetActive2(true);
                    }
                    mBossNote.text = GetBossCteateTimeString();
                }
            }
            return false;
        }
        private string GetBossCteateTimeString()
        {
            string str = string.Empty;
            int teamID = mGameData.Player.Model.TeamId;
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            if (teamID == mSceneData.Boss_TeamID)
            {
                string tips = ExtensionMethods.GetStringById(152);
                str = $"{tips}\n{Math.Round(mBossCreateTime)}";
            }
            else
            {
                string tips = ExtensionMethods.GetStringById(153);
                str = $"{tips}\n{Math.Round(mBossCreateTime)}";
            }
            return str;
        }

        private bool UpdateGameTime(float t)
        {
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            if (mSceneData.IsBattleBegin)
            {
                int gameTime = mSceneData.GameTime;
                SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = gameTime;
                string costTimeStr = TimeUtil.FormatTime(gameTime);
                mCdTime.SetText(costTimeStr);
            }
            return false;
        }
        void OnCreateBossEnd()
        {
            BattleTimer.TryRemoveLateTimerHandler(ShowBossCreateTime);
            mBossNote.gameObject.SetActive2(false);
            mBossLifeState.SetActive2(true);
            mBossNameText.SetTextById(71020);
            int curTeamID = mGameData.Player.Model.TeamId;
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            if (curTeamID == mSceneData.Boss_TeamID)   //我方Boss
            {
                mBossSliderImg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "new_mode_boss_progress_bar_blue");
                mBossSliderImg.type = UnityEngine.UI.Image.Type.Filled;
                mBossSliderImg.color = new UnityEngine.Color(19f/255f, 118f/255f, 255f/255f);
                if(curTeamID == 0) //A队
                {
                    mBossBlueRahmen.SetActive2(true);
                    mBossRedRahmen.SetActive2(false);
                }
                else
                {
                    mBossBlueRahmen.SetActive2(false);
                    mBossRedRahmen.SetActive2(true);
                }
            }
            else       //敌方Boss
            {      
                mBossSliderImg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "new_mode_boss_progress_bar_red");
                mBossSliderImg.type = UnityEngine.UI.Image.Type.Filled;
                mBossSliderImg.color = new UnityEngine.Color(212f/255f, 60f/255f, 13f/255f);
            }
            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(UpdateBossHp);
        }
        private bool IsWin(int bastionTeamid)
        {
            int teamid = mGameData.Player.Model.TeamId;
            return bastionTeamid == teamid ? false : true;
        }
        private void InitData()
        {
            mSceneConfig = view.GetData();
            mBeginBattleCD = GetBeginBattleTime(mSceneConfig);
            mGameData = SimpleSingleton<VMCache>.Instance.ViewData;
        }

        public void OnHide()
        {
            UIGlobalFunction.Instance.RemoveBattleCd();
            RemoveEvents();
            Reset();
        }
        private void RemoveEvents()
        {
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                var timer = SimpleSingleton<BattleTimer>.Instance.LateTimer;
                timer.RemoveUpdateHandler(UpdateProcess);
                timer.RemoveUpdateHandler(Update);
                timer.RemoveUpdateHandler(UpdateTowerHp);
                timer.RemoveUpdateHandler(UpdateBossHp);
                timer.RemoveUpdateHandler(UpdateGameTime);
            }

            E_BattleEvent.sNotifier.Remove("GAME_BOSS_DEAD", OnBossDead);
            E_BattleEvent.sNotifier.Remove("GAME_BOSS_START_CREATE", OnBossStartCreate);
        }
      
        #endregion
        public void Start()
        {

        }
        private bool mDisposed = false;
        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            base.Dispose();
            RemoveEvents();
            logic = logic.TryDispose();
            mReadyCdView = mReadyCdView.TryDispose();
            mModeView = mModeView.TryDispose();
            mProcessView = mProcessView.TryDispose();
            mTeamTag = mTeamTag.TryDispose();
            mMyTeamProcessText = mMyTeamProcessText.TryDispose();
            mOhterTeamProcessText = mOhterTeamProcessText.TryDispose();
            mPlayerCount = mPlayerCount.TryDispose();
            mMyTeamProcess = mMyTeamProcess.TryDispose();
            mOtherTeamProcess = mOtherTeamProcess.TryDispose();
            mCvansGrounpProcess = mCvansGrounpProcess.TryDispose();
            mCdReady = mCdReady.TryDispose();
            mNote = mNote.TryDispose();
            mCDImage = mCDImage.TryDispose();
            mBossLifeState = mBossLifeState.TryDispose();
            mBossHpSlider = mBossHpSlider.TryDispose();
            mBossHpText = mBossHpText.TryDispose();
            mBossNameText = mBossNameText.TryDispose();
            mSliderBoss = mSliderBoss.TryDispose();
            mBossFillImg = mBossFillImg.TryDispose();
            mBossRedKuang = mBossRedKuang.TryDispose();
            mBossRedAlpha = mBossRedAlpha.TryDispose();
            mBossBlueRahmen = mBossBlueRahmen.TryDispose();
            mBossRedRahmen = mBossRedRahmen.TryDispose();
            mBossLiveTimeText = mBossLiveTimeText.TryDispose();
            mBossNote = mBossNote.TryDispose();
            //氛围组件
            mNoteContainer = mNoteContainer.TryDispose();
            mRedBackImgObj = mRedBackImgObj.TryDispose();
            mBlueBackImgObj = mBlueBackImgObj.TryDispose();
            mRedFrame = mRedFrame.TryDispose();
            mBlueFrame = mBlueFrame.TryDispose();
            mRedBackImg = mRedBackImg.TryDispose();
            mBlueBackImg = mBlueBackImg.TryDispose();
            mNoteText = mNoteText.TryDispose();
            mNoteCanvasGroup = mNoteCanvasGroup.TryDispose();
            view = view.TryDispose();
            mSceneConfig = mSceneConfig.TryDispose();
            mPVPConfig = mPVPConfig.TryDispose();
            mEffectPointe = mEffectPointe.TryDispose();
            mPointsImgs = mPointsImgs.TryDispose();
            mMyTeamBigBg = mMyTeamBigBg.TryDispose();
            mMyTeamBigPro = mMyTeamBigPro.TryDispose();
            mOtherTeamBigBg = mOtherTeamBigBg.TryDispose();
            mOtherTeamBigPro = mOtherTeamBigPro.TryDispose();

            mTowerStateContent = mTowerStateContent.TryDispose();
            mLeftTowerLogic = mLeftTowerLogic.TryDispose();
            mTowerStateContent = mTowerStateContent.TryDispose();
            mRightTowerLogic = mRightTowerLogic.TryDispose();
            mBossSliderImg = mBossSliderImg.TryDispose();
            mGameData = null;
        }
        public void OnDestroy()
        {
            BattleTimer.TryRemoveLateTimerHandler(Update);
            UIGlobalFunction.Instance.RemoveBattleCd();
            Dispose();
            RemoveEvents();
            logic = null;
            mReadyCdView = null;
            mModeView = null;
            mProcessView = null;
            mTeamTag = null;
            mMyTeamProcessText = null;
            mOhterTeamProcessText = null;
            mPlayerCount = null;
            mMyTeamProcess = null;
            mOtherTeamProcess = null;
            mCvansGrounpProcess = null;
            mCdReady = null;
            mNote = null;
            mCDImage = null;
            mBossLifeState = null;
            mBossHpSlider = null;
            mBossHpText = null;
            mBossNameText = null;
            mSliderBoss = null;
            mBossFillImg = null;
            mBossRedTweener = null;
            mBossRedKuang = null;
            mBossRedAlpha = null;
            mBossBlueRahmen = null;
            mBossRedRahmen = null;
            mBossLiveTimeText = null;
            mBossNote = null;
            //氛围组件
            mNoteContainer = null;
            mRedBackImgObj = null;
            mBlueBackImgObj = null;
            mRedFrame = null;
            mBlueFrame = null;
            mRedBackImg = null;
            mBlueBackImg = null;
            mNoteText = null;
            mNoteCanvasGroup = null;
            view = null;
            mPointsImgs = null;

            mMyTeamBigBg = null;
            mMyTeamBigPro = null;
            mOtherTeamBigBg = null;
            mOtherTeamBigPro = null;

            mTowerStateContent = null;
            mLeftTowerLogic = null;
            mRightTowerLogic = null;

            mCdTime = null;
            mBossSliderImg = null;
        }
        public void StartShow()
        {
            Reset();
            UIGlobalFunction.Instance.ShowBattelBeginCd(mBeginBattleCD,
                    mCdReady, mCDImage, BeginAttack);
            StartRecordBattleTime();
        }
        private void StartRecordBattleTime()
        {
            if (!isStartCheckBattleTime)
            {
                isStartCheckBattleTime = true;
                SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(Update);
            }
        }

        private void OnBossDead(ref EventArguments e)
        {
            BossDeadReset();
            ShowBossDeadNote();
            SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(BeginNextGame, (float)Fix.ToFix(2.5));
        }
        private void BeginNextGame(TimeoutInfoF f)
        {
            if (view != null && view.IsOpen())
            {
                mNote.SetTextById(205);
                mTimeHelper = 0;
                mReadyCdView.SetActive2(true);
                if (mPVPConfig != null)
                {
                    mBeginBattleCD = Fix.ToFix(mPVPConfig.restart_time);
                }
                mCdReady.text = ((int)mBeginBattleCD).ToString();
                mCdReady.gameObject.SetActive2 (true);
                UIGlobalFunction.Instance.ShowBattelBeginCd(mBeginBattleCD, mCdReady, mCDImage, BeginAttack);

                StartRecordBattleTime();  
            }
        }
        void ShowBossDeadNote()
        {
            string mBossStr = ExtensionMethods.GetStringById(71020);
            string mBossNoteStr = ExtensionMethods.GetStringById(917);
            mBossNoteStr = string.Format(mBossNoteStr, mBossStr);       
            mBossNote.SetText(mBossNoteStr);
            mBossNote.gameObject.SetActive(true);
            ChangeNoteAndBackImg();
        }

        private bool Update(float t)
        {
            SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime += (float)GameConfig.FTime;
            return false;
        }

        private void CheckTeamProcess()
        {
            float selfPercent = 0;
            float otherPercent = 0;
            var curTeamID = mGameData.Player.Model.TeamId;
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            if (curTeamID == 0)  //A队
            {
                selfPercent = mSceneData.OccupyPointsData.Point_TeamA_P;
                otherPercent = mSceneData.OccupyPointsData.Point_TeamB_P;
            }
            else
            {
                selfPercent = mSceneData.OccupyPointsData.Point_TeamB_P;
                otherPercent = mSceneData.OccupyPointsData.Point_TeamA_P;
            }

            if (selfPercent > otherPercent && selfPercent != 0)
            {
                if (true == CanChangeLeft)
                {
                    CanChangeLeft = false;
                    CanChangeRight = true;
                    if (mIsFirstBig)
                    {               
                        mIsFirstBig = false;
                    }
                }
            }
            else if (otherPercent > selfPercent && otherPercent != 0)
            {
                if (true == CanChangeRight)
                {
                    CanChangeLeft = true;
                    CanChangeRight = false;
                    if (mIsFirstBig)
                    {
                        mIsFirstBig = false;
                    }
                }
            }

            mMyTeamProcessText.SetTextById(7010, ((int)selfPercent).ToString());
            mOhterTeamProcessText.SetTextById(7010, ((int)otherPercent).ToString());

            if (selfPercent > otherPercent)
            {
                if (mLastLeftPro != selfPercent && selfPercent - mLastLeftPro > 0.8)
                {
                    mLastLeftPro = selfPercent;
                    Sequence sapenceL = DOTween.Sequence();
                    sapenceL.Append(mMyTeamProcessText.transform.DOScale(Vector3.one * 1.2f, 0.12f));
                    sapenceL.Append(mMyTeamProcessText.transform.DOScale(Vector3.one, 0.08f));
                }
            }
            else if (otherPercent > selfPercent)
            {
                if (mLastRightPro != otherPercent && otherPercent - mLastRightPro > 0.8)
                {
                    mLastRightPro = otherPercent;
                    Sequence sapenceL = DOTween.Sequence();
                    sapenceL.Append(mOhterTeamProcessText.transform.DOScale(Vector3.one * 1.2f, 0.12f));
                    sapenceL.Append(mOhterTeamProcessText.transform.DOScale(Vector3.one, 0.08f));
                }
            }

            mMyTeamProcess.fillAmount = selfPercent * 0.01f;
            mOtherTeamProcess.fillAmount = otherPercent * 0.01f;
        }

        private void ShowPointOwerIcon(List<GameObject> list, int iconIdx)
        {
            GameObject img;
            for (int i = 0; i < list.Count; i++)
            {
                img = list[i];
                if(i == iconIdx)
                {
                    if(img.activeSelf == false)
                    {
                        if(iconIdx == 1 || iconIdx == 2) //每次占领激活一次夺取粒子特效
                        {
                            if(null != mEffectPointe)
                            {
                                mEffectPointe.SetActive2(false);
                                mEffectPointe.SetActive2(true);
                            }
                        }
                        img.SetActive2(true);
                    }
                }
                else
                {
                    if (img.activeSelf == true)
                    {
                        img.SetActive2(false);
                    }
                }
            }
        }
        private bool UpdateProcess(float t)
        {
            if (view != null && view.IsOpen())
            {       
                CheckTeamProcess();
                UpdateBattlePlayerCount();

                VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
                if(mSceneData.OccupyPointsData.Point_TeamA_P >= MAX_RATIO || mSceneData.OccupyPointsData.Point_TeamB_P >= MAX_RATIO)
                {
                    HideProcessView();
                    PlayOccupyFinishedAudio();
                    return true;
                }
            }
            return false;
        }

        private bool UpdateBossHp(float t)
        {
            if(view != null && view.IsOpen())
            {
                VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
                int totalHp = mSceneData.BossCurHP;
                int maxHp = mSceneData.BossTotalHP;
                float percent = (float)totalHp / maxHp;
                if (mBossLastHp != totalHp)
                {
                    mBossLastHp = totalHp;
                    mBossHpText.text = totalHp + "/" + maxHp;
                    if (mBossHpSlider != null)
                    {
                        mBossHpSlider.value = percent;
                    }

                    if (percent <= 0.3 && mBossRedTweener == null)
                    {
                        if (!mBossRedKuang.activeSelf)
                        {
                            mBossRedKuang.SetActive2(true);
                        }
                        mBossRedTweener = DOTween.Sequence();
                        mBossRedTweener.Append(mBossRedAlpha.DOFade(0f, 1f, 0.3f));
                        mBossRedTweener.Append(mBossRedAlpha.DOFade(1f, 0f, 0.3f));
                        mBossRedTweener.SetLoops(-1);
                    }
                }

                mSliderBoss.value = mSceneData.BossLiveTimeRatio;
                mBossLiveTimeText.text = mSceneData.BossLiveTime + "s";
                mBossFillImg.fillAmount = mSceneData.BossLiveTime/60.0f;

                if(percent <= 0 && mBossRedTweener != null)
                {
                    mBossRedKuang.SetActive(false);
                    mBossRedTweener.Kill(false);
                    mBossRedTweener = null;
                }
            }
            return false;
        }

        private bool UpdateTowerHp(float t)
        {
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            if(mLeftTowerLogic != null)
            {
                mLeftTowerLogic.UpdateHp(mSceneData.BastionA_HP_P);
                mRightTowerLogic.UpdateHp(mSceneData.BastionB_HP_P);
            }
            return false;
        }

        private void HideProcessView()
        {
            if(mProcessView != null)
            {
                mProcessView.SetActive2(true);
                mProcessView.transform.DOScale(0.5f, 0.6f).SetDelay(1f);
                if(null != mCvansGrounpProcess)
                {
                    Tweener tweener = mCvansGrounpProcess.DOFade(1, 0, 0.6f);
                    tweener.OnComplete(OnHideProcessEnd);
                }
            }
        }
        private void OnHideProcessEnd()
        {
            if (mProcessView != null)
            {
                mProcessView.SetActive2(false);
            }
        }
        //根据玩家阵营更新管卡所属玩家数量
        private void UpdateBattlePlayerCount()
        {
            VMEscortTowerSceneData mSceneData = (VMEscortTowerSceneData)mGameData.CurFrameBuffer.mSceneData;
            int ATeamCount = mSceneData.Point_TeamA_Count;
            int BTeamCount = mSceneData.Point_TeamB_Count;
            int sefTeamID = mGameData.Player.Model.TeamId;
            bool isATeam = (sefTeamID == 0);
            if (isATeam)
            {
                if (ATeamCount > BTeamCount)
                {
                    mPlayerCount.SetText(ATeamCount.ToString());
                    ShowPointOwerIcon(mPointsImgs, 1);
                }
                else if (BTeamCount > ATeamCount)
                {
                    mPlayerCount.SetText(BTeamCount.ToString());
                    ShowPointOwerIcon(mPointsImgs, 2);
                }
                else
                {
                    mPlayerCount.SetText(string.Empty);
                    ShowPointOwerIcon(mPointsImgs, 0);
                }
            }
            else
            {
                if (BTeamCount > ATeamCount)
                {
                    mPlayerCount.SetText(BTeamCount.ToString());
                    ShowPointOwerIcon(mPointsImgs, 1);
                }
                else if (ATeamCount > BTeamCount)
                {
                    mPlayerCount.SetText(ATeamCount.ToString());
                    ShowPointOwerIcon(mPointsImgs, 2);
                }
                else
                {
                    mPlayerCount.SetText(string.Empty);
                    ShowPointOwerIcon(mPointsImgs, 0);
                }
            }
        }


        private void BeginAttack()
        {
            E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
            UIGlobalFunction.Instance.RemoveBattleCd();
            SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
            mIsBattelBegin = true;
            mTimeHelper = 0; 
            mReadyCdView.SetActive2(false);
            mNoteText.SetTextById(188);
            ChangeNoteAndBackImg();
            mProcessView.SetActive2(true);
            mProcessView.transform.localScale = Vector3.one * 1.2f;
            mProcessView.transform.DOScale(0.95f, 0.3f);    
            mProcessView.transform.DOScale(1, 0.1f).SetDelay(0.3f);

            if (null != mCvansGrounpProcess)
            {
                mCvansGrounpProcess.DOFade(0.5f, 1, 0.3f);
            }

            SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(UpdateProcess);
            if (!havePlayedBeginAudio)
            {
                havePlayedBeginAudio = true;
                SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(PlayOccupyAudio, 2);
            }
            else
            {
                PlayOccupyAudio(null);
            }
        }

        private void PlayOccupyAudio(TimeoutInfo t)
        {
        }
        protected void ChangeNoteAndBackImg()
        {
            mNoteContainer.SetActive2(true);
            mNoteText.gameObject.SetActive2(true);
            ShowTopNoteBgEffect();
        
            mNoteText.transform.localScale = Vector3.one * 0.8f;
            mNoteText.transform.DOScale(Vector3.one * 1.2f, 0.2f);
            mNoteText.transform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);
            SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(HideNote, (float)Fix.ToFix(2));
        }
        private void HideNote(TimeoutInfoF f)
        {
            if (null != mNoteCanvasGroup)
            {
                mNoteCanvasGroup.DOFade(1f, 0.5f, 0.2f);
            }
            SimpleSingleton<BattleTimer>.Instance.DriverTimerUI.SetTimeout(ResetNote, (float)LFixed._02);
        }
        private void ResetNote(TimeoutInfoF t)
        {
            if (view != null && view.IsOpen())
            { 
                if(mNoteCanvasGroup != null)
                {
                    mNoteCanvasGroup.alpha = 1;
                }
                mNoteContainer.SetActive2(false);
                mRedBackImgObj.SetActive2(false);
                mBlueBackImgObj.SetActive2(false);
                mRedFrame.SetActive2(false);
                mBlueFrame.SetActive2(false);
            }
        }
        public void ShowTopNoteBgEffect()
        {
            mBlueBackImgObj.SetActive2(false);
            mBlueBackImgObj.SetActive2(true); 
        }
        private void ResetProcessView()
        {
            mCvansGrounpProcess.alpha = 1;
            mProcessView.transform.localScale = Vector3.one;
            mPlayerCount.SetText(string.Empty);
            mMyTeamBigPro.transform.localScale = Vector3.one;
            mMyTeamBigBg.transform.localScale = Vector3.one;
            mOtherTeamBigBg.transform.localScale = Vector3.one;
            mOtherTeamBigPro.transform.localScale = Vector3.one;
            if (mLastLeftPos.x != 0)
                mMyTeamProcessText.transform.position = mLastLeftPos;
            if (mLastRightPos.x != 0)
                mOhterTeamProcessText.transform.position = mLastRightPos;
        }
        public void BossDeadReset()
        {
            mModeView.SetActive2(true);
            mProcessView.SetActive2(false);
            ResetProcessView();
            mBossFillImg.fillAmount = 1;
            mBossLifeState.SetActive2(false);
            mBeginBattleCD = GetBeginBattleTime(mSceneConfig);
            mIsBattelBegin = false;
        }
        public LFixed GetBeginBattleTime(TBL.X_Mode.Data.Values data)
        {
            if (!SimpleSingleton<GuideManager>.Instance.IsInBattleGuide && data != null)
            {
                return Fix.ToFix(data.ReadyTime);
            }
            else
            {
                return LFixed.zero;
            }
        }
        public void Reset()
        {
            mModeView.SetActive2(true);
            mProcessView.SetActive2(false);
            ResetProcessView();
           
            mBossLifeState.SetActive2(false);
            mReadyCdView.SetActive2(true);
            mBeginBattleCD = GetBeginBattleTime(mSceneConfig);
            mNote.SetTextById(8);
            mBossFillImg.fillAmount = 1;
            mIsBattelBegin = false;
            mTimeHelper = 0;

            if (!mCdReady.gameObject.activeSelf)
            {
                mCdReady.gameObject.SetActive2(true);
            }
            mCdReady.text = ((int)mBeginBattleCD).ToString();
        }
    }
}
