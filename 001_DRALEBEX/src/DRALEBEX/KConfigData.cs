/*
 * Holds per-entity properties, each a KProperty, that combat logic reads and adjusts: hero table
 * rows and effect resource paths, critical hits, a short list of recently healed entities, defense
 * and attack-speed values, and buff-driven state checks. The classes do not call each other.
 * KCriticleInfo, KDPSInfo and KEntityStateInfo reach the entity's buffs either through the buff
 * list passed in or through Parent. They answer by scanning buffs of given E_BuffType values at
 * the moment of the call. Values are kept as LFixed, converted from ints and table fields with
 * Fix.ToFix. Several setters are fed from outside; KExpInfo.ResetProperties, for one, pushes
 * level-table values into these classes.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Hero configuration for one entity: the hero table row, the matching resource-extension row,
    /// the arena mode row and a strength value taken from the hero row.
    /// </summary>
    public class KConfigData : KProperty
    {
        public TBL.X_Hero.Data.Values HeroConfig = null;

        public TBL.X_HeroResExt.Data.Values HeroExtRecord = null;

        /// <summary>
        /// Fixed-point copy of the hero row's strength_power_percent. SetHeroConfig sets it and
        /// Reset returns it to zero.
        /// </summary>
        public LFixed StrengthPower = LFixed.zero;

        //竞技场配置表
        public TBL.X_Mode.Data.Values PVPRecord = null;

        /// <summary>
        /// Stores the row, then looks up the extension row by the row's game_model. When game_model
        /// has no entry, HeroExtRecord is left as it was, so the effect path properties keep using
        /// the earlier record or keep returning empty.
        /// </summary>
        public void SetHeroConfig(TBL.X_Hero.Data.Values heroConfig)
        {
            this.HeroConfig = heroConfig;
            string gameModel = heroConfig.game_model;
            Dictionary<string, TBL.X_HeroResExt.Data.Values> map = TBL.X_HeroResExt.Data.map;
            if (map.ContainsKey(gameModel))
            {
                HeroExtRecord = map[gameModel];
            }
            StrengthPower = Fix.ToFix(HeroConfig.strength_power_percent);
        }

        public void SetPVPRecordConfig(TBL.X_Mode.Data.Values PVPRecord)
        {
            this.PVPRecord = PVPRecord;
        }

        /// <summary>
        /// 重生特效1的资源路径
        /// </summary>
        public string BornEffectResPath1
        {
            // Every effect path property follows this pattern. With no extension row it returns an
            // empty string; otherwise it returns GameConfig.GetHeroExtResPath built from the row's
            // name and one of its effect fields.
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.born_effect1);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 重生特效2的资源路径
        /// </summary>
        public string BornEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.born_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// 待机特效1的资源路径
        /// </summary>
        public string IdleEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.idle_effect1);
                }
                return string.Empty;
            }
        }

        public string IdleEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.idle_effect2);
                }
                return string.Empty;
            }
        }
        public string DeadEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.dead_effect1);
                }
                return string.Empty;
            }
        }
        public string DeadEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.dead_effect2);
                }
                return string.Empty;
            }
        }

        public string ReliveEffectResPath1
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.relive_effect1);
                }
                return string.Empty;
            }
        }

        public string ReliveEffectResPath2
        {
            get
            {
                if (HeroExtRecord != null)
                {
                    return GameConfig.GetHeroExtResPath(HeroExtRecord.name, HeroExtRecord.relive_effect2);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Runs the base reset first, then clears the hero row and the strength value.
        /// HeroExtRecord and PVPRecord keep their values.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            HeroConfig = null;
            StrengthPower = LFixed.zero;
        }
    }

    //暴击系统
    public class KCriticleInfo : KProperty
    {
        /// <summary>
        /// Base crit chance in percent points, which Cal compares against a roll of NextInt % 100.
        /// It starts at 0 and Init replaces it.
        /// </summary>
        public int mRand
        {
            get;
            set;
        }

        /// <summary>
        /// Base crit multiplier in percent, so 200 doubles the hit and 150 gives one and a half
        /// times.
        /// </summary>
        public int mPow
        {
            get;
            set;
        }

        //额外增加的概率

        public int mRandAdd;

        /// <summary>
        /// mRandAdd and mPowAdd are running totals changed here by the Add and Remove pairs.
        /// Undoing an Add needs a Remove with the same amount.
        /// </summary>
        public int mPowAdd;

        //符文提供的概率
        public LFixed RuneRand = LFixed.zero;

        /// <summary>
        /// RuneRand and RunePow are kept on the percent scale: the Set methods multiply the given
        /// fraction by 100 before adding it.
        /// </summary>
        public LFixed RunePow = LFixed.zero;

        public KBuffData mBuffList;

        public KCriticleInfo(KBuffData list)
        {
            mRand = 0;
            mPow = 200;//表示2倍伤害
            mBuffList = list;
        }

        //额外的概率
        public void AddRand(int rand)
        {
            mRandAdd += rand;
        }

        public void RemoveRand(int rand)
        {
            mRandAdd -= rand;
        }




        public void AddPow(int pow)
        {
            mPowAdd += pow;
        }
        public void RemovePow(int pow)
        {
            mPowAdd -= pow;
        }

        /// <summary>
        /// Adds rather than replaces: calling it twice with 0.05 leaves RuneRand at 10, not 5.
        /// </summary>
        public void SetRuneRand(LFixed value)
        {
            RuneRand += value * Fix.ToFix(100);
        }

        public void SetRunePow(LFixed value)
        {
            RunePow += value * Fix.ToFix(100);
        }

        //当前暴击的伤害
        public LFixed CurrentPow
        {
            // Sum of the base, rune and extra multipliers. With mPow 200, RunePow 25 and mPowAdd
            // 15 it is 240, which is 2.4 times damage.
            get
            {
                return mPow + RunePow + mPowAdd;
            }
        }

        //当前暴击的机率
        public LFixed CurrentRand
        {
            // Sum of the base, rune and extra chance, on the same 0 to 100 scale that Cal compares
            // against.
            get
            {
                return mRand + RuneRand + mRandAdd;
            }
        }

        public KCriticleInfo Init(int rand, int pow)
        {
            mRand = rand;
            mPow = pow;
            return this;
        }

        /// <summary>
        /// Makes one crit check for a damage value. The rounded chance and multiplier are raised by
        /// the instant_value of every BeginCriticalHit and BeginCriticalHit_Damage buff present at
        /// this call. A roll is then drawn from the shared KernalCache random source, so each call
        /// advances that sequence. Example: chance 30, multiplier 200, originValue 150; a roll of
        /// 17 returns 150 * 200 / 100 = 300, and a roll of 45 returns 150.
        /// </summary>
        public int Cal(int originValue)
        {
            int rand = CurrentRand.round;
            int POW = CurrentPow.round;

            //暴击被动技能增加概率和伤害
            XFragmentList<KOpBuff> mBeginCriticalHit = mBuffList.GetBuffByType(E_BuffType.BeginCriticalHit);
            XFragmentList<KOpBuff> mBeginCritical_DamageHit = mBuffList.GetBuffByType(E_BuffType.BeginCriticalHit_Damage);

            // Several buffs of one type all stack. Null entries and buffs without mBuffInfo are
            // skipped.
            if (mBeginCriticalHit != null && mBeginCriticalHit != null && mBeginCriticalHit.Count > 0)
            {
                //可能有多个同类的buff存在
                for (var i = 0; i < mBeginCriticalHit.Count; i++)
                {
                    KOpBuff buff = mBeginCriticalHit[i];
                    if (buff == null || buff.mBuffInfo == null) continue;
                    rand += buff.mBuffInfo.instant_value;
                }
            }

            if (mBeginCritical_DamageHit != null && mBeginCritical_DamageHit != null && mBeginCritical_DamageHit.Count > 0)
            {
                //可能有多个同类的buff存在
                for (var i = 0; i < mBeginCritical_DamageHit.Count; i++)
                {
                    KOpBuff buff = mBeginCritical_DamageHit[i];
                    if (buff == null || buff.mBuffInfo == null) continue;
                    POW += buff.mBuffInfo.instant_value;
                }
            }


            // Because rand is compared with >=, a chance of 0 still crits on a roll of 0, and a
            // chance of 99 or more crits on every non-negative roll.
            int pobability = KernalCache.Instance.Random.NextInt % 100;
            if (rand >= pobability)
            {
                // Integer math: the product is formed before dividing, so 7 * 150 / 100 gives 10
                // and the fraction is dropped.
                return (originValue * POW) / 100;
            }
            else
            {
                return originValue;
            }

        }
    }

    //幻刺增幅系统
    public class KCureInfo : KProperty
    {
        /// <summary>
        /// Window length in frames. An entry stays in the list while the current frame is no more
        /// than 80 past the frame at which it was last refreshed.
        /// </summary>
        public const int TIME_DURING = 80;

        //注意有可能重复加上buff,而每次加上buff的时间会导致刷新最后的时间一样，从而另外一个会被及时回收了
        private List<KernalEntity> mCureList = new List<KernalEntity>(5);
        /// <summary>
        /// Parallel to mCureList: index i holds the frame at which the entity at index i was last
        /// added or refreshed. Both lists must always be changed together.
        /// </summary>
        private List<int> mCureFrame = new List<int>(5);
        //持续的时间要记录一下,到了时间才能真正的收回来

        //偏差的值
        private LFixed mCureIncRatio = LFixed.zero;

        /// <summary>
        /// Walks backwards so that RemoveAt does not shift entries not yet checked, then returns
        /// the internal list itself. A caller that keeps the list sees later changes to it.
        /// Example: an entry refreshed at frame 100 is kept at frame 180 and dropped at frame 181.
        /// </summary>
        public List<KernalEntity> GetList()
        {
            int frame = FrameInfo.CurFrame;
            //先切割掉不属于这个时间范围内的值
            for (int i = mCureList.Count - 1; i > -1; --i)
            {
                int value = mCureFrame[i];
                if (frame - value > TIME_DURING)
                {
                    mCureFrame.RemoveAt(i);
                    mCureList.RemoveAt(i);
                }
            }
            return mCureList;
        }

        /// <summary>
        /// Records that an entity was healed at the current frame. A linear search keeps each
        /// entity only once: a repeat call refreshes its frame, which restarts its 80-frame window,
        /// instead of adding a second entry.
        /// </summary>
        public void Cure(KernalEntity entity)
        {
            //寻找数组中的值
            //需要去重复，只能如此，一次技能buff可以叠加
            int entityIndex = -1;
            if (mCureList.Count > 0)
            {
                for (int i = mCureList.Count - 1; i >= 0; i--)
                {
                    if (mCureList[i] == entity)
                    {
                        entityIndex = i;
                        break;
                    }
                }
            }
            if (entityIndex >= 0)
            {
                mCureFrame[entityIndex] = FrameInfo.CurFrame;
            }
            else
            {
                mCureList.Add(entity);
                mCureFrame.Add(FrameInfo.CurFrame);
            }
        }

        /// <summary>
        /// Ratio set from the level table through SetCureIncRatio. Nothing in this class applies
        /// it.
        /// </summary>
        public LFixed CureIncRatio
        {
            get
            {
                return mCureIncRatio;
            }
        }

        public void SetCureIncRatio(LFixed val)
        {
            mCureIncRatio = val;
        }
    }

    //防御力&护甲
    public class KDefenseInfo : KProperty
    {
        //根据主角自己的属性值
        public int mBaseDefense;

        //根据主角自己的被动技能
        public LFixed RuneDefense { get; private set; }

        /// <summary>
        /// Accumulates rune defense on each call. This class has no matching method that takes it
        /// away.
        /// </summary>
        public void AddRuneDefense(LFixed value)
        {
            RuneDefense += value;
        }

        //天赋系统百分比增加值
        public LFixed mTalentDefRatio { get; private set; }

        public void SetTalentDefRatio(LFixed val)
        {
            mTalentDefRatio = val;
        }

        /// <summary>
        /// Comes from SetTalentDefRatio, which KExpInfo.ResetProperties calls with the level row's
        /// def value.
        /// </summary>
        public LFixed Current
        {
            get
            {
                return mTalentDefRatio;
            }
        }
    }

    //每个幻刺定义一个DPS值
    public class KDPSInfo : KProperty
    {
        /// <summary>
        /// Current sums the level, talent, rune and card parts. Each setter replaces its part whole
        /// rather than adding to it.
        /// </summary>
        public LFixed mTalentVal { get; private set; }
        public LFixed mLevelVal;
        public LFixed mRuneVal { get; private set; }
        public LFixed mCardVal { get; private set; }

        /// <summary>
        /// The base value is added only in GetDPSValue. CalCD leaves it out and works from Current
        /// alone.
        /// </summary>
        public LFixed mBaseVal;//角色的DPS基础值

        /// <summary>
        /// CalCD treats any bonus below this threshold as zero, and that includes every negative
        /// bonus.
        /// </summary>
        private LFixed _0001 = Fix.ToFix(0.0001);

        public KDPSInfo()
        {
            mTalentVal = LFixed.zero;
        }

        public void SetLevelVal(LFixed val)
        {
            mLevelVal = val;
        }
        public void SetTalentVal(LFixed val)
        {
            mTalentVal = val;
        }
        public void SetRuneVal(LFixed val)
        {
            mRuneVal = val;
        }
        public void SetCardVal(LFixed val)
        {
            mCardVal = val;
        }

        /// <summary>
        /// The bonus without the base: the four setter-fed parts added together. Both GetDPSValue
        /// and CalCD start from it.
        /// </summary>
        public LFixed Current
        {
            get
            {
                return mTalentVal + mRuneVal + mCardVal + mLevelVal;
            }
        }

        /// <summary>
        /// Buff values are in thousandths: an AttackAction value of 200 adds 0.2 and a Slowness
        /// value of 300 takes away 0.3. The result starts from the base value plus Current.
        /// </summary>
        public LFixed GetDPSValue()
        {
            // Trace: base 1, Current 0.2, one INCREASE_DPS buff of 200 and one DECREASE_SPEED buff
            // of 300 give 1 + 0.2 + 0.2 - 0.3 = 1.1. No floor is applied, so enough slowness can
            // bring the result to zero or below.
            LFixed Dps = mBaseVal + Current;
            // Buffs are read through Parent, so Parent must be set before this runs.
            KBuffData buffData = Parent.AllBuffs;

            XFragmentList<KOpBuff> highDpsBuff = buffData.GetBuffByType(E_BuffType.INCREASE_DPS);//攻速提升
            if (highDpsBuff != null && highDpsBuff.Count > 0)//可以在x2上下浮动
            {
                for (int i = 0; i < highDpsBuff.Count; i++)
                {
                    KOpBuff buff = highDpsBuff[i];
                    if (buff == null) continue;
                    //buff上可能存在多个加速
                    Dps += Fix.ToFix(buff.mBuffValue) / LFixed._1000;
                }
            }
            XFragmentList<KOpBuff> lowDpsBuff = buffData.GetBuffByType(E_BuffType.DECREASE_SPEED);//减速
            if (lowDpsBuff != null && lowDpsBuff.Count > 0)//只能1x的上下浮动
            {
                for (int i = 0; i < lowDpsBuff.Count; i++)
                {
                    KOpBuff buff = lowDpsBuff[i];
                    if (buff == null) continue;
                    // Null buff entries are skipped in both loops, and every remaining buff of a
                    // type counts.
                    Dps -= Fix.ToFix(buff.mBuffValue) / LFixed._1000;
                }
            }
            return Dps;
        }

        //获取对应下cd的变化值
        public LFixed CalCD(LFixed baseCD)
        {
            // Starts from Current without mBaseVal and adds INCREASE_DPS buffs the same way
            // GetDPSValue does. DECREASE_SPEED buffs, however, are turned into a product of (1 -
            // value / 1000) factors.
            LFixed dps = Current;
            KBuffData buffData = Parent.AllBuffs;

            XFragmentList<KOpBuff> highDpsBuff = buffData.GetBuffByType(E_BuffType.INCREASE_DPS);//攻速提升
            if (highDpsBuff != null && highDpsBuff.Count > 0)//可以在x2上下浮动
            {
                for (int i = 0; i < highDpsBuff.Count; i++)
                {
                    KOpBuff buff = highDpsBuff[i];
                    if (buff == null) continue;
                    dps += Fix.ToFix(buff.mBuffValue) / LFixed._1000;
                }
            }

            LFixed mul = LFixed.one;
            XFragmentList<KOpBuff> lowDpsBuff = buffData.GetBuffByType(E_BuffType.DECREASE_SPEED);//减速
            if (lowDpsBuff != null && lowDpsBuff.Count > 0)//只能1x的上下浮动
            {
                for (int i = 0; i < lowDpsBuff.Count; i++)
                {
                    KOpBuff buff = lowDpsBuff[i];
                    if (buff == null) continue;
                    // Two slow buffs of 200 and 500 give mul = 0.8 * 0.5 = 0.4, so slowness alone
                    // makes the cooldown 2.5 times longer.
                    mul *= LFixed.one - Fix.ToFix(buff.mBuffValue) / LFixed._1000;
                }
            }

            // The clamp keeps the (dps + 1) factor at one or more. A negative bonus therefore
            // never lengthens the cooldown beyond what mul alone gives.
            if (dps < _0001)
            {
                dps = LFixed.zero;
            }

            // Example: baseCD 10 and Current 0.2, plus one INCREASE_DPS buff of 300, gives dps
            // 0.5. One DECREASE_SPEED buff of 200 gives mul 0.8. The result is 10 / (1.5 * 0.8) =
            // 10 / 1.2, about 8.33.
            return baseCD / (((dps + LFixed.one) * mul));
        }
    }

    //用来存储一个英雄实体的状态
    public class KEntityStateInfo : KProperty
    {
        /// <summary>
        /// Maps a skill id to the parsed list of buff types under which that skill may be used.
        /// CanUseInControl fills it lazily, and nothing here clears it.
        /// </summary>
        private XDictionary<int, List<int>> mCanRemoveControlBuffDic;

        public bool RendererEnabled = true;

        public KEntityStateInfo()
        {
            mCanRemoveControlBuffDic = new XDictionary<int, List<int>>();
        }

        /// <summary>
        /// False when there is no HP property, when the entity is really dead, or when any of six
        /// control buff types is present. With no buff list at all, only the HP check applies.
        /// </summary>
        public bool Controllable
        {
            get
            {
                //是否可控制，比如是否是强制控制的，是不能自动移动的
                if (Parent.HP == null || Parent.HP.IsRealDead)
                {
                    return false;
                }
                if (Parent.AllBuffs != null)
                {
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.Sleep))
                    {
                        return false;
                    }
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.Frozen))
                    {
                        return false;
                    }
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.DIZZ))
                    {
                        return false;
                    }
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.StrongControl))
                    {
                        return false;
                    }
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.BLOW_FLY_BUFF))
                    {
                        return false;
                    }
                    if (Parent.AllBuffs.HasBuffType(E_BuffType.BLOW_DRAG_BUFF))
                    {
                        return false;
                    }
                }
                return true;
            }
        }

        /// <summary>
        /// Each flag below is one HasBuffType query on Parent.AllBuffs at call time. Nothing is
        /// cached, so the answer follows buffs added or removed during the frame.
        /// </summary>
        public bool Dizzy
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.DIZZ);
            }
        }

        public bool BlowFly
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.BLOW_FLY_BUFF);
            }
        }

        public bool BlowDrag
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.BLOW_DRAG_BUFF);
            }
        }

        public bool CanAttack
        {
            get
            {
                return !Parent.AllBuffs.HasBuffType(E_BuffType.CANNOT_ATTACK);
            }
        }

        public bool Invincible
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.INVINCIBLE);
            }
        }

        public bool InvincibleHit
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.INVINCIBLE_HIT);
            }
        }

        public bool CtrlResistance
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.CTRL_RESISTANCE);
            }
        }

        /// <summary>
        /// 免疫状态
        /// </summary>
        public bool Immune
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.IMMUNE);
            }
        }

        /// <summary>
        /// Takes the first SpecialValue buff and returns its table instant value as
        /// BuffInstantValueHelper resolves it for this entity. It returns -1 when there is no such
        /// buff or the buff has no record. RotateValue does the same with SlogYaw.
        /// </summary>
        public int Roll
        {
            get
            {
                KOpBuff buffInfo = Parent.AllBuffs.GetFirstBuffByType(E_BuffType.SpecialValue, true);

                if (buffInfo == null || buffInfo.mBuffInfo == null)
                {
                    return -1;
                }

                return BuffInstantValueHelper.GetBuffTableInstantValue(buffInfo.mBuffInfo, Parent.Entity);
            }
        }

        public int RotateValue
        {
            get
            {
                KOpBuff buffInfo = Parent.AllBuffs.GetFirstBuffByType(E_BuffType.SlogYaw, true);

                if (buffInfo == null || buffInfo.mBuffInfo == null)
                {
                    return -1;
                }

                return BuffInstantValueHelper.GetBuffTableInstantValue(buffInfo.mBuffInfo, Parent.Entity);
            }
        }

        /// <summary>
        /// An entity that ResurgenceInfo reports as not alive can never be locked, whatever its
        /// buffs. Otherwise only CantSetTarget blocks locking.
        /// </summary>
        public bool Lockable
        {
            get
            {
                if (!Parent.ResurgenceInfo.IsAlive) return false;

                return !Parent.AllBuffs.HasBuffType(E_BuffType.CantSetTarget);
            }
        }

        //眩晕：就是不能动了且不能被选中

        //眩晕
        public bool Vertigo
        {
            // Same query as Dizzy, so the two always agree.
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.DIZZ);
            }
        }

        //恐怖：就是强制自动移动，同时有可能不能选中
        public bool Fear
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.FEAR);
            }
        }

        //强制逃离
        public bool Escape
        {
            get
            {
                return Parent.AllBuffs.HasBuffType(E_BuffType.ESCAPE);
            }
        }

        //强制逃离buff
        public KOpBuff EscapeBuff
        {
            // Returns the buff itself rather than a flag, so callers can read its data. Escape
            // only tests whether it is present.
            get
            {
                return Parent.AllBuffs.GetFirstBuffByType(E_BuffType.ESCAPE, false);
            }
        }

        //烟雾弹
        public bool SmokeShellState
        {
            get
            {
                //烟雾弹将导致当前 不可被攻击,自己现在是通过技能接行动将自己设置为真的不可被选中
                return Parent.AllBuffs.HasBuffType(E_BuffType.HIDING) || Parent.AllBuffs.HasBuffType(E_BuffType.StealthIngore);
            }
        }

        /// <summary>
        /// 打断技能是否能在控制盒子中使用
        /// 备注:若使用的是card表现,若用的是skill则会读取skill表
        /// </summary>
        /// <param name="skillId"></param>
        /// <param name="buffType"></param>
        /// <returns></returns>
        public bool CanUseInControl(int skillId, int buffType)
        {
            // The allowed-type list is looked up once per skill and cached. The buffType test runs
            // against it on every call.
            bool isCan = false;
            List<int> inControlBuff = null;

            if (mCanRemoveControlBuffDic.ContainsKey(skillId))
            {
                inControlBuff = mCanRemoveControlBuffDic[skillId];
            }
            else
            {
                #region 找到Card表现试图
                // The card search runs first, so a SteadInControllerBuff card effect for this
                // skill takes precedence over the skill table's can_use_in_control.
                string skillIdStr = string.Empty;
                if (Parent != null && Parent.CardInfo != null && Parent.CardInfo.Cards != null)
                {
                    var cards = Parent.CardInfo.Cards;
                    for (int i = 0, count = cards.Count; i < count; ++i)
                    {
                        var oneCard = cards[i];

                        if (oneCard == null || oneCard.CERecordList == null) continue;

                        for (int j = 0; j < oneCard.CERecordList.Count; j++)
                        {
                            var ceSingleData = oneCard.CERecordList[j];

                            if (ceSingleData.fn_type == (long)E_CardEffect.SteadInControllerBuff &&
                                ceSingleData.card_effect_for_string != string.Empty && skillId == ceSingleData.skill_id)
                            {
                                skillIdStr = ceSingleData.card_effect_for_string;
                                // This break leaves only the inner loop. A matching record on a
                                // later card therefore replaces one found on an earlier card.
                                break;
                            }
                        }
                    }
                }

                // Falls back to the skill table only when no card supplied a string.
                if (skillIdStr == string.Empty)
                {
                    KSkillInfo skillInfo = Parent.SkillStatusInfo.FindSkillInfoByID(skillId);
                    if (skillInfo != null)
                    {
                        skillIdStr = skillInfo.Record.can_use_in_control;
                    }
                }
                #endregion

                #region Cache control skill list.
                // Only a non-empty string is cached. For a skill with no config, both searches run
                // again on every call.
                if (skillIdStr != string.Empty)
                {
                    inControlBuff = KSkillInfo.CreateSkillListByConfig(skillIdStr);
                    // The parsed list is copied before caching, so the cache holds a list of its
                    // own.
                    inControlBuff = new List<int>(inControlBuff);
                    mCanRemoveControlBuffDic.Add(skillId, inControlBuff);
                }
                #endregion
            }

            // A null or empty list gives false, so a skill without config cannot be used under any
            // control buff.
            if (inControlBuff != null && inControlBuff.Count > 0 && inControlBuff.Contains(buffType))
            {
                isCan = true;
            }
            return isCan;
        }
    }
}
