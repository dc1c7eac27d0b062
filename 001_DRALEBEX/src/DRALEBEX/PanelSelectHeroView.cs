/*
 * Runs the hero selection screen shown before a match. Init looks up the UI children and creates
 * the helper controllers. InitEvent wires the start, back, rune, drag and skill-icon handlers.
 * OnShow resets state and branches on VMConfig.NetworkMode. In network mode, CDtimerHandler is
 * registered as a timer update handler: it counts the selection time down in whole seconds, plays
 * countdown effects and audio at five seconds or less, and presses start automatically when time
 * nearly runs out. Offline, the start button first opens the skin panel and then starts a PVE
 * battle. Hero changes flow through UpdateHeroModle into ShowHero and SetSkillIcons, and OnHide,
 * Dispose and OnDestroy unregister what the earlier steps added.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;
using proto;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
	/// <summary>
	/// Panel registered as EPanelType.SelectHero. The helpers created in Init (HeroSelect,
	/// KingSelect, the attributes operator, trial timer, chat panel and rune page) each receive
	/// this view and call back into its public members.
	/// </summary>
	public class PanelSelectHeroView : BasePanel
	{
		private List<uint> mDicHeroID;

		private UnityEngine.UI.Image mLastCdImg = null;
		/// <summary>
		/// One Image per skill slot, filled in Init from SkillIcons/Skill1 onward. SetSkillIcons
		/// reads one entry of mListLeftSkill per slot, so the hero's table data must yield at least
		/// this many skills.
		/// </summary>
		private Image[] mSkillItems = new Image[GameConfig.PLAYER_SKILL_COUNT];
		private Text mModeTitle = null;
		public Text mCdLabel = null;
		private Text mModeName = null;
		private Text mRankGameModelNote = null;
		private GameObject mRankGameModelNoteObj = null;
		private GameObject mPveModenameBg;
		/// <summary>
		/// Becomes true the first time the countdown reaches five seconds, so that PlayCdAudio is
		/// registered only once. OnHide clears it.
		/// </summary>
		private bool IsFiveTime = false;
		private RawImage mBg = null;
		private GameObject mBtnBack = null;
		private Text mBtnBackText = null;
		private RectTransform mBtnCancelBg = null;
		private Text mTimes = null;
		/// <summary>
		/// Marks the offline two-step start button: the first press opens the skin panel and the
		/// next press starts the battle. OnHide clears it.
		/// </summary>
		private bool SelectSkin = false;
		private RectTransform mHeroListRect = null;
		private RectTransform mPlayersRect = null;
		private RectTransform mBtnBackRect = null;
		private RectTransform mSkillsRect = null;
		private RectTransform mBtnsRect = null;
		private RectTransform mBtnStartRect = null;
		private RectTransform mSkinPanelRect = null;
		private RectTransform mModeNameRect = null;
		private RectTransform mHeroNameRect = null;
		private Text mHeroName = null;
		private Button mBtnBackSkill = null;
		private TextGradient mModeNoteGradient;
		private PanelSelectHeroChangeRuneProgram mRuneOperator;
		private GameObject mBtnRune = null;
		public Image UIDefaultShaderImg = null;
		private Transform mBtnStartTrans = null;
		private GameObject mSkillPanel = null;
		private HeroSkillListItemDesc mSkillDescInfo = null;
		private GameObject mHeroListObj = null;
		private GameObject mSkillIconSObj = null;
		private GameObject mCdBg = null;

		/// <summary>
		/// Seconds left in the current countdown. The type is float, but CDtimerHandler only ever
		/// subtracts whole seconds from it.
		/// </summary>
		private float mCdTime = GameConfig.GAME_SELECT_HERO_CD;

		/// <summary>
		/// Zero means no hero is chosen yet. OnStartBtnClickCallBack refuses to start while it is
		/// zero.
		/// </summary>
		public uint CurSelectedHeroId;
		/// <summary>
		/// Value of Time.realtimeSinceStartup at the last whole-second tick, used as the base for
		/// measuring elapsed time.
		/// </summary>
		private float mCurCdTime;
		/// <summary>
		/// Set when NoteSelectHeroOver reports this player's own sid. Cleared on unconfirm and in
		/// ResetData.
		/// </summary>
		private bool mMySelfReady;

		public bool MySelfReady
		{
			get { return mMySelfReady; }
		}
		public HeroSelect mSelectHeroController = null;
		private KingSelect mKingSelectController = null;
		public PanelSelectHeroAttributesOperator mAttributesOperator = null;
		PanelSelectHeroViewTrialTime mTrialTimer = null;
		private PanelSelectHeroChat mChatPanel = null;

		/// <summary>
		/// Filled together with mListLeftSkillDescription by SetSkillIcons. ShowSkillInfo reads
		/// both lists at the same index, so they line up only when every kept skill id exists in
		/// both tables.
		/// </summary>
		private List<TBL.X_Skill.Data.Values> mListLeftSkill = new List<TBL.X_Skill.Data.Values>();
		private List<TBL.X_SkillDescription.Data.Values> mListLeftSkillDescription = new List<TBL.X_SkillDescription.Data.Values>();
		private Dictionary<string, Sprite> mDicSkills = new Dictionary<string, Sprite>();
		/// <summary>
		/// Maps each skill icon object to its slot index. It is rebuilt on every SetSkillIcons call
		/// so that ShowSkillDescPanel can find which slot was pressed.
		/// </summary>
		private Dictionary<GameObject, int> mSkillItemToId = new Dictionary<GameObject, int>();
		private PbFullGameRole myRoleInfo;

		//hero mod show
		private GameObject mHeroMode = null;

		/// <summary>
		/// The m select note object.
		/// </summary>
		private GameObject mSelectNoteObj = null;
		private Text mSelectNoteText = null;
		private GameObject mSelectNoteEffect = null;
		private GameObject mScrollArea = null;
		/// <summary>
		/// State for PlayCdAudio. totalTime is the second currently being announced, and timeHeper
		/// accumulates elapsed time; it starts at 1 so the first call plays a sound straight away.
		/// </summary>
		private float totalTime = 5.0f;
		private float timeHeper = 1.0f;

		/// <summary>
		/// Root of the countdown effect. Init collects its children that carry a ParticleSystem
		/// into mDaoJiShiEffects.
		/// </summary>
		private Transform mDaoJiShiEffect;
		private List<ParticleSystem> mDaoJiShiEffects;

		private Vector3 mModePos = new Vector3();
		/// <summary>
		/// The timeout and the two tweens that fly the rank-mode note onto the mode name. They are
		/// kept so OnHide can cancel and kill them.
		/// </summary>
		private TimeoutInfo mMoveGameModelNameNote;
		private Tweener mMoveGameModelNameTweenerMove;
		private Tweener mMoveGameModelNameTweenerScale;

		private PanelTipsSingleText mTipPane;

		private TimeoutInfo mPlayNoteToEquipmentCardAudio;

		/// <summary>
		/// The CDtimerHandler delegate is cached once here, so SetCDtimerHandler adds and removes
		/// the same delegate instance.
		/// </summary>
		public PanelSelectHeroView()
		{
			m_isMainCameraActive = true;
			panelType = EPanelType.Content;
			SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SELECT_HERO);
			mCDtimerHandler = CDtimerHandler;
		}

		public override int GetPanelID()
		{
			return (int)EPanelType.SelectHero;
		}

		/// <summary>
		/// Finds the UI children by path, then builds the helpers. The helpers are created before
		/// InitHeroIcon runs at the end, and ResetData and OnShow depend on the fields filled here.
		/// </summary>
		public override void Init()
		{
			mPlayersRect = FindChild("Player") as RectTransform;
			mBtnBackRect = FindChild("BtnBack") as RectTransform;
			mSkillsRect = FindChild("SkillIcons") as RectTransform;
			mBtnsRect = FindChild("Btns") as RectTransform;
			mBtnStartRect = FindChild("Start") as RectTransform;
			mSkinPanelRect = FindChild("SkinPanel") as RectTransform;
			mModeNameRect = FindChild("ModeName") as RectTransform;
			mHeroNameRect = FindChild("HeroName") as RectTransform;
			mBg = m_tran.GetComponent<RawImage>();
			mModeTitle = GetChildUIScript<Text>("Mode");
			mModeName = GetChildUIScript<Text>("ModeName");
			mRankGameModelNote = GetChildUIScript<Text>("GameModelForRank/GameModelName");
			mRankGameModelNoteObj = FindChildObj("GameModelForRank");
			mPveModenameBg = FindChildObj("ModeNameBg");
			mCdLabel = GetChildUIScript<Text>("Cd");
			mHeroName = GetChildUIScript<Text>("HeroName");
			mBtnStartTrans = FindChild("Start");
			mHeroListObj = FindChildObj("HeroList");
			mHeroListRect = mHeroListObj.transform as RectTransform;

			mBtnBackSkill = GetChildUIScript<Button>("Panel/Button");
			mBtnBack = FindChildObj("BtnBack");
			mBtnCancelBg = FindChildObj("BtnBack/Bg").GetRectTransform();
			mBtnBackText = GetChildUIScript<Text>("BtnBack/Bg/Text");
			// The callback recomputes the back button's background width each time it runs:
			// preferred text width plus 100, with a minimum of 250. For example, a text width of
			// 120 gives 220, which is raised to 250, while 200 gives 300. The background height is
			// kept as is.
			mBtnBackText.AddLansChangeListenerAndInvoke((text) =>
			{
				text.SetTextById(57);
				float height = mBtnCancelBg.sizeDelta.y;
				float width = text.preferredWidth + 100;
				width = width < 250 ? 250 : width;
				mBtnCancelBg.sizeDelta = new Vector2(width, height);
			});
			mTimes = GetChildUIScript<Text>("AllCards/Lineup/Text (1)");
			mSkillPanel = FindChildObj("SkillDescPanel");
			mSkillDescInfo = mSkillPanel.GetComponent<HeroSkillListItemDesc>();
			UIDefaultShaderImg = GetChildUIScript<Image>("HeroList/HeroList/Image");
			mBtnRune = FindChildObj("Btns/BtnRune");
			GameObject runeSelectObj = FindChildObj("SelectRunePage");
			mRuneOperator = new PanelSelectHeroChangeRuneProgram(runeSelectObj, this);
			mRuneOperator.Init();
			Text bag = GetChildUIScript<Text>("Btns/BtnTalent/Text");
			bag.SetTextById(601);
			UIGlobalFunction.Instance.SetTextAttrByLine(bag);
			Text depot = GetChildUIScript<Text>("Btns/BtnRune/Text");
			depot.SetTextById(602);
			UIGlobalFunction.Instance.SetTextAttrByLine(depot);
			mCdBg = FindChildObj("CdBg");
			mScrollArea = FindChildObj("RotateHeroZone");

			mSelectNoteObj = FindChildObj("Note");
			mSelectNoteEffect = FindChildObj("ui06_zbj");
			mSelectNoteText = GetChildUIScript<Text>("Note/Text");
			mSkillIconSObj = FindChildObj("SkillIcons");
			// Slot i is bound to the child SkillIcons/Skill{i+1}, so index 0 maps to Skill1.
			for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
			{
				string mSkillItemName = string.Format("SkillIcons/Skill{0}", i + 1);
				mSkillItems[i] = GetChildUIScript<Image>(mSkillItemName);
				BtnStateController btnController = mSkillItems[i].gameObject.GetComponent<BtnStateController>();
			}
			mDicHeroID = new List<uint>();
			mSelectHeroController = new HeroSelect(this);
			mSelectHeroController.SelectHeroCallBack = SelectHero;
			mKingSelectController = new KingSelect(this);
			mAttributesOperator = new PanelSelectHeroAttributesOperator(this);
			mTrialTimer = new PanelSelectHeroViewTrialTime(this);
			mChatPanel = new PanelSelectHeroChat(this);

			mDaoJiShiEffect = FindChild("daojishi_ui");
			mDaoJiShiEffect.gameObject.SetActive2(false);
			mDaoJiShiEffects = new List<ParticleSystem>();
			// Only direct children that have a ParticleSystem are collected; any other children
			// are skipped.
			for (int i = 0; i < mDaoJiShiEffect.childCount; i++)
			{
				ParticleSystem particle = mDaoJiShiEffect.GetChild(i).GetComponent<ParticleSystem>();
				if (particle != null)
				{
					mDaoJiShiEffects.Add(particle);
				}
			}
			InitComponentText();
			mSelectHeroController.InitHeroIcon();

			// On iPhone X layouts, the hero list's left edge is set to IphonexOffsetX and its
			// right edge moves by the same amount. Player and BtnBack are placed at an absolute x
			// of minus the offset. The remaining rects shift relative to their current x:
			// left-side groups by minus the offset, right-side groups by plus the offset.
			if (GameConfig.IsIphonex)
			{
				mHeroListRect.offsetMin = new Vector2(GameConfig.IphonexOffsetX, mHeroListRect.offsetMin.y);
				mHeroListRect.offsetMax = new Vector2(mHeroListRect.offsetMax.x + GameConfig.IphonexOffsetX, mHeroListRect.offsetMax.y);
				mPlayersRect.SetAnchoredPosX(-GameConfig.IphonexOffsetX);
				mBtnBackRect.SetAnchoredPosX(-GameConfig.IphonexOffsetX);
				mSkillsRect.SetAnchoredPosX(mSkillsRect.anchoredPosition.x - GameConfig.IphonexOffsetX);
				mBtnsRect.SetAnchoredPosX(mBtnsRect.anchoredPosition.x + GameConfig.IphonexOffsetX);
				mBtnStartRect.SetAnchoredPosX(mBtnStartRect.anchoredPosition.x - GameConfig.IphonexOffsetX);
				mSkinPanelRect.SetAnchoredPosX(mSkinPanelRect.anchoredPosition.x + GameConfig.IphonexOffsetX);
				mModeNameRect.SetAnchoredPosX(mModeNameRect.anchoredPosition.x + GameConfig.IphonexOffsetX);
				mHeroNameRect.SetAnchoredPosX(mHeroNameRect.anchoredPosition.x + GameConfig.IphonexOffsetX);
			}

		}

		/// <summary>
		/// Called on every whole-second tick while the countdown is between 0 and 5. It reactivates
		/// the effect root and restarts each collected particle system.
		/// </summary>
		private void PlayCountDownEffect()
		{
			//播放特效
			if (mDaoJiShiEffect != null)
			{
				mDaoJiShiEffect.gameObject.SetActive2(true);
			}
			if (mDaoJiShiEffects != null)
			{
				for (int i = 0; i < mDaoJiShiEffects.Count; i++)
				{
					ParticleSystem effect = mDaoJiShiEffects[i];
					effect.Play();
				}
			}
		}

		/// <summary>
		/// The skill icons show the description panel on pointer down and hide it on pointer up, so
		/// the panel stays open only while the icon is held.
		/// </summary>
		public override void InitEvent()
		{
			UGUIClickHandler.Get(mBtnStartTrans).onPointerClick += OnStartBtnClickCallBack;
			UGUIUpDownHandler.Get(mBtnStartTrans).onPointerDown += ClickBtn;
			UGUIUpDownHandler.Get(mBtnStartTrans).onPointerUp += ClickBtn;
			UGUIDragHandler.Get(mScrollArea).onDrag += OnRotateHero;

			UGUIClickHandler.Get(mBtnBack).onPointerClick += ClosePanel;
			UGUIClickHandler.Get(mBtnRune).onPointerClick += OnClickRuneBtn;
			for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
			{
				UGUIUpDownHandler.Get(mSkillItems[i].gameObject).onPointerDown += ShowSkillDescPanel;
				UGUIUpDownHandler.Get(mSkillItems[i].gameObject).onPointerUp += CloseSkillDescPanel;
			}
		}
		bool mCanRoateMode = false;
		/// <summary>
		/// Rotation is allowed only after HeroModeShowCallBack has set mCanRoateMode and
		/// LoadHeroModeOver has stored the model. Skins listed in ForbidToRoateHeroModeSkinIds
		/// never rotate. The model turns about the up axis by minus the horizontal drag delta, so a
		/// drag of 10 to the right turns it by -10.
		/// </summary>
		private void OnRotateHero(GameObject go, PointerEventData eventData)
		{
			if (!mCanRoateMode || null == mHeroMode)
				return;
			List<int> skinIds = GameConfig.ForbidToRoateHeroModeSkinIds;
			if (skinIds.Contains(mCurSkinId))
				return;
			mHeroMode.transform.Rotate(Vector3.up, -eventData.delta.x);

		}

		private bool OnClickRuneBtn(GameObject obj, PointerEventData data)
		{
			mRuneOperator.OnShow();
			return true;
		}

        /// <summary>
        /// The panel is activated first. Its content is refreshed only when the pressed object has
        /// a slot in mSkillItemToId.
        /// </summary>
        private void ShowSkillDescPanel(GameObject obj, PointerEventData data)
		{
			mSkillPanel.SetActive2(true);
			if (mSkillItemToId.ContainsKey(obj))
			{
				int id = mSkillItemToId[obj];
				ShowSkillInfo(id);
			}
		}

		private void CloseSkillDescPanel(GameObject obj, PointerEventData data)
		{
			mSkillPanel.SetActive2(false);
		}

		private void ClickBtn(GameObject obj, PointerEventData data)
		{

		} 

		private void InitComponentText()
		{
			mBtnStartTrans.GetComponentInChildren<Text>().SetTextById(24);
			mSelectNoteText.SetTextById(30);
		}

	    public void OpenSkinPanel()
	    {
	        var heroId = (int) CurSelectedHeroId;
			mSelectHeroController.OnShowSkinPanel(heroId);

	    }

		public void SetBuySkinId(int skinId)
		{
			mSelectHeroController.SetNowSkinId(skinId);
		}

		/// <summary>
		/// Ignores the message when Rsp is null, the panel is closed, or no match network manager
		/// exists. The sid is taken from the header the match decoder currently holds, not from
		/// Rsp. The model, the hero icon and the tips are then updated in that order.
		/// </summary>
		public void OnPlayerSelectNewHero(GameSelectHero Rsp)
		{
			if (null == Rsp)
				return;

			///在本界面刷新有效
			if (!IsOpen())
				return;
			///网络连接后有效
			if (!SimpleSingleton<NetworkManagerMatch>.HasInstance())
				return;

			uint sid = (uint)SimpleSingleton<NetworkManagerMatch>.Instance.GetDecoder().GetHead().sid;

			UpdateHeroModle(sid, Rsp.hero_id);
			UpdateSelectedHero(sid, Rsp.hero_id);
			UpdateSelectHeroTips(sid, Rsp.hero_id);
		}

		public void UpdateSelectHeroTips(uint sid, uint heroId)
		{
			if (mSelectHeroController != null)
				mSelectHeroController.UpdateSelectHeroTips();
		}

		public void UpdateSelectedHero(uint sid, uint heroId)
		{
			if (mSelectHeroController != null)
				mSelectHeroController.UpdateHeroIcon(sid, heroId);
		}

		/// <summary>
		/// In network mode, only this player's own sid changes the shown model, and hero id 0 is
		/// ignored. Choosing the same hero again skips the model reload but still resets the
		/// equipped card id and refreshes the talent data.
		/// </summary>
		public void UpdateHeroModle(uint sid, uint heroId)
		{

			if (VMConfig.NetworkMode && sid != myRoleInfo.match_role.sid)
				return;

			if (heroId == 0)
				return;

			// Only a change of hero reloads the model and skill icons, ungrays the start button
			// and dispatches PANEL_SELECT_HERO.
			if (CurSelectedHeroId != heroId)
			{
				CurSelectedHeroId = heroId;
				mSkillIconSObj.SetActive2(true);
				GrayUtils.SetObjAndChildsGray(mBtnStartTrans.gameObject, false);
				TBL.X_Hero.Data.Values data;
				if (TBL.X_Hero.Data.map.TryGetValue((int)heroId, out data))
				{
					mHeroName.gameObject.SetActive2(true);
					mHeroName.SetText(UIGlobalFunction.Instance.GetHeroName((int) heroId));
					ShowHero(data);
					SetSkillIcons(data);
				}

				PanelEvents.notifier.DispatchCmd("PANEL_SELECT_HERO", null);
			}
			if (mAttributesOperator != null)
			{
				mAttributesOperator.GettedOnCardId = 0;
				// The card id is reset to 0 and written to PlayerPrefs under GettedOnCardId, so
				// the stored value matches the operator.
				UnityEngine.PlayerPrefs.SetInt("GettedOnCardId", (int)mAttributesOperator.GettedOnCardId);
				mAttributesOperator.UpdateTalentData(CurSelectedHeroId);
				if (!VMConfig.NetworkMode)
				{
					// Offline, card data is refreshed on each selection. In network mode this
					// waits for StartSecondStage.
					mAttributesOperator.UpdateCardData(myRoleInfo, CurSelectedHeroId);
				}
				mBtnRune.SetActive2(ModelActiveConfig.IsRuneOpen);
			}

		}

		/// <summary>
		/// Replaces the countdown length with constant 45 but leaves mCurCdTime alone, so the next
		/// tick subtracts from the new value. It then hides the start button, opens the skin panel,
		/// shows the card pane and switches the note text.
		/// </summary>
		public void StartSecondStage()
		{
			mCdTime = (int)E_ConstantValue.GetIntValue(45);

			mCdLabel.gameObject.SetActive2(true);
			mBtnStartTrans.gameObject.SetActive2(false);
			mBtnStartRect.gameObject.SetActive2(false);
			OpenSkinPanel();
			UIPanelManager.ShowComponentGameObject(mAttributesOperator.mCardPane, null, null);
			UIDefaultShaderImg.enabled = false;
			mSelectNoteText.SetTextById(310);
			if (mAttributesOperator != null)
			{
				mAttributesOperator.UpdateCardData(myRoleInfo, CurSelectedHeroId);
				mAttributesOperator.ShowBtn();
			}
			mSelectHeroController.ConfirmationDisplay();
		}

		public void OnBuyCardSuccess()
		{
			mAttributesOperator.UpdateCardInfo();
		}


		/// <summary>
		/// The first loop keeps up to init_skill_count skills, skipping ids above 200000 and ids
		/// missing from a table. The second loop assigns icons in kept order. For example, skill
		/// ids {101, 250000, 102, 103} with an init count of 4 give the kept list [101, 102, 103],
		/// which fills slots 0 to 2 when PLAYER_SKILL_COUNT is 3.
		/// </summary>
		void SetSkillIcons(TBL.X_Hero.Data.Values data)
		{
			mSkillItemToId.Clear();
			mListLeftSkill.Clear();
			mListLeftSkillDescription.Clear();
			for (int i = 0; i < data.init_skill_count; i++)
			{
				int skillID = data.skill[i];
				if (skillID > 200000)
					continue;
				TBL.X_Skill.Data.Values skill_data_old = null;
				if (TBL.X_Skill.Data.map.TryGetValue(skillID, out skill_data_old))
				{
					mListLeftSkill.Add(skill_data_old);
				}
				TBL.X_SkillDescription.Data.Values skill_data_new = null;
				if (TBL.X_SkillDescription.Data.map.TryGetValue(skillID, out skill_data_new))
				{
					mListLeftSkillDescription.Add(skill_data_new);
				}
			}
			for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
			{
				TBL.X_Skill.Data.Values skill = mListLeftSkill[i];
				Image skillImage = mSkillItems[i];
				skillImage.sprite = UIGlobalFunction.Instance.GetSkillSpriteByName((int) CurSelectedHeroId, skill.icon);
				// The Clear calls at the top let this Add succeed on every reload, because the
				// same icon objects are keys each time.
				mSkillItemToId.Add(skillImage.gameObject, i);
				skillImage.gameObject.SetActive2(true);
			}
		}

		public void OnUseTarilRsp()
		{
			mSelectHeroController.OnUseTarilSuccess();
		}

		/// <summary>
		/// For this player's own sid: sets the button to text 57, marks the player ready, stops the
		/// UI voice and plays the equipped skin's audio. ConfirmSelectHero on the controller runs
		/// for every sid that reaches the end.
		/// </summary>
		public void NoteSelectHeroOver(short sid)
		{

			uint mysid = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetMySelfSid();
			if (sid == mysid)
			{
				mBtnStartTrans.GetComponentInChildren<Text>().SetTextById(57);
				mMySelfReady = true;

				/// PlayAudio on card
				TBL.X_Hero.Data.Values info;
				if (TBL.X_Hero.Data.map.TryGetValue((int)CurSelectedHeroId, out info))
				{
					SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);
					int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId((int) CurSelectedHeroId);
					var skinData = UIGlobalFunction.Instance.GetSkinInfoById(skinId);
				    // When no skin data exists, the method returns here, so neither the timeout
				    // below nor ConfirmSelectHero runs for that call.
				    if (skinData == null)
				    {
				        return;
				    }
                    SimpleSingleton<MAudioManager>.Instance.PlayAudioFilterId(skinData.Audio, GameLogic.Instance.transform);
				}
				mPlayNoteToEquipmentCardAudio = GlobalLogic.gTimer.SetTimeout(PlayNoteToEquipmentCardAudio, 3);
			}

			mSelectHeroController.ConfirmSelectHero(sid);
		}

		void PlayNoteToEquipmentCardAudio(TimeoutInfo t)
		{

		}

		/// <summary>
		/// Passing true activates the start button and false hides it.
		/// </summary>
		public void SetOkBtnState(bool hideTag)
		{
			mBtnStartTrans.gameObject.SetActive2(hideTag);
		}

		bool mHaveSendedMakeSureCmd = false;
		int mCurSkinId = 0;

		/// <summary>
		/// In network mode, each press toggles between sending confirm and sending unconfirm.
		/// Unconfirm also restores text 24, hides the skin panel and shows the hero list again.
		/// CDtimerHandler calls this with null arguments, which are not read. Returns false only
		/// when no hero is chosen.
		/// </summary>
		private bool OnStartBtnClickCallBack(GameObject go, PointerEventData data)
		{
			// CurSelectedHeroId is unsigned, so this test is true only when it is zero.
			if (CurSelectedHeroId <= 0)
			{
				string tipsStr = ExtensionMethods.GetStringById(6530);
				UIPanelManager.ShowTipsWithoutBtnForCanvas2(tipsStr, true, false);
				return false;
			}

            if (VMConfig.NetworkMode)
            {
                if (!isConfirm)
                {
                    isConfirm = true;
                    mHaveSendedMakeSureCmd = true;
                    GameConfig.ForceBeginInTestMode = false;
                    GameSelectHeroConfirm Req = new GameSelectHeroConfirm();
                    SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_HERO_CONFIRM_V2, Req);
                }
                else
                {
                    GameSelectHeroUnConfirmV2 Req = new GameSelectHeroUnConfirmV2();
                    SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_HERO_UNCONFIRM_V2, Req);
                    mMySelfReady = false;
                    isConfirm = false;
                    mBtnStartTrans.GetComponentInChildren<Text>().SetTextById(24);
                    mSkinPanelRect.gameObject.SetActive2(false);
                    mHeroListObj.SetActive2(true);
                }
            }
            else
            {
                // Offline, the first press on an owned (active) hero opens the skin panel. Any
                // later press, or a press on a hero that is not active, starts the battle.
                if (!SelectSkin && SimpleSingleton<DataManager>.Instance.PlayerInfo.IsHeroActive(CurSelectedHeroId))
                {
                    OpenSkinPanel();
                    SelectSkin = true;
                    mBtnStartTrans.GetComponentInChildren<Text>().SetTextById(24);
                }
                else
                {

                    // The battle starts with a one-hero list and uses the current scene mode type
                    // as the map id. Match data is created here only when VMConfig.HeroInfo is
                    // null.
                    uint hero = CurSelectedHeroId;
                    int mapId = SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType;
                    List<int> heros = new List<int>();
                    heros.Clear();
                    heros.Add((int)CurSelectedHeroId);
                    if (VMConfig.HeroInfo == null)
                    {
                        SimpleSingleton<DataManager>.Instance.CreateMatchSucData(GameConfig.TEAM_A_COUNT, GameConfig.TEAM_B_COUNT);
                    }
                    SimpleSingleton<DataManager>.Instance.StartPVEBattle(heros, mapId, GameConfig.TEAM_A_COUNT,GameConfig.TEAM_B_COUNT);

                }
            }
                  

			return true;
		}

		public void OnPlayerCancelConfirmSelectHero(short sid)
		{
			mSelectHeroController.CancelConfirmSelectHero(sid);
		}

		private bool ClosePanel(GameObject obj, PointerEventData data)
		{
			mSelectHeroController.HideHeroItemSelectedSign();
			UIPanelManager.BackPanel();
			return true;
		}

		private void SelectHero()
		{
			SendSelectedHeroCmd();

		}

		/// <summary>
		/// Reached through the SelectHeroCallBack set on the HeroSelect controller in Init. It
		/// sends the current CurSelectedHeroId.
		/// </summary>
		private void SendSelectedHeroCmd()
		{
			GameSelectHero Req = new GameSelectHero();
			Req.hero_id = CurSelectedHeroId;
			SimpleSingleton<NetworkManagerMatch>.Instance.SendCmd(E_NetMatchCmd.GAME_SELECT_HERO_V2, Req);
		}

		/// <summary>
		/// ResetData runs first, so the countdown, flags and selection start clean before the mode
		/// branch. In both modes the start button stays gray until UpdateHeroModle ungrays it.
		/// bShowSkinPanel is passed as false.
		/// </summary>
		public override void OnShow()
		{
		    bool bShowSkinPanel = false;
			ResetData();

			myRoleInfo = SimpleSingleton<DataManager>.Instance.mFightListInfo.mMyRoleInfo;
	        
            SimpleSingleton<DataManager>.Instance.GlobalData.CurLoginScenePanelID = ECurLoginSceneState.SELECT_HERO_PVP_VIEW;

			Vector3 pos = GameConfig.PosForShowModeInSelectHeroView;
			Vector3 nomalRot = GameConfig.RotationForShowModeInSelectHeroView;
			//设置镜头状态 为主城状态
			SimpleSingleton<GlobalFunction>.Instance.SetMainSceneState(pos, nomalRot);

			if (VMConfig.NetworkMode)
			{
				isRoot = true;

				mCdBg.SetActive2(true);
				mCdLabel.gameObject.SetActive2(true);
				mBtnBack.SetActive2(false);
				// The countdown base is set to now, so the first tick measures time from when the
				// panel opened.
				mCurCdTime = Time.realtimeSinceStartup;
				SetCDtimerHandler(true);
				mSelectNoteObj.SetActive2(true);
				mSelectNoteEffect.SetActive2(true);
				GrayUtils.SetObjAndChildsGray(mBtnStartTrans.gameObject, true);

				ShowRankGameModeNote();
			}
			else
			{
				isRoot = false;
				mCdBg.SetActive2(false);
				mCdLabel.gameObject.SetActive2(false);
				mBtnBack.gameObject.SetActive2(true);
				mBtnBack.SetActive2(true);
				mSelectNoteObj.SetActive2(false);
				mSelectNoteEffect.SetActive2(false);
				GrayUtils.SetObjAndChildsGray(mBtnStartTrans.gameObject, true);

				// Offline, match data is created with the team sizes from GameConfig and the start
				// button gets text 11010.
				SimpleSingleton<DataManager>.Instance.CreateMatchSucData(GameConfig.TEAM_A_COUNT, GameConfig.TEAM_B_COUNT);
                mBtnStartTrans.GetComponentInChildren<Text>().SetTextById(11010);
			}

			if (mChatPanel != null)
			{
				mChatPanel.OnShow();
			}

			if (mSelectHeroController != null)
			{
				mSelectHeroController.OnShow(bShowSkinPanel);
			}

			ShowModeLab();
		}

		/// <summary>
		/// Runs only in rank mode. The note is string 6543 followed by the battle mode name, then a
		/// newline, then string 6544 followed by the map name. It is shown at full scale at the
		/// origin. After the delay of 2 passed to SetTimeout, it tweens over 0.5 seconds to the
		/// mode name's position while shrinking to zero.
		/// </summary>
		private void ShowRankGameModeNote()
		{
			uint gameModel = SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
			if (SimpleSingleton<GlobalFunction>.Instance.IsInRankMode(gameModel))
			{
				string note = UIGlobalFunction.Instance.GetBattleModeName((uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType);
				note = ExtensionMethods.GetStringById(6543) + note;
				string mapName = UIGlobalFunction.Instance.GetCurMapName(SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType);
				note = note + "\n" + ExtensionMethods.GetStringById(6544) + mapName;

				mRankGameModelNote.SetText(note);
				mRankGameModelNoteObj.transform.localScale = Vector3.one;
				mRankGameModelNoteObj.transform.localPosition = Vector3.zero;
				mRankGameModelNoteObj.SetActive2(true);
				mMoveGameModelNameNote = GlobalLogic.gTimer.SetTimeout(t =>
				{
					mMoveGameModelNameTweenerMove = mRankGameModelNoteObj.transform.DOLocalMove(mModeName.transform.localPosition, 0.5f);
					mMoveGameModelNameTweenerScale = mRankGameModelNoteObj.transform.DOScale(Vector3.zero, 0.5f);
				}, 2f);
			}
		}

		/// <summary>
		/// The mode title is shown only for scene mode type 3. There, the network mode uses
		/// IsAttacker to pick string 49 or 50, and offline play always uses 49. Every mode writes
		/// "battle mode-map name" into mModeName.
		/// </summary>
		void ShowModeLab()
		{
			if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType == 3)
			{
				bool pvpSelf = true;
				if (VMConfig.NetworkMode)
				{
					pvpSelf = SimpleSingleton<DataManager>.Instance.mFightListInfo.IsAttacker();
				}
				int stringId = pvpSelf ? 49 : 50;

				Color szColor = (pvpSelf == true) ? new Color(1f, 0.44705882f, 0.38823529f) : new Color(0.38823529f, 0.90588235f, 1f);

                Color szOutLineColor = (pvpSelf == true) ? new Color(1f, .23137255f, .19215686f) : new Color(0.19215686f, 0.7058824f, 1f);

				mModeTitle.gameObject.SetActive2(true);
				mModeTitle.SetTextById(stringId);
			}
			else if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType == 4)
			{
				mModeTitle.gameObject.SetActive2(false);
			}
			else if (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType == 2)
			{
				mModeTitle.gameObject.SetActive2(false);
			}
			else
			{
				mModeTitle.gameObject.SetActive2(false);
			}
			string mapName = UIGlobalFunction.Instance.GetCurMapName(SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType);
			string battleModeName = UIGlobalFunction.Instance.GetBattleModeName((uint)SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType);
			string modeStr = battleModeName + "-" + mapName;
			mModeName.SetText(modeStr);
		}

		bool mCDtimerHandlerAdded = false;
		private Func<float, bool> mCDtimerHandler;
		/// <summary>
		/// The mCDtimerHandlerAdded flag prevents adding the handler twice or removing it when it
		/// was never added.
		/// </summary>
		private void SetCDtimerHandler(bool add)
		{
			if (add)
			{
				if (!mCDtimerHandlerAdded)
				{
					mCDtimerHandlerAdded = true;
					GlobalLogic.gTimer.AddUpdateHandler(mCDtimerHandler);
				}
			}
			else
			{
				if (mCDtimerHandlerAdded)
				{
					mCDtimerHandlerAdded = false;
					GlobalLogic.gTimer.RemoveUpdateHandler(mCDtimerHandler);
				}
			}


		}

		bool mIsKingMode = false;
		/// <summary>
		/// Works only while the panel is open. During king selection it counts down while mCdTime
		/// is at least zero. When mCdTime is below zero, it switches the status to SELECT_HERO and
		/// restarts from GAME_SELECT_HERO_CD. Returns false on every call.
		/// </summary>
		private bool CDtimerHandler(float t)
		{
			if (IsOpen())
			{
				var fli = SimpleSingleton<DataManager>.Instance.mFightListInfo;
				var status = fli.mGameStatus;
				if (status == proto.EGameStatus.E_GAME_STATUS_SELECT_KING)
				{
					if (mCdTime >= 0)
					{
						// Only whole seconds are subtracted, and the fraction is carried over. For
						// example, with the last tick at 10.0 and now at 12.3, the elapsed time is
						// 2.3, mCdTime drops by 2, and mCurCdTime becomes 12.0, keeping 0.3 for
						// the next tick.
						float time = Time.realtimeSinceStartup - mCurCdTime;
						if (time >= 1)
						{
							mCdTime -= (int)time;
							mCurCdTime = Time.realtimeSinceStartup - time + (int)time;

							if (mCdTime < 0)
								mCdTime = 0;

							mCdLabel.text = mCdTime.ToString();
							mTimes.text = mCdTime.ToString();
						}
					}
					else
					{
						fli.mGameStatus = proto.EGameStatus.E_GAME_STATUS_SELECT_HERO;
						SetCdTime(GameConfig.GAME_SELECT_HERO_CD);
					}
				}
				else
				{
					float time = Time.realtimeSinceStartup - mCurCdTime;
					if (time >= 1)
					{
						mCdTime -= (int)time;
						mCurCdTime = Time.realtimeSinceStartup - time + (int)time;

						if (mCdTime < 0)
							mCdTime = 0;

						mCdLabel.text = mCdTime.ToString();
						mTimes.text = mCdTime.ToString();
						// At one second or less, a player who has chosen a hero but is neither
						// ready nor confirmed is pressed through OnStartBtnClickCallBack. That
						// sends the confirm command in network mode.
						if (mCdTime <= 1)
						{
							if (CurSelectedHeroId > 0 && !mMySelfReady && !isConfirm)
							{
								mMySelfReady = false;
								OnStartBtnClickCallBack(null,null);
							    mSelectHeroController.ConfirmationDisplay();
							}
						}
						// From 5 down to 0, the particle effect restarts on each tick. PlayCdAudio
						// is registered once, guarded by IsFiveTime.
						if (mCdTime <= 5 && mCdTime >= 0)
						{
							PlayCountDownEffect();
							if (IsFiveTime == false)
							{
								IsFiveTime = true;
								GlobalLogic.gTimer.AddUpdateHandler(PlayCdAudio);
							}
						}

						// At zero, the countdown label and the effect are hidden.
						if (mCdTime <= 0)
						{
							mCdLabel.gameObject.SetActive2(false);
							mDaoJiShiEffect.gameObject.SetActive2(false);
						}

						if (mCdTime == -2 || (mCdTime <= -GameConfig.AUTO_RECONNECT_TIME && mCdTime % GameConfig.AUTO_RECONNECT_TIME == 0))
						{
							GameLogic.Instance.mReconnector.ReLoginServer();
						}
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Negative input is clamped to 0. Resetting the base time to now makes the next decrement
		/// come a full second later. Both countdown labels are updated.
		/// </summary>
		public void SetCdTime(int t)
		{
			if (t < 0)
				t = 0;

			mCurCdTime = Time.realtimeSinceStartup;
			mCdTime = t;

			if (mCdTime < 0)
				mCdTime = 0;
			mCdLabel.text = mCdTime.ToString();
			mTimes.text = mCdTime.ToString();
		}

		/// <summary>
		/// Restores the countdown to GAME_SELECT_HERO_CD and sets mCurCdTime to 0; OnShow sets
		/// mCurCdTime again in network mode. Clears the ready, confirm and selection state, hides
		/// the back button, skill icons and description panel, and fades the background alpha to 0
		/// with zero duration.
		/// </summary>
		void ResetData()
		{
			mCdTime = GameConfig.GAME_SELECT_HERO_CD;
			mCdLabel.text = mCdTime.ToString();
			mTimes.text = mCdTime.ToString();
			mCurCdTime = 0;
			mBtnRune.SetActive2(false);
			mCdLabel.gameObject.SetActive2(false);
			mHeroName.gameObject.SetActive2(false);
			mBg.CrossFadeAlpha(0, 0, true);
			mMySelfReady = false;
			mHaveSendedMakeSureCmd = false;
			isConfirm = false;
			CurSelectedHeroId = 0;

			mBtnStartTrans.gameObject.SetActive2(true);
			GrayUtils.SetObjAndChildsGray(mBtnStartTrans.gameObject, true);
			mBtnBack.SetActive2(false);
			mSkillIconSObj.SetActive2(false);
			mHeroListObj.SetActive2(true);
			mSkillPanel.SetActive2(false);
			mSelectNoteObj.SetActive2(true);
			mSelectNoteEffect.SetActive2(true);
			if (mAttributesOperator != null)
			{
				mAttributesOperator.ResetData();
			}
		}

		/// <summary>
		/// skillIndex is a slot index into both skill lists. Skills with skill_style 2 show string
		/// 265 in a sized, colored rich-text tag instead of a cooldown. Other skills show string
		/// 617 formatted with their cd value.
		/// </summary>
		void ShowSkillInfo(int skillIndex)
		{
			int descId = mListLeftSkillDescription[skillIndex].id;
			string skillName = UIGlobalFunction.Instance.GetSkillNameById(descId);
			mSkillDescInfo.mSkillName.SetText(skillName);
			mSkillDescInfo.mDescText.SetText(UIGlobalFunction.Instance.GetSkillDescInfo(descId));
			string cdStr = string.Empty;
			string style2Color = string.Empty;
			if (mListLeftSkill[skillIndex].skill_style == 2)
			{
				style2Color = "<size=34><color=#70dcff>{0}</color></size>";
				cdStr = string.Format(style2Color, ExtensionMethods.GetStringById(265));
			}
			else
			{
                string cdNum = mListLeftSkill[skillIndex].cd.ToString();
                cdStr = ExtensionMethods.GetStringById(617, new string[]{cdNum});
			}
			mSkillDescInfo.mCD.SetText(cdStr);

			GameObject[] mActiveSkillIconTag = mSkillDescInfo.mSkillBtnIcon;
			// Marker i-1 is switched on only when i equals the skill's input_key, and the loop
			// stops at the end of the marker array. For example, input_key 2 with 4 skills and 4
			// markers gives off, on, off, off.
			for (int i = 1; i <= mListLeftSkill.Count; i++)
			{
				if (mActiveSkillIconTag.Length <= (i - 1))
				{
					break;
				}
				if (i == mListLeftSkill[skillIndex].input_key)
				{
					mActiveSkillIconTag[i - 1].SetActive2(true);

				}
				else
				{
					mActiveSkillIconTag[i - 1].SetActive2(false);
				}
			}

		}

		/// <summary>
		/// A skinIds value of 0 means the hero's equipped skin is used. mCurSkinId records the
		/// chosen skin for OnRotateHero. Rotation is switched off until HeroModeShowCallBack
		/// reports that the show has finished, and LoadHeroModeOver stores the loaded model.
		/// </summary>
		private void ShowHero(TBL.X_Hero.Data.Values data, int skinIds = 0)
		{
			if (skinIds == 0)
			{
				skinIds = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(data.id);
			}
			mCurSkinId = skinIds;
			var param = new ModeShowController.ShowHeroParam();
			param.data = data;
			param.skinId = skinIds;
			param.fristActionType = 3;
			param.showPos = 1;
			param.playOtherAnimaiton = true;
			param.callBack = HeroModeShowCallBack;
			param.LoadResOverCallBack = LoadHeroModeOver;
			UIGlobalFunction.Instance.ShowHeroMode(param);
			mCanRoateMode = false;

			if (mTrialTimer != null)
			{
				mTrialTimer.OnChangeHeroModel(data.id, skinIds);
			}
		}
		void LoadHeroModeOver(GameObject obj)
		{
			mHeroMode = obj;
		}
		/// <summary>
		/// Passing SkinId 0 falls back to the equipped skin inside ShowHero. Unknown hero ids are
		/// ignored.
		/// </summary>
		public void UpdateHeroModeOnSelectSkin(int mHeroID, int SkinId)
		{
			TBL.X_Hero.Data.Values data = null;
			if (TBL.X_Hero.Data.map.TryGetValue(mHeroID, out data))
			{
				ShowHero(data, SkinId);
			}
		}

		public void UpdateRuneView()
		{
			if (mRuneOperator.isOpen)
			{
				mRuneOperator.UpdateRuneView();
			}
		}
		public void ShowChatMsg(ChatModel.InFightPlayerTalkInfo msgInfo)
		{
			mSelectHeroController.ShowChatMsg((uint)msgInfo.sPlayerId, msgInfo.msg);
		}

		/// <summary>
		/// mIsKingMode gates UpdateKingStatus; when it is false, that method does nothing.
		/// </summary>
		public void InitKingSelect(bool showKingSelect)
		{
			mIsKingMode = showKingSelect;
			mSelectHeroController.InitKingSelect(showKingSelect);
			mKingSelectController.ShowKingSelect(showKingSelect);
		}
		/// <summary>
		/// Finds this player's entry in the team by uid and stops at the first match. The waiting
		/// state is shown unless the player's select_king_flag is E_SELECT_KING_NONE. If no entry
		/// matches, only the controller update runs.
		/// </summary>
		public void UpdateKingStatus()
		{
			if (mIsKingMode)
			{
				mSelectHeroController.UpdateKingSelect();
				var fli = SimpleSingleton<DataManager>.Instance.mFightListInfo;
				var list = fli.mMyTeamInfo;
				for (int i = 0, n = list.Count; i < n; i++)
				{
					var item = list[i];
					if (item.mGameRole.game_role.uid == fli.mMyRoleInfo.game_role.uid)
					{
						var self = item.mBattleGameoRole.select_king_flag;
						var selfType = (ESelectKingType)(int)self;
						if (selfType == ESelectKingType.E_SELECT_KING_NONE)
						{
							mKingSelectController.ShowWaiting(false);
						}
						else
						{
							mKingSelectController.ShowWaiting(true);
						}

						break;
					}
				}
			}
		}
		/// <summary>
		/// The result image always comes from the hero controller. The king-select view animates it
		/// only when showEffect is true; otherwise the king-select view is hidden.
		/// </summary>
		public void ShowKingResult(bool showEffect)
		{
			var resultImg = mSelectHeroController.ShowKingResult();
			if (showEffect)
			{
				mKingSelectController.ShowResult(resultImg);
			}
			else
			{
				mKingSelectController.ShowKingSelect(false);
			}
		}

		private void HeroModeShowCallBack()
		{
			mCanRoateMode = true;
		}
		/// <summary>
		/// Clears the selection and the rotation state, and stops the UI voice. Offline, audio
		/// 300053 is played. The countdown and PlayCdAudio handlers are unregistered, and
		/// IsFiveTime is reset so the next showing registers PlayCdAudio again. The rank note
		/// timeout is cancelled, and its tweens are killed without completing them, which is
		/// DOTween's meaning of Kill(false).
		/// </summary>
		public override void OnHide()
		{
			CurSelectedHeroId = 0;
			mCanRoateMode = false;
			mSelectHeroController.ResetData();
			mRankGameModelNoteObj.SetActive2(false);
			SelectSkin = false;

			SimpleSingleton<MAudioManager>.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);
			if (!VMConfig.NetworkMode)
			{
				SimpleSingleton<MAudioManager>.Instance.Play(300053, GameLogic.Instance.transform, null);
			}

			SetCDtimerHandler(false);
			IsFiveTime = false;

			if (mAttributesOperator != null)
			{
				mAttributesOperator.OnHide();
			}

			if (mRuneOperator != null)
			{
				mRuneOperator.OnHide();
			}

			if (mTrialTimer != null)
			{
				mTrialTimer.OnHide();
			}

			if (mMoveGameModelNameNote != null)
			{
				mMoveGameModelNameNote.Cancel();
			}

			if (mMoveGameModelNameTweenerMove != null)
			{
				mMoveGameModelNameTweenerMove.Kill(false);
				mMoveGameModelNameTweenerScale.Kill(false);
			}
			UIGlobalFunction.Instance.DetoryHeroShowMode();
			mPlayNoteToEquipmentCardAudio.TryDispose();
			GlobalLogic.gTimer.RemoveUpdateHandler(PlayCdAudio);
		}

		public override void OnBack()
		{

		}

		bool mDisposed = false;
        private uint _sid = 0;
        private bool isConfirm;
	    /// <summary>
	    /// The mDisposed flag makes any call after the first return immediately. base.Dispose runs
	    /// before the timers and input handlers are unregistered. The helpers and references are
	    /// then passed through TryDispose, and the fields take the returned values.
	    /// </summary>
	    public override void Dispose()
		{
			if (mDisposed)
			{
				return;
			}
			else
			{
				mDisposed = true;
			}
			base.Dispose();

			GlobalLogic.gTimer.RemoveUpdateHandler(PlayCdAudio);

			SetCDtimerHandler(false);
			UGUIClickHandler.Get(mBtnStartTrans).RemoveAllHandler(true);
			UGUIDragHandler.Get(mScrollArea).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnBack).RemoveAllHandler(true);
			GlobalLogic.gTimer.RemoveUpdateHandler(PlayCdAudio);
			for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
			{
				UGUIUpDownHandler.Get(mSkillItems[i].gameObject).RemoveAllHandler(true);
			}

			mSelectHeroController = mSelectHeroController.TryDispose();
			mChatPanel = mChatPanel.TryDispose();

			mAttributesOperator = mAttributesOperator.TryDispose();

			mTipPane = mTipPane.TryDispose();

			if (mSkillItems != null)
			{
				for (int i = 0; i < mSkillItems.Length; i++)
				{
					var item = mSkillItems[i];
					if (null != item)
					{
						var btnController = item.gameObject.GetComponent<BtnStateController>();
						if (null != btnController)
						{
							btnController.TryDispose();
						}
					}
				}
			}
			mSkillItems = mSkillItems.TryDispose();

			mLastCdImg = mLastCdImg.TryDispose();
			mModeTitle = mModeTitle.TryDispose();
			mCdLabel = mCdLabel.TryDispose();
			mModeName = mModeName.TryDispose();
			mRuneOperator = mRuneOperator.TryDispose();

			mMoveGameModelNameNote = mMoveGameModelNameNote.TryDispose();
			mMoveGameModelNameTweenerMove = mMoveGameModelNameTweenerMove.TryDispose();
			mMoveGameModelNameTweenerScale = mMoveGameModelNameTweenerScale.TryDispose();

			mBg = mBg.TryDispose();
			mBtnBack = mBtnBack.TryDispose();
			mBtnBackText = mBtnBackText.TryDispose();
			mTrialTimer = mTrialTimer.TryDispose();

			mHeroName = mHeroName.TryDispose();
			mBtnBackSkill = mBtnBackSkill.TryDispose();
			mBtnStartTrans = mBtnStartTrans.TryDispose();
			mSkillPanel = mSkillPanel.TryDispose();
			mSkillDescInfo = mSkillDescInfo.TryDispose();
			mHeroListObj = mHeroListObj.TryDispose();
			mSkillIconSObj = mSkillIconSObj.TryDispose();

			mSkillItems = mSkillItems.TryDispose();
			mSkillItemToId = mSkillItemToId.TryDispose();
			mListLeftSkill = null;
			mListLeftSkillDescription = null;
			mDicHeroID = mDicHeroID.TryDispose();
			mDicSkills = mDicSkills.TryDispose();

			mBtnRune = mBtnRune.TryDispose();

			mHeroMode = mHeroMode.TryDispose();
			mSelectNoteObj = mSelectNoteObj.TryDispose();
			mSelectNoteEffect = mSelectNoteEffect.TryDispose();
			mSelectNoteText = mSelectNoteText.TryDispose();

			mScrollArea = mScrollArea.TryDispose();

			mDaoJiShiEffect = mDaoJiShiEffect.TryDispose();
			mDaoJiShiEffects = mDaoJiShiEffects.TryDispose();


			mPlayNoteToEquipmentCardAudio = mPlayNoteToEquipmentCardAudio.TryDispose();

		}

		/// <summary>
		/// Removes the same input and timer handlers as Dispose, including those on the rune
		/// button, and passes the helpers and references through TryDispose without reassigning the
		/// fields, except mHeroMode.
		/// </summary>
		public override void OnDestroy()
		{
			UGUIClickHandler.Get(mBtnStartTrans).RemoveAllHandler(true);
			UGUIDragHandler.Get(mScrollArea).RemoveAllHandler(true);
			UGUIClickHandler.Get(mBtnBack).RemoveAllHandler(true);
			GlobalLogic.gTimer.RemoveUpdateHandler(PlayCdAudio);
			UGUIClickHandler.Get(mBtnRune).RemoveAllHandler(true);
			for (int i = 0; i < GameConfig.PLAYER_SKILL_COUNT; i++)
			{
				UGUIUpDownHandler.Get(mSkillItems[i].gameObject).RemoveAllHandler(true);
			}

			mSelectHeroController.TryDispose();
			mChatPanel.TryDispose();

			mAttributesOperator.TryDispose();

			mTipPane.TryDispose();


			if (mSkillItems != null)
			{
				for (int i = 0; i < mSkillItems.Length; i++)
				{
					var item = mSkillItems[i];
					if (null != item)
					{
						var btnController = item.gameObject.GetComponent<BtnStateController>();
						if (null != btnController)
						{
							btnController.TryDispose();
						}
					}
				}
			}
			mSkillItems.TryDispose();

			mLastCdImg.TryDispose();
			mModeTitle.TryDispose();
			mCdLabel.TryDispose();
			mModeName.TryDispose();

			mBg.TryDispose();
			mBtnBack.TryDispose();
			mBtnBackText.TryDispose();

			mHeroName.TryDispose();
			mBtnBackSkill.TryDispose();
			mBtnStartTrans.TryDispose();
			mSkillPanel.TryDispose();
			mSkillDescInfo.TryDispose();
			mHeroListObj.TryDispose();
			mSkillIconSObj.TryDispose();
			mSkillItems.TryDispose();
			mSkillItemToId.TryDispose();

			mListLeftSkill.TryDispose();
			mListLeftSkillDescription.TryDispose();
			mDicHeroID.TryDispose();
			mDicSkills.TryDispose();
			myRoleInfo.TryDispose();

			mHeroMode = mHeroMode.TryDispose();
			mSelectNoteObj.TryDispose();
			mSelectNoteText.TryDispose();
			mScrollArea.TryDispose();

			mDaoJiShiEffect.TryDispose();
			mDaoJiShiEffects.TryDispose();
		}
		public override void Update()
		{
		}


		/// <summary>
		/// Each time the accumulated time reaches 1, it plays the audio that GetAudioIdByCd returns
		/// for totalTime, unless totalTime is 0 or the id is -1. It then steps both counters down
		/// by one. Starting from 5, it plays for 5 to 1, skips 0, and returns true once totalTime
		/// reaches -1.
		/// </summary>
		private bool PlayCdAudio(float t)
		{
			if (IsOpen())
			{
				timeHeper += t;
				if (timeHeper >= 1)
				{
					if (totalTime != 0)
					{
						int audioCdId = SimpleSingleton<DataManager>.Instance.GlobalData.GetAudioIdByCd(totalTime);
						if (audioCdId != -1)
						{
							SimpleSingleton<MAudioManager>.Instance.Play(audioCdId, GameLogic.Instance.transform, null);
						}
					}
					totalTime--;
					timeHeper--;
					if (totalTime < 0)
					{
						return true;
					}

				}
			}
			return false;
		}
	}
}
