/*
 * Tracks the current and maximum value of one power slot that an entity's skills draw on. Attached
 * power logics drive its regeneration and reload. Add keeps at most one logic of each kind.
 * OnUpdate clamps the current value and ticks the logics flagged for per-frame updates, and those
 * logics call AddCurrent, SetCurrent and SwitchAutoResumeMode. Hurt, cure, hit and kill events
 * look up a per-hero table row through a static map built once, and pass its A/B pair to the
 * matching logic. Consume spends power and dispatches command "5", which the skill-level reload
 * logic uses to interrupt a reload.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KSkillPowerInfo : IUpdateItemLogic
    {
        /// <summary>
        /// Created on first access through Notifier.
        /// </summary>
        FastNotifier mNotifier;
        public FastNotifier Notifier
        {
            get
            {
                if (mNotifier == null)
                {
                    mNotifier = new FastNotifier();
                }
                return mNotifier;
            }
        }
        #region 属性
        public int PowerID { get; set; }
        public KSkillStatusInfo mParent { get; set; }

        /// <summary>
        /// Skills that draw on this slot. The time logic checks them each frame and pauses
        /// regeneration while one of them fires.
        /// </summary>
        public List<KSkillInfo> mOwner = new List<KSkillInfo>();
        /// <summary>
        /// Static cache of X_Power rows grouped by hero id. It is shared by every instance and
        /// filled once by Map.
        /// </summary>
        static Dictionary<int, List<TBL.X_Power.Data.Values>> sMap;
        #region 威力

        LFixed mCurrent = LFixed.zero;
        LFixed mMax = LFixed.zero;

        /// <summary>
        /// 基础威力
        /// </summary>
        public LFixed BaseValue = LFixed.zero;

        /// <summary>
        /// 卡牌属性
        /// </summary>
        public LFixed CardValue = LFixed.zero;

        /// <summary>
        /// 天赋属性
        /// </summary>
        public LFixed TalentValue = LFixed.zero;

        /// <summary>
        /// 护盾加成
        /// </summary>
        public LFixed ShieldValue = LFixed.zero;

        #region 重装填

        /// <summary>
        /// 重装填等级
        /// </summary>
        public LFixed mReload = LFixed.zero;

        /// <summary>
        /// 重装填时间
        /// </summary>
        public LFixed mReloadTime = LFixed.zero;

        #endregion
        /// <summary>
        /// 百分比值 - 威力的百分比
        /// </summary>
        public LFixed Percent
        {
            get
            {
                // Current divided by Max, clamped to 0..1. For example, 30 of 120 gives 0.25.
                LFixed ret = LFixed.one * mCurrent / Max;
                ret = LFixed.Clamp(ret, LFixed.zero, LFixed.one);
                return ret;
            }
        }

        /// <summary>
        /// Cleared by Consume, so the full-power audio in OnUpdate plays again each time the slot
        /// refills.
        /// </summary>
        public bool IsShowFullPowerAudio { get; set; } = false;
        public bool IsFullPower
        {
            get { return mCurrent >= Max; }
        }

        public LFixed Current { get { return mCurrent; } }
        public void AddCurrent(LFixed value)
        {
            // Adds only while below Max, then caps at Max. With current 90, max 100 and an add of
            // 25, the result is 100.
            if (mCurrent < Max)
            {
                mCurrent += value;
                if (mCurrent >= Max)
                {
                    mCurrent = Max;
                }
            }
        }

        public void SetCurrent(LFixed value)
        {
            if (value == mCurrent && value != Max)
                return;

            mCurrent = value;
        }

        public LFixed Max
        {
            get
            {
                return mMax;
            }
        }

        public void SetShieldValue(LFixed v)
        {
            ShieldValue = v;
        }

        /// <summary>
        /// Rebuilds Max from the four base parts, passed through any IncrMaxPower buffs for this
        /// PowerID. It then shifts Current by the same change, so the gap to full stays the same.
        /// </summary>
        public void UpdateMaxValue()
        {
            LFixed old = mMax;
            KPropertyValue pv = mParent.Parent.AllBuffs.GetPropertyValueByTypeAndSkillID((int)KOpType.IncrMaxPower, PowerID);
            mMax = BaseValue + CardValue + TalentValue + ShieldValue;
            // Result must be read before Release hands the property value back.
            pv.SetBaseValue(mMax);
            mMax = pv.Result;
            KPropertyValue.Release(ref pv);
            if (old != mMax)
            {
                // Rising from 100 to 120 with current 60 gives current 80. Falling from 100 to 90
                // with current 95 gives 85.
                LFixed d = mMax - old;
                mCurrent += d;
            }
            // Keeps Current within the new Max after the shift.
            if (mCurrent > mMax)
            {
                mCurrent = mMax;
            }
        }

        public LFixed PreMax()
        {
            // Leaves out ShieldValue and any buff effects, unlike UpdateMaxValue.
            LFixed preValue = BaseValue + CardValue + TalentValue;
            return preValue;
        }

        #endregion

        /// <summary>
        /// 是否正在重装填
        /// </summary>
        public bool Reloading { get; set; }
        /// <summary>
        /// 重装填进度
        /// </summary>
        public LFixed ReloadPercents { get; set; }

        public bool CanShoot(LFixed cost)
        {
            return mCurrent >= cost;
        }

        public bool CanShoot2(int skillID)
        {
            // Compares against the power cost of the given skill as stored in the parent's skill
            // status.
            var skilInfo = mParent.Parent.SkillStatusInfo.GetSkillInfoBySkillID(skillID);
            return mCurrent >= skilInfo.PowerCost;
        }

        public void Consume(LFixed cost)
        {
            mCurrent -= cost;
            // Floors at zero, so spending more than the current value empties the slot.
            if (mCurrent < LFixed.zero)
            {
                mCurrent = LFixed.zero;
            }
            IsShowFullPowerAudio = false;
            // Listeners on command "5", such as KSkillReloadLogic, receive this slot as the
            // parameter and interrupt any reload running on it.
            mParent.Parent.Entity.KNotifier.DispatchCmd("5", this);
        }

        public void ResetPower()
        {
            mCurrent = Max;
        }

        bool IUpdateItemLogic.OnUpdate()
        {
            // Clamps Current into 0..Max each frame, since UpdateMaxValue can shift it below zero.
            if (mCurrent > Max)
                mCurrent = Max;
            if (mCurrent < LFixed.zero)
                mCurrent = LFixed.zero;
            // Only power slot 1 plays the skin's idle audio, and only once per fill.
            if (PowerID == 1 && IsFullPower && !IsShowFullPowerAudio)
            {
                //播放能量满语音效果
                KDisplayComponent display = mParent.Parent.Entity.KDisplay;
                var skinId = mParent.Parent.Entity.Model.SkinID;
                TBL.X_Skin.Data.Values skin = null;
                if (TBL.X_Skin.Data.map.TryGetValue(skinId, out skin))
                {
                    display.PlayAudio(skin.idle_audio, AudioType.IDLE);
                }
                IsShowFullPowerAudio = true;
            }
            // Logics run in the order Add received them. Only those with mNeedUpdate set are
            // ticked.
            for (int i = 0, imax = mLogicList.Count; i < imax; i++)
            {
                KPowerLogic logic = mLogicList[i];
                if (!logic.mNeedUpdate)
                    continue;
                logic.OnUpdate();
            }
            // In test mode, the entity with ID 0 is held at full power after the logics have run.
            if (mParent != null && VMConfig.TestMode && mParent.Parent.ID == 0)
            {
                mCurrent = Max;
            }
            return false;
        }

        /// <summary>
        /// Leaves reload mode: time-based regeneration resumes and the slot's own reload logic
        /// stops ticking. Does nothing unless Reloading is set.
        /// </summary>
        public void SwitchAutoResumeMode()
        {
            if (!Reloading)
                return;
            Reloading = false;
            if (mTimeLogic != null)
            {
                mTimeLogic.mNeedUpdate = true;
            }

            if (mReloadLogic != null)
            {
                mReloadLogic.mNeedUpdate = false;
            }
        }

        public void SwitchReloadMode()
        {
            // A dead owner clears Reloading. Otherwise the state is left unchanged.
            if (mParent.Parent.ResurgenceInfo.IsDead)
            {
                Reloading = false;
                return;
            }
            if (Reloading)
                return;
        }
        /// <summary>
        /// 外部用，启动重装填模式
        /// </summary>
        public void DoReload()
        {
            KernalEntityModel father = mParent.Parent;
            if (father.ResurgenceInfo.IsDead)
            {
                return;
            }
            // There is nothing to reload when the slot is already full.
            if (Current >= Max)
            {
                return;
            }
            // A skill-level reload logic, when present, takes precedence over this slot's own
            // reload logic.
            KSkillReloadLogic reload = father.SkillStatusInfo.mReloadLogic;
            if (reload != null)
            {
                reload.DoReload();
            }
            else if (mReloadLogic != null)
            {
                // StartReload plays the reload animation only when Reloading is already set. The
                // counters below then restart the timed reload from zero and turn its updates on.
                mReloadLogic.StartReload(father.Entity);
                mReloadLogic.mElapsedFrame = 0;
                mReloadLogic.mElapsedTime = LFixed.zero;
                mReloadLogic.mNeedUpdate = true;
                mReloadLogic.mFinished = false;
            }
        }
        #endregion

        #region 成长技能

        public Dictionary<int, List<TBL.X_Power.Data.Values>> Map
        {
            get
            {
                // Built once from the table. Rows keep their table order within each hero's list,
                // which decides the first match in GetValue.
                if (sMap == null)
                {
                    sMap = new Dictionary<int, List<TBL.X_Power.Data.Values>>();
                    var list = TBL.X_Power.Data.list;
                    for (int i = 0, max = list.Count; i < max; i++)
                    {
                        var rec = list[i];
                        List<TBL.X_Power.Data.Values> ls = null;
                        if (ls == null)
                        {
                            if (!sMap.TryGetValue(rec.hero_id, out ls))
                            {
                                ls = new List<TBL.X_Power.Data.Values>();
                                sMap.Add(rec.hero_id, ls);
                            }
                        }
                        ls.Add(rec);
                    }
                }
                return sMap;
            }
        }
        /// <summary>
        /// Returns the A value and the talent-adjusted B value of the first row for this hero that
        /// matches both type and skill. When no row matches, it returns a zeroed pair.
        /// </summary>
        private IntXY GetValue(int skillID, int type, int heroID)
        {
            List<TBL.X_Power.Data.Values> ls = null;
            if (Map.TryGetValue(heroID, out ls))
            {
                for (int i = 0, max = ls.Count; i < max; i++)
                {
                    TBL.X_Power.Data.Values rec = ls[i];
                    if (rec.type == type)
                    {
                        if (rec.skill_id == skillID)
                        {
                            return new IntXY(rec.A, GetBValue(rec));
                        }
                    }
                }
            }
            return default(IntXY);
        }

        /// <summary>
        /// Same lookup without the skill filter, so the first row of that type for the hero wins.
        /// </summary>
        private IntXY GetValue(int type, int heroID)
        {
            List<TBL.X_Power.Data.Values> ls = null;
            if (Map.TryGetValue(heroID, out ls))
            {
                for (int i = 0, max = ls.Count; i < max; i++)
                {
                    TBL.X_Power.Data.Values rec = ls[i];
                    if (rec.type == type)
                    {
                        return new IntXY(rec.A, GetBValue(rec));
                    }
                }
            }
            return default(IntXY);
        }

        /// <summary>
        /// Scales B by PowerBaseAddcastingsMore talents keyed by the row id, then rounds the
        /// result. Without such a talent, B is returned unchanged.
        /// </summary>
        public int GetBValue(TBL.X_Power.Data.Values data)
        {
            var list = mParent.Parent.AllTalents;
            if (list != null)
            {
                if (list.HasTalentType((int)KOpType.PowerBaseAddcastingsMore))
                {
                    var pv = list.GetPropertyValueByType((int)KOpType.PowerBaseAddcastingsMore, data.id);
                    pv.SetBaseValue(Fix.ToFix(data.B));
                    var value = pv.Result;
                    KPropertyValue.Release(ref pv);
                    return value.round;
                }
            }
            return data.B;
        }

        public void OnHurt(KernalEntityModel model, int skillID, int val)
        {
            if (mHurtLogic != null)
            {
                // The row is chosen by the hero id of the model passed in, not by this slot
                // owner's hero id.
                IntXY xy = GetValue(skillID, (int)(KPowerLogicType.Hurt), model.ConfigData.HeroConfig.id);
                mHurtLogic.OnValue(xy, val);
            }
        }

        public void OnCure(KernalEntityModel model, int skillID, int val)
        {
            if (mCureLogic != null)
            {
                IntXY xy = GetValue(skillID, (int)(KPowerLogicType.Cure), model.ConfigData.HeroConfig.id);
                mCureLogic.OnValue(xy, val);
            }
        }

        public void OnHit(KernalEntityModel model, int skillID, int val)
        {
            if (mHitLogic != null)
            {
                // Hits use this slot owner's hero id, and the logic is skipped when both A and B
                // are zero.
                IntXY xy = GetValue((int)(KPowerLogicType.Hit), mParent.Parent.ConfigData.HeroConfig.id);
                if (xy.x != 0 || xy.y != 0)
                {
                    mHitLogic.OnValue(xy, val);
                }
            }
        }

        public void OnKill(KernalEntityModel model)
        {
            if (mKillLogic != null)
            {
                // A victim without hero config grants no kill power.
                if (model.ConfigData == null || model.ConfigData.HeroConfig == null)
                {
                    return;
                }
                IntXY xy = GetValue((int)(KPowerLogicType.KillEnemy), model.ConfigData.HeroConfig.id);
                // Kill power does not depend on an amount, so zero is passed.
                mKillLogic.OnValue(xy, 0);
            }
        }

        #endregion

        #region 逻辑

        public const int HURT = KPowerLogicType.Hurt;
        public const int CURE = KPowerLogicType.Cure;
        public const int HIT = KPowerLogicType.Hit;
        public const int TIME = KPowerLogicType.Time;
        public const int KILL = KPowerLogicType.KillEnemy;
        public const int RELOAD = KPowerLogicType.Reload;

        KPowerLogicHurt mHurtLogic;
        KPowerLogicCure mCureLogic;
        KPowerLogicHit mHitLogic;
        KPowerLogicTime mTimeLogic;
        KPowerLogicKill mKillLogic;
        KPowerLogicReload mReloadLogic;

        List<KPowerLogic> mLogicList = new List<KPowerLogic>();

        /// <summary>
        /// Keeps at most one logic of each kind; a second logic of a kind already held is ignored.
        /// Each accepted logic gets this slot as its parent and joins the update list.
        /// </summary>
        public void Add(KPowerLogic logic)
        {
            if (logic is KPowerLogicHurt)
            {
                if (mHurtLogic == null)
                {
                    mHurtLogic = logic as KPowerLogicHurt;
                    mHurtLogic.mParent = this;
                    mLogicList.Add(mHurtLogic);
                }
            }
            else if (logic is KPowerLogicCure)
            {
                if (mCureLogic == null)
                {
                    mCureLogic = logic as KPowerLogicCure;
                    mCureLogic.mParent = this;
                    mLogicList.Add(mCureLogic);
                }
            }
            else if (logic is KPowerLogicHit)
            {
                if (mHitLogic == null)
                {
                    mHitLogic = logic as KPowerLogicHit;
                    mHitLogic.mParent = this;
                    mLogicList.Add(mHitLogic);
                }
            }
            else if (logic is KPowerLogicTime)
            {
                if (mTimeLogic == null)
                {
                    mTimeLogic = logic as KPowerLogicTime;
                    mTimeLogic.mParent = this;
                    mLogicList.Add(mTimeLogic);
                }

            }
            else if (logic is KPowerLogicKill)
            {
                if (mKillLogic == null)
                {
                    mKillLogic = logic as KPowerLogicKill;
                    mKillLogic.mParent = this;
                    mLogicList.Add(mKillLogic);
                }
            }
            else if (logic is KPowerLogicReload)
            {
                if (mReloadLogic == null)
                {
                    mReloadLogic = logic as KPowerLogicReload;
                    mReloadLogic.mParent = this;
                    mLogicList.Add(mReloadLogic);
                }
            }
        }

        public KPowerLogicReload GetReloadLogic()
        {
            return mReloadLogic;
        }

        public KPowerLogicTime GetPowerTimeLogic()
        {
            return mTimeLogic;
        }
        #endregion
    }
}
