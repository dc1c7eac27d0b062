namespace DRALEBEX
{
    /// <summary>
    /// 提供给命中目标的记录
    /// </summary>
	public class KLightBeamHitRecord
	{
        /// <summary>
        /// 击中目标
        /// </summary>
        public KernalEntity TargetDesc;
        /// <summary>
        /// 击中目标次数
        /// </summary>
        public int HitCount;

        public KLightBeamHitRecord()
        { 
        
        }

        /// <summary>
        /// 计算和重置
        /// </summary>
        /// <param name="desc">目标</param>
        public void CheckAndResetCount(KernalEntity desc)
        {
            // TargetDesc must already be set; the first call on a fresh or released record would
            // dereference null. A new target does not reset HitCount.
            if (TargetDesc.Model.ID == desc.Model.ID)
            {
                HitCount++;
            }
            else
            {
                TargetDesc = desc;
            }
        }

        public void Release()
        {
            TargetDesc = null;
            HitCount = 0;
            // The record is cleared before it goes back to the pool, so a pooled instance starts
            // with no target and zero hits.
            KernalCache.Instance.PoolManager.KLightBeamHitRecord_Pool.Put(this);
        }
    }
}
