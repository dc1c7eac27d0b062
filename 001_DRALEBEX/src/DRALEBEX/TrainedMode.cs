/*
 * Game mode whose lifecycle hooks are mostly empty. Init opens the gate through OpenGateLogic and
 * then dispatches BATTLE_BEGIN, so the battle starts as soon as Init runs. The constructor stores
 * the top view and calls the empty Start.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
	public class TrainedMode : IntefaceGameMode, IDisposable
	{
        private GameObject mTop;
		private PanelBattleSceneTopView view;

		public TrainedMode(PanelBattleSceneTopView scenePanelView)
		{
			this.view = scenePanelView;
			this.Start();
		}

		public void Start()
		{
		}

		public void StartShow()
		{
		}

		public void Init()
		{
			SimpleSingleton<OpenGateLogic>.Instance.OpenGate();
			E_BattleEvent.sNotifier.DispatchCmd("BATTLE_BEGIN", null);
		}

		public void OnHide()
		{
		}

		public void InitEvent()
		{
		}

		public void Reset()
		{
		}

		public void OnDestroy()
		{
		}

        #region IDisposable Support
        private bool mDisposed = false;

        /// <summary>
        /// The guard makes a second call harmless; each TryDispose result replaces the stored
        /// reference.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }

            mDisposed = true;
            mTop = mTop.TryDispose();
            view = view.TryDispose();
        }
        #endregion
    }
}
