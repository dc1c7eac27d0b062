/*
 * Moves one entity every logic frame. Move, rotate and stop commands set a target heading,
 * LastCmdValid and the moving flag on AngleInfo. OnUpdate then turns MoveAngle toward that
 * heading, advances by CurrentSpeed × FTime and sends the step through collision and cliff checks
 * before it writes the transform. Init must run before the first update, because it caches the
 * model, AngleInfo and transform and registers the hit circle with the physics. The collision path
 * is AdjustMovePos → AdjustMovePos2 → AdjustMovePos_Inside, which tries deflected angles and falls
 * back to the ring search in GetOutOfBarrier; fear and escape states overwrite the commanded
 * heading.
 */
using System;



using TBLDataPool = System.Object;



namespace DRALEBEX
{
    public class KMoveComponent : KernalComponent
    {
        /// <summary>
        /// Cached model, filled by Init or lazily by GetModel.
        /// </summary>
        KernalEntityModel mGModel;

        public KAnimAngleInfo AngleInfo;

        /// <summary>
        /// The entity's collision circle from KCircleInfo.Get in Init; AdjustMovePos_Inside also
        /// moves it temporarily as a probe and puts it back at the segment start before returning.
        /// </summary>
        public KCircleInfo mHitCircleInfo = null;
        public KCircleInfo mMoveCircleInfo = null;
        public KLogicTransform mEntityTransform = null;
        public KAnimComponent mCtrl;

        bool mRecvMoveCmd = false;

        /// <summary>
        /// Set by move and rotate commands and by fear and escape, cleared only by
        /// OnStopCmd_Internal; while false, DisposeCmdMove and DoRotateReplaceMove do nothing.
        /// </summary>
        bool LastCmdValid = false;
        /// <summary>
        /// Target heading in degrees that MoveAngle turns toward; rotate commands leave it
        /// unchanged.
        /// </summary>
        Int16 LastCmd_RotationY = 0;
        bool mRecvCmd = false;
        /// <summary>
        /// Set through SetObstacleLevel. It is compared with Hill and Fence to build the two flags
        /// for CalBarrierCount, and GetOutOfBarrier passes it as is to BarrierCount.
        /// </summary>
        KPhys.ObstacleLevel mTraversingObstacleLevel;

        /// <summary>
        /// Added to the final y after any terrain height sampling, so it also lifts entities whose
        /// NeedSetY is false.
        /// </summary>
        public LFixed PosY_Offvalue = LFixed.zero;

        /// <summary>
        /// Longest sub-segment AdjustMovePos will check at once; with a gap of one, a move of
        /// length 2.5 is split into ceil(2.5) = 3 pieces.
        /// </summary>
        readonly LFixed AdjustMoveDisGap = LFixed.one;

        public KMoveComponent()
        {
        }

        protected override void OnDispose()
        {
            AngleInfo = null;
        }

        public override void Reset()
        {
            base.Reset();
        }

        /// <summary>
        /// Always returns false; the frame logic runs only until Dispose sets mDisposed.
        /// </summary>
        public override bool OnUpdate()
        {
            if (!mDisposed)
            {
                OnFrameUpdate();
            }
            return false;
        }

        public KernalEntityModel GetModel()
        {
            if(mGModel == null)
            {
                mGModel = Entity.Model;
            }
            return mGModel;
        }

        public void SetAngleInfo(KAnimAngleInfo angleInfo)
        {
            AngleInfo = angleInfo;
        }

        /// <summary>
        /// Errors are logged but Init goes on. A null AngleInfo later makes OnFrameUpdate return at
        /// its guard, so a missing angle info silently freezes movement.
        /// </summary>
        public void Init() // not SetInfo
        {
            mCtrl = Entity.KAnim;
            if (mCtrl == null)
            {
                UnityEngine.Debug.LogError("DebugError: !controller:emid:" + Entity.Model.ID + ", Ent:" + Entity.ToString());
            }

            mGModel = Entity.Model;

            AngleInfo = mGModel.AngleInfo;
            if (AngleInfo == null)
            {
                UnityEngine.Debug.LogError("DebugError: AngleInfo is null, tag:" + Entity.Model.ID);
            }

            mEntityTransform = Entity.Transform;

            // The hit circle gets unit scale, follows the entity transform, has its radius set
            // from the hero config's hero_bound_radius with a zero center, and is shared with
            // TriggerInfo.
            mHitCircleInfo = KCircleInfo.Get();
            mHitCircleInfo.mLogicTransform.localScale = Vec3.one;
            mHitCircleInfo.SetEntity(Entity);
            mHitCircleInfo.SetTransform(mEntityTransform);
            // An existing tag is kept; only an untagged circle becomes ENTITY.
            if (mHitCircleInfo.Tag == E_TagI.UNTAGGED)
            {
                mHitCircleInfo.SetTag(E_TagI.ENTITY);
            }
            Entity.Model.TriggerInfo.mHitCircleInfo = mHitCircleInfo;


            LFixed mRadius = Fix.ToFix(mGModel.ConfigData.HeroConfig.hero_bound_radius);
            mHitCircleInfo.radius = mRadius;
            mHitCircleInfo.center = Vec3.zero;

            XArray<KCircleInfo> dynamicCircles = KernalCache.Instance.Phys.mDynamicCircleItems;
            // The IndexOf check stops a repeated Init from adding the same circle to the dynamic
            // list twice.
            if (dynamicCircles.IndexOf(mHitCircleInfo) < 0)
            {
                dynamicCircles.Add(mHitCircleInfo);
            }
        }

        bool InitedStartPos
        {
            get;
            set;
        }

        public void OnMoveCmd(CmdMove cmd)
        {
            OnMove_Internal(cmd.RotationY);
        }

        public void OnRotateCmd(CmdRotate cmd)
        {
            OnRotate_Internal(cmd.RotationY);
        }

        /// <summary>
        /// Ignored under fear or escape, since OnFrameUpdate sets the heading in those states. When
        /// the entity is not controllable the command only clears the moving flag.
        /// </summary>
        public void OnMove_Internal(short rotationY)
        {
            if (IsFear || IsEscape)
            {
                return;
            }

            if (mGModel.EntityStateInfo.Controllable)
            {
                LastCmdValid = true;
                LastCmd_RotationY = rotationY;
                AngleInfo.SetMoving(true);
            }
            else
            {
                AngleInfo.SetMoving(false);
            }
        }

        /// <summary>
        /// Changes only the mouse angle and LastCmdValid; the move target heading stays as it was.
        /// </summary>
        public void OnRotate_Internal(short rotationY)
        {
            if (IsFear || IsEscape)
            {
                return;
            }

            if (mGModel.EntityStateInfo.Controllable)
            {
                LastCmdValid = true;
                AngleInfo.SetMouseAngle(rotationY);
            }
        }

        /// <summary>
        /// Turns MoveAngle toward LastCmd_RotationY by at most rollValue × FTime degrees a frame; a
        /// negative rollValue snaps straight to the target. The difference is wrapped into [-180,
        /// 180] so the turn takes the short way. Example: target 350 and current 10 give 340,
        /// wrapped to -20. With an allowed step of 30, |-20| &lt; 30, so the step becomes -20, the
        /// next angle is -10 and it wraps to 350. With target 90 and current 0, the step is capped
        /// at +30 and the next angle is 30.
        /// </summary>
        void DisposeCmdMove(int rollValue)
        {
            if (!LastCmdValid)
            {
                return;
            }

            Vec3 st_pos = mHitCircleInfo.mLogicTransform.position;
            Vec3 st_dir = Vec3.forward;
            if (rollValue >= 0)
            {
                int acs = (int)LastCmd_RotationY - AngleInfo.MoveAngle;
                if (acs > 180)
                {
                    acs -= 360;
                }
                if (acs < -180)
                {
                    acs += 360;
                }

                int angleStep = (int)(rollValue * GameConfig.FTime);
                // The sign comes from the wrapped difference; the step is replaced by the exact
                // difference when the difference is smaller, so the turn never overshoots.
                int cacs = (acs > 0 ? 1 : -1);
                if (MathX.Abs(acs) < MathX.Abs(angleStep))
                {
                    angleStep = acs;
                }
                else
                {
                    angleStep *= cacs;
                }
                int angle_next = AngleInfo.MoveAngle + angleStep;

                if (angle_next < 0)
                {
                    angle_next += 360;
                }
                else if (angle_next > 360)
                {
                    angle_next -= 360;
                }

                AngleInfo.SetMoveAngle(angle_next);
            }
            else
            {
                AngleInfo.SetMoveAngle(LastCmd_RotationY);
            }
        }

        /// <summary>
        /// These read EntityStateInfo live on each access, so changes to the state take effect on
        /// the next read in the same frame.
        /// </summary>
        int RollValue
        {
            get { return mGModel.EntityStateInfo.Roll; }
        }
        int RotateValue
        {
            get { return mGModel.EntityStateInfo.RotateValue; }
        }
        bool IsFear
        {
            get { return mGModel.EntityStateInfo.Fear; }
        }
        bool IsEscape
        {
            get { return mGModel.EntityStateInfo.Escape; }
        }
        KOpBuff EscapeBuff
        {
            get { return mGModel.EntityStateInfo.EscapeBuff; }
        }


        /// <summary>
        /// Turns in place. It uses the same short-way, capped stepping as DisposeCmdMove, but it
        /// starts from FireAngle and uses RotateValue as the rate. The result goes to both move and
        /// fire angles, and the moving flag is cleared.
        /// </summary>
        void DoRotateReplaceMove(int rotateValue)
        {
            if (!LastCmdValid)
            {
                return;
            }

            int acs = (int)LastCmd_RotationY - AngleInfo.FireAngle;
            if (acs > 180)
            {
                acs -= 360;
            }
            if (acs < -180)
            {
                acs += 360;
            }

            int angleStep = (int)(rotateValue * GameConfig.FTime);
            int cacs = (acs > 0 ? 1 : -1);
            if (MathX.Abs(acs) < MathX.Abs(angleStep))
            {
                angleStep = acs;
            }
            else
            {
                angleStep *= cacs;
            }
            int angle_next = AngleInfo.FireAngle + angleStep;

            if (angle_next < 0)
            {
                angle_next += 360;
            }
            else if (angle_next > 360)
            {
                angle_next -= 360;
            }

            AngleInfo.SetMoveAngle(angle_next);
            AngleInfo.SetFireAngle(angle_next);
            AngleInfo.SetMoving(false);
        }

        /// <summary>
        /// One logic frame. It returns early if any needed part is missing, lets cliff falling and
        /// rotate-in-place take the whole frame, applies fear or escape headings, turns, moves,
        /// resolves collisions and writes position and angle. Every path returns false.
        /// </summary>
        bool OnFrameUpdate()
        {
            if(mGModel == null)
            {
                return false;
            }
            if(mEntityTransform == null)
            {
                return false;
            }
            if(mHitCircleInfo == null)
            {
                return false;
            }
            if(mGModel.HP == null)
            {
                return false;
            }
            if(AngleInfo == null)
            {
                return false;
            }
            if (mGModel.SpeedData == null)
            {
                return false;
            }

            if (mGModel.HideInfo != null)
            {
                KPhys phys = KPhys.Current;
                // CheckBuilding takes the position by ref and its result is stored as the entity's
                // building id for hiding.
                int bid = phys.CheckBuilding(ref mEntityTransform.position);
                mGModel.HideInfo.SetBuildingID(bid);
            }

            if (!UpdateCliffLogic())
            {
                return false;
            }

            // A positive RotateValue replaces movement for the whole frame.
            int rotateValue = RotateValue;
            if(rotateValue > 0)
            {
                DoRotateReplaceMove(rotateValue);
                return false;
            }

            int rollValue = RollValue;
            // With a negative roll, an idle entity that is not in fear or escape skips the frame,
            // and an entity that is not controllable is stopped even in fear or escape.
            if (rollValue < 0)
            {
                //恐惧或者逃跑的时候，可以不用计算方向盘，所以不用return
                if (!IsFear && !IsEscape && !AngleInfo.Moving)
                {
                    return false;
                }

                if (!mGModel.EntityStateInfo.Controllable)
                {
                    AngleInfo.SetMoving(false);
                    return false;
                }
            }

            if (mGModel.HP.IsRealDead)
            {
                return false;
            }

            // In fear, each frame where Range(0, 5) returns 0 picks a new heading MoveAngle plus
            // Range(90, 270) degrees, normalized by Tr.FixAngle, so the entity wanders mostly away
            // from where it faced.
            if (IsFear)
            {
                AngleInfo.SetMoving(true);

                if (KernalCache.Instance.Random.Range(0, 5) == 0)
                {
                    LastCmdValid = true;
                    int angle = AngleInfo.MoveAngle + KernalCache.Instance.Random.Range(90, 270);
                    LastCmd_RotationY = (short)Tr.FixAngle(angle);
                }
            }

            // Escape aims straight away from the threat: the heading is the angle of myPos minus
            // the source. The source is the buff's fixed point or the position of the buff skill's
            // entity.
            KOpBuff eBuff = EscapeBuff;
            if(eBuff != null)
            {
                AngleInfo.SetMoving(true);
                LastCmdValid = true;

                if (eBuff.IsEscapePoint)
                {
                    Vec3 fearSource = eBuff.fearSource;
                    Vec3 myPos = Entity.Transform.position;
                    Vec3 deltPos = myPos - fearSource;
                    LastCmd_RotationY = (short)Tr.Angle(deltPos.x, deltPos.z);
                }
                else
                {
                    Vec3 escapeTarPos = eBuff.SkillInfo.Entity.Transform.position;
                    Vec3 myPos = Entity.Transform.position;
                    Vec3 deltPos = myPos - escapeTarPos;
                    LastCmd_RotationY = (short)Tr.Angle(deltPos.x, deltPos.z);
                }
            }

            if (AngleInfo.Moving)
            {
                DisposeCmdMove(rollValue);
            }

            // The step is MoveAngle's forward vector scaled by CurrentSpeed × FTime. It is applied
            // whether or not Moving is set; only the turning and the display call depend on that
            // flag.
            Vec3 st_pos = mEntityTransform.position;
            Vec3 st_dir = Vec3.forward;
            st_dir = new Rot(AngleInfo.MoveAngle) * st_dir;
            LFixed move_speed = mGModel.SpeedData.CurrentSpeed * GameConfig.FTime;
            st_dir = st_dir * move_speed;

            Vec3 ed_pos = st_pos + st_dir;
            // The terrain height plus LFixed._01 is used only when NeedSetY is true and
            // AdjustMovePos reports true.
            bool needSetHeight = AdjustMovePos(ref st_pos, ref ed_pos);
            if (NeedSetY && needSetHeight)
            {
                ed_pos.y = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(ed_pos.x, ed_pos.z) + LFixed._01;
            }

            if (AngleInfo.Moving)
            {
                // Dividing the per-frame displacement by FTime turns it back into a rate for the
                // display's animation.
                Vec3 deltaPos = ed_pos - mEntityTransform.position;
                deltaPos.x = deltaPos.x / GameConfig.FTime;
                deltaPos.z = deltaPos.z / GameConfig.FTime;
                if (Entity.KDisplay != null)
                {
                    Entity.KDisplay.SetSpeed(deltaPos.x, deltaPos.z);
                }
            }
            else
            {
                if (Entity.KDisplay != null)
                {
                    Entity.KDisplay.SetStop();
                }
            }

            ed_pos.y += PosY_Offvalue;
            // The transform's angle always follows MoveAngle, not FireAngle.
            mEntityTransform.position = ed_pos;
            mEntityTransform.Angle = (Int16)AngleInfo.MoveAngle;

            return false;
        }

        public bool Stopped
        {
            get
            {
                return !AngleInfo.Moving;
            }
        }

        /// <summary>
        /// FlyStatus 2 and 3 (see the existing comment) stop movement and switch the shadow to
        /// state 2; any other status uses state 1. Status 2 lowers CurPosY by DropSpeed × FTime a
        /// frame and clamps at DeadPosY, where it switches to 3. It returns false so the frame
        /// ends. Status 3 and a null SpeedData return true.
        /// </summary>
        bool UpdateCliffLogic()
        {
            KPhys phys = KPhys.Current;
            KSpeedInfo speedData = mGModel.SpeedData;
            if (speedData != null)
            {
                if (speedData.FlyStatus == 2 || speedData.FlyStatus == 3) //掉落或者死亡
                {
                    AngleInfo.SetMoving(false);
                    if (mGModel.Entity.KDisplay != null) mGModel.Entity.KDisplay.SetShadowStatus(2);
                }
                else
                {
                    if (mGModel.Entity.KDisplay != null) mGModel.Entity.KDisplay.SetShadowStatus(1);
                }

                if (speedData.FlyStatus == 2)
                {
                    AngleInfo.SetMoving(false);

                    speedData.CurPosY -= VMConfig.DropSpeed * GameConfig.FTime;
                    if (speedData.CurPosY <= speedData.DeadPosY)
                    {
                        speedData.SetFlyStatus(3);
                        speedData.CurPosY = speedData.DeadPosY;
                    }
                    KLogicTransform tr = Entity.Transform;
                    Vec3 pos = tr.position;
                    pos.y = speedData.CurPosY;
                    tr.position = pos;

                    return false;
                }
            }
            return true;
        }

        public void KillWhenFallInCliff()
        {
            // Applies buff 9011 to this entity through the action root.
            KActionRoot.Current.AddBuff(9011, Entity, null, null, true);
        }

        /// <summary>
        /// If the circle overlaps anything, tries positions at distance R from its start. The
        /// directions begin with the heading away from center and widen 10° at a time to each side,
        /// up to 80°; the 0° pair tests the same spot twice. The first spot with no barriers is
        /// kept and true is returned. If all fail, the start is restored and false is returned.
        /// With no overlap it returns true and nothing moves.
        /// </summary>
        public bool AdjustByCircleInfo(KCircleInfo circleInfo, LFixed R, Vec3 center)
        {
            KCircleInfo circleInfo_ = circleInfo;
            KPhys phys = KernalCache.Instance.Phys;
            Vec3 st_pos = circleInfo.mLogicTransform.position;
            Vec3 center_pos = center;
            Vec3 dirToCenter = st_pos - center_pos;
            dirToCenter.y = LFixed.zero;
            dirToCenter.Normalize();

            KPhys.ContentList clist = phys.Check(circleInfo_);
            if (clist.Count > 0)
            {
                for (int ang_i = 0; ang_i < 9; ++ang_i)
                {
                    int angle_left = (int)Tr.Angle(dirToCenter.x, dirToCenter.z) - 10 * ang_i;
                    int angle_right = (int)Tr.Angle(dirToCenter.x, dirToCenter.z) + 10 * ang_i;

                    int angle = angle_left;
                    LFixed R_temp = R;
                    Vec3 next_dir = new Rot(angle) * Vec3.forward * R_temp;
                    circleInfo_.mLogicTransform.position = st_pos + next_dir;
                    circleInfo_.CalculatePoints();

                    clist = phys.Check(circleInfo_);
                    if (clist.BarrierCount() == 0)
                    {
                        circleInfo_.mLogicTransform.position = st_pos + next_dir;
                        return true;
                    }

                    angle = angle_right;
                    next_dir = new Rot(angle) * Vec3.forward * R_temp;
                    circleInfo_.mLogicTransform.position = st_pos + next_dir;
                    circleInfo_.CalculatePoints();

                    clist = phys.Check(circleInfo_);
                    if (clist.BarrierCount() == 0)
                    {
                        circleInfo_.mLogicTransform.position = st_pos + next_dir;
                        return true;
                    }
                }
                circleInfo_.mLogicTransform.position = st_pos;
                return false;
            }
            circleInfo_.mLogicTransform.position = st_pos;
            return true;
        }

        /// <summary>
        /// Splits the move from a to b into ceil(dis / gap) equal pieces and chains them: each
        /// piece starts at the adjusted end of the one before, so a deflection carries forward.
        /// Both a and b end at the final point. The result is that of the last AdjustMovePos2 call,
        /// which always returns true. Only a zero-length move skips the split.
        /// </summary>
        public bool AdjustMovePos(ref Vec3 a, ref Vec3 b)
        {
            bool res = false;
            Vec3 delta = b - a;
            LFixed dis = delta.fastMagnitude;
            int needDivide = (dis / AdjustMoveDisGap).ceil;
            if (needDivide > 0)
            {
                Vec3 deltaD = delta * (LFixed.one / Fix.ToFix(needDivide));
                Vec3 aa = a;
                Vec3 bb = a + deltaD;
                res = AdjustMovePos2(ref aa, ref bb);
                for (int i = 1; i < needDivide; i++)
                {
                    aa = bb;
                    bb = aa + deltaD;
                    res = AdjustMovePos2(ref aa, ref bb);
                }
                a = bb;
                b = bb;
            }
            else
            {
                return AdjustMovePos2(ref a, ref b);
            }

            return res;
        }

        /// <summary>
        /// Walks the segment in fixed steps of length mStep in the original direction, adjusting
        /// each step from the adjusted end of the one before, then adds a last partial step.
        /// Example: a length of 2.5 × mStep gives two full steps, then 0.5 × mStep. Only b is
        /// written; a is left as passed.
        /// </summary>
        public bool AdjustMovePos2(ref Vec3 a, ref Vec3 b)
        {
            LFixed mStep = LFixed._03;

            Vec3 delta = b - a;
            LFixed dis = delta.fastMagnitude;
            if (dis <= mStep)
            {
                AdjustMovePos_Inside(ref a, ref b);
                return true;
            }

            Vec3 stepDelta = delta.normalized * mStep;
            Vec3 aa = a;
            Vec3 bb = aa + stepDelta;
            while (dis > mStep)
            {
                dis -= mStep;

                AdjustMovePos_Inside(ref aa, ref bb);

                aa = bb;
                bb = aa + stepDelta;
            }
            bb = aa + dis * delta.normalized;

            AdjustMovePos_Inside(ref aa, ref bb);
            b = bb;

            return true;
        }

        /// <summary>
        /// Probes the hit circle along b − a and counts barriers, counting cliffs unless FlyStatus
        /// is 1. If blocked, it tries headings 8° to 88° to each side of MoveAngle in 8° steps and
        /// projects the wanted motion onto each with CalMoveVel; the first clear one becomes b. If
        /// none is clear, GetOutOfBarrier searches outward from a and b takes where it lands. The
        /// circle is always put back at a.
        /// </summary>
        public void AdjustMovePos_Inside(ref Vec3 a, ref Vec3 b)
        {
            KPhys phys = KernalCache.Instance.Phys;
            Vec3 orig_a = a;

            // 通过对齐原速度防止法向面划视为碰撞
            Vec3 real_dir = b - a;
            KCircleInfo circleInfo = mHitCircleInfo;
            circleInfo.CalculatePoints(real_dir);
            KPhys.ContentList clist = phys.CheckMove(circleInfo, true);

            Vec3 dirA;
            Vec3 dirB;
            Rot rot;
            int angle_int;

            // Here true means no cliff was found; GetOutOfBarrier uses the opposite sense for its
            // hasPositive.
            bool hasPositive = true;
            KSpeedInfo speedData = mGModel.SpeedData;
            bool cliffLimite = true;
            if (speedData != null)
            {
                if (speedData.FlyStatus == 1)
                {
                    cliffLimite = false; //飞步的时候，不需要检测悬崖
                }
            }
            if (cliffLimite)
            {
                hasPositive = phys.CheckCliff(circleInfo) == null;
            }
            if (!hasPositive || clist.CalBarrierCount(mGModel, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Hill, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Fence) > 0)
            {
                // 向角度靠机制
                int angle = AngleInfo.MoveAngle;
                for (int i = 1; i < 12; ++i)
                {
                    int angle_left = angle - 8 * i;
                    int angle_right = angle + 8 * i;

                    angle_int = angle_left;
                    rot = new Rot(angle_int);
                    dirA = rot * Vec3.forward;
                    dirB = MyPhys.CalMoveVel(real_dir, dirA);
                    circleInfo.mLogicTransform.position = orig_a + dirB;
                    circleInfo.CalculatePoints();
                    clist = phys.CheckMove(circleInfo, true);

                    if (cliffLimite)
                    {
                        hasPositive = phys.CheckCliff(circleInfo) == null;
                    }
                    else
                    {
                        hasPositive = true;
                    }
                    if (hasPositive && clist.CalBarrierCount(mGModel, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Hill, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Fence) == 0)
                    {
                        b = a + dirB;
                        circleInfo.mLogicTransform.position = orig_a;
                        return;
                    }

                    angle_int = angle_right;
                    rot = new Rot(angle_int);
                    dirA = rot * Vec3.forward;
                    dirB = MyPhys.CalMoveVel(real_dir, dirA);
                    circleInfo.mLogicTransform.position = orig_a + dirB;
                    circleInfo.CalculatePoints();
                    clist = phys.CheckMove(circleInfo, true);

                    if (cliffLimite)
                    {
                        hasPositive = phys.CheckCliff(circleInfo) == null;
                    }
                    else
                    {
                        hasPositive = true;
                    }
                    if (hasPositive && clist.CalBarrierCount(mGModel, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Hill, mTraversingObstacleLevel >= KPhys.ObstacleLevel.Fence) == 0)
                    {
                        b = a + dirB;
                        circleInfo.mLogicTransform.position = orig_a;
                        return;
                    }
                }

                // GetOutOfBarrier searches around center, so center must be set to a before the
                // call.
                mHitCircleInfo.center = a;
                mHitCircleInfo.mLogicTransform.position = a;
                GetOutOfBarrier();

                b = mHitCircleInfo.mLogicTransform.position;
            }
            circleInfo.mLogicTransform.position = orig_a;
        }

        public void SetObstacleLevel(KPhys.ObstacleLevel level)
        {
            mTraversingObstacleLevel = level;
        }

        public KPhys.ObstacleLevel GetObstacleLevel()
        {
            return mTraversingObstacleLevel;
        }

        /// <summary>
        /// Buildings and cores are never moved; others search rings out to a radius of 30, spaced
        /// by LFixed._05.
        /// </summary>
        public void GetOutOfBarrier()
        {
            if(mGModel.ConfigData.HeroConfig.TypeID == ENTITY_TYPE.BUILDING || mGModel.ConfigData.HeroConfig.TypeID == ENTITY_TYPE.CORE)
            {
                return;
            }
                
            LFixed maxDis = Fix.ToFix(30);
            LFixed step = LFixed._05;
            GetOutOfBarrier(maxDis, step);
        }

        /// <summary>
        /// Searches for a free spot with a temporary pooled circle of the hit radius placed at
        /// mHitCircleInfo.center. If that spot has a barrier, or a cliff while FlyStatus is 0, it
        /// tests rings around it starting at radius LFixed._05 and growing by step until maxDis.
        /// Each ring of radius r gets (int)(2πr) evenly spaced samples; at r = 3 that is 18 samples
        /// about 19.1° apart. The first free sample moves the hit circle in x and z and keeps its
        /// y. The temporary circle is released on every path after the checks.
        /// </summary>
        public void GetOutOfBarrier(LFixed maxDis, LFixed step)
        {
            if (mGModel.ConfigData.HeroConfig.TypeID == ENTITY_TYPE.BUILDING)
            {
                return;
            }

            bool cliffLimite = true;
            bool hasPositive = false;
            KSpeedInfo speedData = mGModel.SpeedData;
            if (speedData != null)
            {
                cliffLimite = speedData.FlyStatus == 0;
            }

            KCircleInfo circleInfo = KCircleInfo.Get();
            circleInfo.radius = mHitCircleInfo.radius;
            KPhys phys = KernalCache.Instance.Phys;
            Vec3 orig_center = mHitCircleInfo.center;
            circleInfo.mLogicTransform.position = orig_center;
            circleInfo.CalculatePoints();

            bool needTry = false;
            KPhys.ContentList clist = phys.Check(circleInfo);

            if(cliffLimite)
            {
                hasPositive = phys.CheckCliff(circleInfo) != null;
            }
            else
            {
                hasPositive = false;
            }

            if (hasPositive || clist.BarrierCount(mGModel, mTraversingObstacleLevel) > 0)
            {
                needTry = true;
            }

            if (needTry)
            {
                LFixed i_step = LFixed._05;
                bool hasRes = true;
                bool hasPositive2 = false;
                while (hasRes && !hasPositive2)
                {
                    LFixed total_step = 2 * Tr.PI * i_step / (LFixed.one);
                    LFixed total_angle = 360 / total_step;
                    for (int i = (int)total_step, id = 0; id < i; id++)
                    {
                        Rot rot = new Rot(total_angle * id);
                        Vec3 want_pos = orig_center + rot * Vec3.forward * i_step;
                        circleInfo.mLogicTransform.position = want_pos;
                        circleInfo.CalculatePoints();
                        clist = phys.Check(circleInfo);

                        if(cliffLimite)
                        {
                            hasPositive = phys.CheckCliff(circleInfo) != null;
                        }
                        else
                        {
                            hasPositive = false;
                        }

                        if (!hasPositive && clist.BarrierCount(mGModel, mTraversingObstacleLevel) == 0)
                        {
                            LFixed yHeight = mHitCircleInfo.mLogicTransform.position.y;
                            mHitCircleInfo.mLogicTransform.position = want_pos;
                            mHitCircleInfo.mLogicTransform.position.y = yHeight;
                            hasPositive2 = true;
                            break;
                        }
                    }
                    i_step = i_step + step;
                    hasRes = i_step < maxDis;
                }
            }
            circleInfo.Release();
        }

        /// <summary>
        /// Defaults to true; when false, OnFrameUpdate keeps the y from the planned step and skips
        /// the terrain height.
        /// </summary>
        public bool NeedSetY
        {
            get
            {
                return mNeedSetY;
            }
            set
            {
                mNeedSetY = value;
            }
        }

        bool mNeedSetY = true;

        public void OnStopCmd(CmdStop cmd)
        {
            OnStopCmd_Internal();
        }

        /// <summary>
        /// Clearing LastCmdValid also stops any turning in progress; the entity's display is told
        /// to stop as well.
        /// </summary>
        public void OnStopCmd_Internal()
        {
            LastCmdValid = false;
            AngleInfo.SetMoving(false);
            if(Entity.KDisplay != null)
            {
                Entity.KDisplay.SetStop();
            }
        }

        /// <summary>
        /// Clears only the moving flag; LastCmdValid and the last heading stay, and the display is
        /// not stopped.
        /// </summary>
        public void ClientStopMove()
        {
            AngleInfo.SetMoving(false);
        }
    }
}
