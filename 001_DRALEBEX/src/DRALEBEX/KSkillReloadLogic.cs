/*
 * Runs a timed reload for one power slot at skill level, with a cooldown between reloads. Init
 * parses the slot type and the cooldown, picks the slot and registers for command "5", which
 * KSkillPowerInfo.Consume dispatches. A consume on this slot interrupts the reload. DoReload
 * starts a reload when the owner is alive, the slot is not full and the cooldown is over.
 * OnFrameUpdate then counts either cooldown frames or reload frames, and fills the slot when the
 * reload ends. While the reload runs, the slot's own reload logic is disabled, so only one counter
 * advances.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class KSkillReloadLogic : IObserver
    {
        private int mTotalFrames = 0; //总帧数目，用于技能CD
        private int mElapsedFrame = 0; //已过帧数，用于技能CD

        private int mElapsedReloadTime = 0; //递增的时间
        private int mTotalReloadFrames = 0; //总的时间

        private int mElapsedActionFrame = 0;
        private int mTotalActionFrame = 0;

        private KSkillPowerInfo mPower;
        private KernalEntity mEntity;

        private bool mDisposed = false;
        //重装填时间
        private LFixed mReloadTime;
        //自动重装填时间
        private LFixed mAutoReloadTime;

        private OrderGenerator orderGen = new OrderGenerator();

        public KSkillReloadLogic()
        {

        }

        public void OnFrameUpdate()
        {
            // Outside a reload, the cooldown counter advances; ReLoadCDTime compares it with
            // mTotalFrames.
            if (!mPower.Reloading)
            {
                mElapsedFrame++;
            }
            else
            {
                //有快速重装天赋。改变重装填时间
                if (mEntity != null)
                {
                    // With a talent ratio, the reload length is recomputed each frame: 3 seconds
                    // at ratio 0.5 and FTime 0.05 gives 30 frames. Without a talent, the length
                    // set in Init stays.
                    LFixed talent = mEntity.Model.AllTalents.GetReloadMoreQuicklyRatio();
                    if (talent > 0)
                    {
                        LFixed d = 1 - talent;
                        mTotalReloadFrames = (int)(mReloadTime * d / GameConfig.FTime);
                    }
                }
                mPower.Reloading = true;
                KPowerLogicReload rel = mPower.GetReloadLogic();
                if (rel != null)
                {
                    // Keeps the slot's own reload logic from counting at the same time.
                    rel.Enabled = false;
                }
                TickAction();
                mElapsedReloadTime++;
                if (mTotalReloadFrames > 0)
                {
                    LFixed percents = LFixed.one * mElapsedReloadTime / mTotalReloadFrames;
                    mPower.ReloadPercents = percents;
                }
                // Finishes on the frame after the count reaches the total: with 40 frames, on the
                // 41st reloading frame.
                if (mElapsedReloadTime > mTotalReloadFrames)
                {
                    // Sent before DoFillPower, so the event carries the fraction the slot held
                    // before the refill.
                    mPower.mParent.Parent.Entity.KNotifier.DispatchCmdFixed("RELOAD_FINISH", mPower.Percent);
                    mPower.Reloading = false;
                    DoFillPower();
                }
            }
        }

        private void TickAction()
        {

        }

        private void Disturb()
        {
            KAnimComponent anim = mEntity.KAnim;
            anim.Decision.StopReload();
            mPower.Reloading = false;
            KPowerLogicReload rel = mPower.GetReloadLogic();
            if (rel != null)
            {
                rel.Enabled = true;
            }
        }
        /// <summary>
        /// 外部用，启动重装填模式
        /// </summary>
        public void DoReload()
        {
            KernalEntityModel father = mPower.mParent.Parent;
            if (father.ResurgenceInfo.IsDead)
            {
                return;
            }
            //使用怪兽分解特质后点使用戴维的技能黑洞就报空
            if (mPower.Current == mPower.Max) //当前满了直接退出
            {
                return;
            }

            if (ReLoadCDTime > 0)
            {
                return;
            }
            // Restarts the cooldown. It counts only while not reloading, so it runs after this
            // reload ends.
            mElapsedFrame = 0;
            mPower.Reloading = true;
            mElapsedReloadTime = 0;
        }

        /// <summary>
        /// True while any non-null skill of the parent is firing with stop_reload_when_firing set
        /// to 1.
        /// </summary>
        public bool IsStopReload
        {
            get
            {
                KSkillInfo[] skills = mPower.mParent.mSkillInfos;
                for (int i = 0, imax = skills.Length; i < imax; i++)
                {
                    KSkillInfo skill = skills[i];
                    if (skill == null)
                        continue;
                    if (skill.mFiring && skill.Record.stop_reload_when_firing == 1)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        void PlayReloadAction()
        {
            KAnimComponent anim = mEntity.KAnim;
            anim.Decision.PlayReloadUp();
        }

        void DoFillPower()
        {
            mPower.SetCurrent(mPower.Max);
            KPowerLogicReload rel = mPower.GetReloadLogic();
            if (rel != null)
            {
                rel.Enabled = true;
            }
            mPower.SwitchAutoResumeMode();
            mPower.Reloading = false;
            // Leaves the counter past the total, the same point it reaches on normal completion.
            mElapsedReloadTime = mTotalReloadFrames + 1;
        }

        /// <summary>
        /// 手动停止重装填
        /// </summary>
        public void StopReload()
        {
            // Does nothing when no reload is running. Otherwise it stops the animation and resets
            // the count, so the next reload starts from zero.
            if (mPower.Reloading)
            {
                Disturb();
                mElapsedReloadTime = 0;
                mPower.Reloading = false;
            }
        }

        /// <summary>
        /// 冷却时间
        /// </summary>
        public int ReLoadCDTime
        {
            get
            {
                // A zero cooldown length means no cooldown at all.
                if (mTotalFrames == LFixed.zero)
                {
                    return (int)(LFixed.zero);
                }
                // Remaining cooldown frames, floored at zero: 100 total with 30 elapsed leaves 70.
                int d = mTotalFrames - mElapsedFrame;
                if (d < 0)
                {
                    d = 0;
                }
                return d;
            }
        }

        public void Dispose()
        {
            // Runs once; later calls do nothing.
            if (!mDisposed)
            {
                mDisposed = true;
                if (mEntity != null)
                {
                    mEntity.KNotifier.Remove("5", this);
                }
            }
        }

        public KSkillReloadLogic Init(string str, KernalEntity entity)
        {
            mEntity = entity;
            // The string holds the power type and then the cooldown length, separated by commas;
            // at least two values are needed.
            var values = KernalCache.Instance.SplitManager.GetListLFixed(str, ',');
            int powerType = (int)values[0];
            mAutoReloadTime = values[1];
            mTotalFrames = (int)(mAutoReloadTime / GameConfig.FTime);
            // Starting at the full count means no cooldown blocks the first reload.
            mElapsedFrame = mTotalFrames;

            mEntity.KNotifier.Regist("5", this);

            // mPower is set here, so Init must run before any frame update or reload call.
            mPower = entity.Model.SkillStatusInfo.GetPowerInfo(powerType);
            mReloadTime = mPower.mReloadTime;
            mTotalReloadFrames = (int)(mReloadTime / GameConfig.FTime);
            return this;
        }

        private void OnConsumePower(ref EventArgumentsF e)
        {
            KSkillPowerInfo csp = e.param as KSkillPowerInfo;
            // Only a consume on this slot interrupts the reload; the notifier passes the consuming
            // KSkillPowerInfo as param.
            if (csp == mPower)
            {
                Disturb();
                if (mPower.Reloading)
                {
                    mPower.Reloading = false;//不能重装填时把重装填模式切回正常模式
                }
            }

        }
        public void OnMessage(ref EventArgumentsF e)
        {
            // Every message is treated as a possible consume and filtered by its parameter.
            OnConsumePower(ref e);
        }
    }
}
