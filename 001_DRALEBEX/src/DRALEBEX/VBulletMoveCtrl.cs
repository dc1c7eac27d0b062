/*
 * Moves a bullet along a random curve on request. A RandomBulletMoveData event with PlayOrStop
 * true starts the curve from start to target over the fly time, and false stops it. While the
 * curve runs, the entity's transform controller is disabled so it does not fight the curve, and
 * Update advances the curve each frame once the model exists.
 */
using UnityEngine;
namespace DRALEBEX
{
    /// <summary>
    /// 子弹的曲线移动组件
    /// </summary>
    public class VBulletMoveCtrl : VComponent
    {
        /// <summary>
        /// 随机曲线移动
        /// </summary>
        private RandomCurveMove mRandomCurveMove = new RandomCurveMove();

        protected override void Init()
        {
            base.Init();
        }

        public override void OnEventRecv(EventData ed)
        {
            base.OnEventRecv(ed);
            RandomBulletMoveData randomBulletMoveData = ed as RandomBulletMoveData;
            if (randomBulletMoveData.PlayOrStop)
            {
                StartbulletMove(randomBulletMoveData.FlyTime, randomBulletMoveData.StartPos,
                    randomBulletMoveData.TargetPos,
                    randomBulletMoveData.YOffset,
                    randomBulletMoveData.XZOffset);
            }
            else
            {
                StopBulletMove();
            }
        }

        /// <summary>
        /// When callers omit them, the vertical curve offset defaults to 2 and the horizontal
        /// offset to 1.
        /// </summary>
        public void StartbulletMove(float flyTime, Vector3 startPos, Vector3 targetPos, float curveYOffset = 2,float curveXZOffset = 1)
        {
            if (Entity != null)
            {
                Entity.mVTransCtrl.SetEnabled(false);
            }
            if (mRandomCurveMove != null)
            {
                mRandomCurveMove.Fire(Entity.mTransform,startPos, targetPos, flyTime, curveYOffset,curveXZOffset);
            }
        }

        public void StopBulletMove()
        {
            if (Entity != null)
            {
                // Re-enabling the transform controller hands the bullet back to its normal
                // movement.
                Entity.mVTransCtrl.SetEnabled(true);
            }
            if (mRandomCurveMove != null)
            {
                mRandomCurveMove.Stop();
            }
        }
        protected override void OnDispose()
        {
            base.OnDispose();
        }

        public override void Update(float t)
        {
            base.Update(t);
            // The curve is not advanced until the entity has a model.
            if (Entity.Model == null)
            {
                return;
            }
            ViewEntityModel entityData = Entity.Model;
            if (mRandomCurveMove != null)
            {
                mRandomCurveMove.Update();
            }
        }

        public override void Release()
        {
            base.Release();
            Cache.VBulletMoveCtrl.Put(this);
        }
    }
}
