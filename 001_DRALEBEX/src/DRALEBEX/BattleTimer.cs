/*
 * Owns the battle timers and drives them from global hooks. The global normal and late timers tick
 * Timer and LateTimer (plus the 0.3 s For03S manager) only while the global data reports
 * IsInBattle. A repeating game-logic callback ticks FrameTimer by the fixed GameConfig.FrameTime
 * whatever that flag says. The constructor registers all three hooks and a listener for the
 * DELET_ALL_TIMER_HANDLER event; that event or a direct Dispose call unregisters them once and
 * clears sInstance. Each normal and late tick stores its wall-clock cost in milliseconds in
 * VMConfig.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    public class BattleTimer: SimpleSingleton<BattleTimer>
    {
        /// <summary>
        /// Guards Dispose so that the unregistration steps run only once.
        /// </summary>
        private bool mDisposed;
        /// <summary>
        /// The handlers are kept in fields so that Dispose can pass these same delegate instances
        /// to RemoveUpdateHandler.
        /// </summary>
        private Func<float, bool> mNormalUpdateHandler;
        private Func<float, bool> mLateUpdateHandler;
        /// <summary>
        /// Cached at construction and read on every tick for IsInBattle.
        /// </summary>
        private DataGlobal mGlobalData;
        /// <summary>
        /// The main timer.
        /// </summary>
        public XTimer Timer;
        /// <summary>
        /// The lateupdate timer.
        /// </summary>
        public XTimer LateTimer;
        /// <summary>
        /// The heartbeat timer.
        /// </summary>
        public XTimer FrameTimer;

        /// <summary>
        /// UI用timer数据. 循环播放的持续音效//.
        /// </summary>
        public XTimerF DriverTimerUI;

        /// <summary>
        /// 0.3秒 隔时更新item
        /// </summary>
        public DiscontinuityUpdateItemManager For03S;

        public BattleTimer()
        {
            Timer = new XTimer();
            LateTimer = new XTimer();
            FrameTimer = new XTimer();
            DriverTimerUI = new XTimerF();
            For03S = new DiscontinuityUpdateItemManager(0.3f);
            mGlobalData = DataManager.Instance.GlobalData;
            mLateUpdateHandler = OnUpdateLate;
            mNormalUpdateHandler = OnUpdateNormal;           
            // This listener lets a global DELET_ALL_TIMER_HANDLER dispatch tear this instance down
            // through OnRemoveTimers.
            E_GameEvent.sNotifier.Regist("DELET_ALL_TIMER_HANDLER", OnRemoveTimers);
            GlobalLogic.gTimer.AddUpdateHandler(mNormalUpdateHandler);
            GlobalLogic.gLateTimer.AddUpdateHandler(mLateUpdateHandler);
            // FrameTimer advances by a fixed step on each call of this repeating callback, not by
            // the frame delta.
            GameLogic.Instance.SetRepeating(FrameRepeatHandler);
        }
        public static void TryRemoveLateTimerHandler(Func<float, bool> fn)
        {
            // These helpers test sInstance directly, so when no battle timer is set they do
            // nothing.
            if (BattleTimer.sInstance != null) BattleTimer.sInstance.LateTimer.RemoveUpdateHandler(fn);
        }
        public static void TryRemoveTimerHandler(Func<float, bool> fn)
        {
            if (BattleTimer.sInstance != null) BattleTimer.sInstance.Timer.RemoveUpdateHandler(fn);
        }
        public static void TryRemoveLateTimerTimeOut(Action<TimeoutInfo> fn)
        {
            if (BattleTimer.sInstance != null) BattleTimer.sInstance.LateTimer.RemoveTimeout(fn);
        }
        public static void TryRemoveTimerTimeOut(Action<TimeoutInfo> fn)
        {
            if (BattleTimer.sInstance != null) BattleTimer.sInstance.Timer.RemoveTimeout(fn);
        }
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                GlobalLogic.gTimer.RemoveUpdateHandler(mNormalUpdateHandler);
                GlobalLogic.gLateTimer.RemoveUpdateHandler(mLateUpdateHandler);
                GameLogic.Instance.CancelRepeating(FrameRepeatHandler);
                E_GameEvent.sNotifier.Remove("DELET_ALL_TIMER_HANDLER", OnRemoveTimers);
                mGlobalData = null;
                mNormalUpdateHandler = null;
                mLateUpdateHandler = null;
                // After this the static TryRemove helpers become no-ops, because they test
                // sInstance.
                BattleTimer.sInstance = null;
            }
        }
        private void FrameRepeatHandler()
        {
            FrameTimer.Tick(GameConfig.FrameTime);
        }
        private void OnRemoveTimers(ref EventArguments e)
        {
            // The listener removes itself from the event before disposing; Dispose then calls
            // Remove for the same handler again.
            e.Remove(OnRemoveTimers);
            Dispose();
        }
        private bool OnUpdateNormal(float t)
        {
            // Outside battle the timers are not ticked at all, so their pending work is held
            // rather than advanced.
            if (mGlobalData.IsInBattle)
            {
                var start = DateTime.Now;
                Timer.Tick(t);
                // Wall time for the tick, truncated to whole milliseconds; e.g. 2.7 ms is stored
                // as 2.
                int span = (int)((DateTime.Now - start).TotalMilliseconds);
                VMConfig.UpdateSpan = span;
            }
            return false;
        }
        private bool OnUpdateLate(float t)
        {

            if (mGlobalData.IsInBattle)
            {
                var start = DateTime.Now;
                // For03S is ticked before LateTimer within the same late update.
                if (For03S != null) For03S.Tick(t);
                LateTimer.Tick(t);
                int span = (int)((DateTime.Now - start).TotalMilliseconds);
                VMConfig.LateUpdateSpan = span;
            }
            return false;
        }
    }
}
