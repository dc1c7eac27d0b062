/*
 * On each update, maintains the tag list that KOpCassieAddTag builds on the caster. Entries whose
 * target no longer carries the tag buff from this caster are dropped. While the list is longer
 * than MaxTargetCount, the oldest entry loses its tag buffs and is removed. If the caster has the
 * InitiativeBuffID buff, or the skill's cooldown check fails, every remaining tag is force-removed
 * and the list is cleared. Start registers for "8" messages on the caster and Reset unregisters.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    /// <summary> 顾恺之: 标记 临时-持续维护标签Buff。
    /// 该阶段的命令获得原子状态后,会每帧检查标签目标列表,
    /// 移除已失效或超出数量上限的标签。</summary>
    public class KOpCassieTag : KBaseAction
    {
        public CassieTagActionInfo Model;

        /// <summary>
        /// Scratch list refilled by each GetBuffsById call; its contents hold only until the next
        /// call.
        /// </summary>
        private List<KOpBuff> mTempBuffList=new List<KOpBuff>();
        public KOpCassieTag()
        {
            Model = new CassieTagActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCassieTag>(V_E_ACTION_ID.V_E_TAG_ADD_TAG_DURATION_SECTION, "KOpCassieTag阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CassieTagActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            RegistKill();
        }


        #region life cycle
        protected override void Reset()
        {
            base.Reset();
            RemoveKill();
        }
        #endregion
        protected override KActionResult UpdateSelf()
        {
            TagLogic();
            return KActionResult.CONTINUE;
        }
        /// <summary>
        /// 标签处理逻辑
        /// </summary>
        private void TagLogic()
        {
            System.Collections.Generic.List<KernalEntity> list;
            // 施法者身上拿标签列表
            object obj = SkillInfo.Entity.Model.SkillStatusInfo.GetVO()[KOpCassieAddTag.LabelTargetListStr];
            // Recreates the list when it is missing, so this action works even before any tag has
            // been added.
            if (obj == null)
            {
                list = new List<KernalEntity>();
                SkillInfo.Entity.Model.SkillStatusInfo.GetVO()[KOpCassieAddTag.LabelTargetListStr] = list;
            }
            else
            {
                list = obj as System.Collections.Generic.List<KernalEntity>;
            }
            TagUpdate(list);
            // A failing SkillInfo.CD.Check() also clears all tags, the same as the caster holding
            // the InitiativeBuffID buff.
            if (GetBuffById(SkillInfo.Entity, Model.InitiativeBuffID) != null ||
                 (!SkillInfo.CD.Check()))
            {
                RemoveAllTag(list);
            }
        }
        /// <summary>
        /// 进行相关的标签更新
        /// </summary>
        private void TagUpdate(System.Collections.Generic.List<KernalEntity> list)
        {
            KernalEntity self = SkillInfo.Entity;
            // Iterates backwards so that RemoveAt does not shift entries not yet visited. The
            // lookup passes the caster, so only tag buffs from this caster keep a target in the
            // list.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                GetBuffsById(list[i], Model.BuffID, mTempBuffList, self);
                if (mTempBuffList.Count == 0)
                {
                    list.RemoveAt(i);
                }
            }
            // Index 0 is the oldest tag because KOpCassieAddTag appends. Example: with
            // MaxTargetCount 2 and three entries, the first one loses its buffs and is removed.
            // This lookup passes null rather than the caster.
            while (list.Count > Model.MaxTargetCount)
            {
                GetBuffsById(list[0], Model.BuffID, mTempBuffList, null);
                RemoveBuffs(list[0], mTempBuffList);
                list.RemoveAt(0);
            }
        }
        /// <summary>
        /// 移除所有的标签
        /// </summary>
        private void RemoveAllTag(System.Collections.Generic.List<KernalEntity> list)
        {
            for(int i=0,count2= list.Count; i< count2; i++)
            {
                KernalEntity kernalEntity = list[i];
                GetBuffsById(kernalEntity, Model.BuffID, mTempBuffList, null);
                if(mTempBuffList.Count!=0)
                {
                    KBuffData buffData = kernalEntity.Model.AllBuffs;
                    // Each found buff is flagged ForceRemove and then removed from the buff list
                    // of the first found buff's type.
                    XFragmentList<KOpBuff> buffList = buffData.GetBuffByType(mTempBuffList[0].BuffType);
                    for (int j=0,count=mTempBuffList.Count; j< count; j++)
                    {
                        KOpBuff buff = mTempBuffList[j];
                        buff.ForceRemove = true;
                        buffList.Remove(buff);
                    }
                }
            }
            // The list is cleared even for targets on which no tag buff was found.
            list.Clear();
        }

        #region 监听模块
        private void RegistKill()
        {
            SkillInfo.Entity.KNotifier.Regist("8", this);
        }

        private void RemoveKill()
        {
            SkillInfo.Entity.KNotifier.Remove("8", this);
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                // Type "8" messages stop here and do not reach base.OnMessage; all other types are
                // passed on.
                case "8":
                    break;
                default:
                    base.OnMessage(ref e);
                    break;
            }
        }
        #endregion
    }
}
