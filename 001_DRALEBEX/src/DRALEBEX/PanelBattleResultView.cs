/*
 * Shows the end-of-battle panel: on show it picks the victory, defeat or draw child from
 * GlobalFunction's battle result, plays sounds and a matching UI effect, and turns off the
 * main-view background music flag. Init runs before any showing; it finds the three children, sets
 * their titles by text id and starts a 15-unit timeout that leaves for the main scene. Hiding
 * cancels that timeout and stops the effect recorded in effectName, so OnShow must have set it
 * first.
 */
using UnityEngine;
using System.Xml.Serialization;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelBattleResultView : BasePanel
    {
        private GameObject mVictoryObj;
        private GameObject mDefeatObj;
        private GameObject mDrawObj;
        /// <summary>
        /// Holds the effect chosen in OnShow so that OnHide stops the same one.
        /// </summary>
        private eUIEffectType effectName;

        TimeoutInfo GotoMainSenceTimeoutInfo;

        public PanelBattleResultView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_BATTLE_OVER);
        }

        public override void Init()
        {
            // The countdown starts here in Init, not in OnShow; when it fires, GotoMainSence
            // returns to the main scene.
            GotoMainSenceTimeoutInfo = GlobalLogic.gTimer.SetTimeout(GotoMainSence, 15);

            mVictoryObj = FindChildObj("victory_defeat_draw/victory");
            mDefeatObj = FindChildObj("victory_defeat_draw/defeat");
            mDrawObj = FindChildObj("victory_defeat_draw/draw");

            UnityEngine.UI.Text TextObj = mVictoryObj.GetChildUIScript<UnityEngine.UI.Text>("title");
            TextObj.SetTextById(294);
            TextObj = mDefeatObj.GetChildUIScript<UnityEngine.UI.Text>("title");
            TextObj.SetTextById(295);
            TextObj = mDrawObj.GetChildUIScript<UnityEngine.UI.Text>("title");
            TextObj.SetTextById(296);
        }

        public void GotoMainSence(TimeoutInfo t)
        {
            // Cleared first because the timeout has already fired, so Dispose later finds nothing
            // to dispose.
            GotoMainSenceTimeoutInfo = null;
            int backType = 2;
            GlobalFunction.Instance.GotoMainScene(backType, true, true);
        }

        public override void InitEvent()
        {
        }

        public override void OnShow()
        {
            GameObject tempObj;
            int changeValue = GlobalFunction.Instance.GetBattleResult();
            // A result of 1 means victory and -1 defeat; any other value, 0 included, falls to the
            // draw branch.
            if (1 == changeValue)
            {
                MAudioManager.Instance.Play(300014, GameLogic.Instance.transform);
                tempObj = mVictoryObj;
                effectName = eUIEffectType.PanelBattleOverVictoryEffect;
            }
            else if (-1 == changeValue)
            {
                MAudioManager.Instance.Play(300013, GameLogic.Instance.transform);
                tempObj = mDefeatObj;
                effectName = eUIEffectType.PanelBattleOverDefeatEffect;
            }
            else
            {
                tempObj = mDrawObj;
                effectName = eUIEffectType.PanelBattleOverDrawEffect;
            }
            // Guards against a child not found in Init; in that case neither the object nor the
            // effect is shown, though the closing sound still plays.
            if (null != tempObj)
            {
                tempObj.SetActive2(true);
                UIEffectManager.Instance.CreateEffect(effectName, m_tran);
            }

            MAudioManager.Instance.Play(300050, GameLogic.Instance.transform);

            DataManager.Instance.GlobalData.IsPlayMainViewBgMusic = false;
        }

        public override void OnHide()
        {
            GlobalLogic.gTimer.RemoveTimeout(GotoMainSence);
            UIEffectManager.Instance.StopEffect(m_tran, effectName);
        }

        public override void OnBack()
        {
        }
        public override void OnDestroy()
        {
        }

        public override void Update()
        {
        }

        bool mDisposed;

        public override void Dispose()
        {
            // The flag makes repeat calls no-ops.
            if (mDisposed) return;
            mDisposed = true;
            base.Dispose();

            DisposeExt.TryDispose(GotoMainSenceTimeoutInfo);
        }
    }
}
