/*
 * Marks a bullet as something other bullets can hit. Start wraps the bullet in an AssailableEntity
 * with a radius and the OnAttack callback, adds it to the skill's shared "AssailableEntityList",
 * and records a bullet and action pair in the shared "AssailableEntity" list. The action keeps
 * running until ShutDown sets isFinish; KOpDrogozShutdown calls it through that pair. When the
 * entry is hit, OnAttack fires START_2 and ends the bullet's forced move. Reset empties the shared
 * info list and this entry.
 */
using UnityEngine;
using TBL;

namespace DRALEBEX
{
    //卓格斯被攻击打爆子弹AssailableEntityChecker
    public class KOpDrogozAssailableBullet : KBaseAction
    {
        /// <summary>
        /// One instance is made in the constructor and reused on every start; the shared list holds
        /// this same object.
        /// </summary>
        private AssailableEntity assailableEntity;
        public DrogozAssailableBulletInfo modelInfo;
        private bool isFinish;

        public KOpDrogozAssailableBullet()
        {
            modelInfo = new DrogozAssailableBulletInfo();
            this.SetEditorInfo(modelInfo);
            assailableEntity = new AssailableEntity();
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpDrogozAssailableBullet>(E_ActionFactoryID.DROGOZ_ASSAILABLE_BULLET_ID, "被攻击打爆子弹");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            this.modelInfo = this.EditorInfo as DrogozAssailableBulletInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            isFinish = false;
            // Cleared before filling, so a target from an earlier run cannot linger.
            assailableEntity.Reset();
            if (modelInfo.assailableEntity.Filled())
            {
                // With an empty key the target stays null, and no list entry or pair is added for
                // it.
                SetParamValue(prevNode, modelInfo.assailableEntity, out assailableEntity.mTarget);
            }

            assailableEntity.radius = modelInfo.Radius;
            // OnAttack is handed over as the callback to run when this entry is hit.
            assailableEntity.mCallback = OnAttack;

            KSharedStatus sharedStatus = SkillInfo.mParent.GetVO();
            AssailableEntityInfoList infoList = null;
            // The first assailable action of the skill creates the list under this key; the attack
            // actions only read it.
            object AssailableB = sharedStatus["AssailableEntityList"];
            if (AssailableB == null)
            {
                infoList = new AssailableEntityInfoList();
                sharedStatus["AssailableEntityList"] = infoList;
            }
            else
            {
                infoList = AssailableB as AssailableEntityInfoList;
            }

            KOpCommonBullet targetBullet = assailableEntity.mTarget;
            if (targetBullet != null)
            {
                // An entry is added only when no entry exists for the same bullet reference, so
                // this path adds at most one entry per bullet.
                AssailableEntity data= infoList.Find(x =>
                    {
                        if (x.mTarget == targetBullet)
                        {
                            return true;
                        }
                        return false;
                    });

                if ( data == null)
                {   
                    infoList.Add(assailableEntity);
                }else
                {
                    data = assailableEntity;
                }
            }

            // The pair list is also created on first use and shared through the skill status.
            object ass = sharedStatus["AssailableEntity"];
            DrogozAssailableBulletPairList paList = ass as DrogozAssailableBulletPairList;

            if (ass == null)
            {
                paList = new DrogozAssailableBulletPairList();
                sharedStatus["AssailableEntity"] = paList;
            }
            else
            {
                paList = ass as DrogozAssailableBulletPairList;
            }

            if (assailableEntity.mTarget != null && paList != null)
            {
                // Sets paired if any pair already holds this bullet; only then is no new pair
                // taken, so the first action to pair a bullet keeps the pair.
                if (paList.Count > 0)
                {
                    bool paired = false;
                    for (int i = 0, count = paList.Count; i < count; i++)
                    {
                        DrogozAssailableBulletPair att = paList[i];
                        if (att.bullet == assailableEntity.mTarget)
                        {
                            paired = true;
                        }
                    }

                    if (!paired)
                    {
                        // The pooled pair's bullet and action are overwritten before it is listed.
                        var pa = KernalCache.Instance.AssailableBulletPairPool.Get();
                        pa.bullet = assailableEntity.mTarget;
                        pa.atcion = this;
                        paList.Add(pa);
                    }
                }
                else
                {
                    var pa = KernalCache.Instance.AssailableBulletPairPool.Get();
                    pa.bullet = assailableEntity.mTarget;
                    pa.atcion = this;
                    paList.Add(pa);
                }
            }
        }

        /// <summary>
        /// Runs until ShutDown is called; nothing here ends it on its own.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            if (isFinish)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
                // POSITION_7 is the bullet effect's position, RESULT_POS and TARGET_12 are both
                // the bullet, and every id gives an empty param when there is no bullet.
                case (int)ActionParamTypeID.POSITION_7:
                    if (assailableEntity.mTarget != null)
                    {
                        p = assailableEntity.mTarget.mBulletEffect.Transform.position;
                    }
                    break;
                case (int)ActionParamTypeID.RESULT_POS:
                    if (assailableEntity.mTarget != null)
                    {
                        p.O = assailableEntity.mTarget;
                    }
                    break;
                case (int)ActionParamTypeID.TARGET_12:
                    if (assailableEntity.mTarget != null)
                    {
                        p.O = assailableEntity.mTarget;
                    }
                    break;
                default:
                    break;
            }

            return p;
        }

        /// <summary>
        /// Called through the pair by KOpDrogozShutdown; the action finishes on its next update.
        /// </summary>
        public void ShutDown()
        {
            isFinish = true;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        public void OnAttack()
        {
            EventTiming((int)E_ChildActionTiming.START_2);

            if (assailableEntity.mTarget != null)
            {
                // Ends the hit bullet's forced movement.
                assailableEntity.mTarget.ForceMoveFinished();
            }
        }

        protected override void Reset()
        {
            base.Reset();

            KSharedStatus sharedStatus = SkillInfo.mParent.GetVO();
            object obj = sharedStatus["AssailableEntityList"];
            AssailableEntityInfoList infoList = obj as AssailableEntityInfoList;

            // Clear empties the whole shared list, including entries that other assailable actions
            // of the same skill added.
            infoList.Clear();
            assailableEntity.Reset();
        }
    }
}
