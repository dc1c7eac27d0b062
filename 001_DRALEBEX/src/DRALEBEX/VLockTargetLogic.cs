/*
 * Picks a lock-on target for a skill and derives the aim angle, direction and distance that the
 * skill indicator uses. FindImpl scans every view entity and filters by the skill's target type
 * and team. It sorts the survivors into category lists by entity type, then walks a priority array
 * of those lists and takes the nearest or lowest-HP entity from the first non-empty one. Find
 * chooses the priority array and vision radius, and FindForUI adds a fallback direction and a
 * range ratio. FIndForMouse and GetMouseAngel instead aim at the ground point under the mouse. The
 * category lists, targetResult and the cached mouse angle are instance state kept between calls.
 */
using UnityEngine;
using ProtoBuf;
using System.Runtime.CompilerServices;

namespace DRALEBEX
{
    //做相机和目标选择

    public class VLockTargetLogic
    {
        /// <summary>
        /// Values of record.target_filtrate: 0 takes the smallest distance and 1 the smallest
        /// current HP. Any other value leaves the chosen list unread and gives no target.
        /// </summary>
        public const int DIS_FIRST = 0;
        public const int HP_FIRST = 1;
        //vec来保存不同优先级的目标类型列表
        public VTargetList[] mVecNormal = null;
        public VTargetList[] mVecBoss = null;
        public VTargetList[] mVecBastion = null;
        public VTargetList[] mVecVision = null;
        public VTargetList[] mVecSprint = null;

        /// <summary>
        /// FindImpl fills mListHero with lockable SUMMON entities, mListSummon with PAWN,
        /// mListUnlockable with non-lockable SUMMON, mListBoss with BOSS and mListBastion with
        /// BASTION. mListV gets visible lockable SUMMON entities that are beyond attack range but
        /// within vision range.
        /// </summary>
        public VTargetList mListHero = new VTargetList();
        public VTargetList mListSummon = new VTargetList();
        public VTargetList mListUnlockable = new VTargetList();
        public VTargetList mListBoss = new VTargetList();
        public VTargetList mListBastion = new VTargetList();
        public VTargetList mListV = new VTargetList();

        //lp 锁定目标逻辑的回调类 主要用来应用不同的选择方式(从技能选卡上获取)
        public VLockTargetLogic()
        {
            mVecNormal = new VTargetList[]
		    {
			    mListHero ,
			    mListSummon,
			    mListUnlockable,
                mListBoss,
                mListBastion
		    };
            mVecBoss = new VTargetList[]
		    {
			    mListBoss ,
			    mListBastion ,
			    mListHero,
			    mListSummon,
                mListUnlockable
            };
            mVecBastion = new VTargetList[]
            {
                mListBastion,
                mListBoss,
                mListHero,
                mListSummon,
                mListUnlockable,
                mListBastion
            };
            // Only this array includes mListV, and it comes last. So a target that is in sight but
            // out of attack range is chosen only when Find runs with attackVisionDir and every
            // in-range category is empty.
            mVecVision = new VTargetList[]
		    {
			    mListHero ,
			    mListSummon,
			    mListUnlockable,
			    mListBoss ,
			    mListBastion ,
			    mListV
		    };

            mVecSprint = new VTargetList[]
            {
                mListHero
            };
        }

        //目标
        private VTargetResult targetResult;
        /// <summary>
        /// mouseInfo and mouseAngle cache the last mouse screen position and the angle
        /// GetMouseAngel computed for it. A zero position forces a fresh angle, and -1 means no
        /// angle has been computed yet. targetResult above is the reused result of the mouse
        /// methods and is reset on each call.
        /// </summary>
        Vector3 mouseInfo = Vector3.zero;

        short mouseAngle = -1;

        //lp 只算人和召唤物,不包含遮挡的，用于非突进技能的锁定方式
        private VTargetResult FindImpl(ViewEntity self, float maxAttackDistance, float maxVisionDistance, VTargetList[] vec, TBL.X_Skill.Data.Values record, bool antiHide = false)
        {
            //lp 现设定为 targetResult赋值 -1，寻找人的方向，通过targetType改变
            VTargetResult ret = new VTargetResult();
            // -1 means no target. It stays -1 for directional target types and when no candidate
            // passes the filters.
            ret.targetID = -1;

            // Target type codes below: 0 and 3 return at once. 1 and 4 keep other teams, and 4
            // also drops BASTION. 6 keeps lockable enemies that are not BOMB, BASTION or BOSS. 7
            // keeps any SUMMON except self, from either team. Every other code keeps own-team
            // entities other than PAWN, BOSS, BOMB and BASTION, and 5 further limits these to
            // SUMMON other than self.
            int targetType = SkillUtil.GetSkillTargetType(record, self.Model.UiInfo.AssistAimType);

            //lp 排除方向描述的技能
            switch(targetType)
            {
                case 0:
                case 3:
                    return ret;
            }

            XFragmentList<ViewEntity> all = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntitiesList;

            int teamId = self.Model.TeamId;

            for(int i = 0, e = vec.Length; i < e; i ++)
            {
                VTargetList list = vec[i];
                // Only the lists in the chosen priority array are cleared. They are fields reused
                // by every call and would otherwise carry over the previous search's entities.
                list.Clear();
            }

            for (int i = 0, e = all.Count; i < e; i++)
            {
                ViewEntity entity = all[i];
                
                //lp 为了保证数据上的准确性
                if (entity.Model == null)
                    continue;

                //lp 如果该物体已经死亡，就不会做处理
                if (entity.Model.IsDead)
                    continue;

                if (targetType == 1)
                {
                    if (entity.Model.TeamId == teamId)
                        continue;
                }
                else if (targetType == 4)
                {
                    if (entity.Model.TeamId == teamId)
                        continue;
                    if (entity.EntityType == (int)E_KernalEntityType.BASTION)
                        continue;
                }
                else if (targetType == 6)
                {
                    if (!entity.Model.UiInfo.Lockable)
                        continue;

                    if (entity.Model.TeamId == teamId)
                        continue;

                    if (entity.EntityType == (int)E_KernalEntityType.BOMB)
                        continue;

                    if (entity.EntityType == (int)E_KernalEntityType.BASTION)
                        continue;

                    if (entity.EntityType == (int)E_KernalEntityType.BOSS)
                        continue;

                }
                else if(targetType == 7)
                {
                    if (entity.EntityType != (int)E_KernalEntityType.SUMMON)
                        continue;

                    if (entity.Uid == self.Uid)
                        continue;
                }
                else
                {
                    if (entity.Model.TeamId != teamId)
                        continue;

                    if(targetType == 5)
                    {
                        if (entity.EntityType != (int)E_KernalEntityType.SUMMON)
                            continue;

                        if (entity.Uid == self.Uid)
                            continue;

                    }

                    switch (entity.EntityType)
                    {
                        case (int)E_KernalEntityType.PAWN:
                        case (int)E_KernalEntityType.BOSS:
                        case (int)E_KernalEntityType.BOMB:
                        case (int)E_KernalEntityType.BASTION:
                            continue;
                    }
                }

                // Whatever passed the team filter must still be PAWN, BOSS, SUMMON or BASTION;
                // BOMB and every other type are dropped here.
                switch (entity.EntityType)
                {
                    case (int)E_KernalEntityType.PAWN:
                    case (int)E_KernalEntityType.BOSS:
                    case (int)E_KernalEntityType.SUMMON:
                    case (int)E_KernalEntityType.BASTION:
                        break;
                    default:
                        continue;
                }

                Vector3 enPos = entity.mTransform.position;
                // Heights are zeroed on both positions so that selection distance is measured on
                // the ground plane.
                enPos.y = 0;

                float distance = 0;

                Vector3 selfPos = self.mTransform.position;
                selfPos.y = 0;

                if(entity.Model != null)
                {
                    // Distance runs to the edge of the target's hit circle. Centres 5 apart with a
                    // radius of 1.5 give 3.5, so larger targets come into range sooner, and the
                    // value goes negative when self is inside the circle.
                    distance = (enPos - selfPos).magnitude- entity.Model.UiInfo.HitCircleRadius;
                }
                else
                {
                    distance = (enPos - selfPos).magnitude;
                }
                
                // Inside attack range, the entity must be visible unless antiHide is set; then it
                // goes to its category list.
                if (distance <= maxAttackDistance)
                {
                    if(!antiHide)
                    {
                        if (!ViewEntityExtends.CanSee(self, entity, true))
                        {
                            continue;
                        }
                    }
                    switch (entity.EntityType)
                    {
                        case (int)E_KernalEntityType.SUMMON:
                            if (entity.Model.UiInfo.Lockable)
                            {
                                mListHero.Append(entity, distance, entity.Model.UiInfo.CurHp);
                            }
                            else
                            {
                                mListUnlockable.Append(entity, distance, entity.Model.UiInfo.CurHp);
                            }
                            break;
                        case (int)E_KernalEntityType.PAWN:
                            mListSummon.Append(entity, distance, entity.Model.UiInfo.CurHp);
                            break;
                        case (int)E_KernalEntityType.BOSS:
                            mListBoss.Append(entity, distance, entity.Model.UiInfo.CurHp);
                            break;
                        case (int)E_KernalEntityType.BOMB:
                        case (int)E_KernalEntityType.BASTION:
                            mListBastion.Append(entity, distance, entity.Model.UiInfo.CurHp);
                            break;
                        default:
                            break;
                    }
                }
                else if (distance <= maxVisionDistance)
                {
                    if (entity.EntityType == (int)E_KernalEntityType.SUMMON && entity.Model.UiInfo.Lockable)
                    {
                        if (ViewEntityExtends.CanSee(self, entity, true))
                        {
                            mListV.Append(entity, distance, entity.Model.UiInfo.CurHp);
                        }
                    }
                }
            }

            ViewEntity viewEntity = null;

            // Lists are tried in priority order, and the first one with a result decides, even if
            // a later list holds a nearer target. For example, with mVecBoss an in-range BOSS wins
            // over a closer lockable SUMMON.
            for(int i = 0, e = vec.Length; i < e; i ++)
            {
                VTargetList list = vec[i];

                if(list.HasResult)
                {
                    //lp 技能数值里配置的选卡优先级
                    switch (record.target_filtrate)
                    {
                        case DIS_FIRST:
                            viewEntity = list.GetMinDis();
                            break;
                        case HP_FIRST:
                            viewEntity = list.GetMinHp();
                            break;
                        default:
                            break;
                    }
                    break;
                }
            }

            // If nothing was picked, viewEntity is null and ret keeps targetID -1.
            SetTargetResultData(viewEntity, self, ref ret);

            return ret;
        }

        /// <summary>
        /// Copies ID, position, distance and angle from the chosen entity into ret; a null entity
        /// leaves ret unchanged. Self can be chosen when the target type admits own-team entities.
        /// In that case the move angle is used, because the heading to itself would be a zero
        /// vector.
        /// </summary>
        private void SetTargetResultData(ViewEntity ge, ViewEntity self, ref VTargetResult ret)
        {

            if (ge != null)
            {
                ret.targetID = ge.Uid;

                ret.targetPos = ge.mTransform.position;

                if (ge.Uid == self.Uid)
                {
                    ret.Distance = 0;
                    //lp 自己的朝向
                    ret.angle = (short)(new Rot(Fix.ToFix(self.Model.AngleInfo.MoveAngle))).Angle;
                }
                else
                {
                    Vector3 heading = ret.targetPos - self.mTransform.position;
                    //lp 目标的距离
                    ret.Distance = heading.magnitude;

                    ret.angle = (short)(Tr.Angle(Fix.ToFix(heading.x), Fix.ToFix(heading.z)));
                }

            }

        }

        //lp 只算人和召唤物
        public VTargetResult Find(ViewEntity self, float maxDistance, bool attackVisionDir, TBL.X_Skill.Data.Values record, bool antiHide = false)
        {
            // attackVisionDir selects mVecVision, with the entity's BaseVisionRange as the outer
            // radius. Otherwise Find uses mVecNormal with an outer radius of 0, which keeps mListV
            // out of play.
            if(attackVisionDir)
            {
                byte maxVisionDistance = self.Model.UiInfo.BaseVisionRange;

                return FindImpl(self, maxDistance, maxVisionDistance, mVecVision, record, antiHide);
            }
            else
            {
                return FindImpl(self, maxDistance, 0, mVecNormal, record, antiHide);
            }
        }

        //给UI用的查找
        public VTargetResult FindForUI(ViewEntity self, float maxDistance, TBL.X_Skill.Data.Values record, ref float circleRatio, bool useVisionRange)
        {
            // antiHide is left at its default of false, so in-range targets that CanSee rejects
            // are dropped.
            VTargetResult ret = Find(self, maxDistance, useVisionRange, record);

            // With no target, the aim follows the mouse angle, or the move angle when the mouse
            // angle is negative; 90 degrees rotates forward into (1, 0, 0). circleRatio is then
            // left as the caller passed it, and when there is no AngleInfo, direction and angle
            // keep their defaults.
            if (ret.targetID == -1)
            {
                if (self.Model.AngleInfo != null)
                {
                    float curAngle = self.Model.AngleInfo.MouseAngle;
                    if (curAngle < 0f)
                    {
                        curAngle = self.Model.AngleInfo.MoveAngle;
                    }

                    Quaternion q = Quaternion.Euler(0, curAngle, 0);
                    ret.direction = q * Vector3.forward;

                    ret.angle = (short)curAngle;
                }

            }
            else
            {
                Vector3 selfV3Pos = self.mTransform.position;
                Vector3 targetV3Pos = ret.targetPos;

                float deltaX = selfV3Pos.x - targetV3Pos.x;
                float deltaZ = selfV3Pos.z - targetV3Pos.z;

                float sqrMag = deltaX * deltaX + deltaZ * deltaZ;
                float sqrDis = sqrMag;
                float mDis = maxDistance;

                if (mDis == 0)
                {
                    circleRatio = 0;
                }
                else
                {
                    // This is the ground distance to the target's centre divided by maxDistance,
                    // so 3 over 6 gives 0.5, and a zero maxDistance gives 0 instead of dividing.
                    // The ratio is not capped, so a target accepted by its hit-circle edge or by
                    // vision range can give a value above 1.
                    circleRatio = Mathf.Sqrt(sqrDis) / mDis;
                }

                ret.direction = (targetV3Pos - selfV3Pos).normalized;

            }

            return ret;
        }

        //给UI用的查找
        public VTargetResult FIndForMouse(ViewEntity self, float maxDistance, TBL.X_Skill.Data.Values record, ref float circleRatio, bool isMaxRatio = true)
        {
            // Aims at the ground point under the cursor rather than at an entity, and fills the
            // shared targetResult after resetting it.
            targetResult.ResetParam();
            //击中点的数据
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            Vector3 mousePoint = Vector3.zero;
            // The raycast reaches up to 1000 units. On a miss, mousePoint stays at the world
            // origin, so the aim points toward (0, 0.1, 0).
            if (Physics.Raycast(ray, out hit, 1000))
            {
                //lp 碰到相机看向位置原点的地面，参与了camera的坐标位置
                mousePoint = hit.point;
                mousePoint.y = 0.1f;
                //lp 必须校正y轴
            }
            else
            {
                //lp 没有碰到
            }

            mousePoint.y = 0.1f;
            targetResult.targetPos = mousePoint;

            // The heading keeps self's height against the fixed 0.1, so Distance is 3D, while
            // circleRatio below uses only x and z.
            Vector3 heading = targetResult.targetPos - self.mTransform.position;
            //距离 既是鼠标指向的距离
            targetResult.Distance = heading.magnitude;

            //lp 指向鼠标的方向
            targetResult.angle = (short)(Tr.Angle(Fix.ToFix(heading.x), Fix.ToFix(heading.z)));

            Vector3 selfV3Pos = self.mTransform.position;
            Vector3 targetV3Pos = targetResult.targetPos;

            float deltaX = selfV3Pos.x - targetV3Pos.x;
            float deltaZ = selfV3Pos.z - targetV3Pos.z;

            float sqrMag = deltaX * deltaX + deltaZ * deltaZ;
            float sqrDis = sqrMag;
            float mDis = maxDistance;

            if (mDis == 0)
            {
                circleRatio = 0;
            }
            else
            {
                circleRatio = Mathf.Sqrt(sqrDis) / mDis;
            }

            if(isMaxRatio)
            {
                // With isMaxRatio, the ratio is capped at 1: a cursor 9 away with a range of 6
                // gives 1.5, which is reported as 1.
                circleRatio = Mathf.Min(circleRatio, 1);
            }

            targetResult.direction = (targetV3Pos - selfV3Pos).normalized;

            return targetResult;
        }

        /// <summary>
        /// Uses the same raycast as FIndForMouse, but recomputes the angle only when the cursor's
        /// screen position has moved more than 0.1 on some axis. Otherwise the cached mouseAngle is
        /// reused even if self has moved. direction is not set here.
        /// </summary>
        public VTargetResult GetMouseAngel(ViewEntity self)
        {
            targetResult.ResetParam();

            //击中点的数据
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);

            Vector3 mousePoint = Vector3.zero;
            if (Physics.Raycast(ray, out hit, 1000))
            {
                //lp 碰到相机看向位置原点的地面，参与了camera的坐标位置
                mousePoint = hit.point;
                mousePoint.y = 0.1f;
                //lp 必须校正y轴
            }
            else
            {
                //lp 没有碰到
            }

            mousePoint.y = 0.1f;
            targetResult.targetPos = mousePoint;

            Vector3 heading = targetResult.targetPos - self.mTransform.position;
            //距离 既是鼠标指向的距离
            targetResult.Distance = heading.magnitude;

            short angle = -1;

            // A zero mouseInfo forces a computation on the first call.
            if (mouseInfo == Vector3.zero || Mathf.Abs(mouseInfo.x - Input.mousePosition.x) > 0.1f || Mathf.Abs(mouseInfo.y - Input.mousePosition.y) > 0.1f || Mathf.Abs(mouseInfo.z - Input.mousePosition.z) > 0.1f)
            {
                //lp 指向鼠标的方向
                mouseAngle = (short)(Tr.Angle(Fix.ToFix(heading.x), Fix.ToFix(heading.z)));

                angle = mouseAngle;

                mouseInfo = Input.mousePosition;
            }
            else
            {
                angle = mouseAngle;
            }

            targetResult.angle = angle;

            return targetResult;
        }
    }
}
