/*
 * Tracks an entity's level and experience and applies level-table stats when the level changes.
 * AddExp adds experience and raises the level by one when Exp passes MaxExp. It then notifies
 * PromotionInfo and reloads stats through ResetProperties. KExpConfigMap builds, once, a lookup
 * from (hero id, level) to the X_PromotionProperty rows that ResetProperties reads.
 */
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KExpInfo : KProperty
    {
        /// <summary>
        /// Levels run from 1 to 6.
        /// </summary>
        public const int MAX_LEVEL = 6;//最高的升级限制

        private int mCurTalentLevel = 1;

        /// <summary>
        /// While this is true, AddExp ignores all input.
        /// </summary>
        public bool IsPause;

        public int Level { get { return mCurTalentLevel; } private set { mCurTalentLevel = value; } }

        /// <summary>
        /// Top means level 6 with a full bar. Below level 6 the bar never counts as top.
        /// </summary>
        public bool TopLevel { get { return Level == MAX_LEVEL && this.Exp >= this.MaxExp; } }

        /// <summary>
        /// Sets the first threshold from the X_Promotion row of the next level; at level 1 that is
        /// row 2.
        /// </summary>
        public void Init()
        {
            MaxExp = TBL.X_Promotion.Data.map[Level + 1].exp;//X_Promotion表的exp值是从1开始的.(x_promotion表有7级1-6为随机升级项,7级为恒定属性增加)
        }

        public int Exp
        {
            get;
            private set;
        }
        public int MaxExp
        {
            get;
            private set;
        }

        public void SetMaxExp(int maxExp)
        {
            this.MaxExp = maxExp;
        }

        /// <summary>
        /// 剩余经验
        /// </summary>
        public int LeftExp
        {
            get
            {
                return (this.MaxExp - this.Exp);
            }
        }

        public LFixed LeftPercent
        {
            get
            {
                return Fix.ToFix(MaxExp - Exp) / MaxExp;
            }
        }

        /// <summary>
        /// At most one level is gained per call, and only when Exp is strictly greater than MaxExp.
        /// Leftover experience carries over. Example: at level 2 with Exp 90 and MaxExp 100, adding
        /// 20 gives Exp 110, so the entity reaches level 3 with Exp 10 and MaxExp taken from row 4.
        /// </summary>
        public void AddExp(int exp, int addExpMode)
        {
            if (IsPause)
            {
                return;
            }

            if (!TopLevel)
            {
                Exp += exp;
                KGameScene currentScene = KGameScene.Current;
                if (currentScene != null && currentScene.mBattleReport != null)
                {
                    currentScene.mBattleReport.ExpInfo(Parent.ID, addExpMode, Exp, exp);//add exp
                }
                //满了
                if (this.Exp > this.MaxExp)
                {
                    //可以升级了
                    int curTalentLv = Level;
                    Level++;

                    // On reaching level 6, Exp and MaxExp are left unchanged, so the bar stays
                    // full and TopLevel becomes true.
                    if (Level < MAX_LEVEL)
                    {
                        Exp = Exp - MaxExp;
                        MaxExp = TBL.X_Promotion.Data.map[Level + 1].exp;
                    }
                    // Level 7 arises only from an overflow while already at level 6 with a bar not
                    // yet full. It is clamped back to 6, and SetTalentLev is skipped.
                    bool isTop = Level > MAX_LEVEL;

                    //最高级别了
                    Level = isTop ? MAX_LEVEL : Level;
                    if (isTop == false)
                    {
                        int key = Parent.ID;
                        SetTalentLev(key);
                    }

                    // Stats reload on every level step, including the clamped one at level 6.
                    ResetProperties();
                }
            }
        }
        void SetTalentLev(int entityId)
        {
            KernalCache cache = KernalCache.Instance;
            KEntityManager mgr = cache.EntitiesManager;
            KernalEntity entity = mgr.FindEntityByID(entityId);
            if (entity != null)
            {
                entity.Model.PromotionInfo.OnLevUp();
            }
        }

        //修改属性值
        //升到新的级别后，需要重新设置属性值
        public void ResetProperties()
        {
            //从天赋配表中读取数据，并重新设置属性值
            var map = KernalCache.Instance.ExpConfigMap.GetMap();
            // Four lookups run in order: (hero id, Level), (hero id, 1), (1001, Level) and (1001,
            // 1). If none exists, config stays null and no stat changes.
            int id = this.Parent.ConfigData.HeroConfig.id;
            //优先从精灵升级表中获取数据,如果精灵ID升级表中没有，则取3级默认表,如果3级默认表中还不存在则匹配1001
            var key = new IntXY { x = id, y = Level };
            TBL.X_PromotionProperty.Data.Values config = null;

            //精灵表id - 等级 - 在xpromotionproperty.Values表中的data
            if (!map.TryGetValue(key, out config))
            {
                key.y = 1;
                if (!map.TryGetValue(key, out config))
                {
                    key.x = 1001;
                    key.y = Level;
                    if (!map.TryGetValue(key, out config))
                    {
                        key.y = 1;
                        map.TryGetValue(key, out config);
                    }
                }
            }

            if (config != null)
            {
                Parent.SpeedData.mBaseSpeed = Fix.ToFix(config.speed);

                //处理血量变化，需要看看升级多了多少，然后只增加多出来的那部分血量
                LFixed oldBaseTotal = Parent.HP.GetBaseTotal();
                Parent.HP.SetBaseTotal(Fix.ToFix(config.hp));
                // Only a rise in base HP is added to current HP, and not while dead. Base 1000
                // rising to 1200 adds 200; a decrease leaves current HP alone.
                LFixed added = Parent.HP.GetBaseTotal() - oldBaseTotal;
                if (added > 0 && !Parent.HP.IsDead)
                {
                    Parent.HP.Current += added;
                }

                //升级导致攻击力变化（三级升至5级带来属性增加）
                Parent.LevelPorperty.SetAtkIncRatio(Fix.ToFix(config.atk_inc_ratio));

                Parent.PDefenseInfo.SetTalentDefRatio(Fix.ToFix(config.def));//提升的百分比或数值(防止受到的伤害比例)

                //治疗加成
                if (Parent.CureInfo != null)
                {
                    Parent.CureInfo.SetCureIncRatio(Fix.ToFix(config.cure_inc_ratio));
                }

                //普通攻击力变化
                Parent.LevelPorperty.SetNormalAtkIncRatio(Fix.ToFix(config.normal_atk_inc_ratio));
                Parent.LevelPorperty.SetSkillAtkIncRatio(Fix.ToFix(config.skill_atk_inc_ratio));

                //离线状态中恢复血量
                Parent.LevelPorperty.SetRecoverOffPlay(Fix.ToFix(config.recover_off_play) / LFixed._10000);

                if (Parent.CriticleInfo != null)
                {
                    // Init replaces the crit base values, while rune and extra crit bonuses stay.
                    Parent.CriticleInfo.Init(config.cr_rand, config.cr_pow);
                }

                //Dps增加
                Parent.Dps.SetLevelVal(Fix.ToFix(config.dps_inc_ratio));
            }
        }
    }

    public class KExpConfigMap
    {
        private Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> sMap;

        public KExpConfigMap()
        {

        }

        /// <summary>
        /// Built on the first call and reused afterwards, so later table changes are not picked up.
        /// </summary>
        public Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values> GetMap()
        {
            if (sMap == null)
            {
                sMap = new Dictionary<IntXY, TBL.X_PromotionProperty.Data.Values>();
                var list = TBL.X_PromotionProperty.Data.list;
                for (int i = 0, imax = list.Count; i < imax; ++i)
                {
                    var data = list[i];
                    IntXY key = new IntXY { x = data.heroID, y = data.level };
                    // Dictionary.Add throws on a duplicate (heroID, level) pair, so the table must
                    // hold each pair only once.
                    sMap.Add(key, data);
                }
            }

            return sMap;
        }
    }
}
