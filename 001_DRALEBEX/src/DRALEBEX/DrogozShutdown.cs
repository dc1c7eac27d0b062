/*
 * Ends one paired bullet watcher of a skill. On start it reads the shared status list named by the
 * configured clear key and finds the pair whose bullet is the entity handed over by the previous
 * node. It tells that pair's action to shut down, removes the pair from the list and returns it to
 * its pool. The pair classes link a bullet to the assailable or attack bullet action that watches
 * it. The two list subclasses give each kind of list its own type, so an object read back by key
 * can be cast to the right one. The action itself finishes on its first update.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    //卓格斯状态清除
    public class KOpDrogozShutdown : KBaseAction
    {
        public DrogozShutdownActionInfo modelInfo;
        private bool isFinish;

        public KOpDrogozShutdown()
        {
            modelInfo = new DrogozShutdownActionInfo();
            this.SetEditorInfo(modelInfo);
        }

        public static void SetUp(KActionReflector reflector)
        {
            // Registers this action with the reflector under the shutdown factory id and its
            // editor display name.
            reflector.Regist<KOpDrogozShutdown>((int)E_ActionFactoryID.DROGOZ_SHUTDOWN_ID, "清除状态原子");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            // Re-casts so modelInfo follows the editor info whenever it is swapped; an info of
            // another type leaves modelInfo null.
            this.modelInfo = this.EditorInfo as DrogozShutdownActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            KOpCommonBullet entity = null;
            // With an empty key nothing is looked up or cleared, and entity stays null.
            if (modelInfo.ClearKey.Filled())
            {
                SetParamValue(prevNode, modelInfo.ClearEntity, out entity);

                // The shared status belongs to the parent skill, so the lists that the assailable
                // and attack bullet actions store under these same keys are visible here.
                KSharedStatus sharedStatus = SkillInfo.mParent.GetVO();
                switch (modelInfo.ClearKey)
                {
                    // This key holds the DrogozAssailableBulletPairList created by
                    // KOpDrogozAssailableBullet.Start.
                    case "AssailableEntity":
                        object ass = sharedStatus[modelInfo.ClearKey];
                        DrogozAssailableBulletPairList paList1 = ass as DrogozAssailableBulletPairList;
                        // No entity, a missing or differently typed object, or an empty list all
                        // leave the list untouched.
                        if (entity != null && paList1 != null && 0 < paList1.Count)
                        {
                            // Matches by bullet reference; the bullet actions add at most one pair
                            // per bullet, so the first match is the only one.
                            DrogozAssailableBulletPair att = paList1.Find(x =>
                                {
                                    if (x.bullet == entity)
                                    {
                                        return true;
                                    }
                                    return false;
                                });

                            if (att != null)
                            {
                                // ShutDown sets the watching action's finish flag, so that action
                                // returns FINISHED on its next update; the pair is removed from
                                // the list before it goes back to the pool, so a reused pair is
                                // never still listed.
                                att.ShutDown();
                                paList1.Remove(att);
                                KernalCache.Instance.AssailableBulletPairPool.Put(att);
                            }
                        }

                        break;
                    // This key is accepted but clears nothing.
                    case "AssailableEntityList":
                        break;
                    // Same steps as the assailable case, for the list that
                    // KOpDrogozAttackBullet.Start stores under this key.
                    case "AttackEntity":
                        object att1 = sharedStatus[modelInfo.ClearKey];
                        DrogozAttackBulletPairList paList = att1 as DrogozAttackBulletPairList;

                        if (entity != null && paList != null && 0 < paList.Count)
                        {
                            DrogozAttackBulletPair attackPair = paList.Find(x =>
                                {
                                    if (x.bullet == entity)
                                    {
                                        return true;
                                    }
                                    return false;
                                });

                            if (attackPair != null)
                            {
                                attackPair.ShutDown();
                                paList.Remove(attackPair);
                                KernalCache.Instance.AttackBulletPairPool.Put(attackPair);
                            }
                        }
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// Exposes no parameters; every id gets an empty param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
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
            // All the work happens in Start, so the action finishes on its first update.
            return KActionResult.FINISHED;
        }


        protected override void Reset()
        {
            base.Reset();
        }
    }


    /// <summary>
    /// Links a bullet with the assailable action watching it; instances come from and return to
    /// AssailableBulletPairPool.
    /// </summary>
    public class DrogozAssailableBulletPair
    {
        public KOpCommonBullet bullet;
        public KOpDrogozAssailableBullet atcion;

        public DrogozAssailableBulletPair()
        {
        }

        /// <summary>
        /// Drops both references so a reused pair holds no stale bullet or action.
        /// </summary>
        public void Reset()
        {
            bullet = null;
            atcion = null;
        }

        public void ShutDown()
        {
            // Needs atcion to be set; after Reset it is null.
            atcion.ShutDown();
        }
    }

    /// <summary>
    /// Links a bullet with the attack action that checks it; instances come from and return to
    /// AttackBulletPairPool.
    /// </summary>
    public class DrogozAttackBulletPair
    {
        public KOpCommonBullet bullet;
        public KOpDrogozAttackBullet atcion;

        public DrogozAttackBulletPair()
        {
        }

        public void Reset()
        {
            bullet = null;
            atcion = null;
        }

        public void ShutDown()
        {
            atcion.ShutDown();
        }
    }

    /// <summary>
    /// A typed subclass, so an `as` cast on the shared status object tells the assailable list from
    /// the attack list.
    /// </summary>
    public class DrogozAssailableBulletPairList : List<DrogozAssailableBulletPair>
    {
        public DrogozAssailableBulletPairList()
        {
        }
    }

    /// <summary>
    /// Typed subclass for the attack pairs, stored under the "AttackEntity" key.
    /// </summary>
    public class DrogozAttackBulletPairList : List<DrogozAttackBulletPair>
    {
        public DrogozAttackBulletPairList()
        {
        }
    }
}
