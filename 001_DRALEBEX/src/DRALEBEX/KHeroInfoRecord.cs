/*
 * Per-hero battle statistics: kill, damage, healing, rating-experience and score totals, plus a
 * per-skill record table. InitSkills must run before UseSkill, SkillHit, SkillCure and
 * SkillCureTeammate, which look up SkillList. Some methods update only the skill record, some only
 * the hero totals and SkillCure both, so hero totals and per-skill totals are kept separately.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;

    public class KHeroInfoRecord : KProperty
    {
        public TBL.X_Hero.Data.Values HeroConfig;

        public int EntityID;

        public int TeamID;

        public int SkinID;

        public int TalentLevel;

        public int KillCount;

        public int DeadCount;

        public int AssistCount;

        public int MaxContinueKill;

        public int MaxMultiplyKill;

        public int CureTotal;

        public int AddHpTotal;

        public int HurtTotal;

        public int HitTotal;

        public int HitHeroTotal;

        public int HitBastionTotal;

        public int HitSupplyTotal;

        public int trdtDamageToMainTower;

        public int SupplyDestoryCount;

        public int CureTeamateTotal;

        public int killNoBoothCount;

        /// <summary>
        /// Appended by TalentLearn, with duplicates kept.
        /// </summary>
        public List<int> TalentLearnList = new List<int>();

        public bool isMVP = false;

        public int HeroScore = 0;

        public bool isKing = false;

        public int expKillHero = 0;    // 英雄评价界面 用（杀英雄经验加成)

        public int expAssist = 0;     // 英雄评价界面 用（助攻英雄经验加成)

        public int expTime = 0;        // 英雄评价界面 用（存活时间长加成)

        public int expOccupy = 0;      // 英雄评价界面 用（占领行军车经验加成)

        public int expOccupied = 0;    // 英雄评价界面 用（打断敌人占领行军车经验加成)

        public int expDestroySupply = 0; // 英雄评价界面 用（摧毁炮台经验加成)

        public int expKillBoss = 0;    // 英雄评价界面 用（击杀黑骑士 经验加成)

        public int expTotal = 0;       // 英雄评价界面 用（经验总计)

        public int rate = 0;           // 英雄评价界面 用（评级)

        public List<uint> RuneList = new List<uint>();

        public int doubleKillCount = 0;     //  双杀次数

        public int tripleKillCount = 0;     //  三杀次数

        public int quadraKillCount = 0;     //  四杀次数

        public int pentaKillCount = 0;      //  五杀次数

        public int legendaryCount = 0;      //  统治次数 

        public int personalOccupyFrame = 0;     //  在场上占领行军车获得的积分

        public int personalCarOrBossFrame = 0;  //  在场上击杀Boss获得的积分

        public int personalOccupyScore = 0;     //  在场上完成占领3KM获得的积分

        public int DestroyBastionCount; // 摧毁炮台统计结算
        
        public int BossCount; // 击杀Boss统计结算

        public int MoveCarSuccess; //移动行军车占领成功分数
        
        public int OccupyPointCount; // 占领据点统计结算
        /// <summary>
        /// 英雄皮肤卡牌
        /// </summary>
        public List<int> CardList = null;
        
        /// <summary>
        /// 技能记录
        /// </summary>
        public XDictionary<int, KHeroSkillRecord> SkillList = null;
    
        public KHeroInfoRecord()
        {
           
        }
  
        /// <summary>
        /// Builds a new table with one record per skill, keyed by its config id. Calling it again
        /// replaces the old table and its counts.
        /// </summary>
        public void InitSkills(KSkillInfo[] skills)
        {
            SkillList = new XDictionary<int, KHeroSkillRecord>();
            for (int i = 0, m_TalentLevel = skills.Length; i < m_TalentLevel; i++)
            {
                KSkillInfo skill = skills[i];
                TBL.X_Skill.Data.Values configValues = skill.Record;
                KHeroSkillRecord record = new KHeroSkillRecord();
                record.Config = configValues;
                SkillList.Add(configValues.id, record);
            }
        }
        
        public void UseSkill(int skillID)
        {
            // skillID must be a config id from InitSkills; nothing is counted if the lookup yields
            // null.
            KHeroSkillRecord skillRecord = SkillList[skillID];
            if(skillRecord != null)
                skillRecord.UseCount++;
        }

        public void SkillHit(int skillID , int hitValue , KernalEntity defender)
        {
            KernalEntity defenderEntity = defender;
            if(defenderEntity != null)
            {
                KHeroSkillRecord skillRecord = SkillList[skillID];
                if(skillRecord != null)
                {
                    // Only the skill record changes here. For example, two hits of 50 on a hero
                    // give HitCount 2 and HitHeroTotal 100. Supply and bastion hits add to their
                    // own totals without counting a hit, and other entity types are ignored.
                    if(defenderEntity.EntityType == E_KernalEntityType.SUPPLY)
                    {
                        skillRecord.HitSupplyTotal += hitValue;
                    }
                    else if (defenderEntity.EntityType == E_KernalEntityType.BASTION)
					{
						skillRecord.HitBastionTotal += hitValue;
					}
                    //只有英雄和大野猪
                    else if (defenderEntity.EntityType == E_KernalEntityType.BOSS || defenderEntity.EntityType == E_KernalEntityType.HERO)
                    {
                        skillRecord.HitCount = skillRecord.HitCount + 1;
                        skillRecord.HitHeroTotal += hitValue;
                    }
                }
            }
        }

        public void SkillCure(int skillPos, int cureValue)
        {
            // skillPos is used as the SkillList key, like the skill IDs in the other methods.
            KHeroSkillRecord skillRecord = SkillList[skillPos];
            // Each cure counts as one hit and adds to both the skill's total and the hero's total.
            skillRecord.HitCount++;
            skillRecord.CureTotal += cureValue;
            this.CureTotal += cureValue;
        }

        public void SkillCureTeammate(int skillPos, int cureValue)
        {
            KHeroSkillRecord skillRecord = SkillList[skillPos];
            // Only the hero-level CureTeamateTotal grows; per-skill totals stay unchanged.
            CureTeamateTotal += cureValue;
        }

        public void TalentLearn(int talentID)
        {
            TalentLearnList.Add(talentID);
        }

        public void AddHp(int addHp)
        {
            this.AddHpTotal += addHp;
        }

        public void Hurt(int hurtValue)
        {
            this.HurtTotal += hurtValue;
        }
    }
}
