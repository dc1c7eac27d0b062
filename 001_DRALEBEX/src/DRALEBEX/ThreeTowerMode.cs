/*
 * Drives the battle HUD for a mode with two team towers, three capture points and a boss. Init
 * builds the mode prefab under the view, caches its child widgets, loads the scene config and
 * registers OnUpdateViewInfo on the BattleTimer late timer. On each tick that handler reads the
 * current frame's VMThreeEscortTowerSceneData. Before the battle starts it shows the ready
 * countdown and calls ExecuteBattleBegin once IsBattleBegin turns true; after that it refreshes
 * tower HP, capture progress, boss HP and game time, then acts on BossCurStatus. On boss death the
 * HUD is reset and BeginNextGame runs a local countdown through BeginBattleReadyCD until
 * ExecuteBattleBegin is called again. Dispose runs once, cancels pending timeouts and then
 * OnDestroy releases every cached reference.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using DG.Tweening;
using TBL.X_Mode;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// 三塔模式
	/// </summary>
	public class ThreeTowerMode : BaseGameSceneTop, IntefaceGameMode
	{
		//模式状态界面
		private PanelBattleSceneTopView view;

		//静态信息
		private Data.Values mSceneConfig;

		/// <summary>
		/// Looked up lazily from TBL.X_Mode.Data.map by the frame's game mode the first time a boss
		/// starts creation; only its show_time is read.
		/// </summary>
		private Data.Values mPVPConfig;

		//排名界面
		private PanelBattleResultRankLogic logic;
		private GameObject mModeObj;
		private GameObject mReadyCdView;
		/// <summary>
		/// Big countdown number; UpdateBattleBeginCD hides it once the value is 5 or less.
		/// </summary>
		private Text mCdReady;
		private Text mNote;
		private Text mCdTime;

		private LFixed mGameCostTime = LFixed.zero;
		private bool isGameBegin;

		//阵营进度条
		private GameObject mProcessObj;

		//我方进度条
		private Image mMyTeamProcess;
		/// <summary>
		/// Percentage label for the player's team; written through mMyTeamProcessTextTool, not
		/// directly.
		/// </summary>
		private Text mMyTeamProcessText;
		private UITextNumberTool mMyTeamProcessTextTool;

		//敌方进度条
		private Image mOtherTeamProcess;
		private Text mOhterTeamProcessText;
		private UITextNumberTool mOhterTeamProcessTextTool;
		private CanvasGroup mCvansGrounpProcess;

		//进度点
		private GameObject[] mEffectPoints = new GameObject[3];

		/// <summary>
		/// One inner list per capture point, each filled in Init in the order white, blue, red, so
		/// list index equals the iconIdx 0, 1, 2 used by ShowPointOwerIcon.
		/// </summary>
		private List<List<GameObject>> mPointsImgs = new List<List<GameObject>>(3);
		private Text[] mPointText = new Text[3];
		/// <summary>
		/// Point label colour while a point has no owner; mOnOccupyPointColor (white) is used once
		/// either team owns it.
		/// </summary>
		private Color mNormalPointColor = new Color(4 / 255f, 41 / 255f, 50 / 255f);
		private Color mOnOccupyPointColor = new Color(255 / 255f, 255 / 255f, 255 / 255f);
		/// <summary>
		/// mEnemyColor and mMyTeamColor tint the boss note's outline and shadow, depending on
		/// whether the boss belongs to the player's team.
		/// </summary>
		private Color mEnemyColor = new Color(215 / 255f, 14 / 255f, 27 / 255f);
		private Color mMyTeamColor = new Color(0 / 255f, 45 / 255f, 137 / 255f);

		//Boss活动时间
		private GameObject mBossLifeState;

		/// <summary>
		/// Fill area whose width is 309 at full boss HP and is scaled by the HP ratio in
		/// UpdateBossHp.
		/// </summary>
		private RectTransform mBossHpSlider;
		private Text mBossHpText;
		private Text mBossNameText;
		private Slider mSliderBoss;
		private Image mBossFillImg;
		private Image mBossSliderImg;
		/// <summary>
		/// Looping red-frame pulse; non-null means it is running. UpdateBossHp creates it at 30% HP
		/// or less and kills it at 0 HP.
		/// </summary>
		private Sequence mBossRedTweener;
		private GameObject mBossRedKuang;
		private CanvasGroup mBossRedAlpha;
		/// <summary>
		/// Fed the player's own tower HP on every battle update.
		/// </summary>
		private ThreeTowerBeAttackedNoter mThreeTowerBeAttackerNoter;

		private GameObject mBossBlueRahmen;
		private GameObject mBossRedRahmen;
		private Text mBossLiveTimeText;

		//出生提示
		private Text mBossNote;
		private Outline mBossNoteOutLine;
		private Shadow mBossNoteShadow;

		private Image mCDImage;


		//Note
		protected GameObject mNoteContainer;
		protected GameObject mRedBackImgObj;
		protected GameObject mBlueBackImgObj;
		protected GameObject mRedFrame;
		protected GameObject mBlueFrame;
		protected Image mRedBackImg;
		protected Image mBlueBackImg;
		protected Text mNoteText;
		protected CanvasGroup mNoteCanvasGroup;

		/// <summary>
		/// Seconds left in the ready countdown. It is set from config in InitData, Reset and
		/// BossDeadReset, replaced by the scene's reset time in BeginNextGame, and reduced per tick
		/// by BeginBattleReadyCD.
		/// </summary>
		private float mBeginBattleCD;
		private float mTimeHelper;
		private bool havePlayedBeginAudio = false;
		private Vector3 mLastLeftPos;
		private Vector3 mLastRightPos;
		/// <summary>
		/// Lead flags: once the player's team takes the lead CanChangeLeft is cleared and
		/// CanChangeRight set, so that branch fires again only after the lead changes hands.
		/// </summary>
		private bool mIsFirstBig = true;
		private bool CanChangeLeft = true;
		private bool CanChangeRight = true;

		/// <summary>
		/// Ratios at which each side's number last pulsed; used to require a minimum gain before
		/// the next pulse.
		/// </summary>
		private float mLastRightPro = 0;
		private float mLastLeftPro = 0;

		private GameObject mMyTeamBigBg;
		private GameObject mMyTeamBigPro;
		private GameObject mOtherTeamBigBg;
		private GameObject mOtherTeamBigPro;

		//左右双方的塔状态显示
		private GameObject mTowerStateContent;

		/// <summary>
		/// Left always shows the player's team and right the opposing team, whichever of A or B
		/// that is.
		/// </summary>
		private TowerStateLogic mLeftTowerLogic;
		private TowerStateLogic mRightTowerLogic;

		//Boss出生动画
		private GameObject mBlueBoosBorn;
		private GameObject mBlueBossDeath;
		private GameObject RedBoosBorn;
		private GameObject RedBossDeath;

		//开始游戏第一次过渡
		private bool mIsInBattle = false;

		/// <summary>
		/// Last whole countdown second drawn. Because it starts at 0, a first call with time 0
		/// changes nothing.
		/// </summary>
		private int mBattleBeginCD = 0;
		/// <summary>
		/// These two flags make OnBossCreateEnd and OnBossDead run once per boss cycle even though
		/// their statuses repeat every frame; each handler clears the other's flag.
		/// </summary>
		private bool mIsBeenCreate = false;
		private bool mIsBeenDead = false;

		/// <summary>
		/// Panels whose width shows capture progress; CheckTeamProcess sizes them up to MaxLenth.
		/// </summary>
		private RectTransform mRedMask;
		private RectTransform mBlueMask;
		/// <summary>
		/// View-model cache for the player and the current frame; OnUpdateViewInfo re-fetches it
		/// until the player model exists.
		/// </summary>
		GameViewData mGameData = null;

		/// <summary>
		/// Only stores the view; Init must run before any other member, because every widget is
		/// looked up there.
		/// </summary>
		public ThreeTowerMode(PanelBattleSceneTopView gameSceneView)
		{
			view = gameSceneView;
		}

		public void Init()
		{
			// Instantiates the mode prefab under the view; every later lookup in Init except the
			// note container and Cd image is relative to it.
			mModeObj = CreateModeUI(UIPanelPrefabPathConfig.THREE_TOWER_MODE_VIEW, view.transform);
			mProcessObj = mModeObj.FindChildObj("Process");
			mCvansGrounpProcess = mProcessObj.GetComponent<CanvasGroup>();
			mMyTeamProcessText = mProcessObj.GetChildUIScript<Text>("MyTeamProcessText");
			mMyTeamProcessTextTool = new UITextNumberTool(mMyTeamProcessText, string.Empty, 7010);

			mOhterTeamProcessText = mProcessObj.GetChildUIScript<Text>("OtherTeamProcessText");
			mOhterTeamProcessTextTool = new UITextNumberTool(mOhterTeamProcessText, string.Empty, 7010);

			mMyTeamProcess = mProcessObj.GetChildUIScript<Image>("BulePanel/MyTeamProcess");
			mOtherTeamProcess = mProcessObj.GetChildUIScript<Image>("RedPanel/OtherTeamProcess");
			mBlueMask = mProcessObj.GetChildUIScript<RectTransform>("BulePanel");
			mRedMask = mProcessObj.GetChildUIScript<RectTransform>("RedPanel");
			//Note
			mNoteContainer = view.FindChildObj("Note");
			mRedBackImgObj = mNoteContainer.FindChildObj("Fail");
			mBlueBackImgObj = mNoteContainer.FindChildObj("Success");
			mRedBackImg = mNoteContainer.GetChildUIScript<Image>("Fail");
			mBlueBackImg = mNoteContainer.GetChildUIScript<Image>("Success");
			mRedFrame = mNoteContainer.FindChildObj("Red");
			mBlueFrame = mNoteContainer.FindChildObj("Blue");
			mNoteText = mNoteContainer.GetChildUIScript<Text>("Text");
			mNoteCanvasGroup = mNoteContainer.GetComponent<CanvasGroup>();

			//战斗结果界面
			logic = GameLogic.Instance.mUILogic.mBattleResultRank;

			mCDImage = view.GetChildUIScript<Image>("Cd");

			mBossLifeState = mModeObj.FindChildObj("Boss");
			mBossHpSlider = mBossLifeState.GetChildUIScript<RectTransform>("Slider/Fill Area");
			mSliderBoss = mBossLifeState.GetChildUIScript<Slider>("Slider2");

			mBossHpText = mBossLifeState.GetChildUIScript<Text>("BossHpText");

			mBossRedRahmen = mBossLifeState.FindChildObj("BossHead/RedRahmen");
			mBossBlueRahmen = mBossLifeState.FindChildObj("BossHead/BlueRahmen");
			mBossLiveTimeText = mBossLifeState.GetChildUIScript<Text>("TimeBackGround/TimeText");

			mBossNote = mModeObj.GetChildUIScript<Text>("BossNote");
			mBossNoteOutLine = mBossNote.GetComponent<Outline>();
			mBossNoteShadow = mBossNote.GetComponent<Shadow>();
			mBossNameText = mBossLifeState.GetChildUIScript<Text>("Note");
			mBossFillImg = mBossLifeState.GetChildUIScript<Image>("FillImg");
			mBossSliderImg = mBossLifeState.GetChildUIScript<Image>("Slider/Fill Area/Fill");
			mBossRedAlpha = mBossLifeState.GetChildUIScript<CanvasGroup>("Slider/RedKuang");
			mBossRedKuang = mBossLifeState.FindChildObj("Slider/RedKuang");
			if (null != mBossRedKuang)
			{
				mBossRedKuang.SetActive2(false);
			}

			//大佬进度条相关的显示元素
			mMyTeamBigBg = mProcessObj.FindChildObj("BulePanel");
			mMyTeamBigPro = mProcessObj.FindChildObj("BuleProgressBg");
			mOtherTeamBigBg = mProcessObj.FindChildObj("RedPanel");
			mOtherTeamBigPro = mProcessObj.FindChildObj("RedProgressBg");

			//双方塔状态
			mTowerStateContent = mModeObj.FindChildObj("TowerState");
			var leftTowerViewObj = mTowerStateContent.FindChildObj("MyTeamProcess");
			var otherTowerViewObj = mTowerStateContent.FindChildObj("OtherTeamProcess");
			// Each TowerStateLogic wraps one side's tower HP display.
			mLeftTowerLogic = new TowerStateLogic(leftTowerViewObj);
			mRightTowerLogic = new TowerStateLogic(otherTowerViewObj);

			mReadyCdView = mModeObj.FindChildObj("ReadyCd");
			mCdReady = mReadyCdView.GetChildUIScript<Text>("Cd");
			mNote = mReadyCdView.GetChildUIScript<Text>("Note");

			mCdTime = mModeObj.GetChildUIScript<Text>("TowerState/TimeText");

			mThreeTowerBeAttackerNoter = new ThreeTowerBeAttackedNoter();
			mThreeTowerBeAttackerNoter.Init(mTowerStateContent);

			var animationObj = mModeObj.FindChildObj("BossTip");
			this.mBlueBoosBorn = animationObj.FindChildObj("boss_birth_blue");
			this.mBlueBossDeath = animationObj.FindChildObj("boss_death_blue");
			this.RedBoosBorn = animationObj.FindChildObj("boss_birth_red");
			this.RedBossDeath = animationObj.FindChildObj("boss_death_red");

			//设定战前显示文本
			mNote.SetTextById(8);

			//UI Var
			var child = string.Empty;

			//进度点
			mPointsImgs.Add(new List<GameObject>(3));
			mPointsImgs.Add(new List<GameObject>(3));
			mPointsImgs.Add(new List<GameObject>(3));
			// Builds paths such as Point1/WhiteTeamIcon1 for each of the three points. The white,
			// blue, red add order is what ShowPointOwerIcon's index relies on.
			for (int i = 0; i < 3; ++i)
			{
				var idx = i + 1;
				child = "Point" + idx + "/WhiteTeamIcon" + idx;
				mPointsImgs[i].Add(mProcessObj.FindChildObj(child));
				child = "Point" + idx + "/BlueTeamIcon" + idx;
				mPointsImgs[i].Add(mProcessObj.FindChildObj(child));
				child = "Point" + idx + "/RedTeamIcon" + idx;
				mPointsImgs[i].Add(mProcessObj.FindChildObj(child));

				child = "Point" + idx + "/Text";
				mPointText[i] = mProcessObj.GetChildUIScript<Text>(child);

				// Per-point effect, replayed when a point gains an owner.
				child = "Point" + idx + "/ui_tuitaqiangdian_fx";
				mEffectPoints[i] = mProcessObj.FindChildObj(child);
			}

			// Config and view model are loaded before the per-frame handler is registered.
			// StartShow's Reset also needs mSceneConfig.
			InitData();
			InitEvents();
		}

		// Data
		private void InitData()
		{
			// Scene config whose ReadyTime becomes the initial countdown via GetBeginBattleTime.
			mSceneConfig = view.GetData();
			mBeginBattleCD = (float) GetBeginBattleTime(mSceneConfig);
			mGameData = SimpleSingleton<VMCache>.Instance.ViewData;
		}

		//更新塔状态
		private void UpdateBastionHpInfo(VMThreeEscortTowerSceneData data)
		{
			// Maps bastions A and B to left and right by the player's team. For example, with
			// player team 1 and BastionA_TeamID 0, the left bar gets BastionB_HP_P and the right
			// gets BastionA_HP_P.
			var playerView = mGameData.Player;
			float hpA = 0;
			float hpB = 0;
			if (null != playerView && null != playerView.Model)
			{
				if (null != mLeftTowerLogic)
				{
					var teamId = playerView.Model.TeamId;
					var bLeftTeamIsA = (teamId == data.BastionA_TeamID);
					hpA = (bLeftTeamIsA) ? data.BastionA_HP_P : data.BastionB_HP_P;
					hpB = (bLeftTeamIsA) ? data.BastionB_HP_P : data.BastionA_HP_P;
					mLeftTowerLogic.UpdateHp(hpA);
					mRightTowerLogic.UpdateHp(hpB);
				}
				// Receives hpA, which after the swap above is always the player's own tower.
				if (null != mThreeTowerBeAttackerNoter)
				{
					mThreeTowerBeAttackerNoter.Update(hpA);
				}
			}
		}

		/// <summary>
		/// High-water marks of each side's capture ratio, so the bars never shrink within a round;
		/// zeroed when a capture completes.
		/// </summary>
		private float mLeftRatio;
		private float mRightRatio;
		/// <summary>
		/// A team whose percentage is at or above this value counts as the one that completed the
		/// capture in PlayOccupyFinishedAudio.
		/// </summary>
		private float MAX_RATIO = 99;

		//更新两队争夺进度
		private int MaxLenth = 196;

		/// <summary>
		/// Occupy_Team_ID of -1 means the points are still contested, so bars and point icons
		/// update. Any other value means a team has captured, and the one-shot transition plays.
		/// </summary>
		private void UpdateOccupyProcess(VMThreeEscortTowerSceneData data)
		{
			if (view != null && view.IsOpen())
			{
				//正在占领点
				if (data.OccupyPointsData.Occupy_Team_ID != -1)
				{
					// mInitBossStage is set on the first captured frame and cleared on any
					// contested frame, so the fade, audio and effect run once per capture.
					if (!mInitBossStage)
					{
						mInitBossStage = true;
						if (null != mCvansGrounpProcess)
						{
							// Fades the progress group and deactivates the whole bar when the
							// tween completes.
							mCvansGrounpProcess
								.DOFade(1f, 0.5f, 0.3f)
								.OnComplete(() => { mProcessObj.SetActive2(false); });
						}

						PlayOccupyFinishedAudio(data);
						ShowEffectOnOccupyEnd(data);
						// Clears the high-water marks so the next round's bars can grow again from
						// zero.
						mLeftRatio = 0;
						mRightRatio = 0;
					}
				}
				else
				{
					mInitBossStage = false;
					CheckTeamProcess(data);
					//更新各据点占领状态
					CheckPointState(data);
				}
			}
		}

		private void ShowEffectOnOccupyEnd(VMThreeEscortTowerSceneData data)
		{
			// Plays the status-change effect on the blue panel when the boss belongs to the
			// player's team, and on the red panel otherwise.
			byte playerModelTeamId = mGameData.Player.Model.TeamId;

			var isMyTeam = playerModelTeamId == data.Boss_TeamID;
			var effectParentTransform = (isMyTeam) ? mBlueMask.transform : mRedMask.transform;

			SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.CarModeStatusChangeEffect,
				effectParentTransform);
		}

		private void UpdateGameTime(int time)
		{
			// Also publishes the elapsed time to global data before formatting it for the label.
			SimpleSingleton<DataManager>.Instance.GlobalData.BattleCostTime = time;
			string timeStr = TimeUtil.FormatTime(time, 1u);
			mCdTime.SetText(timeStr);
		}

		/// <summary>
		/// Last boss HP drawn. Text, width and pulse start only run when HP changes; zeroing it on
		/// death makes the next boss's first value redraw.
		/// </summary>
		private int mBossLastHp;
		private bool mInitBossStage;

		/// <summary>
		/// 更新Boss 进度条
		/// </summary>
		/// <param name="data"></param>
		private void UpdateBossHp(VMThreeEscortTowerSceneData data)
		{
			// Turns HP into a 0..1 ratio, treating a total of 0 or less as full. Example: 300 of
			// 1000 gives 0.3, a width of 92.7 of 309, and starts the red pulse.
			if (view != null && view.IsOpen())
			{
				int hp = data.BossCurHP;
				float hpTotal = data.BossTotalHP;
				float length;
				if (hpTotal <= 0)
				{
					length = 1;
				}
				else
				{
					length = hp / hpTotal;
				}

				if (mBossLastHp != hp)
				{
					mBossLastHp = hp;
					mBossHpText.text = string.Format("{0}/{1}", hp, (int) hpTotal);
					mBossHpSlider.sizeDelta = new Vector2(309 * length, mBossHpSlider.sizeDelta.y);

					// The null check keeps one pulse sequence alive instead of stacking a new one
					// on each HP change.
					if (length <= 0.3f && mBossRedTweener == null)
					{
						if (!mBossRedKuang.activeSelf)
						{
							mBossRedKuang.SetActive(true);
						}

						mBossRedTweener = DOTween.Sequence();
						mBossRedTweener.Append(mBossRedAlpha.DOFade(0f, 1f, 0.3f));
						mBossRedTweener.Append(mBossRedAlpha.DOFade(1f, 0f, 0.3f));
						// A loop count of -1 makes DOTween repeat the two fades indefinitely until
						// Kill.
						mBossRedTweener.SetLoops(-1);
					}
				}

				// The live-time slider, text and fill update every call, whether or not HP
				// changed.
				mSliderBoss.value = data.BossLiveTimeRatio;

				mBossLiveTimeText.text = data.BossLiveTime + "s";
				mBossFillImg.fillAmount = data.BossLiveTimeRatio;

				// This check sits outside the HP-change block, so the pulse is stopped on any call
				// once HP is 0 or less.
				if (length <= 0 && mBossRedTweener != null)
				{
					mBossRedKuang.SetActive(false);
					mBossRedTweener.Kill(false);
					mBossRedTweener = null;
				}
			}
		}

		/// <summary>
		/// Per-tick handler on the late timer. It always returns false, whereas BeginBattleReadyCD
		/// on the same timer returns true only when its countdown ends.
		/// </summary>
		private bool OnUpdateViewInfo(float t)
		{
			// Skips the frame and retries the cache until a player model exists; every later step
			// reads the player's TeamId.
			if (mGameData == null || mGameData.Player == null ||
			    mGameData.Player.Model == null)
			{
				mGameData = SimpleSingleton<VMCache>.Instance.ViewData;
				return false;
			}
			var sceneData = mGameData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;

			if (mIsInBattle)
			{
				//显示塔血条
				//显示占领进度条
				//更新Boss

				UpdateBattleData(sceneData);
			}
			else
			{
				// The first frame with IsBattleBegin true fires ExecuteBattleBegin. Setting
				// mIsInBattle afterwards routes every later frame to UpdateBattleData.
				if (mIsInBattle != sceneData.IsBattleBegin)
				{
					ExecuteBattleBegin();
				}

				//战斗开始倒计时阶段
				mIsInBattle = sceneData.IsBattleBegin;
				// This countdown comes from the scene data, not from this class's mBeginBattleCD
				// field.
				UpdateBattleBeginCD(sceneData.mBeginBattleCD);
			}
			return false;
		}

		/// <summary>
		/// Tower HP, capture progress, boss HP and time are refreshed before the boss status is
		/// handled, so status handlers see an up-to-date HUD.
		/// </summary>
		private void UpdateBattleData(VMThreeEscortTowerSceneData sceneData)
		{
			UpdateBastionHpInfo(sceneData);

			UpdateOccupyProcess(sceneData);

			UpdateBossHp(sceneData);
			UpdateGameTime(sceneData.GameTime);
			// Following the existing comments: 1 starts creation, 2 and 3 show the creation
			// countdown, 4 and 5 finish creation, and 7 handles death. Any other value does
			// nothing here.
			switch (sceneData.BossCurStatus)
			{
				case 1:
					//Boss生成开始
					OnBossStartCreate(sceneData);

					break;
				case 7:
					OnBossDead(sceneData);
					break;
				case 2:
				case 3:
					//Boss生成准备
					ShowBossCreateTime(sceneData);
					break;
				case 4:
				case 5:
					//Boss生成结束
					OnBossCreateEnd(sceneData);
					break;
			}
		}

		/// <summary>
		/// The handler is registered only if a BattleTimer instance already exists; otherwise the
		/// HUD receives no per-frame updates.
		/// </summary>
		private void InitEvents()
		{
			if (SimpleSingleton<BattleTimer>.HasInstance())
			{
				SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(OnUpdateViewInfo);
			}
		}

		private void RemoveEvents()
		{
			// Removes both per-frame handlers; the Try form tolerates a handler that was never
			// added.
			BattleTimer.TryRemoveLateTimerHandler(OnUpdateViewInfo);
			BattleTimer.TryRemoveLateTimerHandler(BeginBattleReadyCD);
		}

		/// <summary>
		/// Set once by Dispose; OnBossStartCreate and OnBossDead return immediately after that.
		/// </summary>
		private bool mDispose;
		private float mBossCreateTime;
		private int mCurBossOwerTeamID;

		/// <summary>
		/// Status 1 handler: it tints the boss note, replays the birth animation for the owning
		/// side and schedules PlayBossCreateAudio after 2 seconds.
		/// </summary>
		private void OnBossStartCreate(VMThreeEscortTowerSceneData sceneData)
		{
			if (mDispose)
			{
				return;
			}
			if (sceneData != null)
			{
				if (mPVPConfig == null)
				{
					if (TBL.X_Mode.Data.map.TryGetValue(sceneData.GameMode, out mPVPConfig))
					{
					}
				}
				if (mPVPConfig != null)
				{
					// Initial creation time from config; ShowBossCreateTime overwrites it each
					// frame with the scene's mBossBornRemainTime.
					mBossCreateTime = mPVPConfig.show_time;
				}
				mCurBossOwerTeamID = sceneData.Boss_TeamID;
			}
			SetBossNoteColor();
			PlayBossBirthAnimator(true);

			SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(PlayBossCreateAudio, 2);
		}

		private void PlayBossCreateAudio(TimeoutInfo f)
		{
		}

		/// <summary>
		/// Colours the note by comparing the player's team with the boss team in the current frame,
		/// not in the frame passed to the caller.
		/// </summary>
		private void SetBossNoteColor()
		{
			var playerModelTeamId = mGameData.Player.Model.TeamId;
			var info = mGameData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
			if (playerModelTeamId == info.Boss_TeamID)
			{
				SetBossNoteTextColor(mMyTeamColor);
			}
			else
			{
				SetBossNoteTextColor(mEnemyColor);
			}
		}

		/// <summary>
		/// Uses the blue animations when the boss is on the player's team and the red ones
		/// otherwise. The default false plays the death animation.
		/// </summary>
		private void PlayBossBirthAnimator(bool isBirth = false)
		{
			var playerModelTeamId = mGameData.Player.Model.TeamId;
			var info = mGameData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
			if (playerModelTeamId == info.Boss_TeamID)
			{
				if (isBirth)
				{
					SetAnimator(mBlueBoosBorn);
				}
				else
				{
					SetAnimator(mBlueBossDeath);
				}
			}
			else
			{
				if (isBirth)
				{
					SetAnimator(RedBoosBorn);
				}
				else
				{
					SetAnimator(RedBossDeath);
				}
			}
		}

		/// <summary>
		/// Toggling off then on restarts the object's animation or effect even if it was already
		/// active.
		/// </summary>
		private void SetAnimator(GameObject obj)
		{
			obj.SetActive2(false);
			obj.SetActive2(true);
		}


		private void PlayBossCreateSucAudio()
		{
		}

		private void OnBossCreating()
		{
		}

		/// <summary>
		/// Keeps the boss note visible and rewrites its countdown text from the scene's remaining
		/// birth time each frame.
		/// </summary>
		private bool ShowBossCreateTime(VMThreeEscortTowerSceneData sceneData)
		{
			if (view != null && view.IsOpen())
			{
				mBossCreateTime = sceneData.mBossBornRemainTime;
				if (null != mBossNote)
				{
					if (!mBossNote.gameObject.activeSelf)
					{
						mBossNote.gameObject.SetActive2(true);
					}

					mBossNote.text = GetBossCteateTimeString(sceneData.Boss_TeamID);
				}
			}
			return false;
		}

		/// <summary>
		/// Builds two lines: a text by id that differs for the player's team (152) and the enemy
		/// team (153), then the rounded seconds. Math.Round rounds halves to even, so 4.6 shows 5
		/// and 2.5 shows 2.
		/// </summary>
		private string GetBossCteateTimeString(int BossTeamId)
		{
			string note = string.Empty;
			var teamId = mGameData.Player.Model.TeamId;
			if (teamId == BossTeamId)
			{
				var myTeamText = ExtensionMethods.GetStringById(152);
				note = string.Format("{0}\n{1}", myTeamText, Math.Round(mBossCreateTime));
			}
			else
			{
				var otherTeamText = ExtensionMethods.GetStringById(153);
				note = string.Format("{0}\n{1}", otherTeamText, Math.Round(mBossCreateTime));
			}
			return note;
		}

		/// <summary>
		/// Runs once per cycle because mIsBeenCreate is set. It hides the countdown note, shows the
		/// boss panel and picks the slider sprite by whose boss it is.
		/// </summary>
		private void OnBossCreateEnd(VMThreeEscortTowerSceneData sceneData)
		{
			if (mIsBeenCreate)
			{
				return;
			}
			//准备倒计时结束后  Boss
			mIsBeenCreate = true;
			mIsBeenDead = false;
			mBossNote.gameObject.SetActive2(false);
			mBossLifeState.SetActive2(true);
			mBossNameText.SetTextById(71020);

			var teamId = mGameData.Player.Model.TeamId;
			if (teamId == sceneData.Boss_TeamID)
			{
				mBossSliderImg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "new_mode_boss_progress_bar_blue");
				mBossSliderImg.type = Image.Type.Sliced;

				// For the player's own boss, team 0 gets the blue head frame and any other team
				// the red one. For an enemy boss, neither frame is changed.
				if (teamId == 0)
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
			else
			{
				mBossSliderImg.sprite = UIGlobalFunction.Instance.GetIconByPathAndName(UIPanelPrefabPathConfig.UI_BATTLE_ICON, "new_mode_boss_progress_bar_red");
				mBossSliderImg.type = Image.Type.Sliced;
			}

			PlayBossCreateSucAudio();
		}

		/// <summary>
		/// Runs once per cycle because of mIsBeenDead. It resets the HUD, plays the death animation
		/// and note, then schedules the next round's countdown.
		/// </summary>
		private void OnBossDead(VMThreeEscortTowerSceneData sceneData)
		{
			if (mDispose)
			{
				return;
			}
			if (mIsBeenDead)
			{
				return;
			}
			mIsBeenDead = true;
			mIsBeenCreate = false;
			// 1.隐藏boss信息
			// 2.播放动画
			// 3.刷新，开始倒计时

			BossDeadReset();
			PlayBossBirthAnimator(false);
			ShowBossDeadNote();
			// BeginNextGame starts 2.5 seconds later, after the 2 second death note has been
			// hidden.
			SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(BeginNextGame, 2.5f);
			mBossLastHp = 0;
		}

		/// <summary>
		/// Formats text id 917 with text id 71020 (the same id used as the boss name label) as its
		/// argument, and hides it after 2 seconds.
		/// </summary>
		private void ShowBossDeadNote()
		{
			var bossDeadText = ExtensionMethods.GetStringById(71020);
			var bossDeadString = ExtensionMethods.GetStringById(917);
			bossDeadString = string.Format(bossDeadString, bossDeadText);
			mBossNote.SetText(bossDeadString);
			mBossNote.gameObject.SetActive(true);
			SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(HideBossNote, 2f);
		}

		/// <summary>
		/// If the view is closed by then, nothing is shown and no countdown handler is registered.
		/// </summary>
		private void BeginNextGame(TimeoutInfo f)
		{
			if (view != null && view.IsOpen())
			{
				//让玩家认为新的一轮开始了
				var sceneData = mGameData.CurFrameBuffer.mSceneData as VMThreeEscortTowerSceneData;
				// The scene's reset time replaces the config time that BossDeadReset set.
				mBeginBattleCD = sceneData.mOccupyPointResetTime;
				mNote.SetTextById(205);
				mTimeHelper = 0;
				mReadyCdView.SetActive2(true);
				if (!mCdReady.gameObject.activeSelf)
				{
					mCdReady.gameObject.SetActive2(true);
				}

				// The cast truncates, so 7.9 seconds shows 7.
				mCdReady.text = ((int) mBeginBattleCD).ToString();
				//这里假装开启新游戏（真正的游戏是在战斗时间到开始的）
				SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(BeginBattleReadyCD);
			}
		}

		/// <summary>
		/// t is the elapsed time of the tick. Example: 3.0 left and a tick of 0.5 gives 2.5, shown
		/// as 2. At 0 or below it starts the battle and returns true.
		/// </summary>
		private bool BeginBattleReadyCD(float t)
		{
			mBeginBattleCD -= t;
			if (mBeginBattleCD <= 0)
			{
				ExecuteBattleBegin();
				return true;
			}

			// Truncation means 0.4 left draws 0, which hides the ready view in
			// UpdateBattleBeginCD.
			UpdateBattleBeginCD((int)mBeginBattleCD);
			return false;
		}

		//当BOSS死亡的时候，暂时先重置进度条，等下轮战斗开始再开放模块信息
		public void BossDeadReset()
		{
			mTimeHelper = 0;
			mRedMask.sizeDelta = new Vector2(0.1f, mRedMask.sizeDelta.y);
			mBlueMask.sizeDelta = new Vector2(0.1f, mBlueMask.sizeDelta.y);
			mMyTeamProcessTextTool.SetTextByFormat(0);
			mOhterTeamProcessTextTool.SetTextByFormat(0);

			mCdReady.gameObject.SetActive2(true);
			mModeObj.SetActive2(true);
			mBossLifeState.SetActive2(false);
			mProcessObj.SetActive2(false);

			// Restores the full 309 boss bar width and fill for the next boss.
			mBossHpSlider.sizeDelta = new Vector2(309f, mBossHpSlider.sizeDelta.y);
			mBossFillImg.fillAmount = 1f;

			//战斗开始倒计时
			mBeginBattleCD = (float) GetBeginBattleTime(mSceneConfig);
			mCdReady.text = ((int) mBeginBattleCD).ToString();
			// Returns every point to the neutral white icon and normal text colour.
			for (int iPoint = 0; iPoint < mPointsImgs.Count; ++iPoint)
			{
				List<GameObject> list = mPointsImgs[iPoint];
				Text mPointText = this.mPointText[iPoint];
				ShowPointOwerIcon(list, mPointText, 0, iPoint);
			}

			mBossLastHp = 0;
		}

		/// <summary>
		/// True when the given team id differs from the player's team.
		/// </summary>
		private bool IsWin(int bastionTeamid)
		{
			var teamId = mGameData.Player.Model.TeamId;
			return bastionTeamid == teamId ? false : true;
		}

		public void Start()
		{
		}

		/// <summary>
		/// Every show starts from the pre-battle state set up by Reset.
		/// </summary>
		public void StartShow()
		{
			Reset();
		}

		/// <summary>
		/// Broadcasts BATTLE_BEGIN, then shows the progress UI. The first start plays the occupy
		/// audio after 2 seconds; later rounds play it at once.
		/// </summary>
		private void BeginAttack()
		{
			E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
			ShowBattleProcessUI();

			if (!havePlayedBeginAudio)
			{
				havePlayedBeginAudio = true;
				SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(PlayOccupyAudio, 2f);
			}
			else
			{
				PlayOccupyAudio(null);
			}
		}

		private void PlayOccupyAudio(TimeoutInfo t)
		{
		}

		/// <summary>
		/// Hides the ready view, shows note text 188 and pops the progress bar: its scale jumps to
		/// 1.2, shrinks to 0.95 over 0.3s, then settles to 1 over 0.1s after a 0.3s delay.
		/// </summary>
		private void ShowBattleProcessUI()
		{
			SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
			mTimeHelper = 0;
			mReadyCdView.SetActive2(false);
			mNoteText.SetTextById(188);

			ChangeNoteAndBackImg();
			mProcessObj.SetActive2(true);
			mProcessObj.transform.localScale = Vector3.one * 1.2f;
			mProcessObj.transform.DOScale(0.95f, 0.3f);
			mProcessObj.transform.DOScale(1, 0.1f).SetDelay(0.3f);
			if (null != mCvansGrounpProcess)
			{
				mCvansGrounpProcess.DOFade(0.5f, 1f, 0.3f);
			}
		}

		/// <summary>
		/// Team 0 reads TeamA's percentage and any other team reads TeamB's. At or above MAX_RATIO
		/// it plays sound 300015, otherwise 300016.
		/// </summary>
		private void PlayOccupyFinishedAudio(VMThreeEscortTowerSceneData data)
		{
			var mode3v3NO = 0;

			var playerTeamId = mGameData.Player.Model.TeamId;
			if (playerTeamId == 0)
			{
				if (data.OccupyPointsData.Point_TeamA_P >= MAX_RATIO)
				{
					mode3v3NO = 300015;
				}
				else
				{
					mode3v3NO = 300016;
				}
			}
			else
			{
				if (data.OccupyPointsData.Point_TeamB_P >= MAX_RATIO)
				{
					mode3v3NO = 300015;
				}
				else
				{
					mode3v3NO = 300016;
				}
			}
			SimpleSingleton<MAudioManager>.Instance.Play(mode3v3NO, GameLogic.Instance.transform);
		}

		//更新占有进度
		private void CheckTeamProcess(VMThreeEscortTowerSceneData data)
		{
			// Team 0 is treated as team A. Bar width is ratio / 100 * 196, so 50% gives 98, and it
			// is applied only when the ratio exceeds its high-water mark.
			float thisTeamRatio;
			float otherTeamRatio;
			if (mGameData.Player.Model.TeamId == 0)
			{
				thisTeamRatio = data.OccupyPointsData.Point_TeamA_P;
				otherTeamRatio = data.OccupyPointsData.Point_TeamB_P;
			}
			else
			{
				thisTeamRatio = data.OccupyPointsData.Point_TeamB_P;
				otherTeamRatio = data.OccupyPointsData.Point_TeamA_P;
			}

			if (thisTeamRatio > mLeftRatio)
			{
				mLeftRatio = thisTeamRatio;
				var addSize = (mLeftRatio / 100f) * MaxLenth;
				addSize = (addSize > 0) ? addSize : 0.5f;
				mBlueMask.sizeDelta = new Vector2(addSize, mBlueMask.sizeDelta.y);
			}
			if (otherTeamRatio > mRightRatio)
			{
				mRightRatio = otherTeamRatio;
				var addSize = (mRightRatio / 100f) * MaxLenth;
				addSize = (addSize > 0) ? addSize : 0.5f;
				mRedMask.sizeDelta = new Vector2(addSize, mRedMask.sizeDelta.y);
			}
			// Fires only on a change of lead, as gated by CanChangeLeft and CanChangeRight.
			if (thisTeamRatio > otherTeamRatio && thisTeamRatio != 0 && CanChangeLeft)
			{
				//我方进度优势
				CanChangeLeft = false;
				CanChangeRight = true;
				if (mIsFirstBig)
				{
					mIsFirstBig = false;
				}
			}
			else if (otherTeamRatio > thisTeamRatio && otherTeamRatio != 0 && CanChangeRight)
			{
				//其他队进度优势
				CanChangeLeft = true;
				CanChangeRight = false;
				if (mIsFirstBig)
				{
					mIsFirstBig = false;
				}
			}
			// Labels show the truncated whole percentage.
			mMyTeamProcessTextTool.SetTextByFormat((int) thisTeamRatio);
			mOhterTeamProcessTextTool.SetTextByFormat((int) otherTeamRatio);

//		 左边数字闪烁
			float increase = 1;

			// Pulses the leading side's number only after a real gain: more than 1 on the left,
			// more than 0.8 on the right. Example: last pulse at 40, now 41.5, so it pulses and
			// 41.5 is stored.
			if ((thisTeamRatio > otherTeamRatio) && (thisTeamRatio != mLastLeftPro) &&
			    increase < (thisTeamRatio - mLastLeftPro))
			{
				mLastLeftPro = thisTeamRatio;
				var tempSequence = DOTween.Sequence();

				tempSequence.Append(mMyTeamProcessText.transform.DOScale(Vector3.one * 1.2f, 0.12f));
				tempSequence.Append(mMyTeamProcessText.transform.DOScale(Vector3.one * 1f, 0.08f));
			}
			else if (otherTeamRatio > thisTeamRatio && otherTeamRatio != mLastRightPro &&
			         otherTeamRatio - mLastRightPro > 0.8)
			{
				mLastRightPro = otherTeamRatio;
				var tempSequence = DOTween.Sequence();

				tempSequence.Append(mOhterTeamProcessText.transform.DOScale(Vector3.one * 1.2f, 0.12f));
				tempSequence.Append(mOhterTeamProcessText.transform.DOScale(Vector3.one * 1f, 0.08f));
			}
		}

		//更新各据点占领状态
		private void CheckPointState(VMThreeEscortTowerSceneData data)
		{
			// Owner -1 shows white, the player's team shows blue and any other team red. With the
			// mirrored camera, point 0 of the data goes to UI slot 2 of 3.
			var playerModel = mGameData.Player.Model;
			var lastTeamList = data.OccupyPointsData.PointLastTeamList;//据点列表
			var pointCount = lastTeamList.Count;
			if (pointCount > 0)
			{
				var max = pointCount - 1;
				for (int iPoint = 0; iPoint < pointCount; ++iPoint)
				{
					var listOwnerTeamId = lastTeamList[iPoint];
					List<GameObject> pointsImgs = null;
					Text mPointText = null;
					if (GameConfig.MirroredCamera)
					{
						pointsImgs = mPointsImgs[max - iPoint];
						mPointText = this.mPointText[max - iPoint];
					}
					else
					{
						pointsImgs = mPointsImgs[iPoint];
						mPointText = this.mPointText[iPoint];
					}

					if (listOwnerTeamId == -1)
					{
						ShowPointOwerIcon(pointsImgs, mPointText, 0, iPoint);
					}
					else if (listOwnerTeamId == playerModel.TeamId)
					{
						ShowPointOwerIcon(pointsImgs, mPointText, 1, iPoint);
					}
					else
					{
						ShowPointOwerIcon(pointsImgs, mPointText, 2, iPoint);
					}
				}
			}
		}

		//设置据点的icon
		private void ShowPointOwerIcon(List<GameObject> list, Text mPointText, int iconIdx, int areaIdx)
		{
			// Activates the chosen icon and deactivates the others. The point effect replays only
			// when a blue or red icon was inactive, which is when the point changes to an owned
			// state.
			GameObject go = null;
			Color color = (iconIdx == 1 || iconIdx == 2) ? mOnOccupyPointColor : mNormalPointColor;
			mPointText.color = color;
			for (int idx = 0; idx < list.Count; ++idx)
			{
				go = list[idx];
				if (idx == iconIdx)
				{
					if (go.activeSelf == false)
					{
						if (iconIdx == 1 || iconIdx == 2)
						{
							// areaIdx is bounds-checked against mEffectPoints before the effect is
							// used.
							if (mEffectPoints.Length > areaIdx)
							{
								var effect = mEffectPoints[areaIdx];
								if (effect != null)
								{
									effect.SetActive2(false);
									effect.SetActive2(true);
								}
							}
						}

						go.SetActive2(true);
					}
				}
				else
				{
					go.SetActive2(false);
				}
			}
		}

		/// <summary>
		/// Shows the note, replays its background and pops the text from 0.8 to 1.2 to 1. After 2
		/// seconds HideNote fades it, and ResetNote clears it 0.5 seconds later.
		/// </summary>
		protected void ChangeNoteAndBackImg()
		{
			mNoteContainer.SetActive2(true);
			mNoteText.gameObject.SetActive2(true);

			ShowTopNoteBgEffect();

			mNoteText.transform.localScale = Vector3.one * 0.8f;
			mNoteText.transform.DOScale(Vector3.one * 1.2f, 0.2f);
			mNoteText.transform.DOScale(Vector3.one, 0.1f).SetDelay(0.2f);
			SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(HideNote, 2f);
		}

		private void HideNote(TimeoutInfo f)
		{
			if (null != mNoteCanvasGroup)
			{
				mNoteCanvasGroup.DOFade(1f, 0.5f, 0.5f);
			}
			SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(ResetNote, 0.5f);
		}

		private void HideBossNote(TimeoutInfo f)
		{
			mBossNote.gameObject.SetActive(false);
		}

		/// <summary>
		/// Always replays the blue success background, by toggling it off and on.
		/// </summary>
		public void ShowTopNoteBgEffect()
		{
			GameObject blueBack = null;
			blueBack = mBlueBackImgObj;

			blueBack.SetActive2(false);
			blueBack.SetActive2(true);
		}

		/// <summary>
		/// Restores alpha to 1 so the next note is visible, then hides the container, frames and
		/// backgrounds. It does nothing if the view is already closed.
		/// </summary>
		private void ResetNote(TimeoutInfo t)
		{
			if (view != null && view.IsOpen())
			{
				mNoteCanvasGroup.alpha = 1f;
				mBlueFrame.SetActive2(false);
				mRedFrame.SetActive2(false);
				mNoteContainer.SetActive2(false);
				mRedBackImgObj.SetActive2(false);
				mBlueBackImgObj.SetActive2(false);
				mRedFrame.SetActive2(false);
				mBlueFrame.SetActive2(false);
			}
		}

		/// <summary>
		/// Redraws only when the whole second changes: 5 or less hides the big number, 0 hides the
		/// ready view, and the value is then handed to UIGlobalFunction with the Cd image.
		/// </summary>
		private void UpdateBattleBeginCD(int time)
		{
			if (mBattleBeginCD != time)
			{
				mBattleBeginCD = time;
				if (time <= 5)
				{
					mCdReady.gameObject.SetActive2(false);
				}
				if (time == 0)
				{
					mReadyCdView.SetActive2(false);
				}
				UIGlobalFunction.Instance.UpdateBattleBeginCD(mCdReady, mCDImage, mBattleBeginCD);
			}
		}

		/// <summary>
		/// Shared by the first start (from the scene flag) and every later round (from
		/// BeginBattleReadyCD).
		/// </summary>
		private void ExecuteBattleBegin()
		{
			SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
			BeginAttack();
			mReadyCdView.SetActive2(false);
		}

		public void OnHide()
		{
			mGameCostTime = LFixed.zero;
		}

		/// <summary>
		/// Puts the HUD in its pre-battle state: empty bars and labels, ready view shown, boss and
		/// progress panels hidden, full boss bar and neutral points.
		/// </summary>
		public void Reset()
		{
			mTimeHelper = 0;
			mRedMask.sizeDelta = new Vector2(0.1f, mRedMask.sizeDelta.y);
			mBlueMask.sizeDelta = new Vector2(0.1f, mBlueMask.sizeDelta.y);
			mMyTeamProcessTextTool.SetTextByFormat(0);
			mOhterTeamProcessTextTool.SetTextByFormat(0);

			mReadyCdView.SetActive2(true);
			mCdReady.gameObject.SetActive2(true);
			mModeObj.SetActive2(true);
			mBossLifeState.SetActive2(false);
			mProcessObj.SetActive2(false);

			mBossHpSlider.sizeDelta = new Vector2(309f, mBossHpSlider.sizeDelta.y);
			mBossFillImg.fillAmount = 1f;

			//战斗开始倒计时
			mBeginBattleCD = (float) GetBeginBattleTime(mSceneConfig);
			mCdReady.text = ((int) mBeginBattleCD).ToString();
			for (int iPoint = 0; iPoint < mPointsImgs.Count; ++iPoint)
			{
				List<GameObject> list = mPointsImgs[iPoint];
				Text mPointText = this.mPointText[iPoint];
				ShowPointOwerIcon(list, mPointText, 0, iPoint);
			}
		}

		/// <summary>
		/// Returns zero during the battle guide or when there is no config; otherwise ReadyTime
		/// converted to LFixed.
		/// </summary>
		public LFixed GetBeginBattleTime(Data.Values data)
		{
			if (!SimpleSingleton<GuideManager>.Instance.IsInBattleGuide)
			{
				if (null != data)
				{
					return Fix.ToFix(data.ReadyTime);
				}
			}

			return LFixed.zero;
		}

		/// <summary>
		/// Colours only the note's outline and shadow; the text colour itself is unchanged.
		/// </summary>
		private void SetBossNoteTextColor(Color color)
		{
			mBossNoteOutLine.effectColor = color;
			mBossNoteShadow.effectColor = color;
		}

		/// <summary>
		/// Clears the point lists, removes the per-frame handlers and replaces each cached
		/// reference with TryDispose's result.
		/// </summary>
		public void OnDestroy()
		{
			if (null != mPointsImgs)
			{
				mPointsImgs.Clear();
			}
			RemoveEvents();
			view = null;
			mSceneConfig = mSceneConfig.TryDispose();
			mPVPConfig = mPVPConfig.TryDispose();
			logic = null;
			mModeObj = mModeObj.TryDispose();
			mReadyCdView = mReadyCdView.TryDispose();

			mCdReady = mCdReady.TryDispose();
			mNote = mNote.TryDispose();
			mCdTime = mCdTime.TryDispose();

			mProcessObj = mProcessObj.TryDispose();
			mMyTeamProcess = mMyTeamProcess.TryDispose();
			mMyTeamProcessText = mMyTeamProcessText.TryDispose();
			mOtherTeamProcess = mOtherTeamProcess.TryDispose();
			mOhterTeamProcessText = mOhterTeamProcessText.TryDispose();
			mCvansGrounpProcess = mCvansGrounpProcess.TryDispose();

			mEffectPoints = mEffectPoints.TryDispose();
			mPointsImgs = mPointsImgs.TryDispose();

			mBossLifeState = mBossLifeState.TryDispose();
			mBossHpSlider = mBossHpSlider.TryDispose();
			mBossHpText = mBossHpText.TryDispose();
			mBossNameText = mBossNameText.TryDispose();
			mSliderBoss = mSliderBoss.TryDispose();
			mBossFillImg = mBossFillImg.TryDispose();
			mBossSliderImg = mBossSliderImg.TryDispose();
			mBossRedTweener = mBossRedTweener.TryDispose();
			mBossRedKuang = mBossRedKuang.TryDispose();
			mBossRedAlpha = mBossRedAlpha.TryDispose();
			mBossBlueRahmen = mBossBlueRahmen.TryDispose();
			mBossRedRahmen = mBossRedRahmen.TryDispose();
			mBossLiveTimeText = mBossLiveTimeText.TryDispose();

			mBossNote = mBossNote.TryDispose();

			mCDImage = mCDImage.TryDispose();

			mNoteContainer = mNoteContainer.TryDispose();
			mRedBackImgObj = mRedBackImgObj.TryDispose();
			mBlueBackImgObj = mBlueBackImgObj.TryDispose();
			mRedFrame = mRedFrame.TryDispose();
			mBlueFrame = mBlueFrame.TryDispose();
			mRedBackImg = mRedBackImg.TryDispose();
			mBlueBackImg = mBlueBackImg.TryDispose();
			mNoteText = mNoteText.TryDispose();
			mNoteCanvasGroup = mNoteCanvasGroup.TryDispose();

			mMyTeamBigBg = mMyTeamBigBg.TryDispose();
			mMyTeamBigPro = mMyTeamBigPro.TryDispose();
			mOtherTeamBigBg = mOtherTeamBigBg.TryDispose();
			mOtherTeamBigPro = mOtherTeamBigPro.TryDispose();
			mTowerStateContent = mTowerStateContent.TryDispose();
			mLeftTowerLogic = mLeftTowerLogic.TryDispose();
			mRightTowerLogic = mRightTowerLogic.TryDispose();
			mBlueBoosBorn = mBlueBoosBorn.TryDispose();
			mBlueBossDeath = mBlueBossDeath.TryDispose();
			RedBoosBorn = RedBoosBorn.TryDispose();
			RedBossDeath = RedBossDeath.TryDispose();

			mBossNoteOutLine = mBossNoteOutLine.TryDispose();
			mBossNoteShadow = mBossNoteShadow.TryDispose();
			mGameData = null;
		}

		/// <summary>
		/// Only the first call does anything. Pending timeouts are cancelled before OnDestroy, so
		/// none fire against released widgets.
		/// </summary>
		public override void Dispose()
		{
			if (!mDispose)
			{
				mDispose = true;
			}
			else
			{
				return;
			}
			base.Dispose();
			if (mThreeTowerBeAttackerNoter != null)
			{
				mThreeTowerBeAttackerNoter.Dispose();
			}
			BattleTimer.TryRemoveLateTimerTimeOut(PlayBossCreateAudio);
			BattleTimer.TryRemoveLateTimerTimeOut(BeginNextGame);
			BattleTimer.TryRemoveLateTimerTimeOut(PlayOccupyAudio);
			BattleTimer.TryRemoveLateTimerTimeOut(HideNote);
			BattleTimer.TryRemoveLateTimerTimeOut(ResetNote);
			BattleTimer.TryRemoveLateTimerTimeOut(HideBossNote);
			OnDestroy();
		}
	}
}
