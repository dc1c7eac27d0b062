/*
 * Top-bar panel adapter that passes its work to a TopViewUpdater built on m_go. Init must run
 * first, because the other calls do nothing while mUpdater is null. OnShow hands the open
 * parameters to the updater, and the updater's hide callback closes the panel.
 * ON_RUNEPANEL_CHANGEHERO events are forwarded to the updater until Dispose removes the listener.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using static DRALEBEX.StateEnum;

namespace DRALEBEX
{
    public class PanelTopView : BasePanelAdapter
    {
        private TopViewUpdater mUpdater;
        private Image ImgBattleCard;
        private UIGlobalFunction mUIglobalFunction = UIGlobalFunction.Instance;

        public PanelTopView()
        {
            panelType = EPanelType.Component;
            if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == 1)
            {
                SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TOP2);
            }
            else
            {
                SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TOP2);
            }
        }

        public override void Init()
        {
            mUpdater = new TopViewUpdater(m_go);
            // The updater hides the panel through this callback, which calls HidePanel(true).
            mUpdater.HidePanelCallBack = Close;
            mUpdater.Init();
            
        }

        public override void InitEvent()
        {
            PanelEvents.notifier.Regist("ON_RUNEPANEL_CHANGEHERO", OnChangeHero);
        }

        private void OnChangeHero(ref EventArguments e)
        {
            // e.param must hold an EHeroStype value, or the cast throws.
            EHeroStype stype = (EHeroStype)e.param;
            if (mUpdater != null)
            {
                mUpdater.OnChangeHero(stype);
            }
        }
        
        public override void OnShow()
        {
            if (mUpdater != null)
            {
                // The first entry of m_params must be an OpenTopViewParam. Any other value leaves
                // param null, and the next line then throws NullReferenceException.
                OpenTopViewParam param = m_params[0] as OpenTopViewParam;
                mUpdater.PreCallbackBeforClose = param.preCallbackBeforClose;
                mUpdater.OnShow(param);
            }
        }

        private void Close()
        {
            HidePanel(true);
        }

        public void UpdatePlayerInfoView()
        {
            if (mUpdater != null)
            {
                mUpdater.UpdatePlayerInfoView();
            }
        }

        public void SetPlayerInfoRedPoint()
        {
            if (mUpdater != null)
            {
                mUpdater.SetPlayerInfoRedPoint();
            }
        }

        public void SetViewData(OpenTopViewParam param)
        {
            if (mUpdater != null)
            {
                mUpdater.SetViewData(param);
            }
        }

        private bool mDisposed = false;
        /// <summary>
        /// Runs only once, and removes the listener added in InitEvent.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            PanelEvents.notifier.Remove("ON_RUNEPANEL_CHANGEHERO", OnChangeHero);
            mUpdater = DisposeExt.TryDispose(mUpdater);
        }
    }
}
