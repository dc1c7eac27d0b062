using System.Collections.Generic;
using proto;

namespace DRALEBEX
{
    /// <summary>
    /// 战斗统计：场景组件，记录一局中每个英雄和每个队伍的数据（伤害、治疗、击杀、死亡、经验、
    /// 技能使用、占点、运车、补给、炮台）。Team ids are 0 (A) and 1 (B); everything is kept in
    /// plain ints and fixed-point values so that two runs of the same frames agree.
    /// </summary>
    public class KBattleReport : KGameSceneComponent
    {
        /// <summary>
        /// 一个英雄的统计
        /// </summary>
        public class HeroRecord
        {
            public int ID;
            public int Damage;
            public int DamageHero;
            public int DamageTower;
            public int DamageSupply;
            public int Damaged;
            public int Heal;
            public int Healed;
            public int TalentHeal;
            public int Kill;
            public int Death;
            public int LastKill;
            public int ContinueKill;
            public int MultiKill;
            public int KillNoBooth;
            public int Exp;
            public int SkillUseCount;
            public int OccupyFrame;
            public int SupplyUse;
            public int SupplyDestroy;
            /// <summary>
            /// Talent choices in the order they were learned; duplicates are kept.
            /// </summary>
            public List<int> Talents = new List<int>();
        }

        /// <summary>
        /// 一个队伍的统计
        /// </summary>
        public class TeamRecord
        {
            public int BastionDamaged;
            public int BastionDestroyed;
            public int SupplyHealed;
            public int CarMoves;
            public int BossBorn;
            /// <summary>
            /// Fixed-point, like the other ratios and times, so repeated runs of the same frames
            /// agree.
            /// </summary>
            public LFixed OccupyRatio;
            public int OccupyWin;
        }

        public int TeamOccupyTotalFrame;
        public int TeamCarOrBossTotalTime;
        public int TeamADeadCount;
        public int TeamBDeadCount;
        public LFixed GameTime;
        public LFixed OccupyTime;
        /// <summary>
        /// 三路推塔模式的统计
        /// </summary>
        public KThreeRoadModeReport mThreeRoadModeReport = new KThreeRoadModeReport();

        private Dictionary<int, HeroRecord> mHeroes = new Dictionary<int, HeroRecord>();
        /// <summary>
        /// There are always exactly two teams; GetTeam maps any id other than 0 to index 1.
        /// </summary>
        private TeamRecord[] mTeams = new TeamRecord[] { new TeamRecord(), new TeamRecord() };
        /// <summary>
        /// Makes Dispose idempotent; a second call does nothing.
        /// </summary>
        private bool mDisposed = false;

        public override int Type
        {
            get { return E_KGameSceneComponentType.KBattleReport; }
        }

        public override bool NeedUpdate
        {
            // Never updated per frame; all data arrive through the report calls below.
            get { return false; }
        }

        public override void Start()
        {
        }

        public override void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            // Only hero records are cleared; team records and totals keep their values.
            mHeroes.Clear();
        }

        /// <summary>
        /// 一条统计项：id为统计类型，param为队伍序号（队伍ID加一）或塔的序号
        /// </summary>
        public static GameStatItem GetItemData(RoundStatItemId id, int value, uint param)
        {
            GameStatItem item = new GameStatItem();
            item.id = id;
            item.value = value;
            item.param = param;
            return item;
        }

        public HeroRecord GetHero(int id)
        {
            HeroRecord r;
            // A record is made on first use, so reporting any id creates an entry for it.
            if (!mHeroes.TryGetValue(id, out r))
            {
                r = new HeroRecord();
                r.ID = id;
                mHeroes.Add(id, r);
            }
            return r;
        }

        private TeamRecord GetTeam(int teamID)
        {
            // Any id other than 0, including -1, counts as team B.
            return mTeams[teamID == 0 ? 0 : 1];
        }

        private static int TeamOf(int entityID)
        {
            KernalEntity e = KernalCache.Instance.EntitiesManager.FindEntityByID(entityID);
            // -1 when the entity is gone or has no model; such records count toward neither team's
            // deaths.
            return e != null && e.Model != null ? e.Model.TeamID : -1;
        }

        public void HurtInfoReport(KSkillInfo skillInfo, KernalEntity defender, int value)
        {
            if (skillInfo != null && skillInfo.Parent != null)
            {
                // Damage is credited to the skill owner. With no owner, only the defender's side
                // is counted.
                HeroRecord r = GetHero(skillInfo.Parent.ID);
                r.Damage += value;
                if (defender != null)
                {
                    switch (defender.EntityType)
                    {
                        case E_KernalEntityType.HERO:
                            r.DamageHero += value;
                            break;
                        case E_KernalEntityType.BASTION:
                            r.DamageTower += value;
                            break;
                        case E_KernalEntityType.SUPPLY:
                            r.DamageSupply += value;
                            break;
                    }
                }
            }
            if (defender != null && defender.Model != null)
            {
                // Damage taken is recorded for every defender with a model, towers and supplies
                // included, so records are made for them too.
                GetHero(defender.Model.ID).Damaged += value;
            }
        }

        public void CureInfoReport(KSkillInfo skillInfo, KernalEntity defender, int value, bool isSuckBlood)
        {
            if (skillInfo != null && skillInfo.Parent != null)
            {
                GetHero(skillInfo.Parent.ID).Heal += value;
            }
            if (defender != null && defender.Model != null)
            {
                GetHero(defender.Model.ID).Healed += value;
            }
        }

        public void CureTalentReport(int id, int value)
        {
            GetHero(id).TalentHeal += value;
        }

        public void BastionHurt(int teamID, KernalEntity attacker, int value)
        {
            GetTeam(teamID).BastionDamaged += value;
        }

        public void DestroyBastion(int teamID)
        {
            GetTeam(teamID).BastionDestroyed++;
        }

        public void DestroySupply(int killerID)
        {
            GetHero(killerID).SupplyDestroy++;
        }

        public void SupplyUse(int id)
        {
            GetHero(id).SupplyUse++;
        }

        public void SupplyAddHp(int teamID, int value)
        {
            GetTeam(teamID).SupplyHealed += value;
        }

        public void UseSkill(int id, int skillID)
        {
            GetHero(id).SkillUseCount++;
        }

        public void LearnTalent(int id, int selection)
        {
            GetHero(id).Talents.Add(selection);
        }

        public void ExpInfo(int id, int addExpMode, int exp, int addExp)
        {
            // Exp holds the latest total, not a sum of the added amounts.
            GetHero(id).Exp = exp;
        }

        /// <summary>
        /// 英雄的击杀/死亡数变化后，刷新该英雄的记录和两队的死亡总数
        /// </summary>
        public void HeroKillInfo(int id, KKillInfo killInfo)
        {
            HeroRecord r = GetHero(id);
            // Totals are copied, not added, so a repeated report of the same state changes
            // nothing.
            r.Kill = killInfo.TotalKilledCount;
            r.Death = killInfo.TotalDeadCount;
            r.LastKill = killInfo.LastKilledCount;
            r.ContinueKill = killInfo.ContinueKillCount;
            // MultiKill keeps the highest multi-kill seen in the battle.
            if (killInfo.MultiplyKillCount > r.MultiKill)
            {
                r.MultiKill = killInfo.MultiplyKillCount;
            }
            // Dead counts are rebuilt from all records on every call, looking up each record's
            // team now. An entity that is gone drops out of both totals.
            TeamADeadCount = 0;
            TeamBDeadCount = 0;
            foreach (var item in mHeroes.Values)
            {
                int team = TeamOf(item.ID);
                if (team == 0)
                    TeamADeadCount += item.Death;
                else if (team == 1)
                    TeamBDeadCount += item.Death;
            }
        }

        /// <summary>
        /// 击杀了没有助攻的英雄
        /// </summary>
        public void KillHeroNoBooth(KernalEntityModel killer)
        {
            GetHero(killer.ID).KillNoBooth++;
        }

        public void AddValidOccupyFrame(List<int> entityIDs)
        {
            // The team total gains one frame per call even when entityIDs is empty. An id listed
            // twice gets two frames.
            TeamOccupyTotalFrame++;
            for (int i = 0, c = entityIDs.Count; i < c; ++i)
            {
                GetHero(entityIDs[i]).OccupyFrame++;
            }
        }

        public void OccupyPointSuccess(int winTeamID)
        {
            GetTeam(winTeamID).OccupyWin++;
        }

        public void OccupyFinished(int winTeamID, LFixed teamARatio, LFixed teamBRatio, LFixed time)
        {
            // Index 0 is team A and 1 is team B; both are overwritten on each call.
            mTeams[0].OccupyRatio = teamARatio;
            mTeams[1].OccupyRatio = teamBRatio;
            OccupyTime = time;
        }

        public void MoveCar(int winTeamID)
        {
            GetTeam(winTeamID).CarMoves++;
        }

        public void GetCarTime(int time)
        {
            // Overwrites the field that AddBossTotalTime counts up one at a time.
            TeamCarOrBossTotalTime = time;
        }

        public void BossBornReport(int teamID)
        {
            GetTeam(teamID).BossBorn++;
        }

        public void AddBossTotalTime()
        {
            TeamCarOrBossTotalTime++;
        }

        public void CalculateBattleReportData(LFixed gameTime)
        {
            GameTime = gameTime;
        }
    }
}
