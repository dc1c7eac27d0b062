/*
 * Applies a hurt buff to each entity in a target list once per interval, driven by a shared timer.
 * Get takes an instance from a pool kept on KernalCache, binds it to the owning action and
 * registers it with DriverTimer. The caller then sets HurtBuff, the interval and the target list.
 * Each OnUpdate adds GameConfig.FTime and applies the buff when the accumulated time reaches
 * Interval. Release resets the fields, unregisters the instance from the timer and puts it back in
 * the pool.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /*-- 持续伤害逻辑：
     * 按固定间隔，给目标列表中的每个实体添加伤害状态
     * --*/
    public class KContinuouslyHurtLogic : IUpdateItemLogic
    {
        private KBaseAction mOwner;
        private LFixed mElapsedTime;
        /// <summary>
        /// Guards Release so a second call does nothing while the instance sits in the pool. Get
        /// clears it again.
        /// </summary>
        private bool mInPool;

        public KContinuouslyHurtLogic()
        {
            Interval = LFixed.one;
            MissRatio = 0;
            mElapsedTime = LFixed.zero;
        }

        public int MissRatio { get; private set; }
        public void SetMissRatio(int missRatio)
        {
            MissRatio = missRatio;
        }

        public LFixed Interval { get; private set; }
        public void SetInterval(LFixed interval)
        {
            Interval = interval;
        }

        public int HurtBuff { get; set; }

        public List<KernalEntity> TargetList { get; private set; }
        public void SetTargetList(List<KernalEntity> L)
        {
            TargetList = L;
        }

        private void AddBuff()
        {
            List<KernalEntity> list = TargetList;
            for (int i = 0, len = list.Count; i < len; i++)
            {
                KernalEntity target = list[i];
                mOwner.AddBuff(HurtBuff, target, null, null, true);
            }
        }

        public static Pool GetPool()
        {
            KernalCache cache = KernalCache.Instance;
            if (cache.KContinuouslyHurtLogicPool == null)
            {
                cache.KContinuouslyHurtLogicPool = new Pool();
            }
            return cache.KContinuouslyHurtLogicPool;
        }

        //回收到池中
        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                HurtBuff = 0;
                MissRatio = 0;
                Interval = LFixed.one;
                mElapsedTime = LFixed.zero;
                mOwner = null;
                KernalCache.Instance.DriverTimer.Remove(this);
                GetPool().Put(this);
            }
        }

        public static KContinuouslyHurtLogic Get(KBaseAction action)
        {
            KContinuouslyHurtLogic logic = GetPool().Get();
            logic.mInPool = false;
            logic.mOwner = action;
            KernalCache.Instance.DriverTimer.Add(logic);
            return logic;
        }

        bool IUpdateItemLogic.OnUpdate()
        {
            if (HurtBuff != 0 && TargetList != null)
            {
                // Time builds up only while both HurtBuff and TargetList are set, so an instance
                // that is not yet configured does not bank time.
                mElapsedTime += GameConfig.FTime;
                if (mElapsedTime >= Interval)
                {
                    // Subtracting instead of zeroing keeps the overshoot. With Interval 1 and
                    // FTime 0.3, the ticks reach 1.2, the buff is applied and 0.2 carries into the
                    // next interval. At most one application happens per update, even if more than
                    // one interval has passed.
                    mElapsedTime -= Interval;
                    AddBuff();
                }
            }
            // Always returns false. The instance leaves DriverTimer through Release instead.
            return false;
        }

        public class Pool : XPool<KContinuouslyHurtLogic>
        {
        }
    }
}
