/*
 * Holds the cart state for a battle mode. This covers speed settings read from the PVP mode
 * record, attacker and defender position sets, path progress and remaining time. InitPathData must
 * run after PVPRecord is set; it fills the speed table, the two ranges and the time budget for one
 * path index. SetCarCurStatus turns a status, plus an optional count, into the current signed
 * speed, and attacker speeds are scaled by the multiplier set through SetGMCarSpeed. MovedDistance
 * converts path progress into distance, using a different formula per game mode.
 */
namespace DRALEBEX
{
    using TBL;

    public class KCarData : KProperty
    {
        //通行状态下一个小段的位置索引
        public int mCurPathIdx = 0;
        //攻方车辆所在位置列表
        public XHashSet<int> AttackerList = new XHashSet<int>();
        //守方车辆所在位置列表
        public XHashSet<int> DefenderList = new XHashSet<int>();
        //PVP编辑据点记录
        public TBL.X_Mode.Data.Values PVPRecord = null;
        //车辆速度
        public KCarSpeedInfo CarSpeed = new KCarSpeedInfo();
        //车辆感知距离
        public LFixed CarRange = LFixed.zero;
        //车辆增益距离
        public LFixed CarAddExpRange = LFixed.zero;

        //该小段运行时间
        public LFixed CurPathRatio = LFixed.zero;
        //当前占领部分的路径
        public LFixed mCurPathDistance = LFixed.zero; 
        //整条路径占领点之间的距离
        public LFixed mTotalPathDistance = LFixed.zero;
        //车辆移速倍率
        LFixed mCarSpeedTimes = LFixed.one;
        //整段运输时间
        public LFixed mPathTotalTime = LFixed.zero;
        //该小段剩余运输时间
        public LFixed mPathResidue = LFixed.zero;
        //总计增加时间调整
        public LFixed mAdditionalTime = LFixed.zero;

        readonly int PARAMETER_NUMBER = 3;

        public KCarData()
        {

        }

        //车辆已走过路段的距离
        public LFixed MovedDistance
        {
            get
            {
                LFixed ret = LFixed.zero;
                // With no current scene, or a mode other than those listed, the distance stays
                // zero.
                if (KGameScene.Current != null)
                {
                    switch (KGameScene.Current.CurGameMode)
                    {
                        case 3:
                            CalEscortCarMoveDistance(ref ret);
                            break;
                        case 4:
                        case 7:
                        case 9:
                        case 11:
                        case 12:
                            CalOccupyCarMoveDistance(ref ret);
                            break;
                        default:
                            break;
                    }
                }
                return ret;
            }
        }
        /// <summary>
        /// Sums the full PathDistance of every path before mCurPathIdx, then adds the current
        /// path's distance scaled by CurPathRatio. Example: paths of 10, 20 and 30 with mCurPathIdx
        /// 2 and ratio 0.5 give 10 + 20 + 30 * 0.5 = 45. Null path lists contribute nothing.
        /// </summary>
        private void CalEscortCarMoveDistance(ref LFixed ret)
        {
            KBezierPathData bpd = KernalCache.Instance.KBezierData;
            int i, path_count, val = 0;
            for (i = 0, path_count = bpd.GetPathCount; i < path_count; i++)
            {
                if (i < mCurPathIdx)
                {
                    val = i;
                    KBezierPointList element = bpd.GetList(val);
                    if (element != null)
                    {
                        ret = ret + element.PathDistance;
                    }
                }
            }
            val = mCurPathIdx;
            KBezierPointList curPathList = bpd.GetList(val);
            if (curPathList != null)
            {
                ret = ret + curPathList.PathDistance * CurPathRatio;
            }
        }

        /// <summary>
        /// Progress here is one fraction of the whole span: a total of 80 with ratio 0.25 gives 20.
        /// </summary>
        private void CalOccupyCarMoveDistance(ref LFixed ret)
        {
            ret = mTotalPathDistance * CurPathRatio;
        }

        /// <summary>
        /// PVPRecord must already be set, and pathIdx must be a valid index into
        /// transportation_time. Speeds are appended to mBaseSpeed, so they add to whatever entries
        /// it already holds.
        /// </summary>
        public void InitPathData(int pathIdx)
        {
            for (int i = 0; i < PVPRecord.car_speed.Length; i++)
            {
                CarSpeed.mBaseSpeed.Add(Fix.ToFix(PVPRecord.car_speed[i]));
            }
            CarSpeed.mRetrogressSpeed = Fix.ToFix(PVPRecord.retrogress_car_speed);
            CarSpeed.Current = LFixed.zero;

            CarRange = Fix.ToFix(PVPRecord.car_range);
            CarAddExpRange = Fix.ToFix(PVPRecord.car_exp_range);

            // Residue and total start equal for this path, and any previously added time is
            // cleared.
            mPathResidue = Fix.ToFix(PVPRecord.transportation_time[pathIdx]);
            mPathTotalTime = mPathResidue;
            mAdditionalTime = LFixed.zero;
        }

        public K_E_CAR_STATUS CarCurStatus { get; private set; }

        /// <summary>
        /// Neutral and passing states stop the cart. Any other status set through this overload
        /// keeps the previous speed.
        /// </summary>
        public void SetCarCurStatus(K_E_CAR_STATUS status)
        {
            CarCurStatus = status;
            if (CarCurStatus == K_E_CAR_STATUS.NEUTRALITY || CarCurStatus == K_E_CAR_STATUS.PASSING)
                CarSpeed.Current = LFixed.zero;
        }

        /// <summary>
        /// count picks mBaseSpeed[count - 1], so count 1 uses the first entry and count must be
        /// between 1 and the table length. Example: base speeds 1, 1.5 and 2 with count 2 and a
        /// multiplier of 1.5 give 2.25. Retrogress uses the negated retrogress speed; other
        /// statuses leave Current unchanged.
        /// </summary>
        public void SetCarCurStatus(K_E_CAR_STATUS status, int count)
        {
            CarCurStatus = status;
            switch (CarCurStatus)
            {
                case K_E_CAR_STATUS.ATTACKER: CarSpeed.Current = CarSpeed.mBaseSpeed[count - 1] * mCarSpeedTimes; break; //正向
                case K_E_CAR_STATUS.RETROGRESS: CarSpeed.Current = -CarSpeed.mRetrogressSpeed; break; //反向
            }
        }

        /// <summary>
        /// Only the status and the added time are reset; path index, ratio, distances and speed
        /// keep their values.
        /// </summary>
        public void ResetData()
        {
            CarCurStatus = K_E_CAR_STATUS.LEISURE;
            mAdditionalTime = LFixed.zero;
        }

        bool mDisposed = false;

        /// <summary>
        /// The mDisposed flag turns repeat calls into no-ops. The position sets are dropped, and
        /// CarSpeed is replaced by whatever TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                base.Dispose();

                AttackerList = null;
                DefenderList = null;
                CarSpeed = CarSpeed.TryDispose();
            }
        }

        //GM设置车辆速度
        public void SetGMCarSpeed(LFixed times)
        {
            // times is a percentage: 150 gives a multiplier of 1.5, and zero or negative values
            // restore 1. The new multiplier only affects the next attacker speed computed in
            // SetCarCurStatus.
            if (times > LFixed.zero)
            {
                mCarSpeedTimes = times / 100;
            }
            else
            {
                mCarSpeedTimes = LFixed.one;
            }
        }
    }
}
