/*
 * Shows the player's active buffs as icons in the main view's buff panel, each with a tip shown
 * while the icon is held and a per-second countdown label. On OnShow, and on each
 * UPDATE_PLAYER_INFO event while open, UpateBuffInfo filters the role's buff list into mListBuffs
 * and has the MultplyItem build one item per entry through InitBuffItems. InitBuffItems maps each
 * item's GameObject to its buff for the tip. It also queues a BuffCdTimer for each buff with time
 * left and registers UpdateBuffLeftTime on the global timer. OnHide and Dispose unregister that
 * tick, and Dispose also drops the event and the data references.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using proto;
using System;
using UnityEngine.EventSystems;
using static DRALEBEX.StateEnum;
using TBL;

namespace DRALEBEX
{
    /// <summary>
    /// 描述：Buff相关显示
    /// </summary>
    public class PanelMainViewBuffShower : IDisposable
    {
        private PanelMainView mParentView;
        private MultplyItem mBuffCreater;
        private int mCurBuffCnt = 0;
        /// <summary>
        /// Set by OnShow and cleared by OnHide and Dispose, so an UPDATE_PLAYER_INFO event that
        /// arrives while hidden does nothing.
        /// </summary>
        private bool mIsOpen = false;

        /// <summary>
        /// One countdown entry per timed buff. BuffCd is the whole seconds left and is lowered once
        /// per second by UpdateBuffLeftTime, which writes the value into BuffCdNoter, the item's Cd
        /// label.
        /// </summary>
        private class BuffCdTimer
        {
            public uint BuffId;
            public uint BuffCd;
            public Text BuffCdNoter;
        }
        //Buff信息
        private PbRoleInfo mRoleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
        private List<PbBuff> mListBuffs;
        private List<BuffCdTimer> mBuffCdTimers = new List<BuffCdTimer>();
        /// <summary>
        /// Cleared and refilled on each refresh, set to null by Dispose, and recreated by
        /// InitBuffItems if it is null.
        /// </summary>
        private XDictionary<GameObject, PbBuff> mDicIconToPbBuffData = new XDictionary<GameObject, PbBuff>();//UI上被点击到的物件对应的数据
        private List<UGUIUpDownHandler> mUguiClickHandlers;

        public PanelMainViewBuffShower(PanelMainView parentView)
        {
            mParentView = parentView;
            Init();
            InitEvent();
        }

        private void Init()
        {
            mBuffCreater = mParentView.GetChildUIScript<MultplyItem>("PanelBuff/Buffs");
        }

        private void InitEvent()
        {
            PanelEvents.notifier.Regist("UPDATE_PLAYER_INFO", OnBuffInfoUpDate);
        }

        private void OnBuffInfoUpDate(ref EventArguments e)
        {
            if (mIsOpen)
            {
                UpateBuffInfo();
            }
        }

        /// <summary>
        /// Stops the tick and clears the icon map and timers before rebuilding, so only buffs in
        /// the new list keep a countdown. InitBuffItems registers the tick again if any of them
        /// still has time left.
        /// </summary>
        private void UpateBuffInfo()
        {
            GetActiveBuffs();

            if (null != mBuffCreater)
            {
                SetUpdateBuffCdTimeHandler(false);
                mDicIconToPbBuffData.Clear();
                mBuffCdTimers.Clear();
                mBuffCreater.SetAndExeOnInit(mListBuffs.Count, InitBuffItems);
            }
        }

        /// <summary>
        /// Refills mListBuffs in place from the role's buff list. After Dispose, mRoleInfo is null
        /// and is not read again, so the list stays empty.
        /// </summary>
        private void GetActiveBuffs()
        {
            if (null == mListBuffs)
            {
                mListBuffs = new List<PbBuff>();
            }
            mListBuffs.Clear();

            if (null == mRoleInfo && !mDisposed)
            {
                mRoleInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo;
            }
            if (null == mRoleInfo)
            {
                return;
            }

            List<PbBuff> list = mRoleInfo.buff_info.buff_list;
            uint serverTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            for (int i = 0; null != list && i < list.Count; i++)
            {
                PbBuff buff = list[i];
                // && binds tighter than ||, so a buff with wins left is kept even when server time
                // is 0. Example: with no wins left and expire_time 500, server time 400 keeps the
                // buff, while server time 0 or 500 drops it.
                if (buff.expire_win_match > 0 || serverTime > 0 && buff.expire_time > serverTime)
                {
                    mListBuffs.Add(buff);
                }
            }
        }

        /// <summary>
        /// Called for each built item with its index into mListBuffs. It wires press and release to
        /// show and hide the tip, and sets the icon type for buff ids 1, 2 and 5; other ids leave
        /// the type as it was.
        /// </summary>
        private void InitBuffItems(Transform trans, int index)
        {
            PbBuff pbBuff = mListBuffs[index];
            if (null != pbBuff)
            {
                trans.SetAsFirstSibling();//永远都显示靠前的
                if (null == mDicIconToPbBuffData)
                {
                    mDicIconToPbBuffData = new XDictionary<GameObject, PbBuff>();
                }
                // Adding and then assigning keeps the map holding the current buff even when this
                // GameObject is already a key.
                if (!mDicIconToPbBuffData.ContainsKey(trans.gameObject))
                {
                    mDicIconToPbBuffData.Add(trans.gameObject, pbBuff);
                }
                mDicIconToPbBuffData[trans.gameObject] = pbBuff;
                
                //点击事件的相关处理，显示Tips
                UGUIUpDownHandler clickHandler = UGUIUpDownHandler.Get(trans);
                if (null != clickHandler)
                {
                    // Clearing first keeps a reused item from stacking handlers across refreshes.
                    clickHandler.RemoveAllHandler();
                    clickHandler.onPointerDown += ShowItemTipsView;
                    clickHandler.onPointerUp += HideSmallTips;
                }

                uint currTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
                BufferController bufCtrl = trans.GetComponent<BufferController>();
                if (null != bufCtrl)
                {
                    if (pbBuff.id == 1)
                    {
                        bufCtrl.SetType(E_BuffImageType.DOUBLE_GOLD);
                    }
                    else if (pbBuff.id == 2)
                    {
                        bufCtrl.SetType(E_BuffImageType.DOUBLE_EXP);
                    }
                    else if (pbBuff.id == 5)
                    {
                        bufCtrl.SetType(E_BuffImageType.DOUBLE_SILVER_KET);
                    }

                    Text cdLabel = trans.gameObject.GetChildUIScript<Text>("Cd");
                    // The label starts hidden, and UpdateBuffLeftTime shows it on its first
                    // update.
                    cdLabel.gameObject.SetActive2(false);

                    if (pbBuff.expire_time > currTime)//Buff时间有效
                    {
                        BuffCdTimer timer = new BuffCdTimer();
                        timer.BuffId = pbBuff.id;
                        // Example: expire_time 1000 and server time 940 give a BuffCd of 60.
                        // Because expiry must be strictly later, BuffCd starts at 1 or more, so
                        // the unsigned countdown reaches exactly 0 before the entry is removed.
                        timer.BuffCd = pbBuff.expire_time - currTime;
                        timer.BuffCdNoter = cdLabel;
                        mBuffCdTimers.Add(timer);
                        SetUpdateBuffCdTimeHandler(true);
                    }
                }
            }
            else
            {
                SetUpdateBuffCdTimeHandler(false);
            }
        }

        private void ShowItemTipsView(GameObject obj, PointerEventData data)
        {
            ShowBuffTips(obj, data);
        }

        private void HideSmallTips(GameObject obj, PointerEventData data)
        {
            UIGlobalFunction.Instance.HideSmallTips(obj, data);
        }


        public void OnShow()
        {
            mIsOpen = true;
            UpateBuffInfo();
        }

        /// <summary>
        /// 显示Buff说明小Tips
        /// </summary>
        private void ShowBuffTips(GameObject obj, PointerEventData data)
        {
            // Title id 1000, 1001 or 1006 for buff ids 2, 1 and 5, and 0 otherwise. The content is
            // a wins-left line, if any, followed by the remaining time if the buff has not
            // expired. Example: 3 wins left gives string 1002 filled with "3" and then a newline.
            PbBuff pbBuff = mDicIconToPbBuffData[obj];
            int formatID = 0;
            string showContentStr = string.Empty;
            if (null != pbBuff)
            {
                if (pbBuff.id == 2)
                {
                    formatID = 1000;
                }
                else if (pbBuff.id == 1)
                {
                    formatID = 1001;
                }
                else if (pbBuff.id == 5)
                {
                    formatID = 1006;
                }
                int leftCnt = (int)pbBuff.expire_win_match;
                if (leftCnt > 0)//剩余胜利场次
                {
                    showContentStr = 1002.GetStringById(leftCnt.ToString()) + "\n";
                }
                string activeTimeStr = string.Empty;
                uint serverTime = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
                if (pbBuff.expire_time > serverTime)
                {
                    uint deltaTime = pbBuff.expire_time - serverTime;//剩余时间 = 道具过期时间 - 服务器当前时间
                    activeTimeStr = 1003.GetStringById(TimeUtil.GetActiveTime(deltaTime));
                    showContentStr += activeTimeStr;
                }
                UIPanelManager.ShowSmallTipsView(new SmallTipsPanelParam() { TitleId = formatID, ContentStr = showContentStr, obj = obj, ScreenPos = data.position });
            }
        }

        //BuffCd相关
        private Func<float, bool> mUpdateBuffCdHandler;
        private float mExpTimer = 1.0f;
        private float mGoldTimer = 1.0f;
        /// <summary>
        /// Adds t to mGoldTimer. Each time a full second builds up, every timer loses one second
        /// and its label shows the new value; at zero the label hides and the timer is dropped.
        /// mGoldTimer starts at 1, so the first call updates at once. Going backwards lets Remove
        /// drop the current entry without skipping the next one. Returns true only when the last
        /// timer has just been removed.
        /// </summary>
        private bool UpdateBuffLeftTime(float t)
        {
            mGoldTimer += t;
            if (mGoldTimer >= 1)
            {
                mGoldTimer -= 1;
                for (int i = mBuffCdTimers.Count - 1; i >= 0; i--)
                {
                    BuffCdTimer timer = mBuffCdTimers[i];
                    if (null != timer)
                    {
                        timer.BuffCd -= 1;
                        string cdTimeStr = TimeUtil.FormatTime(timer.BuffCd, 2u);
                        timer.BuffCdNoter.SetText(cdTimeStr);
                        timer.BuffCdNoter.gameObject.SetActive2(true);
                        if (timer.BuffCd == 0)
                        {
                            timer.BuffCdNoter.gameObject.SetActive2(false);
                            mBuffCdTimers.Remove(timer);
                            if (mBuffCdTimers.Count == 0)
                            {
                                return true;//所有Buff都过了
                            }
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// The stored delegate also serves as the registration flag, so the repeated add calls from
        /// InitBuffItems register the tick only once.
        /// </summary>
        public void SetUpdateBuffCdTimeHandler(bool add)
        {
            if (add)
            {
                if (null == mUpdateBuffCdHandler)
                {
                    mUpdateBuffCdHandler = UpdateBuffLeftTime;
                    GlobalLogic.gTimer.AddUpdateHandler(mUpdateBuffCdHandler);
                }
            }
            else
            {
                if (null != mUpdateBuffCdHandler)
                {
                    GlobalLogic.gTimer.RemoveUpdateHandler(mUpdateBuffCdHandler);
                }
                mUpdateBuffCdHandler = null;
            }
        }

        public void OnHide()
        {
            SetUpdateBuffCdTimeHandler(false);
            mIsOpen = false;
        }

        private bool mDisposed = false;
        private void RemoveEvents()
        {
            PanelEvents.notifier.Remove("UPDATE_PLAYER_INFO", OnBuffInfoUpDate);
        }

        /// <summary>
        /// Guarded by mDisposed so it runs only once.
        /// </summary>
        public void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            RemoveEvents();
            mIsOpen = false;
            mParentView = null;
            mRoleInfo = null;
            mDicIconToPbBuffData = null;
            SetUpdateBuffCdTimeHandler(false);
        }
    }
}
