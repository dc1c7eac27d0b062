/*
 * Saves, reads or clears a target entity under a configurable key in the skill owner's shared
 * status, so separate actions of one skill can share an enemy. SAVE resolves modelInfo.Target and,
 * when found, stores it and fires ID_1. READ takes the stored value as a KernalEntity and fires
 * ID_2. CLEAR writes null to the key. The action finishes on its first update.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 大招缓存目标对象
    /// </summary>
    public class KOpZhinCacheEnemy : KBaseAction
    {
        private KernalEntity mTarget;
        public ZhinCacheEnemyInfo modelInfo;
        /// <summary>
        /// 是否已经执行过
        /// </summary>
        private bool isFinish = false;


        public KOpZhinCacheEnemy()
        {
            modelInfo = new ZhinCacheEnemyInfo();
            this.SetEditorInfo(modelInfo);

        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpZhinCacheEnemy>(ActionIndex.ZHINCACHE_ENEMY, "烬大招缓存目标对象");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            modelInfo = this.EditorInfo as ZhinCacheEnemyInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            isFinish = false;

            KSharedStatus shardStatus = SkillInfo.mParent.GetVO();

            string key = modelInfo.CacheV0Key;

            // An empty key returns before mTarget is cleared, so GetParentActionParam keeps
            // serving the target from an earlier run.
            if (!key.Filled())
                return;

            mTarget = null;

            object value = shardStatus[key];

            if (modelInfo.E_CacheOperation == E_CacheOperation.SAVE)
            {
                if (modelInfo.Target.Filled())
                {
                    this.SetParamValue(prevNode, modelInfo.Target, out mTarget);

                }

                // A SAVE whose Target is unset or resolves to null leaves the stored value
                // untouched and fires nothing.
                if (mTarget != null)
                {
                    value = mTarget;
                    shardStatus[key] = value;
                    EventTiming(ActionEvent.EVENT_ACT_ZHINCOSTPOINT_ID_1);
                }

            }
            else if (modelInfo.E_CacheOperation == E_CacheOperation.READ)
            {
                if (value != null)
                {
                    // The as-cast gives null when the stored object is not a KernalEntity, and
                    // ID_2 still fires.
                    mTarget = value as KernalEntity;
                    EventTiming(ActionEvent.EVENT_ACT_ZHINCOSTPOINT_ID_2);
                }

            }
            else if (modelInfo.E_CacheOperation == E_CacheOperation.CLEAR)
            {
                // Clears the shared status entry so later READs find nothing.
                value = null;
                shardStatus[key] = value;
            }

        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        /// <summary>
        /// Parameter id 1 is the cached target after SAVE and READ alike (ZhinCacheEnemyInfo).
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                // Only ID_1 fills O, with whatever mTarget currently holds. ID_2 and any other id
                // get an empty param.
                case ActionEvent.EVENT_ACT_ZHINCOSTPOINT_ID_1:
                    if (mTarget != null) param.O = mTarget;
                    break;
            }
            return param;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }
}
