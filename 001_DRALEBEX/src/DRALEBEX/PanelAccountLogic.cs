/*
 * Login panel logic. InitEvent subscribes OnOpen to the open-account event, and each open shows
 * the account view, binds this logic to it and zeroes two PlayerPrefs keys. Dispose runs once,
 * then unsubscribes.
 */
namespace DRALEBEX
{
	/**
	 * 登陆界面逻辑类
	 * */
	public class PanelAccountLogic : BasePanelLogic
	{
		private bool mDisposed = false;
		private Notifier.Eventhandler mOnOpen;
		public PanelAccountLogic()
		{

		}

		public override void Active()
		{
			mView = UIPanelManager.ShowPanel(UI_PANEL_NAME.PANEL_ACCOUNT_VIEW, null);
			mView.mLogic = this;

			//清空arena非首次进入本赛季时弹出组队界面
			UnityEngine.PlayerPrefs.SetInt("TeamerCount", 0);
			//重置布阵引导
			UnityEngine.PlayerPrefs.SetInt(VMConfig.GuideSubKey, 0);
		}
		public override void InitEvent()
		{
			// The null check keeps the handler from registering twice. It also gives RemoveEvents
			// the same delegate instance to remove.
			if(mOnOpen == null)
			{
				mOnOpen = OnOpen;
				PanelEvents.notifier.Regist(PanelEvents.PANEL_OPEN_ACCOUNT_VIEW,mOnOpen);
			}			
		}

		void RemoveEvents()
		{
			if(mOnOpen != null)
			{
				PanelEvents.notifier.Remove(PanelEvents.PANEL_OPEN_ACCOUNT_VIEW,mOnOpen);
				mOnOpen = null;
			}
		}

		void OnOpen(ref EventArguments e)
		{
			Active();
		}

		public override  void Update()
		{
			
		}

		public override void OnDestroy()
		{
			base.OnDestroy();
		}
		public override void Dispose()
		{
			// A second Dispose returns early, so base.Dispose and RemoveEvents run once.
			if (!mDisposed)
			{
				mDisposed = true;
			}
			else
			{
				return;
			}
			base.Dispose();
			RemoveEvents();
		}
	}
}
