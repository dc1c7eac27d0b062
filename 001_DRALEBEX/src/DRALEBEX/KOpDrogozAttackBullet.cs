/*
 * Lets a bullet break other bullets. Start puts the bullet from the previous node into an
 * AssailableEntityChecker with the configured radius and the OnAttack callback. It also records a
 * bullet and action pair in the skill's shared "AttackEntity" list, so that KOpDrogozShutdown can
 * stop it. Each update ticks the checker against the shared "AssailableEntityList" filled by
 * KOpDrogozAssailableBullet. It keeps running until ShutDown sets isFinish; Reset clears the
 * checker and the flag.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    //战术终端 卓格斯打爆其它子弹范围原子操作
    public class KOpDrogozAttackBullet : KBaseAction
    {
        /// <summary>
        /// Created in OnEditorInfoChange, not in the constructor; Start uses it without a null
        /// check, so editor info must have been set before Start.
        /// </summary>
        private AssailableEntityChecker mChecker;
        public DrogozAttackBulletInfo modelInfo;
        private bool isFinish;

        /// <summary>
        /// Reference to the shared assailable list, cached once it is found.
        /// </summary>
        AssailableEntityInfoList mEntityInfoList;

        public KOpDrogozAttackBullet()
        {
            modelInfo = new DrogozAttackBulletInfo();
            this.SetEditorInfo(modelInfo);
        }

        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpDrogozAttackBullet>(E_ActionFactoryID.DROGOZ_ATTACK_BULLET_ID, "打爆其他子弹原子检测");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            this.modelInfo = this.EditorInfo as DrogozAttackBulletInfo;
            mChecker = new AssailableEntityChecker();
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // Cleared before filling, so no earlier bullet or callback lingers.
            mChecker.Reset();

            if (modelInfo.assailableEntity.Filled())
            {
                // The checker's mChecker field holds this action's own bullet.
                SetParamValue(prevNode, modelInfo.assailableEntity, out mChecker.mChecker);
            }

            mChecker.radius = modelInfo.Radius;
            mChecker.mCallback = OnAttack;

            // Reads the assailable list but never creates it; if no assailable action has started
            // yet, UpdateSelf looks it up again until it exists.
            KSharedStatus sharedStatus = SkillInfo.mParent.GetVO();
            object obj = sharedStatus["AssailableEntityList"];
            mEntityInfoList = obj as AssailableEntityInfoList;

            object att = sharedStatus["AttackEntity"];
            DrogozAttackBulletPairList paList = att as DrogozAttackBulletPairList;

            // The first attack action of the skill creates the pair list and stores it under this
            // key.
            if (att == null)
            {
                paList = new DrogozAttackBulletPairList();
                sharedStatus["AttackEntity"] = paList;
            }
            else
            {
                paList = att as DrogozAttackBulletPairList;
            }

            if (mChecker.mChecker != null && paList != null)
            {
                // A pair is added only if none holds this bullet yet, so each bullet gets one pair
                // and the first action to claim it keeps it.
                if (paList.Count > 0)
                {
                    bool paired = false;
                    for (int i = 0, count = paList.Count; i < count; i++)
                    {
                        DrogozAttackBulletPair att2 = paList[i];
                        if (att2.bullet == mChecker.mChecker)
                        {
                            paired = true;
                        }
                    }

                    if (!paired)
                    {
                        var pa = KernalCache.Instance.AttackBulletPairPool.Get();
                        pa.bullet = mChecker.mChecker;
                        pa.atcion = this;
                        paList.Add(pa);
                    }
                }
                else
                {
                    var pa = KernalCache.Instance.AttackBulletPairPool.Get();
                    pa.bullet = mChecker.mChecker;
                    pa.atcion = this;
                    paList.Add(pa);
                }
            }
        }

        /// <summary>
        /// POSITION_7 is the bullet effect's position, RESULT_POS and TARGET_12 are both the
        /// bullet, and all are empty without a bullet.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
                case (int)ActionParamTypeID.POSITION_7:
                    if (mChecker.mChecker != null)
                    {
                        p = mChecker.mChecker.mBulletEffect.Transform.position;
                    }
                    break;
                case (int)ActionParamTypeID.RESULT_POS:
                    if (mChecker.mChecker != null)
                    {
                        p.O = mChecker.mChecker;
                    }
                    break;
                case (int)ActionParamTypeID.TARGET_12:
                    if (mChecker.mChecker != null)
                    {
                        p.O = mChecker.mChecker;
                    }
                    break;
                default:
                    break;
            }

            return p;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        protected override KActionResult UpdateSelf()
        {
            if (isFinish)
            {
                return KActionResult.FINISHED;
            }

            // Looks up the list again each frame until it exists.
            if (mEntityInfoList == null)
            {
                mEntityInfoList = SkillInfo.mParent.GetVO()["AssailableEntityList"] as AssailableEntityInfoList;
            }

            // Ticks only while the list has entries; Vec3.zero is passed as the tick's second
            // argument.
            if (mChecker != null &&
                mEntityInfoList != null &&
                0 < mEntityInfoList.Count)
            {
                mChecker.Tick(mEntityInfoList, Vec3.zero);
            }

            return KActionResult.CONTINUE;
        }

        public void ShutDown()
        {
            isFinish = true;
        }

        /// <summary>
        /// Fires START_2 and ends the forced move of this action's own bullet.
        /// </summary>
        public void OnAttack()
        {
            EventTiming((int)E_ChildActionTiming.START_2);

            if (mChecker.mChecker != null)
            {
                mChecker.mChecker.ForceMoveFinished();
            }

        }

        protected override void Reset()
        {
            base.Reset();

            // isFinish is cleared here rather than in Start, so a run started without a Reset
            // keeps its old flag.
            mChecker.Reset();
            isFinish = false;
        }
    }
}
