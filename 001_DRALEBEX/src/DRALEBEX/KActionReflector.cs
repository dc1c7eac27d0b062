/*
 * Maps integer class IDs to action types and a per-type object pool, so actions are created and
 * reused by ID instead of by type. Regist adds an entry to Map and keeps the first registration
 * for an ID. InitMap passes this reflector to each operation type's static SetUp. Get then takes
 * an instance from the entry's pool and tells the instance which pool it came from, and
 * Description returns the text stored at registration. Map is empty until entries are registered,
 * so Get returns null and Description an empty string for any ID not yet added.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

//反射器相关
namespace DRALEBEX
{
    /// <summary>
    /// 行为反射器
    /// </summary>
    public class KActionReflector
    {
        /// <summary>
        /// Keyed by class ID, and each ClassInfo's mClassId repeats its key; the field is public,
        /// so code outside can replace or edit it without going through Regist.
        /// </summary>
        public Dictionary<int, ClassInfo> Map = null;

        /// <summary>
        /// Only creates the empty map; InitMap runs separately, so before it is called the
        /// reflector holds only what other callers have added through Regist.
        /// </summary>
        public KActionReflector()
        {
            Map = new Dictionary<int, ClassInfo>();
            
        }

        /// <summary>
        /// Calls each operation type's SetUp with this reflector, in the listed order. The order
        /// matters in two ways. Regist keeps the first entry for a repeated ID, so an earlier SetUp
        /// wins a shared ID. If one SetUp throws, the catch ends the whole block, so every SetUp
        /// after it is skipped and no exception reaches the caller.
        /// </summary>
        public void InitMap()
        {
            try
            {
                // KActionRoot.AddBuffWithoutSkillInfo gets OT_ADD_BUFF from this reflector and
                // casts it with as to KOpBuff, so whichever SetUp claims that ID first decides
                // whether that cast succeeds.
                KOpBuff.SetUp(this);
                KOpDead.SetUp(this);
                KOpResurgence.SetUp(this);
                KOpAttachEffect.SetUp(this);
                KSkillEntry.SetUp(this);
                KOpFireSpear.SetUp(this);
                KOpSimpleEntrance.SetUp(this);
                KOpAttackStart.SetUp(this);
                KOpCommonBullet.SetUp(this);
                KOpCommonAddBuff.SetUp(this);
                KOpCircleRange.SetUp(this);
                KOpCommonPluralAction.SetUp(this);
                KOpCommonEffect.SetUp(this);
                KOpModelEffect.SetUp(this);
                KOpMomentBullet.SetUp(this);
                KOpUseRemainPluralAction.SetUp(this);
                KOpHeroMove.SetUp(this);
                KOpLaserEffect.SetUp(this);
                KOpMultyPhase.SetUp(this);
                KOpPlayAction.SetUp(this);
                KOpCommonShield.SetUp(this);
                KOpUpdateAction.SetUp(this);
                KOpCommonCountDown.SetUp(this);
                KOpParabolicBullet.SetUp(this);
                KOpEffectDelayEnd.SetUp(this);
                KOpLightBeam.SetUp(this);
                KOpLimitSummonCount.SetUp(this);
                KOpCommonBlowFly.SetUp(this);
                KOpStartChangeMaterial.SetUp(this);
                KOpResetMaterial.SetUp(this);
                KOpWaitSkillStop.SetUp(this);
                KOpActiveCountDown.SetUp(this);
                KOpSummonRemoveLogic.SetUp(this);
                KOpTraversing.SetUp(this);
                KOpObstacle.SetUp(this);
                KOpDrag.SetUp(this);
                KOpSectorRange.SetUp(this);
                KOpChangeHpMax.SetUp(this);
                KOpChangeDefaultAction.SetUp(this);
                KOpModelScale.SetUp(this);
                KOpModelTeamEffect.SetUp(this);
                KOpHiding.SetUp(this);
                KOpSyncOwerHpMsgToSummon.SetUp(this);
                KOpCommonDisplacement.SetUp(this);
                KOpPullUpCamera.SetUp(this);
                KOpBuffState.SetUp(this);
                KOpContinueExecute.SetUp(this);
                KOpFiringAction.SetUp(this);
                KOpChangeBuffValue.SetUp(this);
                KOpChangeBuffDuring.SetUp(this);
                KOpComboValue.SetUp(this);
                KOpAccordingHurt.SetUp(this);
                KOpChainEffectBack.SetUp(this);
                KOpStorage.SetUp(this);
                KOpRectangleRange.SetUp(this);
                KOpChangePowerCostRatio.SetUp(this);
                KOpAdsorption.SetUp(this);
                KOpCommonSectorBullet.SetUp(this);
                KOpCheckOverCure.SetUp(this);
                KOpEffectFlyToTarget.SetUp(this);
                KOpSetStatusCommon.SetUp(this);
                KOpRecoverOffArmor.SetUp(this);
                KOpEffectToTarget.SetUp(this);
                KOpSpreadDamage.SetUp(this);
                KOpJump.SetUp(this);
                KOpJudgeSkillStage.SetUp(this);
                KOpFindFireDirection.SetUp(this);
                KOpDeathCountDamage.SetUp(this);
                KOpFindNearest.SetUp(this);
                KOpFindHp.SetUp(this);
                KOpRandomChoose.SetUp(this);
                KOpBulletMovePercentHit.SetUp(this);
                KOpDescInfoPosition.SetUp(this);
                KOpBulletHitEffect.SetUp(this);
                KOpRemoveBuff.SetUp(this);
                KOpConsumePower.SetUp(this);
                KOpModifyArmor.SetUp(this);
                KOpResetCD.SetUp(this);
                KOpPlayActionInstant.SetUp(this);
                KOpStopActionInstant.SetUp(this);
                KOpCommonCaluculateHit.SetUp(this);
                KOpHaveBuff.SetUp(this);
                KOpStopSkill.SetUp(this);
                KOpCalculateSignBuff.SetUp(this);
                KOpShowGameObject.SetUp(this);
                KOpCommonIsDead.SetUp(this);
                KOpCommonGrafting.SetUp(this);
                KOpCreateSummon.SetUp(this);
                KOpSendSummonSkillMsg.SetUp(this);
                KOpSummonDeactive.SetUp(this);
                KOpAdjustPos.SetUp(this);
                KOpCalculateBlowDir.SetUp(this);
                KOpRandomDirection.SetUp(this);
                KOpPluralInstant.SetUp(this);
                KOpForeach.SetUp(this);
                KOpSelectSurroundPos.SetUp(this);
                KOpLookAtTarget.SetUp(this);
                KOpHpPercentValue.SetUp(this);
                KOpReduceCD.SetUp(this);
                KOpCompareNumber.SetUp(this);
                KOpCardEffectState.SetUp(this);//卡牌效果状态
                KOpVertigoByDistance.SetUp(this);
                KOpSkillKillHero.SetUp(this);
                KOpAddPower.SetUp(this);
                KOpPassivityUseSkill.SetUp(this);
                KOpCommonBulletCount.SetUp(this);
                KOpCommonBreakShield.SetUp(this);
                KOpCheckHaveCard.SetUp(this);
                KOpCtrlActionMap.SetUp(this);//按钮映射
                KOpCtrlActionParam.SetUp(this);
                KOpSetHeroToTargetPoint.SetUp(this);
                KOpExecuteIAction.SetUp(this);
                KOpChangeSkill.SetUp(this);//切换技能
                KOpBulletHpPercentHit.SetUp(this);//子弹碰撞获取当前HP百分比
                KOpSetContextSelectIdx.SetUp(this);
                KOpStopAllSkills.SetUp(this);
                KOpSummonSetLevelHp.SetUp(this);
                KOpCommonBlink.SetUp(this);

                KOpFindTarget.SetUp(this);
                KOpRunCD.SetUp(this);
                KOpSetLifeBarOffset.SetUp(this);
                KOpSetSkillBorder.SetUp(this);
                KOpCheckIsStrengthPower.SetUp(this);
                KOpCalculateInclination.SetUp(this);
                KOpCheckNumberInRange.SetUp(this);
                KOpFindEntityInRange.SetUp(this);
                KOpFindTargetByList.SetUp(this);
                KOpCheckSkillCDState.SetUp(this);
                KOpCheckMoving.SetUp(this);
                KOpRandomTrigger.SetUp(this);
                KOpAdjustSkillTargetPos.SetUp(this);
                KOpAudio.SetUp(this);
                KOpHeroMoveVertical.SetUp(this);
                KOpRangleCheckerExt.SetUp(this);
                KOpCommonMoveEffect.SetUp(this);
                KOpInstantCircleRange.SetUp(this);
                KOpInstantMove.SetUp(this);
                KOpGainPowerPerValue.SetUp(this);
                KOpCreateSkill.SetUp(this);
                KOpCheckStorage.SetUp(this);
                KOpCheckPower.SetUp(this);
                KOpExitHidingAttack.SetUp(this);
                KOpCheckHaveTalent.SetUp(this);
                KOpInstantCircleRangeForEvie.SetUp(this);
                KOpLimitDamage.SetUp(this);
                KOPLockAutoActionType.SetUp(this); //伞哥自动攻击类型
                KOPAnimationSpeedAdaptMoveSpeed.SetUp(this); //跳刀动画速度适配移动速度
                KOpBastionBomb.SetUp(this);//伞哥扔雷
                KOpIncreaseBullet.SetUp(this);//伞哥增加子弹
                KOpBombActive.SetUp(this);//伞哥激活炸弹
                KOpBombExitHiding.SetUp(this);//伞哥炸弹退出隐身
                KOpGetEnemyFowVsion.SetUp(this);
                KOpModifyFowProperty.SetUp(this);//修改特效属性
                KOpFlyDis.SetUp(this);//允许自爆空军飞行位移
                KOpHaveBuffs.SetUp(this);//检查buff共存状态 （互斥/激活Lan buff）
                KOpSelectEffect.SetUp(this);//选择特效（表现处理）
                KOpChangeAdaptiveFiltList.SetUp(this);//更换伤害适配过滤list
                KOpSwitchFowVisionAtPosition.SetUp(this);
                KOpDamagePercentValue.SetUp(this);//按照最大hp一定比例造成伤害
                KOpStopAudio.SetUp(this);//打断劳伦斯音乐盒
                KOpCheckHiding.SetUp(this);//检查隐身状态
                KOpCheckValue.SetUp(this);
                KOpConvertParent.SetUp(this);
                KOpResetDefaultAction.SetUp(this);
                KOpLastHitAction.SetUp(this);//最后一击功能
                KOpListenEventsAndStopAction.SetUp(this); //监听事件打断动作
                KOpExAtkWhenMarked.SetUp(this);
                KOpAndroxusUIMSG.SetUp(this);
                KOpAddSummonToQueue.SetUp(this);
                KOpSwapShadowPos.SetUp(this);
                KOpRemoveFirstSummonFromQueue.SetUp(this);
                KOpMoveToTarget.SetUp(this);
                KOpCalculateHurtValue.SetUp(this);
                KOpTimeoutRemoveSummon.SetUp(this);
                KOpPersistentlyCircleChecking.SetUp(this);
                KOpSearchTarget.SetUp(this);
                KOpSetStatus.SetUp(this);
                KOpSetYingMaterials.SetUp(this);
                KOpYingExp.SetUp(this);
                KOpBombKingPassiveness.SetUp(this);
                KOpLockTarget.SetUp(this);
                KOpGetStatus.SetUp(this);
                KOpSetArrowStatus.SetUp(this);
                KOpCassieTag.SetUp(this);
                KOpCassieAddTag.SetUp(this);
                KOpFalconHide.SetUp(this);
                KOpRangleChecker.SetUp(this);
                KOpDeathCountBombMove.SetUp(this);
                KOpPipChangeView.SetUp(this);
                KOpPipResetView.SetUp(this);
                KOpOppressorMove.SetUp(this);
                KOpKinessaTransmit.SetUp(this);
                KOpKinessaSinpeHurt.SetUp(this);
                KOpKinessaLineOfSight.SetUp(this);
                KOpMaeveCameraEffect.SetUp(this);
                KOpStickyChargeMove.SetUp(this);
                KOPEvieIceStoneHurt.SetUp(this);
                KOpCommonResurgence.SetUp(this);
                KOpAshAccumulateTime.SetUp(this);
                KOpDrogozAssailableBullet.SetUp(this);
                KOpDrogozAttackBullet.SetUp(this);
                KOpDrogozShutdown.SetUp(this);
                KOpEffectOnPath.SetUp(this);//显示物体在路径上
                KOpDrogozMultiBulletRandomTarget.SetUp(this);
                KOpRandomBullet.SetUp(this);
                KOpFlashbang.SetUp(this);
                KOpZhinCacheEnemy.SetUp(this);
                KOpTalentDispatch.SetUp(this);
                KOpStrixSkillChange.SetUp(this);
                KOpCheckIsInDistance.SetUp(this);
                KOpCommonPassive.SetUp(this);
                KOpCommonAcceptEvent.SetUp(this);
                KOpRuneHPRecover.SetUp(this);
                KOpCommonDispatchEvent.SetUp(this);
                KOpKinessaSnipeStateCheck.SetUp(this);
                KOpCheckPowerPassive.SetUp(this);
                KOpKinessaSnipeConsumePower.SetUp(this);
                KOpCheckHp.SetUp(this);
                KOpExecuteSubActions.SetUp(this);
                KOpCalculateDPSToBuff.SetUp(this);
                KOpMaeveCheckEnemy.SetUp(this);
                KOpCheckPowerRecover.SetUp(this);
                KOpTalentEvent.SetUp(this);
                KOpHuamulanAttackHero.SetUp(this);
                KOpCalculateAverageHurt.SetUp(this);
            }
            catch (Exception)
            {
            }
            
        }

        /// <summary>
        /// 通过类型，父类，标识，进行一次注册
        /// </summary>
        /// <param name="classID">类ID</param>
        /// <param name="description">描述</param>
        /// <typeparam name="T">此父类请输入行为树所有的类的父类类型</typeparam>
        /// <returns></returns>
        public ClassInfo Regist<T>(int classID, string description) where T : KBaseAction, new()
        {
            // A repeated ID returns the existing entry untouched: the new T and description are
            // ignored, so the caller may get back an entry for a different type.
            if (Map.ContainsKey(classID))
            {
                return Map[classID];
            }

            // Builds the entry once per ID; mClassName is Type.Name, the short name without
            // namespace, e.g. "KOpBuff" for KOpBuff.
            ClassInfo info = new ClassInfo();
            info.mClassId = classID;
            info.mType = typeof(T);
            info.mClassName = info.mType.Name;
            // One XPool<T> per registered ID, stored through IPool so Get can use it without
            // knowing T; two IDs registered with the same T get separate pools.
            info.mPool = new XPool<T>();
            info.mDescription = description;

            // Add cannot hit a duplicate key here because the ContainsKey check above has already
            // returned for one.
            Map.Add(classID, info);

            return info;
        }

        /// <summary>
        /// Returns null for an unregistered ID. Otherwise it takes an instance from that ID's pool
        /// and passes the same pool to SetPool, so the instance knows which pool it came from.
        /// </summary>
        public KBaseAction Get(int classID)
        {
            KBaseAction action = null;
            ClassInfo info = null;

            if (Map.TryGetValue(classID, out info))
            {
                action = (info.mPool.GetX()) as KBaseAction;
                // SetPool runs on every Get, so the pool reference set here is always that of the
                // ID requested, even for an instance that was handed out before.
                action.SetPool(info.mPool);
            }

            return action;
        }

        /// <summary>
        /// Casts the result of Get: an unregistered ID gives null, while an ID registered to a type
        /// that is not T throws InvalidCastException.
        /// </summary>
        public T Get<T>(int classID) where T:KBaseAction
        {
            return (T)Get(classID);
        }

        /// <summary>
        /// Returns string.Empty for an unknown ID; a registered ID returns whatever Regist stored,
        /// which is null if null was passed as the description.
        /// </summary>
        public string Description(int classID)
        {
            ClassInfo info = null;

            if (Map.TryGetValue(classID, out info))
            {
                return info.mDescription;
            }
            return string.Empty;
        }

        /// <summary>
        /// Per-ID registration record, filled once by Regist and read by Get and Description.
        /// </summary>
        public class ClassInfo
        {
            /// <summary>
            /// Same value as the Map key it is stored under.
            /// </summary>
            public int mClassId;
            public string mClassName;
            /// <summary>
            /// typeof(T) from Regist, the type the pool produces.
            /// </summary>
            public Type mType;
            /// <summary>
            /// Typed as IPool so entries for different action types share one map; holds the
            /// XPool&lt;T&gt; made at registration.
            /// </summary>
            public IPool mPool;
            /// <summary>
            /// Defaults to empty, though Regist always overwrites it with its description argument.
            /// </summary>
            public string mDescription = string.Empty;
        }
    }
}
