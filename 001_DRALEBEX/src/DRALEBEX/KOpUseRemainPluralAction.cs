/*
 * Repeats an attack animation several times to spend remaining charges, firing a child-creation
 * event for each repetition. Start fires ID_1, pauses the power reload, caps the repetition count,
 * then plays the first repetition, locks the target and spawns the attack effect. PlayAction and
 * the OnCreateNext timer form a loop. Each pass counts one use, plays the animation, schedules the
 * next pass after NextTime, and fires ID_2 now or after CreateTime. After the last use's ID_2,
 * ExecuteEnd fires ID_3. The action finishes once both completion flags are set, and Reset resumes
 * the reload.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 使用剩余能量复数阶段
    /// </summary>
    public class KOpUseRemainPluralAction : KOpBaseEntrance
    {
        #region 属性

        public UseRemainPluralActionInfo Model;
        private KernalEntity mEntity;
        private KernalEntity TargetDesc;
        private KAnimComponent mCtrl;
        /// <summary>
        /// Timer handle for the effect's duration. It is -1 after the timer has fired.
        /// </summary>
        private int mEffectTimeout;
        private KernalEntity mAttackEffect;
        /// <summary>
        /// 最大能使用的次数
        /// </summary>
        private int maxCount;
        /// <summary>
        /// 当前使用次数
        /// </summary>
        private int tempCount;

        /// <summary>
        /// UpdateSelf finishes only when this flag and mEffectFinished are both true.
        /// </summary>
        private bool mActionFinished = false;
        private bool mEffectFinished = false;
        /// <summary>
        /// 是否强制结束
        /// </summary>
        private bool mIsEnd = false;
        /// <summary>
        /// 开始时的方向
        /// </summary>
        private short mStartDir = 0;

        #region 定时回调相关

        private System.Action<ITimerContext> mOnEffectFinished;
        private System.Action<ITimerContext> mOnCreateNext;
        private System.Action<ITimerContext> mOnCreateChild;
        #endregion
        #endregion
        #region 基础操作

        public KOpUseRemainPluralAction()
        {

            Model = new UseRemainPluralActionInfo();
            this.SetEditorInfo(Model);

            mOnEffectFinished = OnEffectFinished;
            mOnCreateNext = OnCreateNext;
            mOnCreateChild = OnCreateChild;
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpUseRemainPluralAction>(ActionIndex.USE_REMAIN_PLURAL, "使用剩余能量的复数原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as UseRemainPluralActionInfo;

        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            EventTiming(ActionEvent.EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_1);
            //加入充能技能暂停充能技能，直到取消
            KPowerLogicReload pw = SkillInfo.Power.GetReloadLogic();
            if (pw != null)
            {
                // The reload stays paused until Reset clears the flag.
                pw.Paused = true;
            }

            mEntity = SkillInfo.Entity;
            mCtrl = mEntity.KAnim;
            maxCount = Model.MaxCount;
            //当总数小于最大使用次数时，使用总数数目
            int allPw = SkillInfo.UseMaxCount;
            // For example, MaxCount 5 with only 3 usable charges gives 3 repetitions.
            if (maxCount > allPw)
            {
                maxCount = allPw;
            }

            tempCount = 0;
            // The starting direction is kept so that each LockTarget call first restores it before
            // locking again.
            mStartDir = SkillInfo.mFireDir;

            PlayAction();
            LockTarget();
            PlayAttackEffect();
        }

        protected override void OnBeforeReset()
        {
            // ID_3 fires once per run: in ExecuteEnd, which sets mIsEnd, or here if the action is
            // reset before reaching the end.
            if (!mIsEnd)
            {
                EventTiming(ActionEvent.EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_3);
            }
			RemoveTimeout(mEffectTimeout);
        }

        protected override void Reset()
        {
            base.Reset();
            KPowerLogicReload pw = SkillInfo.Power.GetReloadLogic();
            if (pw != null)
            {
                pw.Paused = false;
            }
            RemoveAttackEffect();
            SkillInfo.mFiring = false;
            mEntity = null;
            TargetDesc = null;
            mCtrl = null;
            mActionFinished = false;
            mEffectFinished = false;
            mIsEnd = false;

            maxCount = 0;
            tempCount = 0;
            mStartDir = 0;
        }

        private void LockTarget()
        {
            if (!Model.IsLookAtTarget)
            { return; }
            SkillInfo.SetFireDir(mStartDir);
            SkillInfo.LockTarget(this, mCtrl);
        }

        /// <summary>
        /// 播放动作
        /// </summary>
        private void PlayAction()
        {

            // Once tempCount reaches maxCount no pass starts, which also ends the OnCreateNext
            // chain. With maxCount 0, nothing is played and ExecuteEnd is not reached from this
            // path.
            if (tempCount < maxCount)
            {
                tempCount++;
                if (Model.AttackActionName.Filled())
                {
                    if (Model.IsStopMove)
                    {
                        mCtrl.Decision.PlaySkill(Model.AttackActionName, Model.NextTime);
                    }
                    else
                    {
                        mCtrl.Decision.PlaySkillUp(Model.AttackActionName, Model.NextTime);
                    }

                }
                // The next-pass timer is scheduled before DoCreateChild can end the action. When
                // it fires after the last use, PlayAction finds tempCount equal to maxCount and
                // does nothing.
                SetTimeout(mOnCreateNext, Model.NextTime);
                if (Model.CreateTime > 0)
                {
                    SetTimeout(mOnCreateChild, Model.CreateTime);
                }
                else
                {
                    // With maxCount 3, the third pass's child event sees tempCount 3 and calls
                    // ExecuteEnd.
                    DoCreateChild();
                }

            }
        }

        /// <summary>
        /// 播放技能效果
        /// </summary>
        private void PlayAttackEffect()
        {
            if (Model.AttackEffect.Filled())
            {
				int team = SkillInfo.Entity.Model.TeamID;
                mAttackEffect = KCache.Factory.CreateSkillEntity(Model.AttackEffect, SkillInfo.GetCasterSkinID, team, SkillInfo.Entity);
                // The horizontal part of the offset is rotated by the skill rotation, while the
                // vertical part is added unrotated. For example, offset (0,1,2) with no rotation
                // and an entity at (10,0,5) places the effect at (10,1,7).
                mAttackEffect.AttachData.SetAttachEntityID(-1);
                Vec3 offset = Model.AttachOffset.Get();
                LFixed oldY = offset.y;
                offset.y = LFixed.zero;
                offset = SkillInfo.SkillRot * offset;
                Vec3 pos = mEntity.Transform.position;
                offset.x += pos.x;
                offset.z += pos.z;
                offset.y = mEntity.Transform.position.y + oldY;
                mAttackEffect.Transform.position = offset;
                mAttackEffect.Transform.rotation = SkillInfo.SkillRot;

                // The dictionary indexer throws if AttackEffect has no entry in
                // SkillEffectConfigDic.
                SkillEffectConfig conf = Model.SkillEffectConfigDic[Model.AttackEffect];
                mEffectTimeout = SetTimeout(mOnEffectFinished, conf.Duration);
            }
            else
            {
                // Without an effect, only the action flag still has to be set before finishing.
                mEffectFinished = true;
            }
        }

        /// <summary>
        /// 移除技能效果
        /// </summary>
        private void RemoveAttackEffect()
        {
            ReleaseSkillEntity(ref mAttackEffect, true);
        }

        #region 定时回调相关逻辑

        private void OnEffectFinished(ITimerContext ti)
        {
            mEffectTimeout = -1;
            mEffectFinished = true;
        }

        /// <summary>
        /// 创建下一个循环动作
        /// </summary>
        private void OnCreateNext(ITimerContext ti)
        {
            PlayAction();
        }

        /// <summary>
        /// 创建子弹
        /// </summary>
        private void OnCreateChild(ITimerContext ti)
        {
            DoCreateChild();
        }

        /// <summary>
        /// 执行派生子弹的逻辑
        /// </summary>
        private void DoCreateChild()
        {
            EventTiming(ActionEvent.EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_2);
            if (tempCount >= maxCount)
            {
                ExecuteEnd();
            }
        }

        /// <summary>
        /// 强制结束
        /// </summary>
        private void ExecuteEnd()
        {
            mIsEnd = true;
            // The effect timer is cancelled so OnEffectFinished cannot run after the effect has
            // been released.
            RemoveTimeout(mEffectTimeout);
            mActionFinished = true;
            mEffectFinished = true;
            RemoveAttackEffect();
            SkillInfo.ResetSkillState();
            SkillInfo.mFiring = false;
            EventTiming(ActionEvent.EVENT_ACT_USE_REMAIN_PLURAL_ACTION_ID_3);
        }

        private void StopAction()
        {
            if (mCtrl != null)
            {
                mCtrl = null;
            }
        }
        #endregion
        protected override KActionResult UpdateSelf()
        {
            // Skill data is reset only on the update that finishes.
            if (mActionFinished && mEffectFinished)
            {
                SkillInfo.ResetSkillData();
                return KActionResult.FINISHED;
            }
            // Until the end, the target is re-locked every frame and mFiring is held true;
            // ExecuteEnd and Reset clear it.
            LockTarget();
            SkillInfo.mFiring = true;
            return KActionResult.CONTINUE;
        }
        #endregion
    }
}
