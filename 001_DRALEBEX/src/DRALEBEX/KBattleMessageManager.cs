/*
 * Answers per-entity AI queries for battle logic: whether a hero should still be run by AI,
 * whether a skill is ready, which occupy point an entity stands in, random level-up picks, the
 * best centre for an area attack, and whether a circle can be swept between two points. The sweep
 * is stateful and needs a fixed order: ScanePrepare takes a pooled circle and sets the blocking
 * flags, each Scane resets Scane_IsPass and runs the physics sweep with OnScane as callback, and
 * ScaneOver releases the circle. AOEChoose reuses the two public scratch lists, so their contents
 * are overwritten on every call.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBattleMessageManager : System.IDisposable
    {
        /// <summary>
        /// Result of AOEChoose: the chosen centre and how many entity positions lie within range of
        /// it; stays at Vec3.zero and 0 when no candidate point was produced.
        /// </summary>
        public struct KAOEChooseResult
        {
            public Vec3 bestPos;
            public int bestCount;
        }

        public bool PauseAI;

        private const int ContinueOperateHero_DetectionFrameCount = 240;

        /// <summary>
        /// Scratch list for AOEChoose holding the entity positions of the last call.
        /// </summary>
        public List<Vec3> Temp_List_Vec3 = new List<Vec3>();

        /// <summary>
        /// Scratch list for AOEChoose holding the candidate centres of the last call.
        /// </summary>
        public List<Vec3> Temp_List_Vec3_2 = new List<Vec3>();

        /// <summary>
        /// Sweep settings written by ScanePrepare and read by Scane and OnScane; Scane_IsPass is
        /// the result that OnScane writes during the sweep.
        /// </summary>
        private LFixed Scane_Step;

        private KCircleInfo Scane_Checker;

        private bool Scane_IsPass;

        private bool Scane_OBSTACLE;

        private bool Scane_SUNKFENCE;

        /// <summary>
        /// Cached callback delegate, so repeated Scane calls reuse one Func instead of allocating a
        /// new one each time.
        /// </summary>
        private System.Func<KPhys.ContentList, Vec3, bool> _mOnScane;

        public int GameStartFrame;

        private bool mDispose;

        /// <summary>
        /// Checks run in a fixed order and the first match decides: entities that are not type 20
        /// and a global GmAIStop give true, GmAIStopSelf off gives false, offline model ID 0 gives
        /// true. With a KAdvancedAIComponent, robots give false and others give true only while
        /// StopOperateTime is below the trusteeship time (e.g. 3 against 5 gives true, 5 against 5
        /// gives false); without one the result is true.
        /// </summary>
        public bool ContinueOperateHero(KernalEntity targetHero)
        {
            if (targetHero.EntityType != 20)
                return true;

            if (VMConfig.GmAIStop)
                return true;

            if (!VMConfig.GmAIStopSelf)
                return false;

            if (!VMConfig.NetworkMode && targetHero.Model.ID == 0)
                return true;

            KAdvancedAIComponent kAI = targetHero.KAI as KAdvancedAIComponent;
            if (kAI != null)
            {
                if (targetHero.Model.AIInfo.IsRobot)
                {
                    return false;
                }
                if (kAI.StopOperateTime < VMConfig.StopOperate_TrusteeshipTime)
                {
                    return true;
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns 0 when the model has no AIInfo.
        /// </summary>
        public int GetAILevel(KernalEntity targetHero)
        {
            if (targetHero.Model.AIInfo != null)
                return targetHero.Model.AIInfo.AILevel;
            return 0;
        }

        public void LevelUp(KernalEntity entity)
        {
            // Picks a random selection from Range(1, 3) and hands it to the overload below.
            int selection = KernalCache.Instance.Random.Range(1, 3);
            LevelUp(entity, selection);
        }

        public void LevelUp(KernalEntity entity, int selection)
        {
            KernalEntity kernalEntity = entity;
            // A null entity is ignored.
            if (kernalEntity != null)
            {
                kernalEntity.Model.PromotionInfo.LearnCurrent(selection);
            }
        }

        /// <summary>
        /// Returns the first point, in PointsList order, whose squared distance to the entity is
        /// strictly below CHECK_RANGE squared; comparing squares avoids a square root. With
        /// CHECK_RANGE 5 the limit is 25, so a point 4 away (16) matches and one exactly 5 away
        /// (25) does not. Returns null when none match.
        /// </summary>
        public KOccupyPointLogic GetLocationPoint(KernalEntity self)
        {
            LFixed limit = KOccupyPointLogic.CHECK_RANGE * KOccupyPointLogic.CHECK_RANGE;
            List<KOccupyPointLogic> list = KOccupyPoints.Current.PointsList;
            for (int i = 0, data_misTotalCount = list.Count; i < data_misTotalCount; i++)
            {
                KOccupyPointLogic p = list[i];
                LFixed dis2point = (self.Transform.position - p.OccupyPointPos).fastSqrMagnitude;
                if (dis2point < limit)
                    return p;
            }
            return null;
        }

        public List<KOccupyPointLogic> GetPoints()
        {
            return KOccupyPoints.Current.PointsList;
        }

        /// <summary>
        /// Checks in order: skill found, SkillActive, no blocking state (Vertigo, Fear, BlowFly,
        /// BlowDrag, or buff type 50 or 84), SkillEnabled, power allows the shot, cooldown done;
        /// the first failure returns false.
        /// </summary>
        public bool SkillCanUse(KernalEntity entity, int SkillID)
        {
            KernalEntityModel model = entity.Model;
            KSkillInfo kSkillInfoByID = model.SkillStatusInfo.FindSkillInfoByID(SkillID);
            if (kSkillInfoByID == null)
            {
                return false;
            }
            if (!kSkillInfoByID.SkillActive)
                return false;

            if (model.EntityStateInfo != null
                && (model.EntityStateInfo.Vertigo
                || model.EntityStateInfo.Fear
                || model.EntityStateInfo.BlowFly
                || model.EntityStateInfo.BlowDrag
                || model.AllBuffs.HasBuffType(50)
                || model.AllBuffs.HasBuffType(84)))
                return false;

            if (!kSkillInfoByID.SkillEnabled)
                return false;
            KSkillPowerInfo power = model.SkillStatusInfo.GetPower(SkillID); ;
            if (power != null && !power.CanShoot2(SkillID))
                return false;
            KSkillCDLogic cd = model.SkillStatusInfo.GetCD(SkillID);
            if (!cd.Check())//CD未完成
                return false;
            return true;
        }

        /// <summary>
        /// Builds candidate centres from every pair of entities no more than 2 * range apart: the
        /// two points lying exactly range away from both. It then counts, for each candidate, the
        /// entities within range and keeps the best. Fewer than two entities give no pairs, so the
        /// result is Vec3.zero with count 0.
        /// </summary>
        public KAOEChooseResult AOEChoose(List<KernalEntity> entityList, LFixed range)
        {
            List<Vec3> vec3CenterList = Temp_List_Vec3;

            vec3CenterList.Clear();

            for (int i = 0, data_misTotalCount = entityList.Count; i < data_misTotalCount; i++)
            {
                KernalEntity entity = entityList[i];
                vec3CenterList.Add(entity.Transform.position);
            }

            List<Vec3> vec3PossibilityList = Temp_List_Vec3_2;

            vec3PossibilityList.Clear();

            LFixed r2 = range * range;
            for (int i = 0; i < vec3CenterList.Count; i++)
            {
                for (int j = i + 1; j < vec3CenterList.Count; j++)
                {
                    Vec3 ci = vec3CenterList[i];//圆心i
                    Vec3 cj = vec3CenterList[j];//圆心j

                    Vec3 d = ci - cj;

                    // Two entities on the same spot add one extra candidate, range ahead of them
                    // along Vec3.forward.
                    if (d == Vec3.zero)
                    {
                        vec3PossibilityList.Add(ci + Vec3.forward * range);
                    }

                    // A pair more than twice the range apart cannot both fit in one circle of that
                    // radius; 4 * r2 is (2 * range) squared.
                    if (d.fastSqrMagnitude > 4 * r2)
                        continue;

                    Vec3 half = d * LFixed.half;
                    // By Pythagoras, r² = |half|² + h², so h is how far each candidate lies
                    // sideways from the pair's midpoint. E.g. entities 2 apart with range 2:
                    // |half| is 1 and h is √3.
                    LFixed h = (r2 - half.fastSqrMagnitude).sqrt;

                    Vec3 right = half.Right();
                    Vec3 left = -right;

                    // Both directions are normalized before being scaled by h, so the sideways
                    // offset length comes from h alone.
                    right.NormalizeWithoutY();
                    left.NormalizeWithoutY();

                    // Candidates are the midpoint (cj + half) shifted by h to either side.
                    Vec3 p1 = cj + half + right * h;
                    Vec3 p2 = cj + half + left * h;

                    vec3PossibilityList.Add(p1);
                    vec3PossibilityList.Add(p2);
                }
            }

            Vec3 bestPos = Vec3.zero;
            int bestCount = 0;
            for (int i = 0, data_misTotalCount = vec3PossibilityList.Count; i < data_misTotalCount; i++)
            {
                Vec3 id = vec3PossibilityList[i];
                int matchCount = 0;
                for (int j = 0, data_misTotalCount2 = vec3CenterList.Count; j < data_misTotalCount2; j++)
                {
                    Vec3 jd = vec3CenterList[j];
                    // LFixed._01 is added to r2 so the two entities that define a candidate, which
                    // sit exactly range away, still count despite fixed-point rounding.
                    if ((id - jd).fastSqrMagnitude < r2 + LFixed._01)
                        matchCount++;
                }
                // Strict greater-than keeps the earliest candidate when counts tie.
                if (matchCount > bestCount)
                {
                    bestPos = id;
                    bestCount = matchCount;
                }
            }

            KAOEChooseResult result;
            result.bestPos = bestPos;
            result.bestCount = bestCount;
            return result;
        }

        /// <summary>
        /// Must be called before Scane. It takes a circle from the KCircleInfo pool, sets its
        /// radius and resets its transform. OBSTACLE makes obstacle and team tags block, and
        /// SUNKFENCE makes sunken tags block.
        /// </summary>
        public void ScanePrepare(bool OBSTACLE, bool SUNKFENCE, LFixed radius, LFixed step)
        {
            Scane_Step = step;
            Scane_Checker = KCircleInfo.Get();
            Scane_Checker.radius = radius;
            Scane_Checker.mLogicTransform.position = Vec3.zero;
            Scane_Checker.mLogicTransform.rotation = Rot.identity;
            Scane_Checker.mLogicTransform.localScale = Vec3.one;
            Scane_OBSTACLE = OBSTACLE;
            Scane_SUNKFENCE = SUNKFENCE;
        }

        /// <summary>
        /// Returns the pooled circle and drops the reference; call it once the Scane calls are
        /// done.
        /// </summary>
        public void ScaneOver()
        {
            Scane_Checker.Release();
            Scane_Checker = null;
        }

        public bool Scane(Vec3 point1, Vec3 point2)
        {
            // Starts as passable because OnScane writes false only when it meets a blocking
            // contact.
            Scane_IsPass = true;
            KernalCache.Instance.Phys.Scane(Scane_Checker, point1, point2, mOnScane, Scane_Step);
            return Scane_IsPass;
        }

        private System.Func<KPhys.ContentList, Vec3, bool> mOnScane
        {
            get
            {
                if (_mOnScane == null)
                {
                    _mOnScane = new System.Func<KPhys.ContentList, Vec3, bool>(OnScane);
                }
                return _mOnScane;
            }
        }

        /// <summary>
        /// Handles one contact list from the sweep. A type 6 entity sets the result to passable and
        /// returns false straight away, skipping the remaining contacts in that list, even if an
        /// earlier callback had marked the path blocked. WALL and EDGE always block. OBSTACLE,
        /// TEAM_A and TEAM_B block only when Scane_OBSTACLE is set, and SUNKEN only when
        /// Scane_SUNKFENCE is set. Other tags are ignored. Returns true only on a blocking contact.
        /// </summary>
        private bool OnScane(KPhys.ContentList L, Vec3 point)
        {
            for (int i = 0, data_misTotalCount = L.Count; i < data_misTotalCount; ++i)
            {
                KPhys.Content c = L[i];
                KTrigger trigger = c.Target;
                if (trigger == null)
                    continue;
                if (trigger.Entity != null && trigger.Entity.EntityType == 6)
                {
                    Scane_IsPass = true;
                    return false;
                }
                switch (trigger.Tag)
                {
                    case DRALEBEX.E_TagI.WALL:
                    case DRALEBEX.E_TagI.EDGE:
                        Scane_IsPass = false;
                        return true;
                    case DRALEBEX.E_TagI.OBSTACLE:
                    case DRALEBEX.E_TagI.TEAM_A:
                    case DRALEBEX.E_TagI.TEAM_B:
                        if (Scane_OBSTACLE)
                        {
                            Scane_IsPass = false;
                            return true;
                        }
                        break;
                    case DRALEBEX.E_TagI.SUNKEN:
                        if (Scane_SUNKFENCE)
                        {
                            Scane_IsPass = false;
                            return true;
                        }
                        break;
                }
            }
            return false;
        }

        /// <summary>
        /// Only records the disposed flag; repeat calls return early.
        /// </summary>
        public void Dispose()
        {
            if (mDispose)
                return;
            mDispose = true;
        }
    }
}
