/*
 * Drives a reload button for the player's weapon. Init finds the button parts, decides from the
 * hero's table entry whether the button shows, and reads the full reload time. Each UpdateState
 * call refreshes a mask and countdown from the player's reload timer. A tap or the bound key
 * checks the timer and whether ammo is full before sending a reload command. Init must run first,
 * because the other methods use the player and the total time it sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX {
    public class SkillBullet : MonoBehaviour, IDisposable {

        public Text KeyText;
        public KeyCode KEY = KeyCode.F;
        public void Init()
        {
            mBtnReLoadBullet = GetComponent<Button>();
            mBtnImg = gameObject.GetChildUIScript<Image>("Image");
            mMaskImg = gameObject.GetChildUIScript<Image>("Mask");
            mMaskImg.gameObject.SetActive2(false);
            mCd = gameObject.GetChildUIScript<Text>("CD");
            mCd.SetText(string.Empty);
            player = VMCache.Instance.GetPlayer();
            if (player != null && player.Model != null)
            {
                int heroId = player.Model.UiInfo.HeroId;
                if (TBL.X_Hero.Data.map.TryGetValue(heroId, out TBL.X_Hero.Data.Values values))
                {
                    // The button is shown only when the second entry of reload_time is above zero.
                    gameObject.SetActive2(values.reload_time[1] > 0);

                    // The full reload time is the second comma-separated value of special_reload,
                    // and it divides the remaining time to give the mask fill.
                    mTotalCd = (float)VMCache.Instance.SplitManager.GetListLFixed(values.special_reload, ',')[1];
                }
            }
        }

        private bool isInPC;
        private ViewEntity player;
        private VControlComponent mSendComponent;
        private UnityEngine.UI.Button mBtnReLoadBullet;
        private UnityEngine.UI.Image mBtnImg;
        private UnityEngine.UI.Image mMaskImg;
        private UnityEngine.UI.Text mCd;

        public void SetParam(bool mIsInPC, KeyCode key)
        {
            isInPC = mIsInPC;
            KEY = key;
            if (KeyText != null)
            {
                KeyText.SetText(InputHelper.GetKeyCodeStr(KEY));
            }
        }

        private float mCurCd;
        private float leftCd;
        private float mTotalCd;
        public void UpdateState(List<VSkillInfo> skillInfos, List<TBL.X_Skill.Data.Values> skillRecords)
        {
            if (player != null && null != mBtnReLoadBullet)
            {
                UpdateRebulletCD();
            }
        }
        private bool UpdateRebulletCD()
        {
            // The UI is redrawn only when the frame count changes. Because mCurCd starts at zero,
            // the first redraw comes once a reload begins.
            if (player.Model != null && player.Model.UiInfo != null &&  mCurCd != player.Model.UiInfo.ReloadCdTime)
            {
                mCurCd = player.Model.UiInfo.ReloadCdTime;
                // Turns frames into seconds. For example, if FrameTime were 0.1, 25 frames would
                // give 2.5, shown as 3, with the mask at 2.5 / mTotalCd.
                leftCd = mCurCd * GameConfig.FrameTime;
                if (null != mMaskImg && null != mCd)
                {
                    mMaskImg.gameObject.SetActive2(leftCd > 0);
                    mMaskImg.fillAmount = leftCd / mTotalCd;
                    mCd.gameObject.SetActive2(leftCd > 0);
                    // Rounding up means a last fraction such as 0.2 shows as 1, not 0.
                    mCd.SetText(Mathf.CeilToInt(leftCd).ToString());
                }
            }

            // True once no reload time is left. UpdateState ignores this value.
            return leftCd <= 0;
        }
        public void OnPointerUp()
        {
            // The control component is looked up on the first press and then kept.
            if (mSendComponent == null)
            {
                mSendComponent = VMCache.Instance.CurScene.Get<VControlComponent>(E_VGameSceneComponent.VControlComponent);
            }
            // Skill slot 1 holds the ammo count, which is full when the current value equals the
            // maximum.
            VSkillInfo fanDan = player.Model.UiInfo.SkillsInfo[1];
            bool isBulletFullEnough = (fanDan.PowerCurrent == fanDan.PowerMax ? true : false);
            // The reload check comes before the full check, so during a reload only the reload
            // note appears.
            if (leftCd > 0)
            {
                PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 941); //换弹时 不响应按键
                return;
            }
            if (isBulletFullEnough)
            {
                PanelEvents.notifier.DispatchCmdInt("SHOW_NOTE_IN_BATTLE", 947);
                return;
            }
            mSendComponent.SendReloadCmd();
            PanelEvents.notifier.DispatchCmd("POINTERUP_BULLET_KEY", null);
        }

        private void Update()
        {
            // The key path runs only on PC and only while skills can be used.
            if (!InputHelper.IsInPC)
            {
                return;
            }

            if (!InputHelper.CanUseSkill)
            {
                return;
            }
            if (Input.GetKeyDown(KEY))
            {
                OnPointerUp();
            }
        }

        bool mDisposed = false;
        public void Dispose()
        {
            // The flag makes repeated calls do nothing.
            if (mDisposed) return;
            mDisposed = true;
            mMaskImg = mMaskImg.TryDispose();
            mCd = mCd.TryDispose();
            mSendComponent = mSendComponent.TryDispose();
            mBtnReLoadBullet = mBtnReLoadBullet.TryDispose();
        }
    }
}
