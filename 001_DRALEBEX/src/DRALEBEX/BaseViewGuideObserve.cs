/*
 * Runs one UI guide step from a config row. Setup stores the row and hooks a late-update tick.
 * StartGuide waits on UPDATE_PLAYER_INFO until the player level is in range. RealGuideStart then
 * either goes straight to DoDelayTimeOut, when the panel and its sub-object are already showing,
 * or listens for panel-open events. DoDelayTimeOut may wait behind a block, then FindGuideTarget
 * shows a forced overlay or a weak guide view on the target. Forced steps finish through EndGuide,
 * which reports and advances the manager. Weak steps hide and hand over to the next weak guide,
 * and the tick re-triggers the group after duration.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL;
using System;
using X_NewGuide = TBL.X_NewGuide;

namespace DRALEBEX
{
    //界面类型，界面canvas上的物体类型
    public class BaseViewGuideObserve : GuideObserveAdapter
    {
        /// <summary>
        /// May hold several panel names joined by '|'; any one of them being open counts as a
        /// match.
        /// </summary>
        protected string mPanelName;
        /// <summary>
        /// Name of a child object under the panel; when empty, the panel alone is enough to start
        /// the guide.
        /// </summary>
        protected string mSubPanelName;
        /// <summary>
        /// Taken from the opened panel in OnAddModuleView and passed to the forced guide overlay in
        /// FindGuideTarget.
        /// </summary>
        private string mAddtionalDesc;

        protected X_NewGuide.Data.Values mConfig;
        /// <summary>
        /// Set to true only for forced guides in EndGuide, and cleared again by RealGuideStart.
        /// </summary>
        protected bool mIsEnd = false;
        protected bool mPlayNext = true;
        protected bool mIsShowGuide = false;  //指示是否展示中(给弱引导间隔时间使用)
        /// <summary>
        /// Adds up late-update deltas while mIsShowGuide is set, and is compared against the
        /// config's duration.
        /// </summary>
        protected float mShowGuideDuration = 0;  //间隔时间
        /// <summary>
        /// Maps an event name to whether its handler is registered now, so Regist and Remove can be
        /// called repeatedly without double registration or double removal.
        /// </summary>
        protected XDictionary<string, bool> registMap = new XDictionary<string, bool>();
        /// <summary>
        /// Created the first time a weak guide finds its target, then reused until Dispose.
        /// </summary>
        protected WeakGuideTopView weakGuideView;

        /// <summary>
        /// Seconds at Setup; EndGuide subtracts this to report how long a forced guide took.
        /// </summary>
        private long mStartTime;

        /// <summary>
        /// Pending delay timer from DoDelayTimeOut; while it is non-null, a block added to
        /// NewGuideTopView is still up and must be removed with it.
        /// </summary>
        private TimeoutInfo mTi;
        private bool mIsDisposed = false;

        /// <summary>
        /// before_end == 1 reports completion to the server here, before the step has even started.
        /// </summary>
        public override void Setup(X_NewGuide.Data.Values data)
        {
            mConfig = data;
            mPanelName = mConfig.view_name;
            mSubPanelName = mConfig.sub_view_name;
            mStartTime = TimeUtil.GetNowTimeTotalSeconds();
            if (mConfig.before_end == 1)
            {
                SimpleSingleton<GuideManager>.Instance.FinishCurGuideToServer();
            }

            // The check keeps the tick from being added twice when Setup runs again on the same
            // instance.
            if (!GlobalLogic.gLateTimer.HaveUpdateHandler(OnLateUpdates))
            {
                GlobalLogic.gLateTimer.AddUpdateHandler(OnLateUpdates);
            }
        }

        private bool OnLateUpdates(float t)
        {
            if (mIsShowGuide)
            {
                mShowGuideDuration += t;
                // For example, with duration 5 and frames of 0.02, the weak group is re-triggered
                // after about 250 ticks of showing. The tick then removes itself, so Setup must
                // run again before another interval can be counted.
                if(mShowGuideDuration >= mConfig.duration)
                {
                    SimpleSingleton<GuideManager>.Instance.WeakGuideTrigger(mConfig.group_id, true);
                    mIsShowGuide = false;
                    mShowGuideDuration = 0;
                    GlobalLogic.gLateTimer.RemoveUpdateHandler(OnLateUpdates);
                }
            }
            return false;
        }

        public override X_NewGuide.Data.Values GetConfig()
        {
            return mConfig;
        }

        private void Regist(string type, Notifier.Eventhandler handler)
        {
            bool isRegisted = false;
            // A missing key leaves isRegisted false, so an unknown event counts as not registered.
            registMap.TryGetValue(type, out isRegisted);
            if (!isRegisted)
            {
                registMap[type] = true;
                PanelEvents.notifier.Regist(type, handler);
            }
        }

        private void Remove(string type, Notifier.Eventhandler handler)
        {
            bool isRegisted = false;
            registMap.TryGetValue(type, out isRegisted);
            if (isRegisted)
            {
                registMap[type] = false;
                PanelEvents.notifier.Remove(type, handler);
            }
        }

        public override void StartGuide()
        {
            int curLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
            // A null config starts nothing. Levels outside level_min..level_max (both ends
            // inclusive) wait for player info updates: with min 5 and max 10, level 4 waits and
            // level 5 starts.
            if (mConfig != null)
            {
                if (curLevel < mConfig.level_min || curLevel > mConfig.level_max)
                {
                    Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                    return;
                }
                RealGuideStart();
            }
        }

        private void OnUpdatePlayerInfo(ref EventArguments e)
        {
            int curLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
            if (curLevel >= mConfig.level_min && curLevel <= mConfig.level_max)
            {
                // A weak guide stays subscribed, so every later in-range player update calls
                // RealGuideStart again.
                if (mConfig.guide_type != (int)GuideManager.Guide_Type.WEAK_GUIDE)//弱引导不需要移除
                {
                    Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                }

                RealGuideStart();
            }
        }

        protected virtual void RealGuideStart()
        {
            mIsEnd = false;
            //检查当前界面是匹配
            bool isOpen = false;
            // Any one of the '|' separated names being open is enough; the loop stops at the first
            // one that is open.
            string[] pns = mPanelName.Split('|');
            for (int i = 0; i < pns.Length; i++)
            {
                if (UIPanelManager.IsOpen(pns[i]))
                {
                    isOpen = true;
                    break;
                }
            }
            // panel节点不存在
            if (!mPanelName.Filled() || (isOpen && IsGuideToSubPanel()))
            {
                DoDelayTimeOut();
                return;
            }
            //暂停其他引导
            Pause(true);

            // Both events are needed: native panels arrive as a BasePanel through OPEN_UI_PANEL
            // and Lua panels as a name string through LUA_PANEL_OPEN.
            Regist("OPEN_UI_PANEL", OnAddModuleView);
            Regist("LUA_PANEL_OPEN", OnOpenLuaPanel);
        }

        /// <summary>
        /// Returns true when there is no panel name or no sub-panel name. Otherwise it takes the
        /// first name that GetPanel resolves and requires an active child named mSubPanelName under
        /// that panel only.
        /// </summary>
        private bool IsGuideToSubPanel()
        {
            bool isMatch = false;
            if (string.IsNullOrEmpty(mPanelName))
            {
                isMatch = true;
            }
            else if (!string.IsNullOrEmpty(mSubPanelName))
            {
                BasePanel panel = null;
                string[] pns = mPanelName.Split('|');
                for (int i = 0; i < pns.Length && null == panel; i++)
                {
                    panel = UIPanelManager.GetPanel(pns[i]);
                }
                if (null != panel)
                {
                    GameObject panelGo = panel.GetGameObject();
                    if (null != panelGo)
                    {
                        GameObject subGo = panelGo.FindChildObj(mSubPanelName);
                        if (null != subGo && subGo.activeSelf)
                        {
                            isMatch = true;
                        }
                    }
                }
            }
            else
            {
                isMatch = true;
            }
            return isMatch;
        }

        public override void EndGuide(bool playNext = true)
        {
            // Pause runs first so listeners, any pending delay and block, and the overlay are
            // cleared before the manager moves on.
            Pause(true);

            if (mConfig == null)
                return;

            // Only forced guides set mIsEnd and advance the chain. Other types go straight to
            // Dispose with mIsEnd still false.
            if (mConfig.guide_type == (int)GuideManager.Guide_Type.FORCE_GUIDE)//非弱引导
            {
                mIsEnd = true;
                mPlayNext = playNext;
                //引导完成
                if (playNext)
                {
                    long endTime = TimeUtil.GetNowTimeTotalSeconds();
                    // Whole seconds between Setup and now: a Setup at 1000 and an end at 1042
                    // report 42.
                    long cut = endTime - mStartTime;
                    DeltaDNAWrapper.ReportTutorialReport(mConfig.group_id, mConfig.sub_id, (int)cut);
                    //引导结束上传完成
                    if (mConfig.after_end == 1)
                    {
                        SimpleSingleton<GuideManager>.Instance.FinishCurGuideToServer();
                    }

                    // DoNextGuide is called while this instance is still alive; Dispose follows
                    // it.
                    SimpleSingleton<GuideManager>.Instance.DoNextGuide();
                }
            }
            Dispose();
        }

        public override void Pause(bool closeGuideView = true)
        {
            // After Dispose, mConfig is null, so Pause and EndGuide do nothing.
            if (mConfig == null)
                return;

            var guideType = (GuideManager.Guide_Type)mConfig.guide_type;
            switch (guideType)
            {
                // A forced pause drops all three event listeners and cancels any pending delay
                // together with its block. The overlay is hidden only when closeGuideView is true
                // and the view exists.
                case GuideManager.Guide_Type.FORCE_GUIDE:
                    {
                        Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                        Remove("OPEN_UI_PANEL", OnAddModuleView);
                        Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
                        if (null != mTi)
                        {
                            mTi = mTi.TryDispose();
                            NewGuideTopView.RemoveBlock();
                        }
                        if (closeGuideView && NewGuideTopView.IsInited)
                        {
                            NewGuideTopView.Instance.HideGuide();
                        }
                        break;
                    }
                case GuideManager.Guide_Type.WEAK_GUIDE:
                    // A weak pause also stops the interval count, so OnLateUpdates stops adding to
                    // mShowGuideDuration.
                    if(weakGuideView != null)
                    {
                        weakGuideView.HideGuide();
                        mIsShowGuide = false;
                    }
                    break;
                default:
                    break;
            }
        }

        //收到界面打开事件
        private void OnAddModuleView(ref EventArguments e)
        {
            BasePanel panel = e.param as BasePanel;
            // If the panel matches but its sub-object is not active yet, this returns and keeps
            // listening for a later open.
            if (UIPanelManager.IsMatchByName(panel, mPanelName))
            {
                // panel节点不存在,不需要做操作直接引导节点
                if (!IsGuideToSubPanel())
                {
                    return;
                }

                //检查模块上的节点是否存在
                mAddtionalDesc = panel.GetAdditionalDesc();
                if (mConfig.guide_type != (int)GuideManager.Guide_Type.WEAK_GUIDE)//弱引导不需要移除
                {
                    Remove("OPEN_UI_PANEL", OnAddModuleView);
                    Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
                }
                DoDelayTimeOut();
            }
        }

        //收到界面打开事件
        private void OnOpenLuaPanel(ref EventArguments e)
        {
            // Lua panels send only a name, so no sub-object check is made here and no additional
            // description is taken.
            string panelName = e.param as string;
            // The event parameter is matched against each of the joined panel names.
            if (Array.IndexOf(mPanelName.Split('|'), panelName) >= 0)
            {
                if (mConfig.guide_type != (int)GuideManager.Guide_Type.WEAK_GUIDE)//弱引导不需要移除
                {
                    Remove("OPEN_UI_PANEL", OnAddModuleView);
                    Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
                }
                DoDelayTimeOut();
            }
        }
        //被触发后延时出发引导
        protected virtual void DoDelayTimeOut()
        {
            float delay = mConfig.delay_time;
            // For example, delay_time 0.5 adds a block and runs DoGuide half a second later on the
            // late timer; 0 or less runs it at once.
            if (delay > 0)
            {
                NewGuideTopView.AddBlock();
                mTi = GlobalLogic.gLateTimer.SetTimeout(OnDelayTimeOut, delay);
            }
            else
            {
                DoGuide();
            }
        }

        protected void OnDelayTimeOut(object proto)
        {
            // mTi is cleared before DoGuide so that a Pause inside it does not dispose the fired
            // timer or remove the block a second time.
            mTi = null;
            NewGuideTopView.RemoveBlock();
            DoGuide();
        }

        protected virtual void DoGuide()
        {
            FindGuideTarget();
        }
        //寻找引导对象
        protected virtual void FindGuideTarget()
        {
            GameObject targetGo = GetGuideItem();
            // Reset on every search; it becomes true again only when a weak guide is actually
            // shown.
            mIsShowGuide = false;
            if (null != targetGo)
            {
                if(mConfig.guide_type == (int)GuideManager.Guide_Type.WEAK_GUIDE)
                {
                    bool isAdd = false;
                    // isAdd is true only when the view is first created here, and ShowGuide
                    // receives it.
                    if(weakGuideView == null)
                    {
                        isAdd = true;
                        weakGuideView = new WeakGuideTopView(mConfig);
                    }

                    weakGuideView.ShowGuide(targetGo, TargetWeakGuideEnd, isAdd);
                    mIsShowGuide = true;
                    //匹配界面暂停引导
                    if (UIPanelManager.IsOpen("PanelMatchingView") || UIPanelManager.IsOpen("PanelReadyToEnterGameView"))
                    {
                        Pause(true);
                    }
                }
                else
                {
                    NewGuideTopView.Instance.ShowGuide(mConfig, targetGo, TargetGuideEnd, mAddtionalDesc);
                    //匹配界面暂停引导
                    if (UIPanelManager.IsOpen("PanelMatchingView") || UIPanelManager.IsOpen("PanelReadyToEnterGameView"))
                    {
                        // Here Pause drops the listeners, so they are registered again to retry
                        // the guide after the next panel open or player update.
                        Pause(true);
                        Regist("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
                        Regist("OPEN_UI_PANEL", OnAddModuleView);
                        Regist("LUA_PANEL_OPEN", OnOpenLuaPanel);
                    }
                }
            }
            else
            {
                // A missing target ends the step for both guide types, which moves on to the next
                // guide instead of waiting.
                TargetGuideEnd();
            }
        }
        //引导节点结束
        protected virtual void TargetGuideEnd()
        {
            EndGuide(true); //寻找 下一条引导
        }

        protected virtual void TargetWeakGuideEnd()
        {
            // A weak step does not end; it hides and lets the manager pick the next weak guide in
            // the same group.
            Pause(true);
            SimpleSingleton<GuideManager>.Instance.DoNextWeakGuide(mConfig.group_id);
        }

        public override bool IsEnd()
        {
            return mIsEnd;
        }

        protected GameObject GetGuideItem()
        {
            // GameObject.Find resolves a name or hierarchy path and returns only active objects,
            // so a hidden target counts as not found.
            if (mConfig != null && mConfig.guide_target_name.Filled())
            {
                GameObject target = GameObject.Find(mConfig.guide_target_name);
                if (null != target)
                {
                    return target;
                }
            }
            return null;
        }

        /// <summary>
        /// Skips any wait and delay and shows the guide now; a weak guide keeps its panel
        /// listeners, as elsewhere.
        /// </summary>
        public void ForceUseGuide()
        {
            if (mConfig.guide_type != (int)GuideManager.Guide_Type.WEAK_GUIDE)//弱引导不需要移除
            {
                Remove("OPEN_UI_PANEL", OnAddModuleView);
                Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
            }

            mTi = mTi.TryDispose();
            NewGuideTopView.RemoveBlock();
            DoGuide();
        }

        public override void Dispose()
        {
            // Only the first call does the cleanup; later calls return at once.
            if (!mIsDisposed)
            {
                mIsDisposed = true;
            }
            else
            {
                return;
            }
            //下面的操作可能会引起guide的推进。
            Remove("UPDATE_PLAYER_INFO", OnUpdatePlayerInfo);
            Remove("OPEN_UI_PANEL", OnAddModuleView);
            Remove("LUA_PANEL_OPEN", OnOpenLuaPanel);
            NewGuideTopView.RemoveBlock();
            GlobalLogic.gLateTimer.RemoveUpdateHandler(OnLateUpdates);
            mTi = mTi.TryDispose();
            weakGuideView = weakGuideView.TryDispose();
            // registMap is released here, so the instance must not register events after Dispose.
            // mConfig is nulled last, which turns later Pause and EndGuide calls into no-ops.
            registMap = registMap.TryDispose();
            mConfig = null;
        }
    }
}
