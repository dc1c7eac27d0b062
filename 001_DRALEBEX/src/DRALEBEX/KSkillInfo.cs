/*
 * Holds the runtime state of one skill of an entity: its X_Skill table record, power cost,
 * selection and fire radii, input and firing flags, and the actions that play it. InitSkillInfo
 * copies the record's values and computes the fire radius from buffs, talents and bonuses. The
 * Create methods load the skill's action sequence through BattleConfigManager when it is missing
 * and build an action through the ActionReflector. Most of them attach it to the global ActionRoot
 * or to the skill's own KSkillEntry and start it, then queue a skill-use event and log the use to
 * the battle report. Cooldown, power and the action list are not kept here; they are read from the
 * KSkillStatusInfo in mParent at slot mIdx.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

namespace DRALEBEX
{
    public sealed class KSkillInfo: FastNotifier
    {
        /// <summary>
        /// Command names sent through DispatchCmd by CutDownSkill and CancelSkill, with this skill
        /// as the payload.
        /// </summary>
        public const string CUT_DOWN_SKILL = "CUT_DOWN_SKILL";
        public const string CANCEL_SKILL = "CANCEL_SKILL";

        public int UseType;
        public KernalEntityModel Parent;
        public LFixed TargetX;
        public LFixed TargetZ;
        public LFixed CircleRatio;
        /// <summary>
        /// 配置表cd结算前*比例*BUFF加成（配置表cd*比例*Buff加成*全局cd缩放系数=战斗中cd）
        /// </summary>
        public LFixed BaseCircleRatio { get; set; }
        /// <summary>
        /// 配置表cd*比例（战斗中cd*打开技能面板cd缩放系数=展示给玩家的cd,战斗中的cd是展示给玩家的cd的倍率）
        /// </summary>
        public LFixed UICircleRatio { get; set; }
        private bool mSkillEnabled = false;
        public KBaseSequence SkillSequence = null;
        /// <summary>
        /// The entry action that hosts this skill's child actions; it is created lazily by
        /// InitSkillEntry through the Entry getter.
        /// </summary>
        public KSkillEntry mSkillEntry;
        /// <summary>
        /// Position in the action sequence: CreateFirst leaves it at 1 after building index 0, and
        /// ResetSkillData and CreateToEntry set it back to 0.
        /// </summary>
        public int CurIndex = 0;
        /// <summary>
        /// A pooled copy of a command kept by KeepCmd; only one copy is held at a time.
        /// </summary>
        private CmdSkillCtrl mCmdToSummon;
        private KActionParam mActionParam;
        private bool mFireStateUI_val;
        private KUserStatus mUserStatus = null;
        private KSkillPhaseInfo mPhaseInfo = null;
        public KFowPositionRevealer positionRevealer;
        private bool firing = false;
        private bool settingDir = false;
        public int CurFrame = 0;
        private bool mForceFinished = false;
        private short mFireDirValue;
        public int SelectTypeIdx;

        public KSkillInfo()
        {
            // SkillID stays -1 until InitSkillInfo or SetSkillInfo assigns a real one.
            SkillID = -1;
        }

        public TBL.X_Skill.Data.Values Record { get; set; }

        /// <summary>
        /// The record and raw radii must be assigned before the final GetFireRadius, because
        /// UpdateFireRadius uses them. If Parent is not set yet, the radius stays at the raw table
        /// value until UpdateSkillInfo runs.
        /// </summary>
        public void InitSkillInfo(TBL.X_Skill.Data.Values config)
        {
            Record = config;
            SkillID = config.id;
            UseType = config.use_type;
            // The input_key value is narrowed to a byte.
            SkillBtnIndx = (byte)config.input_key;
            SkillEnabled = true;
            BaseCircleRatio = Fix.ToFix(config.base_circle_ratio);
            UICircleRatio = Fix.ToFix(config.circle_ratio);
            BasePowerCost = Fix.ToFix(config.power_cost);
            // The ratio starts at one, so PowerCost equals the table cost until something changes
            // the ratio.
            PowerCostRatio = LFixed.one;
            mRawFireRadius = Fix.ToFix(config.fire_radius);
            mRawSelectRadius = Fix.ToFix(config.select_radius);
            mRawOffsetRadius = Fix.ToFix(config.offset_radius);
            mRawSelectWidth = Fix.ToFix(config.select_width);
            mTotalSkillTime = LFixed.zero;
            mRemainSkillTime = LFixed.zero;
            GetFireRadius();
        }

        public int SkillID { get; set; }

        #region Power
        public LFixed PowerCost
        {
            get
            {
                // For example, a base cost of 20 with a ratio of 0.5 costs 10.
                return BasePowerCost * PowerCostRatio;
            }
        }
        public LFixed BasePowerCost { get; set; }
        public LFixed PowerCostRatio { get; set; }
        #endregion

        public byte SkillBtnIndx{ get; set;}

        #region 是否可见
        #region 实例
        public KernalEntity Entity
        {
            get
            {
                if(Parent != null)
                {
                    return Parent.Entity;
                }
                return null;
            }
        }
        #endregion

        #region 是否启用
        public bool SkillEnabled
        {
            get 
            {
                return mSkillEnabled;
            }

            set 
            {
                mSkillEnabled = value;
            }
        }
        #endregion

        #region 动作时间
        LFixed mRemainSkillTime{ get;set;}

        public LFixed RemainSkillTime
        {
            get
            {
                return mRemainSkillTime;
            }
        }

        public void SetRemainSkillTime(LFixed time)
        {
            mRemainSkillTime = time;
        }

        LFixed mTotalSkillTime{ get;set;}

        public LFixed TotalSkillTime
        {
            get
            {
                return mTotalSkillTime;
            }
        }
        
        public void SetTotalSkillTime(LFixed time)
        {
            mTotalSkillTime = time;
        }


        #endregion 

        #region 放技能使用的状态
        public bool GrayMode
        {
            get;
            set;
        }

        public bool PhaseFinished { get; set; }

		public bool SkillActive{ get; set;}
        #endregion
		#endregion 
        #region 逻辑

        /// <summary>
        /// 此技能是否可用
        /// </summary>
        public bool CanUse
        {
            get
            {
                // SkillEnabled is not consulted here; only SkillActive and GrayMode decide
                // usability.
                return (SkillActive && (!GrayMode));
            }
        }

        /// <summary>
        /// combo次数 
        /// </summary>
        public int Combo
        { 
            get;
			set;
        }

        /// <summary>
        /// 一个临时值 无蓄力缩放比
        /// </summary>
        public LFixed TempValue { get; set; }

        /// <summary>
        /// 蓄力百分比用来存储
        /// </summary>
        /// <value>The percent.</value>
        public LFixed StoragePercent { get; set; }

        public int CombomResetFrame { get; set; }
        #endregion
		#region 影响范围
        public bool UseAdaptiveFiltList
        {
            get;
            private set;
        }
        public List<byte> AdaptiveFiltList
        {
            get;
            private set;
        }
		/// <summary>
		/// The list is stored by reference and only when useList is true; otherwise the list is
		/// cleared to null whatever was passed in.
		/// </summary>
		public void SetAdaptiveFiltList(bool useList, List<byte> list)
		{
            UseAdaptiveFiltList = useList;
			if(useList)
			{
                AdaptiveFiltList = list;
			}
			else
			{
                AdaptiveFiltList = null;
			}
		}
		#endregion
        private Rot mSkillRot {get; set;}
        public Rot SkillRot
        {
            get { return mSkillRot;}
            set { mSkillRot = value;}
        }
        #region 初始化

        public void ResetSkillData()
        {
            CurIndex = 0;
        }

        public void SetSkillSequence(KBaseSequence seq)
        {
            SkillSequence = seq;
        }

        /// <summary>
        /// Builds the action and binds it to this skill and its editor data, but does not add it to
        /// any list or start it; callers do that. When the entity has a model and a notifier, a
        /// pooled KVSkillUse event is also queued on the model's event cache.
        /// </summary>
        private KBaseAction CreateSkillActionByID(int mid, EditorInfoNew edInfo)
        {
            var action = KernalCache.Instance.ActionReflector.Get(mid);
            action.SetSkillInfo(this);
            action.SetEditorInfo(edInfo);
            if (Entity != null && Entity.Model != null && Entity.KNotifier != null)
            {
                var pool = KernalCache.Instance.DataPool;
                KVSkillUse skillUse = pool.SkillUsePool.GetNode();
                skillUse.SetEntityId(Entity.Model.ID);
                skillUse.SkillID = SkillID;
                Entity.Model.EventCache.Add(skillUse);
            }

            return action;
        }

        

        /// <summary>
        /// opType is used directly as the index into the sequence model. The action is attached to
        /// the global ActionRoot and started, and the use is logged against Parent.
        /// </summary>
        public KBaseAction CreateToRoot(int opType)
        {
            KBaseAction ret = null;

            if (SkillSequence == null)
            {
                SkillSequence = KernalCache.Instance.BattleConfigManager.GetSkillSequenceById(SkillID);
            }

            EditorInfoNew edInfo = SkillSequence.Model[opType];
            ret = CreateSkillActionByID(edInfo.mId, edInfo);

            KernalCache.Instance.ActionRoot.AddToList(ret);
            ret.InvokeStart(null);
            if (Entity != null && Entity.Model != null)
            {
                SaveSkillRecord(Parent);
            }

            return ret;
        }

        /// <summary>
        /// When no sequence is loaded, InitSkillEntry both creates the entry and loads the
        /// sequence. Returns null when there is still no sequence or no editor info has the given
        /// action ID.
        /// </summary>
        public KBaseAction CreateToRoot_New(int actionID)
        {
            if (SkillSequence == null)
            {
                InitSkillEntry();
            }
                
            if(SkillSequence != null)
            {				
                var editorInfo = SkillSequence.Model.FindNewInfoByID(actionID);


                if(editorInfo != null)
                {
                    KBaseAction action = CreateSkillActionByID(editorInfo.mId, editorInfo);

                    KernalCache.Instance.ActionRoot.AddToList(action);

                    action.InvokeStart(null);
                    if (Entity != null && Entity.Model != null)
                    {
                        SaveSkillRecord(Entity.Model);
                    }

					return action;
                }


            }

            return null;
        }

        /// <summary>
        /// Summons are not logged, and nothing is logged without a current scene and battle report.
        /// </summary>
        private void SaveSkillRecord(KernalEntityModel model)
        {
            KGameScene scene = KGameScene.Current;
            if (scene != null && scene.mBattleReport != null && model.Entity != null && model.Entity.EntityType != E_KernalEntityType.SUMMON)
            {
                scene.mBattleReport.UseSkill(model.ID, SkillID);
            }
        }

        /// <summary>
        /// Unlike the CreateTo methods, the action is neither added to a list nor started here.
        /// CurIndex ends at 1 so the next step of the sequence can follow.
        /// </summary>
        public KBaseAction CreateFirst()
        {
            if (SkillSequence == null)
            {
                SkillSequence = KernalCache.Instance.BattleConfigManager.GetSkillSequenceById(SkillID);
            }

            if (SkillSequence != null)
            {
                CurIndex = 0;
                EditorInfoNew edInfo = SkillSequence.Model.At(CurIndex);
                KBaseAction action = CreateSkillActionByID(edInfo.mId, edInfo);
                CurIndex++;
                if (Entity != null && Entity.Model != null)
                {
                    SaveSkillRecord(Entity.Model);
                }
                return action;
            }

            return null;
        }

        /// <summary>
        /// Picks a random sequence entry through the shared KernalCache random source and leaves
        /// CurIndex untouched. As in CreateFirst, the action is not added to a list or started.
        /// </summary>
        public KBaseAction CreateRandomFirst(int range)
        {
            if (SkillSequence == null)
            {
                SkillSequence = KernalCache.Instance.BattleConfigManager.GetSkillSequenceById(SkillID);
            }

            if (SkillSequence != null)
            {
                int idx = KernalCache.Instance.Random.Range(0, range);
                EditorInfoNew edInfo = SkillSequence.Model.At(idx);
                KBaseAction action = CreateSkillActionByID(edInfo.mId, edInfo);
                if (Entity != null && Entity.Model != null)
                {
                    SaveSkillRecord(Entity.Model);
                }
                return action;
            }

            return null;
        }

        /// <summary>
        /// This method does not load a missing sequence and returns null in that case. The Entry
        /// getter creates the entry on first use before the action is added under it.
        /// </summary>
        public KBaseAction CreateToEntry(int opType)
        {
            if (SkillSequence != null)
            {
                CurIndex = 0;
                EditorInfoNew edInfo = SkillSequence.Model.FindNewInfoByType(opType);

                KBaseAction action = CreateSkillActionByID(edInfo.mId,edInfo);

                Entry.AddToList(action);     
				action.InvokeStart(null);
                if (Entity != null && Entity.Model != null)
                {
                    SaveSkillRecord(Entity.Model);
                }

                return action;
            }

            return null;
        }

        /// <summary>
        /// Same lookup as CreateToRoot_New, but the action runs under this skill's entry instead of
        /// the global root.
        /// </summary>
        public KBaseAction CreateToEntry_New(int actionID)
        {
            if (SkillSequence == null)
            {
                InitSkillEntry();
            }
            if(SkillSequence != null)
            {
                var editorInfo = SkillSequence.Model.FindNewInfoByID(actionID);
                if(editorInfo != null)
                {
                    KBaseAction action = CreateSkillActionByID(editorInfo.mId,editorInfo);

                    Entry.AddToList(action);
                    action.InvokeStart(null);
                    if (Entity != null && Entity.Model != null)
                    {
                        SaveSkillRecord(Entity.Model);
                    }

                    return action;
                }
            }

			return null;
        }
        #endregion
        #region 其他操作
        public void CutDownSkill()
        {
            this.DispatchCmd(CUT_DOWN_SKILL,this);
        }

        public void CancelSkill()
        {
            this.DispatchCmd(CANCEL_SKILL,this);
        }
        #endregion

        public int GetCasterSkinID
        {

            get
            {
                if(Parent.Entity.EntityType == E_KernalEntityType.SUMMON)
                {
                    // Summons report the skin of their parent entity. The % 100 keeps the last two
                    // digits, so 1203 gives 3.
                    return Parent.Entity.GetParentEntity().Model.SkinID %100;
                }

                return Parent.Entity.Model.SkinID % 100;
            }
        }



		#region 技能表现数据
		#region attack techtree
        private LFixed mRawSelectRadius = LFixed.zero;
        /// <summary>
        /// Public and not reset here; SelectRadius sets it back to one only once the power
        /// requirement is met.
        /// </summary>
        public LFixed mSelectScale = LFixed.one;
        private LFixed mRawSelectWidth = LFixed.zero;

		private LFixed mRawOffsetRadius = LFixed.zero;
		private LFixed mRawFireRadius = LFixed.zero;
        private LFixed mFireRadius = LFixed.zero;
		public bool mUseMark = true;
		public LFixed CardSelectRadius
		{
            get;
            set;
		}

		public LFixed CardSelectWidth
		{
            get;
            set;
		}

		public LFixed TalentSelectRadius
		{
            get;
            set;
		}

		public LFixed TalentSelectWidth
		{
            get;
            set;
		}
		#endregion
		public LFixed SelectRadius
		{
			get
			{
				// With a StrengthPower of 0.5 and power at 0.6, the scale resets to one; below
				// 0.5, it keeps whatever value it had.
				if(Power != null&&Parent != null)
				{
					var data  =  Parent.ConfigData;
					if(data != null&&data.StrengthPower > LFixed.zero)
					{
						bool unable = Power.Percent < data.StrengthPower;
						
						if(!unable)
						{
							mSelectScale = LFixed.one;
						}
					}
				}
				// For example, a raw radius of 3 with scale 1, a card bonus of 0.5 and a talent
				// bonus of 0.2 gives 3.7.
				return mRawSelectRadius * mSelectScale + CardSelectRadius + TalentSelectRadius;
			}
		}

		public LFixed SelectWidth
		{
			get
			{
				return mRawSelectWidth + CardSelectWidth + TalentSelectWidth;
			}
		}

		public LFixed OffsetRadius
		{
			get
			{
				return mRawOffsetRadius;
			}
		}
		#region Unite Config Phase2
		public LFixed CardFireRadius
		{
			get;
			set;
		}
        public LFixed AccumulatePowerAddRadius { get; set; }

        public LFixed FireRadius
		{
			get
			{
				return mFireRadius;
			}
		}

        public LFixed GetFireRadius()
		{
			UpdateFireRadius();
			return mFireRadius;
			
		}
		

		private void UpdateFireRadius()
		{
			// Starts from the raw table radius each time, so the bonuses are never added twice
			// across calls.
			mFireRadius = mRawFireRadius;
            if (Record != null)
			{
                var model = Parent;
				if(model != null)
				{
					KPropertyValue runeRadiusValue = null;
					if(model.AllBuffs != null)
					{
						// The buff result is passed into the talent query, so both modifiers end
						// up combined in one property value.
						runeRadiusValue = model.AllBuffs.GetPropertyValueByTypeAndSkillID((int)PropertyType.DoubleFireRadius,SkillID,null,true);
					}
					if(model.AllTalents != null)
					{
						runeRadiusValue = model.AllTalents.GetPropertyValueByType((int)PropertyType.SkillFireRadius,SkillID,runeRadiusValue,true);
					}
					
					if(runeRadiusValue != null)
					{
						// The raw radius is the base value both modifiers act on. For example, raw
						// 5 with modifiers giving 6, plus 1 from charging and 0.5 from cards,
						// yields 7.5.
						runeRadiusValue.SetBaseValue(mRawFireRadius);
						mFireRadius = runeRadiusValue.Result;
						KPropertyValue.Release(ref runeRadiusValue);
					}
					
					mFireRadius += AccumulatePowerAddRadius;

					mFireRadius += CardFireRadius;
				} 

			}
		}
		#endregion

		public bool NeedAwaysFindTarget
		{
			get
			{
				// Without a record, this is false.
				return Record != null ? Record.need_aways_find_target == 1 : false;
			}
		}
		#endregion

		private static readonly char[] SPLICT_SIGN = new char[] { ',' };
		public static List<int> CreateSkillListByConfig(string list)
		{
			// Returns null when StringExt.Filled2 rejects the text; otherwise the text is split on
			// commas into integers.
			if(StringExt.Filled2(list))
			{
				return KernalCache.Instance.SplitManager.GetListInt (list, ',');
            }			
			return null;			
		}

		public static List<int> CreateSkillActionListByConfig(string list)
		{
			if(StringExt.Filled2(list))
			{
				// Uses both ',' and 'x' as separators for the action list parser.
				return KernalCache.Instance.SplitManager.GetActionListInt (list, ',', 'x');			
			}			
			return null;	
		}

        #region Common

        /// <summary>
        /// A null command keeps the previous copy. Otherwise, the old copy goes back to the pool
        /// and the command's contents are copied into a fresh pooled object, so the caller keeps
        /// ownership of its own instance.
        /// </summary>
        public void KeepCmd(CmdSkillCtrl cmd)
        {
            if (cmd == null)
            {
                return;
            }
            var pool = KernalCache.Instance.DataPool.CmdSkillCtrl_Pool;
            if (mCmdToSummon != null)
            {
                pool.Put(mCmdToSummon);
            }
            var nCmd = pool.Get();
            nCmd.CopyFrom(cmd);
            mCmdToSummon = nCmd;
        }

        public bool IsUseVisionRange()
        {
            var idx = SelectTypeIdx;
            // Select types 3 and 5 turn off the vision range check; the type is read from the
            // record at SelectTypeIdx.
            switch (Record.select_type[idx])
            {
                case 3:
                case 5:
                    return false;
            }
            return true;
        }

        public int PointDownFrame { get; set; }
        public int PointUpFrame { get; set; }

        public KActionParam GetActionParam
        {
            get
            {
                if (mActionParam == null)
                {
                    // Taken from the pool once and then reused for the life of this skill.
                    mActionParam = KernalCache.Instance.PoolManager.KActionParam_Pool.Get();
                }
                return mActionParam;
            }
        }

        #region self config
        public int mIdx { get; set; }
        public int mTag { get; set; }
        public bool mFireStateUI
        {
            get
            {
                return mFireStateUI_val;
            }
            set
            {
                mFireStateUI_val = value;
            }
        }
        public bool mIsDrag { get; set; }
        /// <summary>
        /// Reads the parent's action list at this skill's slot, so mParent must be set.
        /// </summary>
        public KSkillActionList mSkillActionList { get { return mParent.mSkills[mIdx]; } }
        public KUserStatus UserInfo
        {
            get
            {
                if (mUserStatus == null)
                {
                    // Created on first read; GetUserStatus returns null until this has happened.
                    mUserStatus = new KUserStatus(this);
                }
                return mUserStatus;
            }
        }

        public KUserStatus GetUserStatus()
        {
            return mUserStatus;
        }

        public KSkillPhaseInfo PhaseInfo
        {
            get
            {
                if (mPhaseInfo == null)
                {
                    mPhaseInfo = new KSkillPhaseInfo();
                }
                return mPhaseInfo;
            }
        }

        public int GetPhaseRemainCount()
        {
            // Returns zero when the phase info has never been created.
            if (mPhaseInfo != null)
            {
                return mPhaseInfo.RemainCount;
            }
            return 0;
        }

        public void LockTarget(KBaseAction action, KAnimComponent ctrl)
        {
            // The default lock lasts two logic frames.
            LockTarget(action, ctrl, GameConfig.FTime * 2);
        }

        public void LockTarget(KBaseAction action, KAnimComponent ctrl, LFixed time)
        {
            if (ctrl != null && ctrl.AngleInfo != null)
            {
                // The lock uses the stored fire direction set by SetFireDir.
                ctrl.AngleInfo.SetFiringAction(mFireDir, action, time);
            }
        }

        public void ResetSkillState()
        {
            if(mParent != null && mParent.mSkills != null)
            {
                // Clears the active state of this slot's action list before resetting the local
                // input state.
                var actionList = mParent.mSkills[mIdx];
                actionList?.ResetActiveState();
            }
            ResetState();
        }

        public void ResetState()
        {
            mTag = 0;
            mIsDrag = false;
            mSettingDir = false;
            mFireStateUI = false;
            mFiring = false;
            mUseMark = true;
            SelectTypeIdx = 0;
            AccumulatePowerAddRadius = LFixed.zero;
            // Reading UserInfo creates the status if needed, so the border flags are always
            // cleared here.
            if(UserInfo != null)
            {
                UserInfo.ShowBorder = false;
                UserInfo.ShowBorderWithCD = false;
            }
        }

        public void ResetWhenDead()
        {
            // Only the temporary charge scale is cleared on death.
            TempValue = LFixed.zero;
        }
        public void ConsumePowerValue(LFixed value)
        {
            var power = Power;
            if (power != null)
            {
                power.Consume(value);
            }
        }

        public void ConsumePower(LFixed ratio)
        {
            var power = Power;
            if (power != null)
            {
                // The cost is scaled by the ratio: with a cost of 10 and ratio 0.5, 5 power is
                // consumed. Nothing happens when Power is null.
                power.Consume(PowerCost * ratio);
            }
        }

        public void ConsumePower()
        {
            var power = Power;
            if (power != null)
            {
                power.Consume(PowerCost);
            }
        }
        public TBL.X_Skill.Data.Values Config
        {
            get
            {
                // This is loaded from the table map on first read unless SetSkillInfo already set
                // it; it is separate from Record, which InitSkillInfo assigns.
                if (mRecord == null)
                {
                    mRecord = TBL.X_Skill.Data.map[SkillID];
                }
                return mRecord;
            }
        }

        public int UseMaxCount
        {
            get
            {
                // The number of full costs the current power covers, for example 30 / 10 = 3.
                return (int)(Power.Current / PowerCost);
            }
        }

        public KSkillPowerInfo Power
        {
            get
            {
                if(mParent != null)
                {
                    // Power is looked up by skill ID, not by slot index.
                    return mParent.GetPower(SkillID);
                }
                return null;
            }
        }

        public KSkillCDLogic CD
        {
            get
            {
                // Reads the parent's cooldown list at mIdx, so mParent must be set.
                return mParent.mCDList[mIdx];
            }
        }

        #region Parent
		public KSkillStatusInfo mParent { get; set; }
        public int mUIType { get; set; }
        public bool mFiring
        {
            get
            {
                return firing;
            }
            set
            {
                firing = value;
            }
        }
        public bool mOnShield { get; set; }
        /// <summary>
        /// Counts fires; it is cleared by ClearFireCount and SetSkillInfo.
        /// </summary>
        public int FireCount{ get; private set;}
        public void AddFireCount()
        {
            FireCount ++;
        }
        public void ClearFireCount()
        {
            FireCount = 0;
        }
        public bool ForceFinished
        {
            get
            {
                return mForceFinished;
            }
            set
            {
                mForceFinished = value;
            }
        }
        #endregion
        #endregion
		#region Data
		#region Input
		public bool mSettingDir
		{
            get
            {
                return settingDir;
            }
            set
            {
                settingDir = value;
            }
		}

        public TBL.X_Skill.Data.Values mRecord { get; private set; }

		public short mFireDir
		{ 
			get
			{ 
                return mFireDirValue; 
			}
		}
		public void SetFireDir(short dir)
		{
			mFireDirValue = dir;
		}
		#endregion
		#endregion
		
		#region function
        /// <summary>
        /// Maps a target's entity ID to the frame of its last accepted hit; ForceStopSkill clears
        /// it.
        /// </summary>
        public Dictionary<int, int> mDamageTimeRecord = new Dictionary<int, int>();

        public int CurrentTargetID = -1;
        /// <summary>
        /// The first hit on a target is always accepted. Later hits pass only when the elapsed
        /// frames times FrameTime strictly exceed the interval: with a frame time of 0.1 and an
        /// interval of 1, it takes 11 frames, since 10 frames only equals the interval.
        /// </summary>
        public bool CheckRecord(KernalEntity target, LFixed interval)
        {
            if (target == null)
            {
                return false;
            }
            int id = target.Model.ID;
            int time = 0;
            int curTime = FrameInfo.CurFrame;
            if (mDamageTimeRecord.TryGetValue(id, out time))
            {
                if ((curTime - time) * GameConfig.FrameTime > interval)
                {
                    mDamageTimeRecord[id] = curTime;
                    return true;
                }
                return false;
            }
            mDamageTimeRecord.Add(id, curTime);
            return true;
        }

		public bool CanForceStop
		{
			get
			{
				// Prefers mRecord and falls back to the Record assigned by InitSkillInfo.
				return (mRecord ?? Record).using_can_stop == 1;
			}
		}

		public LFixed MaxAttackRange
		{
			get
			{
				return GetFireRadius();
			}
		}

        public void UpdateSkillInfo()
        {
            UpdateFireRadius();
        }

        public void ForceStopSkill(bool moveAngle = true)
        {
			// Reading Entry creates the entry if it is missing before it is stopped. The state is
			// then reset, a pooled force-stop event is queued, and hit times are forgotten.
			Entry.ForceStop();

            ResetSkillState();

            if (Entity != null && Entity.Model != null && Entity.KNotifier != null)
            {
                var pool = KernalCache.Instance.DataPool;
                KVSkillForceStop skillStop = pool.SkillForceStopPool.GetNode();
                skillStop.SetEntityId(Entity.Model.ID);
                skillStop.SkillID = SkillID;
                Entity.Model.EventCache.Add(skillStop);
            }

            mDamageTimeRecord.Clear();
        }
        #endregion
		
		#region 成员引用
        public int CasterID
        {
            get
            {
                return Parent.ID;
            }
        }

        public KernalEntity CasterEntity
        {
            get
            {
                return Parent.Entity;
            }
        }

        public KSkillEntry Entry
        {
            get
            {
                // Created lazily, so any reading of Entry may add a new entry action to the global
                // root.
                if (mSkillEntry == null)
                    InitSkillEntry();
                return mSkillEntry;
            }
        }

        /// <summary>
        /// Does nothing when an entry exists, which means it also skips loading a missing sequence
        /// in that case. Action ID 100 is cast to KSkillEntry, attached to the global root and
        /// started before it is stored.
        /// </summary>
        public void InitSkillEntry()
        {
            if (mSkillEntry == null)
            {
                KernalCache cache = KernalCache.Instance;
                var entry = (KSkillEntry)cache.ActionReflector.Get(100);
                entry.SetSkillInfo(this);
                cache.ActionRoot.AddToList(entry);
                entry.InvokeStart(null);

                mSkillEntry = entry;


                var b = cache.BattleConfigManager;

                if(SkillSequence==null)
                    SkillSequence = b.GetSkillSequenceById(SkillID);
            }
        }

        
        #endregion
		
		#region 
        /// <summary>
        /// Copies only the ID and record from the other skill and zeroes the fire count; returns
        /// this so calls can be chained.
        /// </summary>
        public KSkillInfo SetSkillInfo(KSkillInfo skillInfo)
		{
			SkillID = skillInfo.SkillID;
			mRecord = skillInfo.Record;
			FireCount = 0;
			return this;
		}
		#endregion
        #endregion
	}
}
