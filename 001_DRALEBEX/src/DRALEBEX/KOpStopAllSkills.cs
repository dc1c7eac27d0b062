/*
 * Resolves a target entity from the parent action's parameters and force-stops every skill in its
 * skill status, unless the target is one of the two summon entity types.
 */
namespace DRALEBEX
{
    using UnityEngine;

    /// <summary>
    /// 停止目标所有的技能
    /// </summary>
    public class KOpStopAllSkills : KInstantAction
    {
        /// <summary>
        ///  Model
        /// </summary>
        public StopAllSkillsActionInfo Model;

        private KernalEntity mTarget;

        public KOpStopAllSkills()
        {
            Model = new StopAllSkillsActionInfo();
            this.SetEditorInfo(Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStopAllSkills>(E_ActionType.A_STOP_ALL_SKILL, "停止目标所有的技能");
        }
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StopAllSkillsActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // Nothing happens when the StopTarget check fails or the parameter resolves to a null
            // entity.
            if (Model.StopTarget.Filled2())
            {
                SetParamValue(parent, Model.StopTarget, out mTarget);
                if (mTarget != null)
                {
                    //召唤物不能被停止技能
                    switch (mTarget.EntityType)
                    {
                        // Both summon types return before any skill is touched.
                        case (int)E_KernalEntityType.SUMMON:
                        case E_KernalEntityType.KE_SUMMON_SELECTCITY: { return; }
                    }
                    KernalEntityModel eModel = mTarget.Model;
                    if (eModel != null)
                    {
                        // ForceStopSkill(true) is called on each entry of mSkillInfos, whether it
                        // is running or not.
                        KSkillInfo[] infos = eModel.SkillStatusInfo.mSkillInfos;
                        for (int i = 0; i < infos.Length; ++i)
                        {
                            infos[i].ForceStopSkill(true);
                        }
                    }
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
            // Clears the cached target so the entity is no longer held after reset.
            mTarget = null;
        }

    }

}
