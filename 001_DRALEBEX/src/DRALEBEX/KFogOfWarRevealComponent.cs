/*
 * Tracks an entity's fog-of-war vision and copies it into the model's fowRevealerInfo whenever it
 * changes. Init gives bastions, heroes and entities whose HideInfo has an eye vision at the normal
 * range of 20, and also marks bastions static. Each update counts time while the entity is
 * reborning and turns vision off once a second has passed, then restores it when the entity is no
 * longer reborning.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KFogOfWarRevealComponent : KernalComponent
    {
        /// <summary>
        /// Time accumulated since the entity entered the reborning state; it is zeroed whenever
        /// that state ends.
        /// </summary>
        private LFixed deadTimer;

        private LFixed visionRange ;

        private LFixed visionRangeForEnemy;

        private readonly LFixed Death_Remaind_Vision_Time = Fix.ToFix(1f);

        private readonly LFixed Normal_Vision_Range = Fix.ToFix(20f);

        public bool HasFowVision { get; private set; }

        public bool IsStatic { get; set; }

        public LFixed VisionRange
        {
            get { return visionRange; }
            set { visionRange = value; SyncDataToView(); }
        }

        public bool IsProvideVisionForEnemy
        {
            get
            {
                // Enemy vision counts only when its range is at least one fog unit. The
                // VisionRangeForEnemy setter clamps smaller values to zero, so any nonzero range
                // passes this check.
                return visionRangeForEnemy >= FowMapInfo.Fow_Unit_Length_LFixed;
            }
        }

        public LFixed VisionRangeForEnemy
        {
            get { return visionRangeForEnemy; }
            set { visionRangeForEnemy = value < FowMapInfo.Fow_Unit_Length_LFixed ? LFixed.zero : value; SyncDataToView(); }
        }

        public LFixed VisionRangeForEnemyDuration { get; set; }

        public void Init()
        {
            // Entities of other types keep range 0 and leave HasFowVision at its previous value,
            // which Reset sets to true.
            visionRange = LFixed.zero;

            if (Entity.EntityType == E_KernalEntityType.BASTION)
            {
                IsStatic = true;
                HasFowVision = true;
                visionRange = this.Normal_Vision_Range;
            }
            else if (Entity.EntityType == E_KernalEntityType.HERO)
            {
                HasFowVision = true;
                visionRange = this.Normal_Vision_Range;
            }
            else if(this.Entity.Model != null && this.Entity.Model.HideInfo != null && this.Entity.Model.HideInfo.HasEye)   //自定义的英雄及其他攻击视野要给提供视野
            {
                HasFowVision = true;
                visionRange = this.Normal_Vision_Range;
            }

            SyncDataToView();
        }

        public override bool OnUpdate()
        {
            CheckDeathTimeUpdate();
            return false;
        }

        private void SyncDataToView()
        {
            // Without a fowRevealerInfo, changes stay local to this component.
            if (this.Entity.Model.fowRevealerInfo != null)
            {
                var info = this.Entity.Model.fowRevealerInfo;

                info.visionRange = this.VisionRange;

                info.hasFowVision = this.HasFowVision;

                info.isStatic = this.IsStatic;

                info.visionRangeForEnemy = visionRangeForEnemy;

            }
            
        }

        public override void Reset()
        {
            deadTimer = LFixed.zero;

            HasFowVision = true;

            IsStatic = false;

            visionRange = LFixed.zero;

            visionRangeForEnemy = LFixed.zero;

            SyncDataToView();
        }

        private void CheckDeathTimeUpdate()
        {
            if (this.Entity == null || this.Entity.Model == null || this.Entity.Model.ResurgenceInfo == null)
            {
                return;
            }

            var resurgenceInfo = Entity.Model.ResurgenceInfo;

            if (resurgenceInfo.IsInReborn)
            {
                // Adds one frame's time per update. Vision is switched off as soon as the total
                // reaches the one-second limit.
                deadTimer += GameConfig.FTime;
                //检验表里设置的死亡之后视野保留的时间
                if (deadTimer >= Death_Remaind_Vision_Time)
                {
                    HasFowVision = false;
                }
            }
            else
            {
                // Leaving the reborning state resets the timer, so each death gets the full grace
                // period.
                deadTimer = LFixed.zero;

                HasFowVision = true;
            }

            SyncDataToView();
        }
    }
}
