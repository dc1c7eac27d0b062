/*
 * Passive check that grants a list of buffs to the skill's own entity while no enemy hero can see
 * it. Start takes a snapshot of every hero whose team differs from the skill owner's team, and
 * creates a cooldown that starts out ready. Each update, it acts only when a check buff id is set,
 * the cooldown has run out and the entity lacks that buff. It then scans the snapshot, and if no
 * enemy sees the entity it adds the buff list and restarts the cooldown. The action never finishes
 * by itself and keeps returning CONTINUE.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpMaeveCheckEnemy : KBaseAction
    {
        public MaeveCheckEnemyActionInfo Model;
        private List<KernalEntity> mEnemyList;
        private int mEnenyCount;
        private KernalEntity mSelfEntity;
        private KCD mCD;
        //Model初始化
        public KOpMaeveCheckEnemy()
        {
            Model = new MaeveCheckEnemyActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpMaeveCheckEnemy>(E_KActionType.KOpMaeveCheckEnemy, "梅芙被动检测");
        }

        //初始化
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            mEnemyList = new List<KernalEntity>();
            mSelfEntity = SkillInfo.Entity;

            int selfTeamID = SkillInfo.Parent.TeamID;

            // The snapshot is taken only here, so heroes added after Start are not checked until
            // the action starts again.
            var list = KernalCache.Instance.EntitiesManager.Heros.GetList();

            for (int i = 0; i < list.Count; i++)
            {
                KeyValue<int, KernalEntity> data = list[i];
                // Null entries and entities without a model are skipped, so UpdateSelf can read
                // em.Model without checking.
                if (data == null)
                {
                    continue;
                }

                KernalEntity entity = data.value;
                if (entity == null || entity.Model == null)
                {
                    continue;
                }

                if (entity.Model.TeamID != selfTeamID)
                {
                    mEnemyList.Add(entity);
                }
            }
            // The count is cached so UpdateSelf loops over exactly the snapshot taken here.
            mEnenyCount = mEnemyList.Count;

            //处理CD
            mCD = KernalCache.Instance.CDTool.CreateCD(Model.CoolDown);
            // Starting ready lets the very first update grant the buffs if the entity is already
            // unseen.
            mCD.SetReady();
        }

        //重置
        protected override void Reset()
        {
            base.Reset();
            //处理CD
            mCD.SetStart();

            mEnemyList = null;
            mSelfEntity = null;
            mEnenyCount = 0;
        }

        //行动执行
        protected override KActionResult UpdateSelf()
        {
            // A BuffID of 0 turns the check off. While the entity still carries that buff, no new
            // grant is made, even after the cooldown runs out.
            if (Model.BuffID != 0 && mCD.TimeOut && !mSelfEntity.Model.AllBuffs.HasBuff(Model.BuffID))
            {
                bool seen = false;
                for (int i = 0; i < mEnenyCount; i++)
                {
                    var em = mEnemyList[i];
                    
                    if (em.Model.HideInfo.CanSee(mSelfEntity))
                    {
                        seen = true;
                        break;
                    }
                }

                // If any enemy sees the entity, the cooldown is not restarted, so the scan runs
                // again on the next update.
                if (!seen)
                {
                   AddBuffs(mSelfEntity, Model.AddBuffIDList);
                    mCD.SetStart();
                }
            }

            return KActionResult.CONTINUE;
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as MaeveCheckEnemyActionInfo;
        }
    }
}
