/*
 * Checks once whether an entity has TalentID and branches: FINISH_KERNAL_EVENT when it does,
 * ACTION_KERNAL_EVENT when it does not. The caster is checked, or its parent entity when the
 * caster is a skill entity. The entity that was checked is passed to child actions as id 1.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpCheckHaveTalent : KInstantAction
    {
        public CheckHaveTalentInfo Model;

        KernalEntity TargetEntity;

        public KOpCheckHaveTalent()
        {
            Model = new CheckHaveTalentInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckHaveTalent>(E_KActionType.KOpCheckHaveTalent, "检测天赋");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CheckHaveTalentInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            TargetEntity = SkillInfo.Entity;
            if (TargetEntity.EntityType == (int)E_KernalEntityType.SKILL)//如果是法术，则视为发动法术的Hero上检测
            {
                // Only one level is climbed, so the talents come from the skill's direct parent.
                TargetEntity = TargetEntity.GetParentEntity();
            }

            // Both outcomes fire exactly one event, so a follow-up is always triggered.
            if (TargetEntity.Model.AllTalents.HasTalentID(Model.TalentID))
            {
                EventTiming((int)E_TimingFrame.FINISH_KERNAL_EVENT,null);
            }
            else
            {
                EventTiming((int)E_TimingFrame.ACTION_KERNAL_EVENT, null);
            }
        }

        protected override void Reset()
        {
            base.Reset();

            if (TargetEntity != null)
            {
                TargetEntity = null;
            }
        }

        /// <summary>
        /// Other ids return an empty param.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();

            switch (id)
            {

                case 1:
                    result.O = TargetEntity;//这种情况需要赋值
                    break;
                default://默认情况统一父类处理
                    break;
            }

            return result;
        }
    }
}
