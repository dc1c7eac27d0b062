using DRALEBEX;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class UiFrameworkTests
	{
		[Fact]
		public void LoginViewOpensFromItsEventAnswersItsButtonAndBackCloses()
		{
			// The login view shows the typed-address field for the "Input IP" server entry.
			PlayerPrefs.SetInt("selectserverdropdownidx", GameConfig.ServerList.IndexOf(GameConfig.InputIp));
			PlayerPrefs.SetString("CurrentAccount", string.Empty);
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
			view.GetChildUIScript<InputField>("InputServerIp").text = "127.0.0.1";
			GameObject button = view.FindChildObj("BtnLogin");
			ExecuteEvents.ExecuteHierarchy(button, new PointerEventData(EventSystem.current), ExecuteEvents.pointerClickHandler);
			Assert.Equal("127.0.0.1", PlayerPrefs.GetString("InputIp"));

			UIPanelManager.BackPanel();
			Assert.False(view.IsOpen());
		}
	}
}
