/*
 * Flies a power pack entity from a start point toward a target entity over moveDuration, then adds
 * recoverPowerValue to the target's power info 1 and shows the amount, unless the target is really
 * dead. MoveToTargetEntity places and shows the pack and starts the move. Update advances it each
 * frame, and Reset hides the pack and stops it.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 巨灵电池逻辑
    /// </summary>
    public class KPowerPackLogic : IDisposable
    {
        /// <summary>
        /// The restored amount is read from the constants table with the Power_Package_Recover ID.
        /// </summary>
        private LFixed recoverPowerValue = E_ConstantValue.GetFloatLFixedValue(E_ConstantValueID.Power_Package_Recover);

        private LFixed moveDuration = LFixed._05;
        private LFixed moveElapseTime;

        private KernalEntity packEntity;
        private KernalEntity targetEntity;
        private Vec3 startPosition;



        private bool mIsDisposed;



        public KPowerPackLogic(KernalEntity packEntity)
        {
            this.packEntity = packEntity;
        }

        public bool IsMoving { get; private set; }

        /// <summary>
        /// Does nothing when no move is active.
        /// </summary>
        public void Update()
        {
            if(targetEntity == null || !IsMoving)
            {
                return;
            }

            // Elapsed time is added after positioning, so the first Update places the pack at
            // ratio 0. With a duration of 0.5 and FTime 0.1, the grant happens on the sixth
            // Update.
            LFixed ratio = moveElapseTime / moveDuration;
            if(ratio >= LFixed.one)
            {
                // A target that is really dead gets nothing, but the pack still resets.
                if(!targetEntity.Model.HP.IsRealDead)
                {
                    KSkillPowerInfo powerInfo = targetEntity.Model.SkillStatusInfo.GetPowerInfo(1);
                    if(powerInfo != null)
                    {
                        powerInfo.AddCurrent(recoverPowerValue);
                    }
                    // The cast to int drops the fraction in the displayed number.
                    targetEntity.KDisplay.ShowKingHpRecover((int)recoverPowerValue);
                }

                Reset();
                return;
            }

            //保证高度不动
            Vec3 targetPosition = targetEntity.Transform.position;
            targetPosition.y += LFixed.one;//添加偏移
            Vec3 lerpPosition = Vec3.LerpXZ(ref startPosition, ref targetPosition, ratio);
            packEntity.Transform.position = lerpPosition;
            moveElapseTime += GameConfig.FTime;
        }

        public void MoveToTargetEntity(Vec3 fromPosition, KernalEntity targetEntity)
        {
            packEntity.Transform.position = fromPosition;
            startPosition = fromPosition;
            this.targetEntity = targetEntity;
            packEntity.KDisplay.SetActive(true);
            IsMoving = true;
            moveElapseTime = LFixed.zero;
        }

        public void Reset()
        {
            targetEntity = null;
            packEntity.KDisplay.SetActive(false);
            IsMoving = false;
            moveElapseTime = LFixed.zero;
        }

        /// <summary>
        /// Unlike Reset, this does not touch the display, because packEntity is set to null.
        /// </summary>
        public void Dispose()
        {
            if(mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;

            packEntity = null;
            targetEntity = null;
            IsMoving = false;
            moveElapseTime = LFixed.zero;
        }
    }
}
