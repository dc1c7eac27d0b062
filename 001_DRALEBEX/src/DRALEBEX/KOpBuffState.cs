/*
 * Watches a target entity's buffs every frame and finishes once the target is in a state that
 * blocks the current skill. Start resolves the target from the parent action. UpdateSelf then
 * fires event 1 and returns FINISHED if any listed blocking buff type is present, or if a
 * static-skill buff reports that it affects this skill's ID. Otherwise it returns CONTINUE. It
 * exposes no parameters to child actions.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KOpBuffState : KBaseAction
    {
        public BuffStateActionInfo Model;

        public KOpBuffState()
        {
            Model = new BuffStateActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpBuffState>(ActionType.COP_BUFF_STATE, "OpBuffState阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as BuffStateActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
        }
        #region parameter area
        // 目标角色
        private KernalEntity mTarget;
        /// <summary>
        /// Runs after base.Start, so the parent's parameters are readable. UpdateSelf reads
        /// mTarget.Model on every tick and relies on this having resolved a target.
        /// </summary>
        private void InitParam(KBaseAction parent)
        {
            SetParamValue(parent, Model.Target, out mTarget);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            return result;
        }
        #endregion

        #region life cycle
        protected override void Reset()
        {
            base.Reset();
            mTempBuffList.Clear();
        }
        #endregion
        /// <summary>
        /// Scratch list that GetBuffsByType refills on each update. It is reused across ticks
        /// rather than allocated each time, and Reset clears it.
        /// </summary>
        private List<KOpBuff> mTempBuffList = new List<KOpBuff>();
        protected override KActionResult UpdateSelf()
        {
            KernalEntityModel model = mTarget.Model;
            if (model.AllBuffs.HasBuffType(E_BuffType.E_STATIC_IMMUNE_TAG) ||//免疫buff
                model.AllBuffs.HasBuffType(E_BuffType.E_BUFF_FUCK) ||         //定身buff
                model.AllBuffs.HasBuffType(E_BuffType.E_SKILL_PAUSE) ||       //暂停表现buff
                model.AllBuffs.HasBuffType(E_BuffType.E_STATIC_AA_FUCK) ||    //打断了普通攻击的命令
                model.AllBuffs.HasBuffType(E_BuffType.E_STATIC_SKILL_FUCK) || //打断了技能攻击的命令
                model.AllBuffs.HasBuffType(E_BuffType.E_DISABLE_OP_SKILL) ||  //禁用技能
                model.AllBuffs.HasBuffType(E_BuffType.E_STATIC_OP_FUCK))      //打断了OP的命令
            {
                EventTiming(1);
                return KActionResult.FINISHED;
            }
            // Only static-skill buffs are checked here. Each one decides through CheckImpactSkill
            // whether it blocks this skill's ID, and the first match ends the action.
            model.AllBuffs.GetBuffsByType(E_BuffType.E_STATIC_SKILL, mTempBuffList);
            for (int i = 0, count = mTempBuffList.Count; i < count; i++)
            {
                KOpBuff buff = mTempBuffList[i];
                if (buff.CheckImpactSkill(SkillInfo.SkillID))
                {
                    EventTiming(1);
                    return KActionResult.FINISHED;
                }
            }
            return KActionResult.CONTINUE;
        }
    }
}
