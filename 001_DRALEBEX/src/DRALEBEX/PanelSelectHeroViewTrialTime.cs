/*
 * Shows countdown labels for a hero and a skin that the player holds only on trial, inside the
 * hero selection panel. The parent view calls OnChangeHeroModel whenever the shown hero or skin
 * changes; each call unregisters both per-frame handlers, checks trial status in the player data,
 * and registers a handler again only for the trial that applies. Each handler adds frame time into
 * its own accumulator and, once a whole second has built up, lowers its remaining-seconds counter
 * and rewrites its timer label. OnHide and Dispose hide the notes and unregister both handlers.
 */
using System;
using proto;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DRALEBEX
{
    public class PanelSelectHeroViewTrialTime : System.IDisposable
    {
        private PanelSelectHeroView mParentView;
        private Text mTrialHeroTimer;
        private Text mTrialHeroNote;
        private Text mTrialSkinTimer;
        private Text mTrialSkinNote;
        private DataPlayerInfo mDataPlayerInfo;
        private uint mCurTrialHeroExpireLeftTime;//英雄体验卡剩余时间
        private uint mCurTrialSkinLeftTime;//皮肤体验卡剩余时间
        /// <summary>
        /// Seconds of frame time gathered for the skin countdown; it is set to 1 when a countdown
        /// starts so the very first update already ticks.
        /// </summary>
        private float mSkinTimeHelper;
        /// <summary>
        /// Same accumulator for the hero countdown, also set to 1 on start for the same reason.
        /// </summary>
        private float mTimeHelper = 1;
        private bool mDispose = false;

        public PanelSelectHeroViewTrialTime(PanelSelectHeroView parentView)
        {
            // The parent must be stored before Init, because every label lookup goes through it.
            mParentView = parentView;

            Init();
        }

        private void Init()
        {
            mDataPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;

            mTrialHeroTimer = mParentView.GetChildUIScript<Text>("PanelTarilPanel/HeroTipText/TimeText");
            mTrialHeroNote = mParentView.GetChildUIScript<Text>("PanelTarilPanel/HeroTipText");
            mTrialSkinTimer = mParentView.GetChildUIScript<Text>("PanelTarilPanel/SkinTipText/TimeText");
            mTrialSkinNote = mParentView.GetChildUIScript<Text>("PanelTarilPanel/SkinTipText");

            InitComponentText();
        }

        private void InitComponentText()
        {
            // The note labels get fixed text once here; only the timer labels change afterwards.
            mTrialHeroNote.SetTextById(800);
            mTrialSkinNote.SetTextById(801);
        }

        public void OnChangeHeroModel(int heroId, int skinId)
        {
            //是否为体验英雄
            bool isTrialHero = mDataPlayerInfo.IsTrialHero((uint)heroId);
            mTrialHeroNote.gameObject.SetActive2(isTrialHero);
            // Unregistering before the trial check stops the old countdown when switching to a
            // non-trial hero, and drops the previous hero's handler before a new one may be added.
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
            if (isTrialHero)
            {
                SetTrialHeroRemainTimeNote(heroId);
            }

            //是否为体验皮肤
            bool isTrailSkin = mDataPlayerInfo.IsTrailSkin((uint)heroId, skinId);
            mTrialSkinNote.gameObject.SetActive2(isTrailSkin);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
            if (isTrailSkin)
            {
                ShowSkinTrialTimeInfo(heroId, skinId);
            }
        }

        //体验英雄剩余时间
        private void SetTrialHeroRemainTimeNote(int heroId)
        {
            //显示体验卡剩余时间
            if (mDataPlayerInfo != null)
            {
                mTrialHeroNote.gameObject.SetActive2(true);
                PbHero hero = mDataPlayerInfo.GetHeroData((uint)heroId);
                // Remaining seconds are the hero's expiry stamp minus current server time, e.g.
                // expiry 1000 and server time 940 give 60, and the first tick then shows 59.
                mCurTrialHeroExpireLeftTime = hero.expire_time - SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;

                mTimeHelper = 1;
                GlobalLogic.gTimer.AddUpdateHandler(UpdateTrialHeroRemainTime);
            }
            else
            {
                GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
                mTrialHeroNote.gameObject.SetActive2(false);
            }
        }

        //英雄皮肤剩余时间
        private void ShowSkinTrialTimeInfo(int heroId, int skinId)
        {
            //显示体验卡剩余时间
            if (skinId > 0 && heroId > 0 && null != mDataPlayerInfo)
            {
                // Nothing happens for a non-positive id or missing player data; the note then
                // stays as the caller set it, with its handler already removed by the caller.
                PbSkin skinEntry = mDataPlayerInfo.GetSkinDataById(heroId, skinId);

                if (null != skinEntry)
                {
                    mTrialSkinNote.gameObject.SetActive2(true);
                    mCurTrialSkinLeftTime = skinEntry.expire_time - SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;

                    mSkinTimeHelper = 1;
                    GlobalLogic.gTimer.AddUpdateHandler(UpdateTrialSkinRemainTime);
                }
                else
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
                    mTrialSkinNote.gameObject.SetActive2(false);
                }
            }
        }

        //update 显示和同步剩余时间
        private bool UpdateTrialHeroRemainTime(float t)
        {
            // The countdown advances only while the parent panel is open.
            if (null != mParentView && null != mTrialHeroTimer && mParentView.IsOpen())
            {
                mTimeHelper = mTimeHelper + t;
                if (mTimeHelper >= 1)
                {
                    // Subtracting 1 instead of zeroing keeps the leftover fraction: a helper of 1
                    // plus a 0.016 frame gives 1.016, ticks once and keeps 0.016 toward the next
                    // second.
                    mTimeHelper = mTimeHelper - 1;
                    //每秒递减一次
                    mCurTrialHeroExpireLeftTime--;
                    string timeStr = TimeUtil.GetActiveTime(mCurTrialHeroExpireLeftTime);
                    // At zero the label shows text 605 instead of a formatted time and the handler
                    // returns true; every other call returns false.
                    if (mCurTrialHeroExpireLeftTime <= 0)
                    {
                        timeStr = ExtensionMethods.GetStringById(605);
                    }

                    mTrialHeroTimer.SetText(timeStr);
                    if (mCurTrialHeroExpireLeftTime <= 0)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private bool UpdateTrialSkinRemainTime(float t)
        {
            // Same stepping as the hero countdown, using the skin accumulator and counter and
            // writing to the skin timer label.
            if (null != mParentView && null != mTrialHeroTimer && mParentView.IsOpen())
            {
                mSkinTimeHelper = mSkinTimeHelper + t;
                if (mSkinTimeHelper >= 1)
                {
                    mSkinTimeHelper = mSkinTimeHelper - 1;
                    //每秒递减一次
                    mCurTrialSkinLeftTime--;
                    string timeStr = TimeUtil.GetActiveTime(mCurTrialSkinLeftTime);
                    if (mCurTrialSkinLeftTime <= 0)
                    {
                        timeStr = ExtensionMethods.GetStringById(605);
                    }

                    mTrialSkinTimer.SetText(timeStr);
                    if (mCurTrialSkinLeftTime <= 0)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public void OnHide()
        {
            // Hides both notes and stops both countdowns; the next OnChangeHeroModel computes
            // fresh remaining times from server time.
            mTrialHeroNote.gameObject.SetActive2(false);
            mTrialSkinNote.gameObject.SetActive2(false);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);
        }

        public void Dispose()
        {
            // The flag makes a second Dispose return at once.
            if (!this.mDispose)
            {
                this.mDispose = true;
            }
            else
            {
                return;
            }

            mParentView = null;
            mDataPlayerInfo = null;
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialHeroRemainTime);
            GlobalLogic.gTimer.RemoveUpdateHandler(UpdateTrialSkinRemainTime);

            mTrialHeroNote = DisposeExt.TryDispose(mTrialHeroNote);
            mTrialHeroTimer = DisposeExt.TryDispose(mTrialHeroTimer);
        }
    }
} 
