/*
 * Swaps the position and rotation of the skill's entity with one of its summons, firing events
 * before the swap and after the display layer is synced. Start reads the owner's shared
 * "SummonList" and takes its first entry. It moves that entry to the end of the list and keeps it
 * in mSummonForSwaping, so GetParentActionParam can hand it to listeners. The action finishes on
 * its first update, and Reset drops the summon reference.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 主身和分身换位置阶段
    /// </summary>
    public class KOpSwapShadowPos : KBaseAction
    {

        public SwapShadowPosActionInfo Model;
        /// <summary>
        /// 与主身换位置的前分身
        /// </summary>
        private KernalEntity mSummonForSwaping;

        public KOpSwapShadowPos()
        {

            Model = new SwapShadowPosActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSwapShadowPos>(ActionIndex.SWAP_SHADOW_POS, "主身和分身换位置阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SwapShadowPosActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KSkillStatusInfo c = SkillInfo.mParent;
            KSharedStatus role = SkillInfo.mParent.GetVO();
            SummonList summons = role["SummonList"] as SummonList;
            if (summons == null || summons.Count == 0)
                return;

            // The loop always breaks on its first pass, so the chosen summon is summons[0].
            int index = int.MaxValue;
            KernalEntity summon = null;
            for (int i = 0, max = summons.Count; i < max; ++i)
            {
                KernalEntity cur = summons[i];
                index = cur.Model.ID;
                summon = cur;
                break;
            }

            // Removing and then re-adding moves the chosen summon to the end. For example, [A,B,C]
            // becomes [B,C,A], so the next run swaps with B and repeated runs cycle through every
            // summon.
            summons.Remove(summon);
            summons.Add(summon);

            mSummonForSwaping = summon;

            // ID_1 fires before anything moves, and its listeners receive SkillInfo.Entity.
            EventTiming(ActionEvent.EVENT_SCENE_SUMMON_SWAP_POS_ID_1);

            var parentTransform = SkillInfo.Entity;
            var summonTransform = mSummonForSwaping;
            parentTransform.Transform.SwapPosAndRot(summonTransform.Transform);

            // Only the skill's entity is pushed out of any barrier it landed in after the swap;
            // the summon is not moved again.
            parentTransform.KMove.GetOutOfBarrier();

            var parentDisplay = parentTransform.KDisplay;
            var summonDisplay = summonTransform.KDisplay;
            //先同步到显示层
            parentTransform.KDisplay.SyncPosAndRot();
            summonTransform.KDisplay.SyncPosAndRot();

            //请注意：
            //EVENT_SCENE_SUMMON_SWAP_POS_ID_2
            //触发的显示层事件里，需要获取当前召唤物的方向
            //如果这里把当前召唤物修改为主身，将获取到错误的方向
            EventTiming(ActionEvent.EVENT_SCENE_SUMMON_SWAP_POS_ID_2);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();


            switch (id)
            {
                // ID_1 yields the skill's entity, and ID_2 and ID_3 both yield the swapped summon.
                // Any other id returns an empty param.
                case ActionEvent.EVENT_SCENE_SUMMON_SWAP_POS_ID_1: param.O = SkillInfo.Entity; break;

                case ActionEvent.EVENT_SCENE_SUMMON_SWAP_POS_ID_2: param.O = mSummonForSwaping; break;
                case ActionEvent.EVENT_SCENE_SUMMON_SWAP_POS_ID_3: param.O = mSummonForSwaping; break;

            }
            return param;
        }

        protected override void Reset()
        {
            base.Reset();
            mSummonForSwaping = null;
        }

        protected override KActionResult UpdateSelf()
        {

            return KActionResult.FINISHED;
        }
    }

}
