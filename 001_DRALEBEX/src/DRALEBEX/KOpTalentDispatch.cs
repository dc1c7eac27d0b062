/*
 * Turns a passive talent held by the skill's entity into a display-layer command. Start takes
 * SkillInfo.Entity and, when it is present, calls Dispatch. Dispatch looks up Model.TalentID in
 * the entity's talent list. For the two talent types in the switch, it sends the matching local
 * command through the entity's notifier. The action finishes on its first update.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 派发天赋事件
    /// </summary>
    public class KOpTalentDispatch : KBaseAction
    {
        private KernalEntity TargetEntity;
        public TalentDispatchInfo Model;

        public KOpTalentDispatch()
        {
            Model = new TalentDispatchInfo();
            this.SetEditorInfo(Model);

        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpTalentDispatch>(ActionIndex.TALENT_DISPATCH, "天赋事件派发");
        }
        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            Model = this.EditorInfo as TalentDispatchInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            // Dispatch is public but reads TargetEntity, which only Start assigns, so it relies on
            // Start having run first.
            TargetEntity = SkillInfo.Entity;
            if(TargetEntity != null)
            {
                Dispatch();
            }
        }

        /// <summary>
        /// 转换逻辑层触发为显示层事件触发处理
        /// </summary>
        public void Dispatch()
        {
            KernalEntityModel model = TargetEntity.Model;
            FastNotifier nt = TargetEntity.KNotifier;
            KTalentList allTalents = model.AllTalents;
            // Dispatch returns without sending anything when the notifier or the talent list is
            // missing.
            if (model == null || nt == null || allTalents == null)
            {
                return;
            }
            //是否有此被动技能
            if (allTalents.HasTalentID(Model.TalentID))
            {
                //获取当前技能类型
                int type = allTalents.GetTalentType(Model.TalentID);
                // Only the two listed talent types send a command. Any other type, or a TalentID
                // the entity does not hold, sends nothing.
                switch (type)
                {
                    case (int)E_Talent.KO_TALENT_ATTENT_GHOST://吤的天赋，影魔晚安（显示层处理影魔图层变化）
                        nt.DispatchCmd(LocalEventType.local_chaos_talent_01_dispath);
                        break;
                    case (int)E_Talent.KO_TALENT_ATTENT_SHADOW://指的天赋，刺杀准备中（显示层处理dot特效变化）
                        nt.DispatchCmd(LocalEventType.local_chaos_talent_02_dispath);
                        break;
                    default:
                        break;
                }
            }
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            return param;
        }
    }
}
