/*
 * Moves an entity along a hop from its current position to a random point around it, one fixed
 * frame per Update. The required order is: Get from the pool, Setup with the entity and duration,
 * Calculate the target and per-frame step, then call Update each frame until it returns true.
 * Release resets the fields and returns the instance to the pool.
 */
using System;

namespace DRALEBEX
{
    public class KEntityParabolaAnim : IReleaseable, IResetable
    {
        KernalEntity entity;

        Vec3 groundPosition;
        LFixed totalTime;
        LFixed elaspedTime;
        Vec3 deltaMove;
        LFixed apexHeight;

        public KEntityParabolaAnim()
        {

        }

        public static KEntityParabolaAnim Get()
        {
            return KernalCache.Instance.mParabolaAnimPool.Get();
        }

        public void Release()
        {
            Reset();
            KernalCache.Instance.mParabolaAnimPool.Put(this);
        }

        public void Reset()
        {
            entity = null;
            totalTime = LFixed.zero;
            elaspedTime = LFixed.zero;
            groundPosition = Vec3.zero;
            deltaMove = Vec3.zero;
            apexHeight = LFixed.zero;
        }

        #region 公共方法

        public bool Update()
        {
            KLogicTransform trans = entity.Transform;
            elaspedTime += GameConfig.FTime;
            // Once elapsed time passes the total (strictly greater), the entity is snapped to
            // groundPosition. This means step rounding cannot leave it off target.
            if (elaspedTime > totalTime)
            {
                trans.position = groundPosition;
                return true;
            }
            trans.position = trans.position + deltaMove;
            // At or above the apex the vertical step flips sign, turning the rise into a fall of
            // the same speed.
            if (trans.position.y >= apexHeight)
            {
                deltaMove = new Vec3(deltaMove.x, -deltaMove.y, deltaMove.z);
            }
            return false;
        }

        public void Setup(KernalEntity entity, LFixed playTime)
        {
            this.entity = entity;
            totalTime = playTime;
            elaspedTime = LFixed.zero;
        }
        #endregion

        /// <summary>
        /// Needs Setup first, because it reads totalTime and entity. The random offset lies between
        /// minRadius and radius.
        /// </summary>
        public void Calculate(LFixed minRadius, LFixed radius, LFixed height)
        {
            Vec3 entityPosition = entity.Transform.position;
            Vec3 circlePosition = KernalCache.Instance.Random.RangeCircle(radius, minRadius);
            groundPosition = entityPosition + circlePosition;
            apexHeight = entityPosition.y + height;
            // For example, totalTime 1 with FTime 0.05 gives 20 steps. A height of 2 then rises
            // 0.2 per frame, reaches the apex after 10 frames and falls for the rest, while x and
            // z move dir/20 per frame.
            LFixed times = totalTime / GameConfig.FTime;
            Vec3 dir = groundPosition - entityPosition;
            deltaMove = new Vec3(dir.x / times, height * Fix.ToFix(2) / times, dir.z / times);
        }

        public bool IsMatch(KernalEntity entity)
        {
            return this.entity == entity;
        }

        public KernalEntity GetEntity() { return entity; }
    }
}
