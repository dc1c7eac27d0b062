/*
 * Holds one talent's table row and attaches the passive behaviours it can grant. Init copies type,
 * param, param string and value from the X_Talent table, keeping Value as read and LValue as Value
 * divided by 100. Each nested handler registers with the owner entity's notifier when constructed,
 * reacts to one message by healing, adding a buff, cutting cooldowns or adding power, and
 * unregisters in Dispose. The Create/Remove pairs keep at most one handler of each kind. Release
 * calls Reset, which disposes all of them, before returning the instance to the pool.
 */
using System.Collections.Generic;

namespace DRALEBEX
{

    public class K_E_TalentType
    {
        // 使目标被治疗的效果降低
        public const int DECREASE_TARGET_CURE_EFFECT = 1;
        // 重装上阵（技能cd减少）
        public const int RELOAD_MORE_QUICKLY = 2;
        // 开火能手 -- 增加普攻伤害
        public const int INCREASE_NORMAL_ATK = 3;
        // 心向自由 -- 解除被控制的效果
        public const int EASE_TRAPPED_EFFECT = 4;
        // 神枪手 －－ 增加远程攻击者防御
        public const int INCREASE_RANGE_ATK_DEF = 5;
        // 陷阵之志 -- 增加近战防御
        public const int INCREASE_NORMAL_ATK_DEF = 6;
        // 铁血之躯 -- 增加生命上限
        public const int INCREASE_MAX_HP = 7;
        // 药物过量 -- 击杀单位时回复生命
        public const int RESUME_HP_WHEN_KILL = 8;
        // 全天候吃药 -- 增加被治疗量
        public const int INCREASE_CURE_EFFECT = 9;
        // 医者之心 -- 普通攻击时治疗友方
        public const int CURE_WHEN_NORMAL_ATK = 10;
        // 王命旗手 －－ 为周围友方提供更多的防御值和治疗效果
        public const int INCREASE_ARMOR_AND_CURE_EFFECT = 11;
        // 暴走本能 -- 增加移动速度
        public const int INCREASE_SPEED = 12;
        // 战略指挥 -- 增加大招伤害，回复能量获取速度
        public const int INCREASE_ULTIMATE_SKILL_PW_RESUME_SPEED = 13;
        // 时不待我 -- 降低技能CD
        public const int DECREASE_SKILL_CD = 14;
        // 主力射手 -- 增加角色攻击
        public const int INCREASE_ATK = 15;
        // 枪械专家 -- 增加攻击速度
        public const int INCREASE_ATK_SPEED = 16;
        // 运筹帷幄 -- 增加暴击率
        public const int INCREASE_CR_RAND = 17;
        // 灭顶之灾 -- 增加暴击伤害
        public const int INCREASE_CR_POW = 18;
        // 神速射击 -- 增加散射枪型的攻击距离
        public const int INCREASE_FIRE_RANGE = 19;
        // 以一敌百－−增加炸弹buff持续时间
        public const int INCREASE_BUFF_DURATION = 20;
        // 精密枪械 -- 增加大招能量上限
        public const int INCREASE_MAX_POWER = 21;
        // 全力以赴 -- 提高被动技能中增益效果的触发概率
        public const int INCREASE_X_POWER_B = 22;
        public const int MODIFY_BUFF_VALUE = 23; // 修改一个Buff的数值
        public const int INCREASE_BUFF_SUCK_RATIO = 24; //触发氙气时在自身 吸取 持续性伤害的比例
        public const int INCREASE_DAMAGE_TO_SHIELD = 25; // 对屏障造成额外伤害
        public const int REDUCE_SKILL_CD = 26; // 增益类大招 -- 减少技能CD
        public const int RECOVER_POWER_FIX_VALUE = 27; // 战场上个人能量以固定值恢复
        public const int MODIFY_SKILL_VALUE = 28; // 减少某技能伤害，以$1 减少，具体值为 减少之后的 预乘值
        public const int NEAR_STRONGHOLD_ADD_BUFF = 29; // 根据配置的据点以及效果值进行添加buff
        public const int MODIFY_RANGE_H_W = 30; // 修改技能范围
        public const int ADD_BUFF_TAG = 31; // 对待添加的Buff添加Tag，用于解决猎人的被动只在作用时触发，且不能循环触发
        public const int TIME_ADD_EXP_PERSENT = 32;
        public const int SUMMON_INCREASE_MAX_HP = 33;// 与最草的召唤物有关,最草的召唤物
        public const int LIMIT_HP_ADD_DAMAGE = 34; //当前生命值越高，增加伤害值就越高最大为某个值
        public const int KILL_INCREASE_SPEED = 35;
        public const int CHANGE_EFFECT_TIME = 36; // 影响处于生效时间中的Buff的持续时间
        public const int SUMMON_COUNT = 38; //影响召唤物的数量
        public const int ADD_SKILL_SELECT_RADIUS_WIDTH = 39;//增加技能选择目标的范围
        public const int ADD_BUFF = 40;//弃用
        public const int CHANGE_BUFF_OVERLYING_COUNT = 41; //增加Buff的叠加4层
        public const int RESUME_HP_WHEN_JOIN_KILL = 42; // 携带该天赋的玩家，可以就战场上击杀的非召唤物的单位
        public const int SUPPORT_VALUE = 43;
        public const int CHANGE_MAX_POWER = 44; //提高技能大招上限,增加 param![=1] % X
    }

    public class K_E_TalentStrongHoldType
    {
        //BOSS
        public const int BOSS = 1;
        //运输车
        public const int CAR = 2;
        //据点
        public const int POINT = 3;
    }

    public class KTalentInfo : KProperty, System.IDisposable
    {
        private int mTalentType; // E_TalentType
        private int mParam;
        private string mParamString;
        /// <summary>
        /// Value scaled down by 100 and exposed as LValue; the heal and cure handlers use it as a
        /// ratio.
        /// </summary>
        private LFixed mValue;
        private int mID;
        public int HpElementIndex;
        public LFixed LValue { get { return mValue; } }
        /// <summary>
        /// The raw table value in fixed point; the cooldown and power handlers use this unscaled
        /// form.
        /// </summary>
        public LFixed Value { get; private set; }
        public int ValueType { get; private set; }
        /// <summary>
        /// The row from the last successful Init; AddSkillSelectRadius reads its paramString
        /// directly.
        /// </summary>
        private TBL.X_Talent.Data.Values mOriginRecord;

        public int TalentType { get { return mTalentType; } }
        public int Param { get { return mParam; } }

        public string ParamString { get { return mParamString; } }

        /// <summary>
        /// Parses the param string again on every read, splitting on commas.
        /// </summary>
        public List<int> ParamList
        {
            get
            {
                return KernalCache.Instance.SplitManager.GetListInt(mParamString, ',');
            }
        }

        public int ID { get { return mID; } }

        /// <summary>
        /// SetID and SetValue overwrite what Init loaded; SetValue replaces LValue only and leaves
        /// Value untouched, so the heal handlers see the new number but the cooldown and power
        /// handlers do not.
        /// </summary>
        public void SetID(int id)
        {
            mID = id;
        }

        public void SetValue(LFixed val)
        {
            mValue = val;
        }

        bool mReleased;
        bool mDisposed;
        /// <summary>
        /// Each handler field is null until its Create method runs and is set back to null when
        /// disposed.
        /// </summary>
        KPassiveDecreaseCureEffect mPassiveLogic;
        KPassiveResumeHpWhenKill mPassiveKill;
        KPassiveResumeHpWhenJoinKill mPassiveJoinKill;
        KPassiveAddBuffWhenKill mAddBuffWhenKill;
        KPassiveReduceCD mReduceCD;
        KPassiveRecoverPower mRecoverPower;

        /// <summary>
        /// Disposes and clears every handler so all notifier registrations end; Release calls it
        /// before pooling.
        /// </summary>
        public override void Reset()
        {
            if (mPassiveLogic != null)
            {
                mPassiveLogic.Dispose();
                mPassiveLogic = null;
            }
            if(mPassiveKill != null)
            {
                mPassiveKill.Dispose();
                mPassiveKill = null;
            }

            if (mPassiveJoinKill != null)
            {
                mPassiveJoinKill.Dispose();
                mPassiveJoinKill = null;
            }

            if (mReduceCD != null)
            {
                mReduceCD.Dispose();
                mReduceCD = null;
            }
            if (mRecoverPower != null)
            {
                mRecoverPower.Dispose();
                mRecoverPower = null;
            }
            if (mAddBuffWhenKill != null)
            {
                mAddBuffWhenKill.Dispose();
                mAddBuffWhenKill = null;
            }
        }

        /// <summary>
        /// Clears the released flag so a pooled instance can be released again. When talentID is
        /// not in the table, nothing else changes, so a reused instance keeps the fields of its
        /// last talent.
        /// </summary>
        public void Init(int talentID)
        {
            mReleased = false;
            var data = TBL.X_Talent.Data.map;
            if (data.TryGetValue(talentID, out mOriginRecord))
            {
                this.Value = Fix.ToFix(this.mOriginRecord.value);
                this.ValueType = this.mOriginRecord.valueType;
                // Dividing by LFixed._100 turns the table value into a ratio: 15 becomes 0.15.
                this.mValue = (this.Value) / LFixed._100;
                mParam = mOriginRecord.param;
                mParamString = mOriginRecord.paramString;
                mTalentType = mOriginRecord.talent_type;
                mID = mOriginRecord.id;

            }
            else
            {
            }
        }

        /// <summary>
        /// Reset runs before pooling so every handler unregisters; the flag stops a second call
        /// from putting the same instance in the pool twice.
        /// </summary>
        public void Release()
        {
            if (mReleased == false)
            {
                Reset();
                mReleased = true;
                KernalCache.Instance.PoolManager.KTalentInfo_Pool.Put(this);
            }
        }

        /// <summary>
        /// Each Create method builds its handler only if none exists, so repeated calls do not
        /// register a second observer; the matching Remove disposes the handler and clears the
        /// field so a later Create builds a fresh one.
        /// </summary>
        public void CreateDecreaseCureEffect()
        {
            if(mPassiveLogic == null)
            {
                mPassiveLogic = new KPassiveDecreaseCureEffect(this);
            }
        }

        public void RemoveDecreaseCureEffect()
        {
            if(mPassiveLogic != null)
            {
                mPassiveLogic.Dispose();
                mPassiveLogic = null;
            }
        }
        public void CreateIncreaseHpWhenKill()
        {
            if(mPassiveKill == null)
            {
                mPassiveKill = new KPassiveResumeHpWhenKill(this);
            }
        }
        public void RemoveIncreaseHpWhenKill()
        {
            if (mPassiveKill != null)
            {
                mPassiveKill.Dispose();
                mPassiveKill = null;
            }
        }

        public void CreateIncreaseHpWhenJoinKill()
        {
            if (mPassiveJoinKill == null)
            {
                mPassiveJoinKill = new KPassiveResumeHpWhenJoinKill(this);
            }
        }
        public void RemoveIncreaseHpWhenJoinKill()
        {
            if (mPassiveJoinKill != null)
            {
                mPassiveJoinKill.Dispose();
                mPassiveJoinKill = null;
            }
        }

        public void CreateAddBuffWhenKill()
        {
            if (mAddBuffWhenKill == null)
            {
                mAddBuffWhenKill = new KPassiveAddBuffWhenKill(this);
            }
        }
        public void RemoveAddBuffWhenKill()
        {
            if (mAddBuffWhenKill != null)
            {
                mAddBuffWhenKill.Dispose();
                mAddBuffWhenKill = null;
            }
        }

        //  1:增加 param% X
        //  2:param % X + Y
        //  3:param % X
        public void CreateKPassiveReduceCD()
        {
            if(mReduceCD == null)
            {
                mReduceCD = new KPassiveReduceCD(this);
            }
        }
        public void RemoveKPassiveReduceCD()
        {
            if(mReduceCD != null)
            {
                mReduceCD.Dispose();
                mReduceCD = null;
            }
        }
        //  1:增加 param% X
        //  2:param % X + Y
        //  3:param % X
        public void CreateRecoverPower()
        {
            if(mRecoverPower == null)
            {
                mRecoverPower = new KPassiveRecoverPower(this);
            }
        }
        public void RemoveRecoverPower()
        {
            if(mRecoverPower != null)
            {
                mRecoverPower.Dispose();
                mRecoverPower = null;
            }
        }

        /// <summary>
        /// Base disposal runs first; then, on the first call only, the cure-effect handler is
        /// disposed.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
            if (mDisposed == false)
            {
                mDisposed = true;
                if (mPassiveLogic != null)
                {
                    mPassiveLogic.Dispose();
                    mPassiveLogic = null;
                }
            }
        }

        /// <summary>
        /// Looks up the skill whose ID is Param. Only when the param string parses into exactly two
        /// fixed values does it set the first as the skill's selection radius and the second as its
        /// width. The result is false whether or not anything was set.
        /// </summary>
        public bool AddSkillSelectRadius()
        {
            var s = Parent.SkillStatusInfo.GetSkillInfoBySkillID(Param);
            if (s != null)
            {
                var values = SimpleSingleton<VMCache>.Instance.SplitManager.GetListLFixed(mOriginRecord.paramString, ',');
                if (values.Count == 2)
                {
                    s.TalentSelectRadius = Fix.ToFix(values[0]);
                    s.TalentSelectWidth = Fix.ToFix(values[1]);
                }
            }
            return false;
        }

        /// <summary>
        /// Registers for message "17"; each time, on the entity passed as the message parameter, it
        /// replaces buff 9003 with a fresh copy carrying this talent's value and duration.
        /// </summary>
        public class KPassiveDecreaseCureEffect : System.IDisposable, IObserver
        {
            bool mDisposed;
            KTalentInfo mParent;
            const int BUFF_ID = 9003;
            public KPassiveDecreaseCureEffect(KTalentInfo ti)
            {
                mParent = ti;

                // The owner is mParent.Parent, so the talent must already belong to a model whose
                // entity has a notifier before any handler is built.
                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Regist("17", this);
            }

            /// <summary>
            /// Guarded by mDisposed, so a second Dispose does not call Remove on the notifier
            /// again; every handler in this file follows the same pattern.
            /// </summary>
            public void Dispose()
            {
                if (mDisposed == false)
                {
                    mDisposed = true;
                    FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                    Notifier.Remove("17", this);

                }
            }

            void OnNormalAtkHurt(ref EventArgumentsF e)
            {
                KernalEntity se = e.param as KernalEntity;
                KernalEntityModel m = se.Model;
                KBuffData Info = m.AllBuffs;

                // Removing first keeps a single copy on the target, and re-adding sets its
                // duration anew on every message.
                Info.RemoveByID(BUFF_ID);

                Info.AddBuffWithoutSkillInfo(BUFF_ID, ExecuteBeforeAddBuff);

            }

            /// <summary>
            /// TargetValue is LValue*100 truncated, which gives back roughly the table value (30
            /// gives 30); the duration is Param/1000, so Param 2500 gives 2.5.
            /// </summary>
            void ExecuteBeforeAddBuff(KOpBuff buff)
            {
                buff.IsUseTargetValue = true;
                buff.TargetValue = (int)(this.mParent.LValue * 100);
                buff.SetBuffDuring(Fix.ToFix(mParent.Param) / LFixed._1000);

            }

            public void OnMessage(ref EventArgumentsF e)
            {
                OnNormalAtkHurt(ref e);
            }
        }

        /// <summary>
        /// Handles message "8" the same way KPassiveResumeHpWhenJoinKill handles "19": the heal
        /// amount is base total HP times LValue.
        /// </summary>
        public class KPassiveResumeHpWhenKill : IObserver
        {
            bool mDisposed;
            KTalentInfo mParent;

            LFixed mKillAddHpValue = LFixed.zero;
            public KPassiveResumeHpWhenKill(KTalentInfo ti)
            {
                mParent = ti;

                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Regist("8", this);
            }

            public void Dispose()
            {
                if (mDisposed == false)
                {
                    mDisposed = true;
                    FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                    Notifier.Remove("8", this);

                }
            }

            /// <summary>
            /// Reads the owner's HP on each message, so the heal follows the owner's base total at
            /// that moment.
            /// </summary>
            void OnKillSomeone(ref EventArgumentsF e)
            {
                KernalEntityModel taskParentData = mParent.Parent;
                KHpInfo tpCurrentHp = taskParentData.HP;
                LFixed tpCurrentHpValue = tpCurrentHp.Current;

                // Computed before the buff is added because KillSomeoneAddBuffHandle copies it
                // into the buff's target value; base total 1500 with LValue 0.1 gives 150.
                mKillAddHpValue = tpCurrentHp.GetBaseTotal() * mParent.LValue;

                taskParentData.AllBuffs.AddBuffWithoutSkillInfo(30008, KillSomeoneAddBuffHandle);

                KGameScene processor = KGameScene.Current;
                // A dead or full-HP owner, or a missing scene or report, skips only the report;
                // buff 30008 has already been added by then.
                if (processor != null && processor.mBattleReport != null && taskParentData != null)
                {
                    KResurgenceInfo resurgenceInfo = taskParentData.ResurgenceInfo;
                    if (resurgenceInfo.IsDead)
                    {
                        return;
                    }
                    if (taskParentData.HP.IsFull)
                    {
                        return;
                    }
                    processor.mBattleReport.CureTalentReport(taskParentData.ID, (int)mKillAddHpValue);
                }
            }

            /// <summary>
            /// Sets IsUseTargetValue and stores the heal amount truncated to int, so 150.9 becomes
            /// 150.
            /// </summary>
            void KillSomeoneAddBuffHandle(KOpBuff buff)
            {
                buff.IsUseTargetValue = true;
                buff.TargetValue = (int)mKillAddHpValue;
            }

            public void OnMessage(ref EventArgumentsF e)
            {
                OnKillSomeone(ref e);
            }
        }

        /// <summary>
        /// Registers for "JOIN_KILL"; on each message it asks the current action root to add the
        /// buff whose ID is Param to the owner entity.
        /// </summary>
        public class KPassiveAddBuffWhenKill : IObserver
        {
            bool mDisposed;
            KTalentInfo mParent;

            public KPassiveAddBuffWhenKill(KTalentInfo ti)
            {
                mParent = ti;

                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Regist("JOIN_KILL", this);
            }

            public void Dispose()
            {
                if (mDisposed == false)
                {
                    mDisposed = true;
                    FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                    Notifier.Remove("JOIN_KILL", this);

                }
            }

            void OnKillSomeone(ref EventArgumentsF e)
            {
                KernalEntityModel taskParentData = mParent.Parent;
                KActionRoot.Current.AddBuff(mParent.Param, taskParentData.Entity, null, null, true);
            }

            public void OnMessage(ref EventArgumentsF e)
            {
                OnKillSomeone(ref e);
            }
        }

        /// <summary>
        /// Registers for "14"; on each message it cuts the cooldown of every owned skill whose ID
        /// is listed in the comma-separated param string.
        /// </summary>
        public class KPassiveReduceCD : IObserver
        {
            bool mDisposed;
            KTalentInfo mParent;
            LFixed mKillAddHpValue = LFixed.zero;

            public KPassiveReduceCD(KTalentInfo ti)
            {
                mParent = ti;
                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Regist("14", this);
            }

            public void Dispose()
            {
                if (mDisposed == false)
                {
                    mDisposed = true;
                    FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                    Notifier.Remove("14", this);
                }
            }

            void OnReduceSkillCD(ref EventArgumentsF e)
            {
                KernalEntityModel tpOwnerData = mParent.Parent;
                // mSkills may contain null slots, which the inner loop skips; each listed ID is
                // checked against every slot.
                KSkillActionList[] mSkillList = tpOwnerData.SkillStatusInfo.mSkills;

                // The param string is split again on each message; an empty list changes nothing.
                List<int> idList = KernalCache.Instance.SplitManager.GetListInt(mParent.ParamString, ',');

                if (idList.Count > 0)
                {
                    for (int i = 0, count = idList.Count; i < count; i++)
                    {
                        int specialID = idList[i];
                        for (int j = 0, jcount = mSkillList.Length; j < jcount; j++)
                        {
                            KSkillActionList skill = mSkillList[j];
                            if (skill == null)
                            {
                                continue;
                            }
                            // ValueType 2 reduces the cooldown by a ratio and 3 by a fixed time,
                            // both using the unscaled Value; any other type leaves the cooldown
                            // alone. An ID listed twice is reduced twice.
                            if (skill.Context.SkillID == specialID)
                            {
                                if (mParent.ValueType == 2)
                                {
                                    skill.Context.CD.ReduceCdTimeRatio(mParent.Value);
                                }
                                else if (mParent.ValueType == 3)
                                {
                                    skill.Context.CD.ReduceCdFixTime(mParent.Value);
                                }
                            }
                        }
                    }
                }
            }

            public void OnMessage(ref EventArgumentsF e)
            {
                OnReduceSkillCD(ref e);
            }
        }

        /// <summary>
        /// Registers for "15"; each message adds Value to the power entry that Param selects, if
        /// there is one.
        /// </summary>
        public class KPassiveRecoverPower : IObserver
        {
            bool mDisposed;
            KTalentInfo mParent;
            LFixed mKillAddHpValue = LFixed.zero;

            public KPassiveRecoverPower(KTalentInfo ti)
            {
                mParent = ti;

                FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                Notifier.Regist("15", this);
            }

            public void Dispose()
            {
                if (mDisposed == false)
                {
                    mDisposed = true;
                    FastNotifier Notifier = mParent.Parent.Entity.KNotifier;
                    Notifier.Remove("15", this);

                }
            }

            /// <summary>
            /// The power entry comes from SkillStatusInfo.GetPowerInfo(Param); a null entry or
            /// missing skill info leaves power unchanged.
            /// </summary>
            void OnRecoverPower(ref EventArgumentsF e)
            {
                KernalEntityModel taskParentData = mParent.Parent;
                KHpInfo tpCurrentHp = taskParentData.HP;
                LFixed tpCurrentHpValue = tpCurrentHp.Current;

                if (taskParentData != null && taskParentData.SkillStatusInfo != null)
                {
                    var skillInfo = taskParentData.SkillStatusInfo.GetPowerInfo(mParent.Param);
                    if (skillInfo != null)
                    {
                        skillInfo.AddCurrent(mParent.Value);
                        // Clamps at Max: current 90, Value 20 and Max 100 end at 100.
                        if (skillInfo.Current > skillInfo.Max)
                        {
                            skillInfo.SetCurrent(skillInfo.Max);
                        }
                    }
                }

            }

            public void OnMessage(ref EventArgumentsF e)
            {
                OnRecoverPower(ref e);
            }
        }
    }
}
