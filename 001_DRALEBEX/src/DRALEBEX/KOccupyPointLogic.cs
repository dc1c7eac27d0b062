/*
 * Tracks the heroes around one capture point. While it is set up, each UpdateSelf rebuilds
 * per-team lists of living heroes within CHECK_RANGE, counts them, and sets InCircleTeamID to the
 * team standing alone on the point, or to -1 when the point is empty or contested. The counts are
 * copied to the owning KOccupyPoints, and each hero in range is also added to its AllRecordList.
 * Init stores the position and the owner, while SetUp and CutDown turn tracking on and off. All
 * three reset the counts, the team IDs and Progress.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 占领区控制器
    /// </summary>
    public class KOccupyPointLogic : IDisposable
    {
        /// <summary>
        /// The owner. It receives the counts and the in-range heroes, and Dispose sets it to null.
        /// </summary>
        private KOccupyPoints mLogic;
        private bool mIsSetUp;

        //只要占领点上有英雄，就算在占领
        public int InCircleTeamID;
        
        //我方在占领点上的英雄   所有英雄
        public int ACount;
        
        //敌方在占领点上的英雄
        public int BCount;

        //只有在没有任何敌方的情况下，才会被判定为占据中，所以不需要队伍id
        public int OccupyTeamID;

        //当前的进度
        public LFixed Progress;

        private bool mDispose;

        /// <summary>
        /// 占据点位置
        /// </summary>
        public Vec3 OccupyPointPos { get; private set; }

        //check范围
        public static LFixed CHECK_RANGE = Fix.ToFix(8);

        //所有英雄
        private List<KernalEntity> mARecordList = new List<KernalEntity>();

        private List<KernalEntity> mBRecordList = new List<KernalEntity>();

        /// <summary>
        /// The Participant camp gets the A list, and every other team ID gets the B list. Both
        /// lists are rebuilt on each UpdateSelf, so they reflect only the latest update.
        /// </summary>
        public List<KernalEntity> GetInRangeHeroByTeamID(int teamID)
        {
            if(teamID == (int) KEntityCampType.KEntityCampType_Participant)
            {
                return mARecordList;
            }
            else
            {
                return mBRecordList;
            }
        }

        public void Init(Vec3 pos, KOccupyPoints logic)
        {
            OccupyPointPos = pos;
            mLogic = logic;
            Reset();
        }

        public void SetUp()
        {
            mIsSetUp = true;
            Reset();
        }

        public void CutDown()
        {
            mIsSetUp = false;
            Reset();
        }

        private void Reset()
        {
            InCircleTeamID = -1;
            OccupyTeamID = -1;
            ACount = 0;
            BCount = 0;
            // Progress starts halfway, at Max_Ratio divided by 2.
            Progress = KOccupyPoints.Max_Ratio / 2;
        }

        /// <summary>
        /// Returns whether tracking is on; when it is off, nothing is recomputed and the fields
        /// keep their reset values.
        /// </summary>
        public bool UpdateSelf()
        {
            if(mIsSetUp)
            {
                //1.先算是否有人在占据点
                CheckInOccupyPoint();
                //2.计算本轮结果
                CalculateResult();
                //根据数量结果
                if(mLogic != null)
                {
                    mLogic.Point_TeamA_Count = ACount;
                    mLogic.Point_TeamB_Count = BCount;
                }
            }
            return mIsSetUp;
        }

        /// <summary>
        /// 检查英雄是否在占据点
        /// </summary>
        private void CheckInOccupyPoint()
        {
            // The lists and counts are cleared first, so heroes who have left drop out.
            mARecordList.Clear();
            mBRecordList.Clear();
            ACount = 0;
            BCount = 0;
            XFragmentList<KeyValue<int, KernalEntity>> heros = KEntityManager.Current.Heros.GetList();
            if(heros == null)
                return;
            for(int i = 0, max = heros.Count; i < max; i++)
            {
                if(heros[i] == null)
                    continue;
                var entity = heros[i].value;
                if(entity == null || entity.Model == null)
                    continue;
                // The test is a strict less-than against 8, the same one CheckIsIncludePosition
                // uses, so a hero exactly 8 away is outside.
                LFixed dis = (entity.Transform.position - OccupyPointPos).fastMagnitude;
                if(dis < CHECK_RANGE && entity.Model.ResurgenceInfo.IsAlive)
                {
                    mLogic.AllRecordList.Add(entity);
                    // Any team other than Participant counts toward the B side.
                    if(entity.Model.TeamID == (int) KEntityCampType.KEntityCampType_Participant)
                    {
                        mARecordList.Add(entity);
                        ++ACount;
                    }
                    else
                    {
                        mBRecordList.Add(entity);
                        ++BCount;
                    }
                }
            }
        }

        /// <summary>
        /// 计算本轮结果
        /// </summary>
        private void CalculateResult()
        {
            // Only one side present decides the team. For example, ACount 2 and BCount 1 is
            // contested and gives -1.
            if(ACount > 0 && BCount == 0)//有人就算
            {
                InCircleTeamID = (int) KEntityCampType.KEntityCampType_Participant;
            }
            else if(ACount == 0 && BCount > 0)
            {
                // The B side is recorded as the Range camp ID, whatever the heroes' own team IDs
                // are.
                InCircleTeamID = (int) KEntityCampType.KEntityCampType_Range;
            }
            else
            {
                InCircleTeamID = -1;
            }
        }

        public void Dispose()
        {
            if(!mDispose)
            {
                // The flag is set once, but mLogic is cleared on every call.
                mDispose = true;
            } 
            mLogic = null;
        }



        /// <summary>
        /// 检测位置是否在占据点内
        /// </summary>
        /// <param name="checkPos">要检测的位置</param>
        public bool CheckIsIncludePosition(Vec3 checkPos)
        {
            LFixed dis = (checkPos - OccupyPointPos).fastMagnitude;
            return dis < CHECK_RANGE;
        }
    }
}
