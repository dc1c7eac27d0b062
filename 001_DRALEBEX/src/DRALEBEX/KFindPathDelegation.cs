
/*
 * Moves one entity toward a fixed target along a grid path that is planned again at regular
 * intervals. Create takes an instance from a static pool, stores the entity, the target and the
 * interval, and builds a walkability mask from the entity's obstacle level and camp. Step is
 * called every tick. It plans again with the shared KernalAStarPathFinder when the accumulated
 * time reaches the interval, and also on the first call. It then passes the tick to the current
 * KPathData, which sends the move commands. Release hands both the path data and this object back
 * to their pools.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 寻路信息。它需要依赖 PathFinder 和 MoveEntity
    /// </summary>
    public class KFindPathDelegation
    {
        /// <summary>
        /// 寻路算法
        /// </summary>
        KernalAStarPathFinder PathFinder;

        /// <summary>
        /// 寻路的实体
        /// </summary>
        KernalEntity mMoveEntity;

        /// <summary>
        /// 寻路的时间间隔
        /// </summary>
        LFixed mFindPathInterval;

        /// <summary>
        /// 寻路的累计时间
        /// </summary>
        LFixed mFindPathAdd;

        KPathData mPathData;
        #region 静态方法 对象池
        /// <summary>
        /// 以默认间隔 2 秒创建寻路
        /// </summary>
        /// <param name="moveEntity"></param>
        /// <param name="targetPos"></param>
        /// <returns></returns>
        public static KFindPathDelegation Create(KernalEntity moveEntity, Vec3 targetPos)
        {
            return Create(moveEntity, targetPos, LFixed.two);
        }

        /// <summary>
        /// 创建寻路
        /// </summary>
        /// <param name="moveEntity"></param>
        /// <param name="targetPos"></param>
        /// <param name="findPathInterval">时间单位为秒, 小于 0.5 时取 2</param>
        /// <returns></returns>
        public static KFindPathDelegation Create(KernalEntity moveEntity, Vec3 targetPos, LFixed findPathInterval)
        {

            // Intervals below half a second are replaced rather than clamped: 0.3 becomes 2, while
            // 0.5 is kept as given.
            if (findPathInterval < LFixed.half)
            {
                findPathInterval = LFixed.two;
            }

            KFindPathDelegation obj = sPool.Get();
            obj.mMoveEntity = moveEntity;
            obj.TargetPos = targetPos;

            obj.mFindPathInterval = findPathInterval;
            obj.mFindPathAdd = LFixed.zero;

            obj.SetPathFinder( KernalCache.Instance.PathFinder);

            // The mask reads mMoveEntity, so the entity must be assigned first. The mask is
            // computed only here, so a change of obstacle level or camp after Create is not seen
            // by later searches.
            obj.CalculateMask();
            return obj;
        }

        private static readonly XPool<KFindPathDelegation> sPool = new XPool<KFindPathDelegation>();
        #endregion

       
        public void SetPathFinder(KernalAStarPathFinder pathFinder)
        {
            PathFinder = pathFinder;
        }

        /// <summary>
        /// Step must not be called after Release, because PathFinder and the entity are cleared
        /// here and the instance goes back to sPool.
        /// </summary>
        public void Release()
        {
            mMoveEntity = null;
            PathFinder = null;
            if (mPathData != null)
            {
                mPathData.Release();
                mPathData = null;
            }
            sPool.Put(this);
        }

        /// <summary>
        /// 根据当前移动的实体的位置 MoveEntity， 寻路的目标位置 TargetPos
        /// 寻路执行的Step，累计时间达到间隔时重新寻路
        /// </summary>
        /// <param name="deltaTime">时间单位为秒</param>
        /// <returns></returns>
        public bool Step(LFixed deltaTime)
        {
            // Leftover time carries over. With an interval of 2 and 1.9 already accumulated, a
            // delta of 0.3 triggers a new plan and leaves 0.2 instead of resetting to zero.
            mFindPathAdd += deltaTime;
            if (mFindPathAdd >= mFindPathInterval)
            {
                mFindPathAdd -= mFindPathInterval;
                FindPath();
            }

            // Covers the first Step after Create, when no path has been planned yet.
            if (mPathData == null)
            {
                FindPath();
            }

            // A true result does not stay true. When the interval next elapses, a new path is
            // planned from the current position and Step can return false again.
            return mPathData.Step(deltaTime);
        }

        public void StopMove()
        {
            if (mPathData != null)
            {
                mPathData.StopMove();
            }
        }



        /// <summary>
        /// 目标位置
        /// </summary>
        public Vec3 TargetPos { get; private set; }

        /// <summary>
        /// 根据障碍等级和阵营计算可行走的格子掩码
        /// </summary>
        private void CalculateMask()
        {
            // The mask starts with every bit set, and each matching check ANDs away a further
            // group of bits. A higher obstacle level or a camp therefore only narrows the mask,
            // and level L2 also applies the L1 check because both checks use >=.
            mMask = uint.MaxValue;
            KPhys.ObstacleLevel pType = mMoveEntity.KMove.GetObstacleLevel();
            if (pType >= KPhys.ObstacleLevel.L1)
            {
                mMask &= 0xFFFFF0FFu;
            }

            if (pType >= KPhys.ObstacleLevel.L2)
            {
                mMask &= 0xFFFF0FFFu;
            }

            if (mMoveEntity.Model.Camp == E_TagI.TEAM_A)
            {
                mMask &= 0xFFF0FFFFu;
            }
            else if (mMoveEntity.Model.Camp == E_TagI.TEAM_B)
            {
                mMask &= 0xFF0FFFFFu;
            }
        }

        private void FindPath()
        {
            if (mPathData != null)
            {
                mPathData.Release();
            }
            // Find returns a KPathData even when no route exists, in which case it holds only the
            // start point. Step can therefore use mPathData without a null check.
            mPathData = PathFinder.Find(mMoveEntity.Transform.position, TargetPos, mMask);
            mPathData.SetTarget(mMoveEntity);
        }

        private uint mMask;
    }
}
