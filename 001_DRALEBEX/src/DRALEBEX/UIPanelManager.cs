using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Opens screens by name, keeps them loaded, and keeps the stack of full screens that
	/// BackPanel walks back through. A panel opens by name: the name gives its class, the class's
	/// constructor gives the prefab path (UIPanelPrefabPathConfig), the prefab loads through
	/// ResManager and is instantiated under a canvas, then Init, InitEvent and OnShow run.
	/// </summary>
	public static class UIPanelManager
	{
		/// <summary>
		/// Panel names that are not the name of the panel's class.
		/// </summary>
		private static readonly Dictionary<string, string> sNameToClass = new Dictionary<string, string>()
		{
			{ UI_PANEL_NAME.PANEL_BUY_VIEW, "PanelBuyView" },
			{ UI_PANEL_NAME.PANEL_BATTLE_SCENE_TOP_VIEW, "PanelBattleSceneTopView" },
			{ UI_PANEL_NAME.PANEL_SKILL_BTNS_VIEW, "PanelSkillBtnsView" },
			{ UI_PANEL_NAME.PANEL_SKILL_BTNS_STEAM_VIEW, "PanelSkillBtnsSteamView" },
			{ "PanelBattleCard", "PanelBattleCardView" },
			{ "PanelBattleCardBuy", "PanelBattleCardBuyView" },
			{ "PanelBattleCardUpgrading", "BattleCardUpdgradingView" },
			{ "PanelLevelUpNote", "PanelLevelUpNoteView" },
			{ "PanelSmallTip", "PanelSmallTips" },
			{ "PanelTipsWithText", "PanelTipsSingleText" },
			{ "PanelTipsWithTwoBtn", "PanelSmallTipsWithTwoBtn" },
			{ "PanelTipsWithoutBtn", "PanelTipsMultiText" },
		};

		/// <summary>
		/// The screens that OpenPanelByID opens, by the ids that their GetPanelID returns.
		/// </summary>
		private static readonly Dictionary<int, string> sIdToName = new Dictionary<int, string>()
		{
			{ 1, "PanelAccountView" },
			{ 2, "PanelMainView" },
			{ 3, "PanelModeSelectView" },
			{ 4, "PanelCreateMyGrounpView" },
			{ 6, "PanelSystemSetting" },
			{ 11, "PanelFriendsView" },
			{ 12, "PanelHerosView" },
			{ 14, "PanelMail" },
			{ 16, "PanelBackpackView" },
			{ 20, "PanelDailyView" },
			{ 21, "PanelAchievementView" },
			{ 22, "PanelStoreView" },
			{ 25, "PanelRuneMainView" },
			{ 26, "PanelCompetitiveView" },
			{ 27, "PanelLevelUpNote" },
			{ 58, "PanelLuckyBoxView" },
			{ 60, "PanelBattleCard" },
			{ 61, "PanelMysterBoxView" },
			{ 62, "PanelTreasureChestView" },
		};

		/// <summary>
		/// The screens that a logic opens (its Active sets the panel's params and logic): OpenPanelByID
		/// sends that logic's open event instead of showing the panel itself.
		/// </summary>
		private static readonly Dictionary<int, string> sIdToOpenEvent = new Dictionary<int, string>()
		{
			{ 12, PanelEvents.PANEL_HERO_OPEN },
			{ 16, PanelEvents.PANEL_BACKPACK_OPEN },
			{ 21, PanelEvents.PANEL_ACHIEVEMENT_OPEN },
			{ 25, PanelEvents.PANEL_RUNE_OPEN },
			{ 11, PanelEvents.PANEL_FRIENDS_OPEN },
			{ 14, PanelEvents.PANEL_OPEN_MAIL_VIEW },
			{ 20, PanelEvents.PANEL_DAILY_OPEN },
			{ 26, PanelEvents.PANEL_COMPETITIVE_OPEN },
			{ 22, PanelEvents.PANEL_STORE_OPEN },
		};

		private const string WAITING_PANEL = "PanelWaitingView";

		private static Dictionary<string, BasePanel> sPanels = new Dictionary<string, BasePanel>();
		private static List<BasePanel> sStack = new List<BasePanel>();
		private static List<BasePanel> sShown = new List<BasePanel>();
		private static Dictionary<GameObject, Action> sComponents = new Dictionary<GameObject, Action>();
		private static PanelLoadBattleLogic sLoadLogic;

		/// <summary>
		/// True from the start of a login until the login answer arrives.
		/// </summary>
		public static bool bInLoginState = false;

		public static void Init()
		{
			UICanvasManager canvas = UICanvasManager.Instance;
			if (sLoadLogic == null)
			{
				sLoadLogic = new PanelLoadBattleLogic();
			}
		}

		#region open
		public static BasePanel ShowPanel(string name, params object[] args)
		{
			return ShowPanelInParent(name, UICanvasManager.Instance.Canvas.transform, true, args);
		}

		public static BasePanel ShowPanelByCanvas2(string name, params object[] args)
		{
			return ShowPanelInParent(name, UICanvasManager.Instance.Canvas2.transform, true, args);
		}

		public static BasePanel ShowPanelByTopCanvas(string name, params object[] args)
		{
			return ShowPanelInParent(name, UICanvasManager.Instance.TopCanvas.transform, true, args);
		}

		public static BasePanel ShowPanelByBlackCanvas(string name, params object[] args)
		{
			UICanvasManager.Instance.EnableBlackCamera(true);
			return ShowPanelInParent(name, UICanvasManager.Instance.BlackCanvas.transform, true, args);
		}

		public static BasePanel ShowPanelByMysterCanvas(string name, params object[] args)
		{
			UICanvasManager.Instance.EnableMysterCamera(true);
			return ShowPanelInParent(name, UICanvasManager.Instance.MysterCanvas.transform, true, args);
		}

		/// <summary>
		/// Opens a guide pop-up above the other screens.
		/// </summary>
		public static BasePanel PopPanel(string name, params object[] args)
		{
			return ShowPanelInParent(name, UICanvasManager.Instance.GuideCanvas.transform, true, args);
		}

		/// <summary>
		/// Opens the panel of that name under parent, creating and loading it the first time.
		/// </summary>
		public static BasePanel ShowPanelInParent(string name, Transform parent, bool pushStack, object[] args)
		{
			if (string.IsNullOrEmpty(name))
			{
				return null;
			}
			BasePanel panel = GetPanel(name);
			if (panel == null)
			{
				panel = CreatePanel(name);
				if (panel == null)
				{
					Debug.LogError("UIPanelManager: no panel class for " + name);
					return null;
				}
			}
			return Open(panel, name, parent, pushStack, args);
		}

		/// <summary>
		/// Shows a panel object made by its caller (BasePanel.ShowPanel), under its own name.
		/// </summary>
		internal static BasePanel ShowPanelObject(BasePanel panel, object[] args, bool pushStack, Transform parent)
		{
			string name = panel.GetPanelName();
			if (string.IsNullOrEmpty(name))
			{
				name = panel.GetType().Name;
			}
			return Open(panel, name, parent != null ? parent : UICanvasManager.Instance.Canvas.transform, pushStack, args);
		}

		private static BasePanel Open(BasePanel panel, string name, Transform parent, bool pushStack, object[] args)
		{
			panel.SetPanelName(name);
			panel.m_params = args;
			if (panel.m_go == null)
			{
				if (!LoadPanel(panel, parent))
				{
					return null;
				}
				sPanels[name] = panel;
				panel.Init();
				panel.InitEvent();
			}
			else
			{
				sPanels[name] = panel;
				if (panel.m_tran.parent != parent)
				{
					panel.m_tran.SetParent(parent, false);
				}
			}

			if (pushStack && panel.panelType == EPanelType.Content)
			{
				// A screen replaces the one under it on its own canvas; one opened on another canvas lies over it.
				BasePanel top = GetTopOfStack();
				if (top != null && top != panel && top.IsOpen() && top.m_tran.parent == parent)
				{
					top.HidePanel(false);
				}
				sStack.Remove(panel);
				sStack.Add(panel);
			}

			sShown.Remove(panel);
			sShown.Add(panel);
			panel.Show();
			PanelEvents.notifier.DispatchCmd("OPEN_UI_PANEL", panel);
			return panel;
		}

		private static BasePanel CreatePanel(string name)
		{
			string className;
			if (!sNameToClass.TryGetValue(name, out className))
			{
				className = name;
			}
			Type type = typeof(UIPanelManager).Assembly.GetType("DRALEBEX." + className);
			if (type == null || !typeof(BasePanel).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null)
			{
				return null;
			}
			BasePanel panel = Activator.CreateInstance(type) as BasePanel;
			panel.SetPanelName(name);
			return panel;
		}

		/// <summary>
		/// Loads the panel's prefab from the path its constructor set and instantiates it under
		/// parent.
		/// </summary>
		private static bool LoadPanel(BasePanel panel, Transform parent)
		{
			string path = panel.GetPanelPrefabPath();
			if (string.IsNullOrEmpty(path))
			{
				Debug.LogError("UIPanelManager: " + panel.GetPanelName() + " has no prefab path");
				return false;
			}
			ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(path, false);
			GameObject prefab = loader == null ? null : loader.mMainAsset as GameObject;
			if (prefab == null)
			{
				Debug.LogError("UIPanelManager: no prefab at " + path);
				return false;
			}
			GameObject go = UnityEngine.Object.Instantiate(prefab, parent, false) as GameObject;
			go.name = panel.GetPanelName();
			panel.m_go = go;
			panel.m_tran = go.transform;
			return true;
		}
		#endregion

		#region find
		public static BasePanel GetPanel(string name)
		{
			BasePanel panel;
			if (name != null && sPanels.TryGetValue(name, out panel))
			{
				return panel;
			}
			return null;
		}

		public static bool IsOpen(string name)
		{
			BasePanel panel = GetPanel(name);
			return panel != null && panel.IsOpen();
		}

		/// <summary>
		/// Whether panel is one of the names in names (separated by '|').
		/// </summary>
		public static bool IsMatchByName(BasePanel panel, string names)
		{
			if (panel == null || string.IsNullOrEmpty(names))
			{
				return false;
			}
			string[] list = names.Split('|');
			for (int i = 0; i < list.Length; i++)
			{
				if (list[i] == panel.GetPanelName())
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The id of the open panel shown last, or 0.
		/// </summary>
		public static int GetFirstPanelId()
		{
			for (int i = sShown.Count - 1; i >= 0; i--)
			{
				if (sShown[i].IsOpen())
				{
					return sShown[i].GetPanelID();
				}
			}
			return 0;
		}

		private static BasePanel GetTopOfStack()
		{
			return sStack.Count > 0 ? sStack[sStack.Count - 1] : null;
		}

		public static OpenTopViewParam GetTopViewParam(int titleTextId, int panelId, int helpContentId = 0, int helpTitleId = 0, Func<bool> preCallbackBeforClose = null)
		{
			OpenTopViewParam param = new OpenTopViewParam();
			param.panelTitleTextId = titleTextId;
			param.panelId = panelId;
			param.panelHelpContentId = helpContentId;
			param.panelHelpTitleId = helpTitleId;
			param.preCallbackBeforClose = preCallbackBeforClose;
			return param;
		}
		#endregion

		#region close
		public static void HidePanelByType(BasePanel panel, bool bOnClose = false)
		{
			if (panel != null)
			{
				panel.HidePanel(bOnClose);
			}
		}

		/// <summary>
		/// Hides the panel and takes it off the stack (a root screen stays on it); when it was on top,
		/// the screen under it shows again.
		/// </summary>
		public static void HidePanelByTypeFromStack(BasePanel panel, bool bOnClose = false)
		{
			if (panel == null)
			{
				return;
			}
			// A root screen stays at the bottom of the stack, so going back returns to it.
			bool wasTop = GetTopOfStack() == panel;
			if (!panel.isRoot)
			{
				sStack.Remove(panel);
			}
			panel.HidePanel(bOnClose);
			if (wasTop && !panel.isRoot)
			{
				ShowTopOfStack();
			}
		}

		public static void HidePanelByName(string name, bool bOnClose = false)
		{
			HidePanelByType(GetPanel(name), bOnClose);
		}

		public static void HidePanelByNameFromStack(string name, bool bOnClose = false)
		{
			HidePanelByTypeFromStack(GetPanel(name), bOnClose);
		}

		/// <summary>
		/// The player closes the top of the stack (its CloseManually runs) and the screen under it shows again.
		/// </summary>
		public static void BackPanel()
		{
			BasePanel top = GetTopOfStack();
			if (top == null)
			{
				return;
			}
			top.CloseManually();
			sStack.RemoveAt(sStack.Count - 1);
			top.HidePanel(true);
			ShowTopOfStack();
		}

		// Shows again the screen now on top of the stack, when it is hidden; one left open under the
		// closed screen gets back its affiliated panels (the top bar), which the closed one took.
		private static void ShowTopOfStack()
		{
			BasePanel under = GetTopOfStack();
			if (under != null && !under.IsOpen() && under.m_go != null)
			{
				sShown.Remove(under);
				sShown.Add(under);
				under.Back();
				PanelEvents.notifier.DispatchCmd("OPEN_UI_PANEL", under);
			}
			else if (under != null && under.IsOpen())
			{
				under.ShowAffiliatedPanels();
			}
		}

		/// <summary>
		/// Escape goes back one screen while more than one is on the stack.
		/// </summary>
		public static void HidePanelByEsc()
		{
			if (sStack.Count > 1)
			{
				BackPanel();
			}
		}

		public static void HideAllPanel(bool bOnClose = true)
		{
			List<BasePanel> panels = new List<BasePanel>(sPanels.Values);
			for (int i = 0; i < panels.Count; i++)
			{
				panels[i].HidePanel(bOnClose);
			}
			sStack.Clear();
		}

		/// <summary>
		/// Hides the panels of the main canvas only, leaving tips and pop-ups; bOnClose also takes them
		/// off the stack (a root screen stays at its bottom, so going back from the screen opened next
		/// returns to it), else going back from the screen opened next shows them again.
		/// </summary>
		public static void HideAllPanelInCanvas(bool bOnClose = true)
		{
			Transform canvas = UICanvasManager.Instance.Canvas.transform;
			List<BasePanel> panels = new List<BasePanel>(sPanels.Values);
			for (int i = 0; i < panels.Count; i++)
			{
				if (panels[i].m_tran != null && panels[i].m_tran.parent == canvas)
				{
					if (bOnClose && !panels[i].isRoot)
					{
						sStack.Remove(panels[i]);
					}
					panels[i].HidePanel(bOnClose);
				}
			}
		}

		public static void DestroyPanel(string name)
		{
			BasePanel panel = GetPanel(name);
			if (panel == null)
			{
				return;
			}
			panel.HidePanel(false);
			sPanels.Remove(name);
			sStack.Remove(panel);
			sShown.Remove(panel);
			panel.OnDestroy();
			GameObject go = panel.m_go;
			panel.Dispose();
			if (go != null)
			{
				UnityEngine.Object.Destroy(go);
			}
		}

		public static void DisposePanels()
		{
			List<string> names = new List<string>(sPanels.Keys);
			for (int i = 0; i < names.Count; i++)
			{
				DestroyPanel(names[i]);
			}
			sStack.Clear();
			sShown.Clear();
			sComponents.Clear();
		}
		#endregion

		#region open by id
		public static void OpenPanelByID(int id, int intParam)
		{
			OpenPanelByID(id, (object)intParam, null);
		}

		public static void OpenPanelByID(int id, Func<bool> check)
		{
			OpenPanelByID(id, null, check);
		}

		/// <summary>
		/// Opens the screen of that id with param; check, when given, must pass first.
		/// </summary>
		public static void OpenPanelByID(int id, object param, Func<bool> check)
		{
			if (check != null && !check())
			{
				return;
			}
			string name;
			if (sIdToOpenEvent.TryGetValue(id, out name))
			{
				if (param is int)
				{
					PanelEvents.notifier.DispatchCmdInt(name, (int)param);
				}
				else
				{
					PanelEvents.notifier.DispatchCmd(name, param);
				}
				return;
			}
			if (!sIdToName.TryGetValue(id, out name))
			{
				Debug.LogWarning("UIPanelManager: no panel for id " + id);
				return;
			}
			if (param == null)
			{
				ShowPanel(name);
			}
			else
			{
				ShowPanel(name, param);
			}
		}
		#endregion

		#region component objects
		/// <summary>
		/// Shows a part of a screen; onHide runs when HideComponentGameObject hides it.
		/// </summary>
		public static void ShowComponentGameObject(GameObject go, Action onHide = null, Action onShow = null)
		{
			if (go == null)
			{
				return;
			}
			sComponents[go] = onHide;
			go.SetActive2(true);
			if (onShow != null)
			{
				onShow();
			}
		}

		public static void HideComponentGameObject(GameObject go)
		{
			if (go == null)
			{
				return;
			}
			go.SetActive2(false);
			Action onHide;
			if (sComponents.TryGetValue(go, out onHide))
			{
				sComponents.Remove(go);
				if (onHide != null)
				{
					onHide();
				}
			}
		}
		#endregion

		#region tips
		public static PanelTipsSingleText ShowTipsWithText(string text)
		{
			return ShowPanelByTopCanvas("PanelTipsWithText", text) as PanelTipsSingleText;
		}

		public static PanelTipsMultiText ShowTipsWithoutBtnForCanvas2(string text, bool closeWithTime = true, bool withIcon = false, uint leftTime = 0)
		{
			return ShowPanelByCanvas2("PanelTipsWithoutBtn", text, closeWithTime, withIcon, leftTime) as PanelTipsMultiText;
		}

		public static PanelTipsMultiText ShowTipsWithoutBtnInTopCanvas(string text, bool closeWithTime = true)
		{
			return ShowPanelByTopCanvas("PanelTipsWithoutBtn", text, closeWithTime) as PanelTipsMultiText;
		}

		public static PanelTipsWithBtn ShowTipsWithBtn(PanelTipsWithBtn.TipParams param)
		{
			return ShowPanelByTopCanvas("PanelTipsWithBtn", param) as PanelTipsWithBtn;
		}

		/// <summary>
		/// A note with a title and one button.
		/// </summary>
		public static PanelTipsWithBtn ShowTipsWithBtn(string content, string title = null, string btnText = null)
		{
			PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
			param.PanelType = 0;
			param.NoteContent = content;
			param.Title = title;
			param.BtnTips = btnText;
			return ShowTipsWithBtn(param);
		}

		public static PanelTipsWithBtn ShowTipsWithBtnInTopCanvas(PanelTipsWithBtn.TipParams param)
		{
			return ShowPanelByTopCanvas("PanelTipsWithBtn", param) as PanelTipsWithBtn;
		}

		public static PanelSmallTipsWithTwoBtn ShowTipsWithTwoBtn(object param)
		{
			return ShowPanelByTopCanvas("PanelTipsWithTwoBtn", param) as PanelSmallTipsWithTwoBtn;
		}

		/// <summary>
		/// args: the text, the title, and an Action run on close.
		/// </summary>
		public static PanelTipsWithScrollText ShowTipsWithScrollText(object[] args)
		{
			return ShowPanelByTopCanvas("PanelTipsWithScrollText", args) as PanelTipsWithScrollText;
		}

		public static PanelTipsWithScrollText ShowTipsWithScrollText(string content, string title)
		{
			return ShowTipsWithScrollText(new object[] { content, title });
		}

		public static PanelNotice ShowNoticeBeforeLogin(string content, string title, string btnText)
		{
			PanelTipsWithBtn.TipParams param = new PanelTipsWithBtn.TipParams();
			param.NoteContent = content;
			param.Title = title;
			param.BtnTips = btnText;
			return ShowPanelByTopCanvas("PanelNotice", param) as PanelNotice;
		}

		public static PanelBuyItemTipsView ShowBuyItemTips(object param)
		{
			return ShowPanelByTopCanvas("PanelBuyItemTipsView", param) as PanelBuyItemTipsView;
		}

		public static BasePanel ShowSmallTipsView(object param)
		{
			return ShowPanelByTopCanvas("PanelSmallTip", param);
		}

		public static BasePanel ShowTalentTipsView(object param)
		{
			return ShowPanelByTopCanvas("PanelTalentDescInfo", param);
		}

		public static BasePanel ShowChestTipsView(object param)
		{
			return ShowPanelByTopCanvas("PanelChestTips", param);
		}

		public static BasePanel ShowMysterItemTips(object param)
		{
			return ShowPanelByTopCanvas("PanelMysterItemTipsView", param);
		}

		public static BasePanel ShowMysterItemView(object itemId, object count)
		{
			return ShowPanelByTopCanvas("PanelMysterShowItemView", itemId, count);
		}

		public static BasePanel ShowRuneGetPanel(object param)
		{
			return ShowPanelByTopCanvas("PanelGetRunes", param);
		}

		public static BasePanel ShowRuneUpPop(object param)
		{
			return ShowPanelByTopCanvas(UI_PANEL_NAME.PANEL_RUNE_LEVELUP_VEW, param);
		}

		public static BasePanel ShowSuperRuneTips(object param)
		{
			return ShowPanelByTopCanvas(UI_PANEL_NAME.PANEL_SUPERRUNE_TIPS, param);
		}

		public static BasePanel ShowBuyRunePop(object param)
		{
			return ShowPanelByTopCanvas("PanelBuyRunePop", param);
		}

		public static BasePanel ShowRefreshChestView(object param)
		{
			return ShowPanelByTopCanvas("PanelRefreshChestView", param);
		}

		public static PanelShowDrawSpecialItem ShowSpecialDrawPanel(List<int> itemIds, int drawId)
		{
			return ShowPanelByTopCanvas("PanelShowDrawSpecialItem", itemIds, drawId) as PanelShowDrawSpecialItem;
		}

		public static BasePanel ShowShareDisplay(object[] args)
		{
			return ShowPanelByTopCanvas("PanelShareDisplay", args);
		}

		public static BasePanel ShowShareNewHero(object[] args)
		{
			return ShowPanelByTopCanvas("PanelShareNewHero", args);
		}

		public static BasePanel ShowShareTeanResult(object[] args)
		{
			return ShowPanelByTopCanvas("PanelTeamResultShare", args);
		}

		public static BasePanel ShowShareCompetiveResult(object[] args)
		{
			return ShowPanelByTopCanvas("PanelCompetiveResultShare", args);
		}

		public static BasePanel ShowBattleShare()
		{
			return ShowPanelByTopCanvas("PanelBattleShare");
		}

		public static BasePanel ShowGameOnInputCodeTips(object param)
		{
			return ShowPanelByTopCanvas("PanelTipsWithGameOnCode", param);
		}

		public static BasePanel ShowGameOnListTips(object param)
		{
			return ShowPanelByTopCanvas("PanelTipsWithGameOnList", param);
		}
		#endregion

		#region waiting and loading
		/// <summary>
		/// The waiting panel: type, an Action run when it closes, whether it closes by itself,
		/// the seconds before it does, the text id, the content id and a time.
		/// </summary>
		public static BasePanel ShowWaitingPanel(int type, Action closeCallBack, bool close, float secs, int textId, int contentId = 0, int time = 0)
		{
			return ShowPanelByTopCanvas(WAITING_PANEL, type, closeCallBack, close, secs, textId, contentId, time);
		}

		public static void HideWaitingPanel()
		{
			HidePanelByName(WAITING_PANEL, false);
		}

		public static void HideHeartBeatWaitingPanel()
		{
			HidePanelByName(WAITING_PANEL, false);
		}

		public static void ShowLoadProgressPanel(PanelLoadBattleLogic.ELoadPanelType type, string text, bool useUnpackSprite)
		{
			Init();
			sLoadLogic.ProgressText = text;
			sLoadLogic.UseUnpackTextSprite = useUnpackSprite;
			IntValue panelType = new IntValue();
			panelType.value = (int)type;
			PanelEvents.notifier.DispatchCmd("PANEL_LOAD_BATTLE_OPEN", panelType);
		}

		public static void HideLoadProgressPanel()
		{
			if (sLoadLogic != null)
			{
				sLoadLogic.ShutDown(false);
			}
		}

		public static void RefreshProgressPanelValue(float value)
		{
			if (sLoadLogic != null)
			{
				sLoadLogic.RefreshProgressValue(value);
			}
		}

		public static void RefreshProgressPanelText(string text)
		{
			if (sLoadLogic != null)
			{
				sLoadLogic.RefreshProgressText(text);
			}
		}

		public static void RefreshConnnectServerProgress(float value)
		{
			if (sLoadLogic != null)
			{
				sLoadLogic.RefreshConnectState(value);
			}
		}

		/// <summary>
		/// Puts the progress panel under the other panels of its canvas.
		/// </summary>
		public static void SetPanelProgressDepthZero()
		{
			BasePanel panel = GetPanel("PanelProgressView");
			if (panel != null && panel.m_tran != null)
			{
				panel.m_tran.SetAsFirstSibling();
			}
		}
		#endregion

		#region lua panels
		/// <summary>
		/// Shows a panel built by a Lua script as a page of the main canvas, whatever layer the
		/// script names.
		/// </summary>
		public static void OpenLuaPanel(GameObject go, string name, int layer)
		{
			Transform parent = UICanvasManager.Instance.Canvas.transform;
			BasePanel panel = GetPanel(name);
			if (panel == null || panel.m_go != go)
			{
				panel = new LuaPanel(go, name);
				go.transform.SetParent(parent, false);
			}
			Open(panel, name, parent, true, null);
			PanelEvents.notifier.DispatchCmd("LUA_PANEL_OPEN", name);
		}

		public static GameObject GetLuaPanel(string name)
		{
			LuaPanel panel = GetPanel(name) as LuaPanel;
			return panel == null ? null : panel.m_go;
		}

		/// <summary>
		/// Called from LuaPanel.OnHide once the panel is hidden.
		/// </summary>
		public static void CloseLuaPanel(string name)
		{
			BasePanel panel = GetPanel(name);
			if (panel != null)
			{
				sStack.Remove(panel);
				panel.HidePanel(false);
			}
			PanelEvents.notifier.DispatchCmd("LUA_PANEL_CLOSE", name);
		}
		#endregion

		#region game
		/// <summary>
		/// Back to the login screen.
		/// </summary>
		public static void LogoutGame()
		{
			DataGlobal global = SimpleSingleton<DataManager>.Instance.GlobalData;
			global.IsLoginOut = true;
			global.IsLoggedIn = false;
			global.IsLoggingIn = false;
			HideAllPanel(false);
			PanelEvents.notifier.DispatchCmd("PANEL_OPEN_LOGIN_VIEW");
		}

		public static void OnQuitGame()
		{
			GameLogic.Instance.QuitGame();
		}
		#endregion
	}
}
