/*
 * Collects the buffs with the configured id on the skill's entity into buffList, at start and
 * again on every update. It never finishes by itself and exposes no parameters.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpAndroxusUIMSG : KBaseAction
    {
        public AndroxusUIMSGActionInfo Model;
        private List<KOpBuff> buffList;
        public KOpAndroxusUIMSG()
        {
            Model = new AndroxusUIMSGActionInfo(); SetEditorInfo(Model);
            // Created once in the constructor and reused across runs, since neither Start nor
            // Reset replaces it.
            this.buffList = new List<KOpBuff>();
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpAndroxusUIMSG>(E_KActionType.KOpAndroxusUIMSG, "OpAndroxusUIMSG阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AndroxusUIMSGActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.GetBuffsById(SkillInfo.Entity, this.Model.BuffID, this.buffList,null);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return default(CommonActionParam);
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            this.GetBuffsById(SkillInfo.Entity, this.Model.BuffID, this.buffList,null);
            return KActionResult.CONTINUE;
        }
    }
}
