/*
 * Spreads a volley of bullets over time. Start picks the targets in one of two ways: from a grid
 * of points inside a circle around a target position, shuffled with the shared random, or from an
 * entity list given by the previous node. UpdateSelf then fires one START_1 event per target,
 * every InternalTime seconds. For each shot it exposes the current point, 1-based index, fly time
 * and entity as parameters for the child action. It finishes once bulletCount shots are fired, or
 * at once when no targets were found. Reset empties every list so the next Start rebuilds them.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    //卓格斯多个弹道 随机位置目标位置
    public class KOpDrogozMultiBulletRandomTarget : KBaseAction
    {

        Vec3 TargetPos;
        System.Collections.Generic.List<KernalEntity> TargetEntities;
        /// <summary>
        /// Circle radius, taken from the skill config's select_radius.
        /// </summary>
        LFixed Radius;/// 半径
        LFixed distance;

        /// <summary>
        /// Number of shots; with an entity list, 0 means one shot per entity.
        /// </summary>
        public int bulletCount;
        public int curIndex;
        /// <summary>
        /// Countdown to the next shot; a shot fires once it reaches zero or less.
        /// </summary>
        LFixed curTime;
        LFixed InternalTime;
        Vec3 CurPos;
        KernalEntity CurEntity;
        /// <summary>
        /// For example, MaxFlyTime 2 at CircleRatio 0.5 gives 1, which a MinFlyTime of 1.5 raises
        /// to 1.5.
        /// </summary>
        public LFixed flyTime;

        public DrogozMultiBulletActionInfo modelInfo;
        private bool isFinish;
        private XRandom mRandomTool;
        /// <summary>
        /// Parallel lists: index i of both belongs to the same shot, and the entity list stays
        /// empty in grid mode.
        /// </summary>
        List<Vec3> targetPosSet = new List<Vec3>();
        List<KernalEntity> targetEntitySet = new List<KernalEntity>();

        /// < 预览用
        public List<Vec3> Matrix = new List<Vec3>();

        /// <summary>
        /// Candidate x and z coordinates; their cross product, limited to the circle, gives the
        /// grid.
        /// </summary>
        List<LFixed> HorizonX = new List<LFixed>();
        List<LFixed> VeticalZ = new List<LFixed>();

        public KOpDrogozMultiBulletRandomTarget()
        {
            modelInfo = new DrogozMultiBulletActionInfo();
            this.SetEditorInfo(modelInfo);
        }		

		public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpDrogozMultiBulletRandomTarget>(E_ActionFactoryID.DROGOZ_MULTI_BULLET_RANDOM_TARGET_ID, "卓格斯多个弹道 随机位置目标位置");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            this.modelInfo = this.EditorInfo as DrogozMultiBulletActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            mRandomTool = KernalCache.Instance.Random;

            curIndex = 0;
            bulletCount = modelInfo.BulletCount;
            InternalTime = modelInfo.InternalTime;
            flyTime = modelInfo.MaxFlyTime * SkillInfo.CircleRatio;
            if (flyTime < modelInfo.MinFlyTime)
            {
                flyTime = modelInfo.MinFlyTime;
            }

            // The target position wins when both sources are configured.
            if (modelInfo.TargetPos.Filled())
            {
                SetParamValue_Vec3_Y0(prevNode, modelInfo.TargetPos, out TargetPos);
                Radius = SkillInfo.Config.select_radius.ToFix();
                distance = modelInfo.Distance;
                GetMatrix();
                GetTargetPosByMatrix();
            }
            else if (modelInfo.EntityList.Filled())
            {
                SetParamValue(prevNode, modelInfo.EntityList, out TargetEntities);
                GetTargetPosByEntities();
            }
        }

        void GetTargetPosByEntities()
        {
            if (TargetEntities == null)
            {
                return;
            }

            int totalCount = TargetEntities.Count;
            if (totalCount == 0)
            {
                return;
            }

            // A count of 0 fires once at each entity in order; otherwise each shot takes a random
            // index, so an entity can be picked more than once.
            if (bulletCount == 0)
            {
                bulletCount = totalCount;
                for (int i = 0; i < totalCount; i++)
                {
                    KernalEntity ent = TargetEntities[i];
                    targetPosSet.Add(ent.Transform.position);
                    targetEntitySet.Add(ent);
                }
            }
            else
            {
                for (int i = 0; i < bulletCount; i++)
                {
                    KernalEntity ent = TargetEntities[mRandomTool.Range(0,totalCount)];
                    targetPosSet.Add(ent.Transform.position);
                    targetEntitySet.Add(ent);
                }
            }
        }

        void GetTargetPosByMatrix()
        {
            int totalCount = Matrix.Count;
            if (Matrix.Count==0)
            {
                return ;
            }
            // The shuffle draws from the shared random stream. This keeps the order the same on
            // every client only if they draw in the same order.
            for (int s = Matrix.Count - 1; s > 0; s--)
            {
                // Swaps from the end of the list down, in Fisher–Yates style, shuffling the whole
                // grid before any points are taken.
                int r = mRandomTool.Range(0, s + 1);
                Vec3 tmp = Matrix[s];
                Matrix[s] = Matrix[r];
                Matrix[r] = tmp;
            }

            for (int i = 0,j= bulletCount; i < j; i++)
            {
                // With more points than shots, the first bulletCount shuffled points are used;
                // otherwise every point is used once and the last one fills the rest. For example,
                // 5 points and 7 shots give the 5 points plus two more copies of the fifth.
                if (totalCount > bulletCount)
                {
                    Vec3 vec = Matrix[i];
                    targetPosSet.Add(vec);
                }
                else
                {
                    if (i < totalCount)
                    {
                        Vec3 vec = Matrix[i];
                        targetPosSet.Add(vec);
                    }
                    else
                    {
                        Vec3 vec = Matrix[totalCount - 1];
                        targetPosSet.Add(vec);
                    }
                }
            }
        }

        void GetMatrix()
        {
            if (Matrix != null)
            {
                Matrix.Clear();
            }
            
            LFixed tempX = TargetPos.x;
            LFixed tempZ = TargetPos.z;
            HorizonX.Clear();
            VeticalZ.Clear();

            LFixed X = tempX;

            int i = 0;
            LFixed Z = LFixed.zero;
            // Offsets run from 0 to count-1 on each side; for example, Radius 3 and distance 1
            // give count 3 and x values x, x, x-1, x+1, x-2, x+2.
            int count = (Radius / distance).floor;
            for (; i < count; i++)
            {
                //向左
                X = tempX - distance*i;
                HorizonX.Add(X);
                //向右
                X = tempX + distance * i;
                HorizonX.Add(X);
            }
            Z = tempZ;

            i = 0;
            for (; i < count; i++)
            {
                //向左
                Z = tempZ - distance * i;
                VeticalZ.Add(Z);
                //向右
                Z = tempZ + distance * i;
                VeticalZ.Add(Z);
            }

            for (int j = 0, k = HorizonX.Count; j < k; j++)
            {
                for (int l = 0, m = VeticalZ.Count; l < m; l++)
                {
                    X = HorizonX[j];
                    Z = VeticalZ[l];
                    // Keeps only the points inside the circle, edge included.
                    if (InCircleRange(X, Z))
                    {
                        Vec3 pos = new Vec3(X,LFixed.zero,Z);
                        Matrix.Add(pos);
                    }
                }
            }
        }

        bool InCircleRange( LFixed X, LFixed Z)
        {
            LFixed _posX = TargetPos.x;
            LFixed _posZ = TargetPos.z;
            // Squared distance is compared with the squared radius, which needs no square root;
            // for example, offset (2,2) gives 8, which is at most 9, so it is kept.
            LFixed targetDistance = (X - _posX).pow_2 + (Z - _posZ).pow_2;
            if (targetDistance <= Radius.pow_2)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// POSITION_1 is the current point, INT_NUM_2 the 1-based shot number, FLOT_3 the fly time
        /// and ENTITY_4 the current entity; the event fires before curIndex is increased, so the
        /// number matches the shot being fired.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            var p = new CommonActionParam();
            switch (id)
            {
                case (int)ActionParamTypeID.POSITION_1:
                    p = CurPos;
                    break;
                case (int)ActionParamTypeID.INT_NUM_2:
                    p = curIndex+1;
                    break;
                case (int)ActionParamTypeID.FLOT_3:
                    p = flyTime;
                    break;
                case (int)ActionParamTypeID.ENTITY_4:
                    p.O = CurEntity;
                    break;
                default:
                    break;
            }

            return p;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        protected override KActionResult UpdateSelf()
        {
            // No targets at all ends the action at once.
            if (targetPosSet.Count == 0)
            {
                return KActionResult.FINISHED;
            }

            if (bulletCount == 0)
            {
                return KActionResult.FINISHED;
            }

            // curTime starts at zero, so the first shot fires on the first update. For example,
            // with InternalTime 0.3 and FTime 0.1, the next shot comes four updates later.
            if (curTime <= LFixed.zero)
            {
                curTime += InternalTime;

                CurPos = targetPosSet[curIndex];
                // Grid points have no entity, so CurEntity is null for them.
                if (targetEntitySet != null && curIndex < targetEntitySet.Count)
                {
                    CurEntity = targetEntitySet[curIndex];
                }
                else
                {
                    CurEntity = null;
                }

                EventTiming((int)E_ChildActionTiming.START_1);

                curIndex++;
            }
            else
            {
                curTime -= GameConfig.FTime;
            }

            // Finishes in the same update that fires the last shot.
            if (curIndex == bulletCount)
            {
                return KActionResult.FINISHED;
            }

            return KActionResult.CONTINUE;
        }


        /// <summary>
        /// Clears all state and lists so the next Start rebuilds the targets from scratch.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mRandomTool = null;
            CurPos = Vec3.zero;
            CurEntity = null;

            curIndex = 0;
            Radius = LFixed.zero;
            distance = LFixed.zero;

            bulletCount = 0;
            curIndex = 0;
            curTime = LFixed.zero;
            InternalTime = LFixed.zero;
            TargetPos = Vec3.zero;
            TargetEntities = null;

            if (Matrix != null)
            {
                Matrix.Clear();
            }

            if (targetPosSet != null)
            {
                targetPosSet.Clear();
            }

            if (targetEntitySet != null)
            {
                targetEntitySet.Clear();
            }

            if (HorizonX != null)
            {
                HorizonX.Clear();
            }

            if (VeticalZ != null)
            {
                VeticalZ.Clear();
            }
        }
    }

}
