using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using DRALEBEX;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	// The text tables are static and TableTests fills them too, so this runs in their collection, one at a time.
	[Collection("Tables")]
	public class UiFrameworkTests
	{
		[Fact]
		public void LoginViewOpensFromItsEventAnswersItsButtonAndBackCloses()
		{
			// The player's prefs sit in the one persistent folder: put back what was there.
			string[] keys = { "selectserverdropdownidx", "CurrentAccount", "InputIp", "_Language" };
			string[] kept = new string[keys.Length];
			int keptIdx = PlayerPrefs.GetInt(keys[0], -1);
			for (int i = 1; i < keys.Length; i++)
				kept[i] = PlayerPrefs.HasKey(keys[i]) ? PlayerPrefs.GetString(keys[i]) : null;
			try
			{
				// The login view shows the typed-address field for the "Input IP" server entry.
				PlayerPrefs.SetInt("selectserverdropdownidx", GameConfig.ServerList.IndexOf(GameConfig.InputIp));
				PlayerPrefs.SetString("CurrentAccount", string.Empty);
				PlayerPrefs.SetString("InputIp", string.Empty);
				// What GameLogic sets up before the login view can open: itself (the battle timer repeats on it), the canvases,
				// then the language and its texts.
				if (GameLogic.Instance == null)
					new GameObject("GameLogic").AddComponent<GameLogic>();
				UIPanelManager.Init();
				MultiLansMgr.Ins.Init();
				X_TextLoader.InitTextConfig();
				UILogicController controller = new UILogicController();
				controller.Init();

				PanelEvents.notifier.DispatchCmd("PANEL_OPEN_LOGIN_VIEW");

				PanelLoginView view = UIPanelManager.GetPanel(UI_PANEL_NAME.PANEL_LOGIN_VIEW) as PanelLoginView;
				Assert.NotNull(view);
				Assert.True(view.IsOpen());
				Assert.Same(controller.mLogin, view.mLogic);
				Assert.Equal(UIPanelPrefabPathConfig.UI_PANEL_LOGIN, view.GetPanelPrefabPath());
				Assert.NotNull(SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.UI_PANEL_LOGIN).mMainAsset);

				// The login button's click saves the typed address, as PanelLoginView.Login does.
				view.GetChildUIScript<InputField>("InputServerIp").text = "localhost";
				GameObject button = view.FindChildObj("BtnLogin");
				ExecuteEvents.ExecuteHierarchy(button, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
				Assert.Equal("localhost", PlayerPrefs.GetString("InputIp"));

				UIPanelManager.BackPanel();
				Assert.False(view.IsOpen());
			}
			finally
			{
				if (keptIdx < 0) PlayerPrefs.DeleteKey(keys[0]); else PlayerPrefs.SetInt(keys[0], keptIdx);
				for (int i = 1; i < keys.Length; i++)
				{
					if (kept[i] == null) PlayerPrefs.DeleteKey(keys[i]); else PlayerPrefs.SetString(keys[i], kept[i]);
				}
			}
		}

		// A trigger guide step with no skill position and no target ends as it starts; what it registered must not keep it.
		[MethodImpl(MethodImplOptions.NoInlining)]
		static WeakReference EndedAtStart<T>() where T : BaseViewGuideObserve, new()
		{
			T guide = new T();
			var row = new TBL.X_NewGuide.Data.Values();
			row.Init();
			row.guide_type = (int)GuideManager.Guide_Type.TRIGGER_GUIDE;
			row.level_max = 999;
			guide.Setup(row);
			guide.StartGuide();
			return new WeakReference(guide);
		}

		static bool Released(WeakReference guide)
		{
			GC.Collect();
			GC.WaitForPendingFinalizers();
			GC.Collect();
			return !guide.IsAlive;
		}

		[Fact]
		public void GuideStepsEndedAtStartKeepNoListener()
		{
			Assert.True(Released(EndedAtStart<UseSkillGuideObserve>()));
			Assert.True(Released(EndedAtStart<SkillGuideDIsableDragObserve>()));
			Assert.True(Released(EndedAtStart<JoystickGuideObserve>()));
		}

		[Fact]
		public void JoyStickWithoutBgObjTakesPressDragAndRelease()
		{
			GameObject root = new GameObject("Stick", typeof(RectTransform));
			JoyStick stick = root.AddComponent<JoyStick>();
			stick.sTouchBtn = new GameObject("Btn", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
			stick.sTouchArea = new GameObject("Area", typeof(RectTransform), typeof(Image)).GetComponent<Image>();
			stick.RotSign = new GameObject("RotSign");
			stick.Init(JoyStickType.MOVE_JOYSTICK);
			PointerEventData touch = new PointerEventData(EventSystem.current) { position = new Vector2(30, 40) };
			stick.OnPointerDown(touch);
			touch.position = new Vector2(60, 80);
			stick.OnDrag(touch);
			stick.OnPointerUp(touch);
			Assert.Equal(Vector3.zero, stick.sTouchBtn.transform.localPosition);
			UnityEngine.Object.Destroy(root);
		}

		// A battle view set up with no input module keeps a null talent component, so each pick's call throws (and is
		// swallowed): the picks stay open, for talent 1 and talent 2.
		[Fact]
		public void TalentPickWhoseCallThrowsLeavesPicksOpen()
		{
			PanelTalentOperatView view = (PanelTalentOperatView)RuntimeHelpers.GetUninitializedObject(typeof(PanelTalentOperatView));
			BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(PanelTalentOperatView).GetField("mCurCanLearnTalentLevel", own).SetValue(view, 2);
			FieldInfo canLearn = typeof(PanelTalentOperatView).GetField("mCanLearnTalent", own);
			canLearn.SetValue(view, true);
			foreach (string pick in new string[] { "LearnTalent1", "LearnTalent2" })
			{
				typeof(PanelTalentOperatView).GetMethod(pick, own).Invoke(view, new object[] { null, null });
				Assert.True((bool)canLearn.GetValue(view), pick);
			}
		}

		// The reminder coming up again (the hero levelled without picking) stops the bounce it started before.
		[Fact]
		public void TalentReminderShownAgainKillsTheOldBounce()
		{
			PanelTalentOperatView view = (PanelTalentOperatView)RuntimeHelpers.GetUninitializedObject(typeof(PanelTalentOperatView));
			BindingFlags own = BindingFlags.Instance | BindingFlags.NonPublic;
			typeof(PanelTalentOperatView).GetField("mBtnsContainer", own).SetValue(view, new GameObject("Btns"));
			typeof(PanelTalentOperatView).GetField("mLearningTalent", own).SetValue(view, new GameObject("LearningTalent"));
			FieldInfo bounce = typeof(PanelTalentOperatView).GetField("LearnTweener", own);
			MethodInfo openTip = typeof(PanelTalentOperatView).GetMethod("OpenTalentTip", own);
			openTip.Invoke(view, null);
			DG.Tweening.Sequence first = (DG.Tweening.Sequence)bounce.GetValue(view);
			openTip.Invoke(view, null);
			((DG.Tweening.Sequence)bounce.GetValue(view)).Kill();
			Assert.False(first.IsPlaying());
		}

		// The battle start's forced close of the matching panel closes it.
		[Fact]
		public void MatchingPanelForcedHideCloses()
		{
			if (GameLogic.Instance == null)
				new GameObject("GameLogic").AddComponent<GameLogic>();
			UIPanelManager.Init();
			UIPanelManager.PopPanel("PanelMatchingView");
			Assert.True(UIPanelManager.IsOpen("PanelMatchingView"));
			PanelMatchingView.ForceHidePanel();
			Assert.False(UIPanelManager.IsOpen("PanelMatchingView"));
		}
	}
}
