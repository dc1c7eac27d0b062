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
            // A fresh or released record has no target yet and takes the given one.
            // A new target resets HitCount to this one hit, as KOpLightBeam counts a first hit.
            if (TargetDesc != null && TargetDesc.Model.ID == desc.Model.ID)
            {
                HitCount++;
            }
            else
            {
                TargetDesc = desc;
                HitCount = 1;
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
