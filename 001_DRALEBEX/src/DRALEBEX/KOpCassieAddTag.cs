/*
 * Adds a buff to a target and records that target in a list stored on the caster's skill status
 * under LabelTargetList. The list is created on first use. KOpCassieTag reads the same key to
 * maintain these tags.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    /// <summary> 顾恺之: 标记 添加Buff阶段-添加Buff阶段。
    /// 当该阶段的命令进入原子状态时,会直接添加一个Buff</summary>
    public class KOpCassieAddTag : KBaseAction
    {
        public CassieAddTagActionInfo Model;
        /// <summary>
        /// Shared key; KOpCassieTag uses this constant, so both actions work on the same list.
        /// </summary>
        public const string LabelTargetListStr = "LabelTargetList";

        public KOpCassieAddTag()
        {
            Model = new CassieAddTagActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCassieAddTag>(V_E_ACTION_ID.V_E_TAG_ADD_TAG_SECTION, "KOpCassieAddTag");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CassieAddTagActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity desc;
            SetParamValue(parent, Model.TagTarget, out desc);
            AddBuff(Model.BuffID, desc);
            System.Collections.Generic.List<KernalEntity> list;
            // 施法者身上拿标签列表
            object obj = SkillInfo.Entity.Model.SkillStatusInfo.GetVO()[LabelTargetListStr];
            if (obj == null)
            {
                list = new List<KernalEntity>();
                SkillInfo.Entity.Model.SkillStatusInfo.GetVO()[LabelTargetListStr] = list;
            }
            else
            {
                list = obj as System.Collections.Generic.List<KernalEntity>;
            }
            // Removing before adding keeps each target in the list only once and moves a re-tagged
            // target to the end. The list therefore runs from oldest to newest, and KOpCassieTag
            // trims from the front when it is over the limit.
            list.Remove(desc);
            list.Add(desc);
        }
    }
}
