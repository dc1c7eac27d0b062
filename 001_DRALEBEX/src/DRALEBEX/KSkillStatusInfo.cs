/*
 * Holds one hero's skill state: per-slot skill infos and action lists, power pools, cooldowns,
 * passive skills, and lookups by skill ID. Either Init overload builds it, from the hero config or
 * from a battle-unit record, in a fixed order: skill infos, power pools with the skill-to-pool
 * map, cooldowns, pool owners, then per-skill logic through SkillConfigManager, which adds actions
 * back via AddAction. Update runs each frame. ForceStop methods, Reset and CleanUp end running
 * skills and tear down actions.
 */
using System.Collections;
using System.Collections.Generic;
namespace DRALEBEX {
    public class KSkillStatusInfo : KProperty {
        /// <summary>
        /// At Init, slots with an index below this are marked SkillActive. With 6 slots, slots 0 to
        /// 3 are active and slots 4 and 5 are not.
        /// </summary>
        public const int ACTIVE_SKILL_COUNT = 4; // 普通模式下可以激活的技能数量
        // 可以忽略对UI的逻辑操作
        public System.Action<KSkillStatusInfo> mManualProcessor;
        // 办公室逻辑用的
        public KSkillReloadLogic mReloadLogic;
        public string testContext = string.Empty;
        // 屏蔽技能的集合
        public readonly HashSet<int> mDisabledSkills = new HashSet<int>();
        // 策略用的 记录按钮显示正常还是灰色
        public readonly HashSet<int> mSkillBtnsGray = new HashSet<int>();
        // 交换技能冲直接用到
        public readonly List<KOpBuff> mBuffListForSwap = new List<KOpBuff>();
        // 缓存替换技能的ID
        public readonly XDictionary<int, List<int>> mSkillID_2_BuffType = new XDictionary<int, List<int>>();

        public readonly SkillMsgPipe mPipe = new SkillMsgPipe();

        /// <summary>
        /// Value record compared field by field; obj is compared by reference with ==.
        /// </summary>
        public struct AbstractValue : System.IEquatable<AbstractValue> {
            public int i;
            public bool b;
            public object obj;

            public AbstractValue(int _i = 0, bool _b = false, object _o = null) {
                i = _i;
                b = _b;
                obj = _o;
            }

            public bool Equals(AbstractValue other) {
                return i == other.i && b == other.b && obj == other.obj;
            }
        }
        // 将技能列表逻辑用在此处
        public List<AbstractValue> mItems = new List<AbstractValue>();

        /// <summary>
        /// mSkills and mSkillInfos share slot indices: slot i of mSkills holds the action list for
        /// the skill info in slot i.
        /// </summary>
        public KSkillActionList[] mSkills;
        public KSkillInfo[] mSkillInfos;
        /// <summary>
        /// Skill IDs shown in the UI. A zero ID adds no entry, so a position in this list can
        /// differ from the slot index.
        /// </summary>
        public List<int> SkillIdsForUI = new List<int>();

        #region KHeroStディータス内容アクセス用プロパティ
        public KSharedStatus mVO { get; private set; }
        /// <summary>
        /// Created on the first call and reused afterwards.
        /// </summary>
        public KSharedStatus GetVO() {
            if (mVO == null) {
                mVO = new KSharedStatus();
            }
            return mVO;
        }
        public int HeroID {
            get {
                // 0 when there is no parent.
                return (Parent != null) ? Parent.ID : 0;
            }
        }
        #endregion
        #region 战场启动的时候需要用到的
        //local using list
        public List<KSkillPowerInfo> mPowerList = new List<KSkillPowerInfo>(3);
        public List<KSkillCDLogic> mCDList = new List<KSkillCDLogic>(5);
        /// <summary>
        /// Maps a skill ID to its power pool and is filled by InitPowerList. A duplicate skill ID
        /// makes Dictionary.Add throw.
        /// </summary>
        public Dictionary<int, KSkillPowerInfo> mMap = new Dictionary<int, KSkillPowerInfo>();
        /// <summary>
        /// Maps a skill ID to its cooldown logic and is filled by InitCDList. Duplicate IDs make
        /// Add throw here as well.
        /// </summary>
        public Dictionary<int, KSkillCDLogic> mMap2 = new Dictionary<int, KSkillCDLogic>();
        public int mSection {
            get;
            set;
        }

        /// <summary>
        /// Replaces every occurrence of targetId in the UI ID list, not only the first. mSkillInfos
        /// is not changed.
        /// </summary>
        public void ChangeCtrlSkill(int targetId, int replaceId) {
            int useSkillCount = SkillIdsForUI.Count;
            for (int i = 0; i < useSkillCount; ++i) {
                if (SkillIdsForUI[i] == targetId) {
                    SkillIdsForUI[i] = replaceId;
                }
            }
        }
        /// <summary>
        /// Slot count comes from init_skill_count and IDs come from the config skill array, so that
        /// array must hold at least that many entries. A zero ID leaves a null slot. An ID missing
        /// from X_Skill logs an error and also leaves a null slot. SkillIdsForUI gets only IDs that
        /// were found.
        /// </summary>
        public void Init()
        {
            SkillIdsForUI.Clear();
            TBL.X_Hero.Data.Values conf = Parent.ConfigData.HeroConfig;
            int skillCount = conf.init_skill_count;
            mSkills = new KSkillActionList[skillCount];
            mSkillInfos = new KSkillInfo[skillCount];
            int slotCount = mSkillInfos.Length;
            for( int i = 0; i < slotCount; i++ )
            {
                int skillID = conf.skill[i];
                mSkillInfos[i] = null;
                if( skillID == 0 )
                    continue;
                TBL.X_Skill.Data.Values val;
                if( TBL.X_Skill.Data.map.TryGetValue( skillID, out val ) )
                {
                    KSkillInfo info = new KSkillInfo();
                    mSkillInfos[i] = info;
                    info.Parent = Parent;
                    info.InitSkillInfo( val );
                    info.SkillActive = i < ACTIVE_SKILL_COUNT;
                    SkillIdsForUI.Add( skillID );
                }
                else
                {
                    Logger.Error( "TBL.dataid : {0} not found", skillID );
                }
            }
            // Order matters: InitCDList writes into the skill infos created above, and
            // InitPowerOwer reads the skill-to-pool map that InitPowerList fills.
            InitPowerList();
            InitCDList();
            InitPowerOwer();
            // Skips null slots left by a zero or missing skill ID.
            for( int i = 0; i < slotCount; i++ )
            {
                if( mSkillInfos[i] == null )
                    continue;
                int skillID = mSkillInfos[i].SkillID;
                SkillConfigManager.InitSkillLogic( skillID, i, this );
            }
        }

        /// <summary>
        /// Same build as the config overload, but slots and IDs come from the record. SkillIdsForUI
        /// also gets IDs that are missing from X_Skill, because they are added before the lookup.
        /// </summary>
        public void Init( KBattleUnit.Record record )
        {
            SkillIdsForUI.Clear();
            int skillCount = record.Skills.Count;
            mSkills = new KSkillActionList[skillCount];
            mSkillInfos = new KSkillInfo[skillCount];
            int slotCount = mSkillInfos.Length;

            // first iteration
            for (int i = 0; i < slotCount; i++)
            {
                int skillID = record.Skills[i];
                mSkillInfos[i] = null;
                if( skillID == 0 )
                    continue;
                SkillIdsForUI.Add( skillID );
                TBL.X_Skill.Data.Values val;
                if (TBL.X_Skill.Data.map.TryGetValue( skillID, out val ))
                {
                    KSkillInfo info = new KSkillInfo();
                    mSkillInfos[i] = info;
                    info.Parent = Parent;
                    info.InitSkillInfo( val );
                    info.SkillActive = i < ACTIVE_SKILL_COUNT;
                }
                else
                {
                    Logger.Error("TBL.dataid : {0} not found", skillID);
                }
            }
            InitPowerList(record);
            InitCDList(record);
            InitPowerOwer();
            // Points every built skill info back at this status object before per-skill logic is
            // set up.
            for (int i = 0, len = mSkillInfos.Length; i < len; ++i) {
                KSkillInfo info = mSkillInfos[i];
                if (info != null) {
                    info.mParent = this;
                }
            }
            // second iteration
            for( int i = 0; i < slotCount; i++ )
            {
                // Null slots left by a zero or unknown ID are skipped.
                if (i < mSkillInfos.Length && mSkillInfos[i] != null) {
                    int skillID = mSkillInfos[i].SkillID;
                    SkillConfigManager.InitSkillLogic( skillID, i, this );
                }
            }
        }

        // 初始化能量可能效果
        void InitPowerOwer() {
            // Registers as pool owners only the skills whose config skill_type equals skill_style.
            // Skills without a mapped pool are skipped.
            int count = mSkillInfos.Length;
            for (int i = 0; i < count; i++) {
                KSkillInfo info = mSkillInfos[i];
                if (info == null) {
                    continue;
                }
                if (info.Config.skill_type == (int) ENUM_SKILL_TYPE.skill_style) {
                    var power = GetPower(info.SkillID);
                    if (power != null) {
                        power.mOwner.Add(info);
                    }
                }
            }
        }

        public void Add(KSkillPowerInfo powerInfo)
        {
            // PowerID is the list count after adding, which keeps IDs 1-based: with two pools
            // already present, the new one gets 3.
            mPowerList.Add(powerInfo);
            powerInfo.PowerID = mPowerList.Count;
            powerInfo.mParent = this;
        }

        //Update
        public bool Update()
        {
            // Pools tick before cooldowns. The manual processor and reload logic run next, then
            // each skill info updates. The method always returns false.
            for( int i = 0, max = mPowerList.Count; i < max; i++ )
            {
                IUpdateItemLogic li = mPowerList[i];
                if( li != null )
                    li.OnUpdate();
            }
            for( int i = 0, max = mCDList.Count; i < max; i++ )
            {
                IUpdateItemLogic li = mCDList[i];
                if( li != null )
                    li.OnUpdate();
            }
            if( mManualProcessor != null )
            {
                mManualProcessor( this );
            }
            if( mReloadLogic != null )
            {
                mReloadLogic.OnFrameUpdate();
            }
            if (mSkillInfos != null) {
                for (int i = 0, max = mSkillInfos.Length; i < max; i++) {
                    KSkillInfo skillInfo = mSkillInfos[i];
                    if (skillInfo != null) {
                        skillInfo.UpdateSkillInfo();
                    }
                }
            }

            return false;
        }
        //相应用的全局API IsOnShield
        public bool IsOnShield()
        {
            // True as soon as any built slot has mOnShield set. Passive skills are not checked.
            bool onShield = false;
            if( mSkillInfos != null )
            {
                for( int i = 0, len = mSkillInfos.Length; i < len; i++ )
                {
                    KSkillInfo info = mSkillInfos[i];
                    if( info == null )
                        continue;
                    if( info.mOnShield )
                    {
                        onShield = true;
                        break;
                    }
                }
            }
            return onShield;
        }
        #region 回复指定英雄的CD值
        private void InitPowerList()
        {
            // Creates power_count pools with 1-based IDs. Pool 1 starts empty and every other pool
            // starts full. The config arrays power_max, power_reload and reload_time need one
            // entry per pool.
            TBL.X_Hero.Data.Values conf = Parent.ConfigData.HeroConfig;
            //create power list
            int power_count = conf.power_count;
            for( int i = 0; i < power_count; i++ )
            {
                KSkillPowerInfo power = new KSkillPowerInfo();
                power.mParent = this;
                power.PowerID = i + 1;
                power.BaseValue = Fix.ToFix( conf.power_max[i] );
                power.UpdateMaxValue();
                power.SetCurrent( i == 0 ? LFixed.zero : power.Max );
                power.IsShowFullPowerAudio = false;
                power.mReload = Fix.ToFix( conf.power_reload[i] );
                power.mReloadTime = Fix.ToFix( conf.reload_time[i] );
                mPowerList.Add( power );

                InitPowerLogic( power, i + 1 );
            }

            int[] skill = conf.skill;
            for( int i = 0, len = skill.Length; i < len; i++ )
            {
                int skillID = skill[i];
                if( skillID == 0 ) continue;
                if( TBL.X_Skill.Data.map.ContainsKey( skillID ) )
                {
                    TBL.X_Skill.Data.Values val = TBL.X_Skill.Data.map[skillID];
                    // Table powerID is 1-based and 0 means no pool. powerID 2 maps to list index
                    // 1, while 0 gives -1 and is skipped below.
                    int powerID = val.powerID - 1;
                    //check tbl.value
                    if( powerID >= mPowerList.Count )
                    {
                        Logger.Error( " TBL Power Config Error! " );
                        continue;
                    }
                    if( powerID < 0 )
                        continue;
                    KSkillPowerInfo power = mPowerList[powerID];
                    mMap.Add( skillID, power );
                }
                else
                {
                    Logger.Error( "skillid : {0} invalid @ X_Skill.tbl", skillID );
                }
            }
            // special reload
            string str = conf.special_reload;
            // When special_reload passes StringExt.Filled, a reload logic is built from it, and
            // Update drives it each frame.
            if(  StringExt.Filled( str ) ){
                mReloadLogic = new KSkillReloadLogic().Init( str, Parent.Entity );
            }
        }

        /// <summary>
        /// Mirrors the config overload, but reads pool settings from the record's hero record and
        /// maps the record's skill list.
        /// </summary>
        private void InitPowerList( KBattleUnit.Record initRecord )
        {
            TBL.X_Hero.Data.Values conf = initRecord.HeroRecord;
            //create power list
            int power_count = conf.power_count;
            for( int i = 0; i < power_count; i++ )
            {
                KSkillPowerInfo power = new KSkillPowerInfo();
                power.mParent = this;
                power.PowerID = i + 1;
                power.BaseValue = Fix.ToFix( conf.power_max[i] );
                power.UpdateMaxValue();
                power.SetCurrent( i == 0 ? LFixed.zero : power.Max );
                power.IsShowFullPowerAudio = false;
                power.mReload = Fix.ToFix( conf.power_reload[i] );
                power.mReloadTime = Fix.ToFix( conf.reload_time[i] );
                mPowerList.Add( power );

                InitPowerLogic( power, i + 1 );
            }

            List<int> skillArray = initRecord.Skills;
            for( int i = 0, len = skillArray.Count; i < len; i++ )
            {
                int skillID = skillArray[i];
                if( skillID == 0 ) continue;
                if( TBL.X_Skill.Data.map.ContainsKey( skillID ) )
                {
                    TBL.X_Skill.Data.Values val = TBL.X_Skill.Data.map[skillID];
                    int powerID = val.powerID - 1;
                    //check tbl.value
                    if( powerID >= mPowerList.Count )
                    {
                        Logger.Error( " TBL Power Config Error! " );
                        continue;
                    }
                    if( powerID < 0 )
                        continue;
                    KSkillPowerInfo power = mPowerList[powerID];
                    mMap.Add( skillID, power );
                }
                else
                {
                    Logger.Error( "skillid : {0} invalid @ X_Skill.tbl", skillID );
                }
            }

            // special reload
            string str = conf.special_reload;
            if( StringExt.Filled( str ) ) {
                mReloadLogic = new KSkillReloadLogic().Init( str, Parent.Entity );
            }
        }

        void InitPowerLogic( KSkillPowerInfo skillPower, int id )
        {
            // Pool logic is looked up by the hero ID from Parent's config, also when the record
            // overload calls this. Only entries whose powerID equals this pool's 1-based id are
            // added, and types outside the listed cases are ignored.
            int heroID = Parent.ConfigData.HeroConfig.id;
            if( skillPower.Map.ContainsKey( heroID ) )
            {
                List<TBL.X_Power.Data.Values> val = skillPower.Map[heroID];
                for( int i = 0, len = val.Count; i < len; i++ )
                {
                    TBL.X_Power.Data.Values vals = val[i];
                    if( id == vals.powerID )
                    {
                        //PowerLogicType
                        switch( vals.type )
                        {
                            case (int)PowerLogicType.PLT_Hurt:
                                skillPower.Add( new KPowerLogicHurt().Init( vals ) );
                                break;
                            case (int)PowerLogicType.PLT_Hit:
                                skillPower.Add( new KPowerLogicHit().Init( vals ) );
                                break;
                            case (int)PowerLogicType.PLT_Kill:
                                skillPower.Add( new KPowerLogicKill().Init( vals ) );
                                break;
                            case (int)PowerLogicType.PLT_Time:
                                skillPower.Add( new KPowerLogicTime().Init( vals ) );
                                break;
                            case (int)PowerLogicType.PLT_Reload:
                                skillPower.Add( new KPowerLogicReload().Init( vals ) );
                                break;
                            case (int)PowerLogicType.PLT_Cure:
                                skillPower.Add( new KPowerLogicCure().Init( vals ) );
                                break;
                        }
                    }
                }
            }
            else
            {
                Logger.Error( "TBL.Power not found HeroID : {0}", heroID );
            }
        }

        private void InitCDList()
        {
            // Walks the config skill array with idx2 as the 0-based slot and idx as the 1-based
            // index passed to SetSkillIndex, so the first entry gets slot 0 and index 1. Zero IDs
            // and entries past the slot count are skipped but still advance both counters, which
            // keeps slots aligned with the array.
            int[] skill = Parent.ConfigData.HeroConfig.skill;//create cd logic list
            int idx = 0;
            for( int i = 0, max = skill.Length; i < max; i++ )
            {
                int skillID = skill[i];
                int idx2 = idx;
                ++idx;
                if( skillID == 0 ) {
                    continue;
                }
                if( idx2 >= mSkillInfos.Length ) {
                    continue;
                }
                // This uses the indexer with no presence check, so every non-zero ID that reaches
                // here needs a row in X_Skill.
                TBL.X_Skill.Data.Values val = TBL.X_Skill.Data.map[skillID];
                KSkillCDLogic logic = new KSkillCDLogic();
                logic.SetMaxCD( Fix.ToFix( val.cd ) );
                logic.mParent = this;
                logic.SetSkillIndex( idx );
                logic.SetSkillID( skillID );
                logic.AutoCoolDown();
                mCDList.Add( logic );
                mMap2.Add( skillID, logic );
                KSkillInfo kinfo = mSkillInfos[idx2];
                kinfo.mIdx = idx2;
                kinfo.SkillID = skillID;
                kinfo.SetSkillInfo( kinfo );
                kinfo.mParent = this;
            }
        }

        private void InitCDList( KBattleUnit.Record record )
        {
            //create cd logic list
            List<int> skill = record.Skills;
            int idx = 0;
            for( int i = 0, len = skill.Count; i < len; i++ )
            {
                int skillID = skill[i];
                int idx2 = idx;
                ++idx;
                if( skillID == 0 ) continue;
                TBL.X_Skill.Data.Values val = TBL.X_Skill.Data.map[skillID];
                KSkillCDLogic logic = new KSkillCDLogic();
                logic.SetMaxCD( Fix.ToFix( val.cd ) );
                logic.mParent = this;
                logic.SetSkillIndex( idx );
                logic.SetSkillID( skillID );
                logic.AutoCoolDown();
                mCDList.Add( logic );
                mMap2.Add( skillID, logic );
                KSkillInfo kinfo = mSkillInfos[idx2];
                kinfo.mIdx = idx2;
                kinfo.mParent = this;
            }
        }
        #endregion
        #endregion
        #region UE_Only
        public KSkillPowerInfo GetPower( int skillID )
        {
            // Null when the skill has no pool.
            KSkillPowerInfo powerInfo = null;
            mMap.TryGetValue( skillID, out powerInfo );
            return powerInfo;
        }
        public KSkillInfo GetSkillContext( int skillID )
        {
            // Returns the skill info of the first slot with that skill ID, or null.
            for( int i = 0, max = mSkillInfos.Length; i < max; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info.SkillID == skillID )
                {
                    return info;
                }
            }
            return null;
        }
        public KSkillCDLogic GetCD( int skillID )
        {
            // Null when the skill has no cooldown logic.
            KSkillCDLogic cd = null;
            mMap2.TryGetValue( skillID, out cd );
            return cd;
        }
        public KSkillPowerInfo GetPowerInfo( int powerID )
        {
            KSkillPowerInfo powerInfo = null;
            // Linear search by PowerID. Returns null when nothing matches.
            for( int i = 0, max = mPowerList.Count; i < max; i++ )
            {
                KSkillPowerInfo p = mPowerList[i];
                if( p.PowerID == powerID )
                {
                    powerInfo = p;
                    break;
                }
            }
            return powerInfo;
        }
        #endregion
        #region Map
        public void ResetAllSkillState()
        {
            // Slots without an action list are skipped. Each list reactivates only its first
            // action.
            for( int i = 0, max = mSkills.Length; i < max; i++ )
            {
                KSkillActionList lists = mSkills[i];
                if( lists == null )
                    continue;
                lists.ResetActiveState();
            }
        }
        internal void AddAction( int skillID, int idx, KBaseSkillAction action )
        {
            // The slot's list is created on first use. The action is bound to this object, its
            // slot and its skill info, appended, then registered with the current
            // KSkillActionRoot. mSkills must already be sized by Init, and idx is the 0-based
            // slot.
            if( mSkills[idx] == null )
            {
                mSkills[idx] = new KSkillActionList();
            }
            action.mStatus = this;
            action.mIdx = idx;
            action.mSkillInfo = mSkillInfos[idx];
            mSkills[idx].Context = action.mSkillInfo;
            action.mSkillID = skillID;
            mSkills[idx].Add( action );
            action.mListBelong = mSkills[idx];
            KSkillActionRoot.Current.Add( action );
        }
        /// <summary>
        /// A slot that never got an action is null and is skipped.
        /// </summary>
        public void CleanUp()
        {
            if( mSkills != null )
            {
                for( int i = 0, max = mSkills.Length; i < max; i++ )
                {
                    KSkillActionList list = mSkills[i];
                    if( list == null )
                        continue;
                    // Every action gets InvokeRemove in slot order; after the loop mSkills is set
                    // to null.
                    for( int j = 0, len = list.Count; j < len; j++ )
                    {
                        KBaseSkillAction action = list[j];
                        action.InvokeRemove();
                    }
                }
                mSkills = null;
            }
        }
        public KBaseSkillAction GetAction( int idx, int id )
        {
            // Returns the first action in the slot whose mActType equals id, or null. The slot's
            // list must exist.
            KBaseSkillAction action = null;
            KSkillActionList list = mSkills[idx];
            for( int i = 0; i < list.Count; i++ )
            {
                KBaseSkillAction item = list[i];
                if( item.mActType == id )
                {
                    action = item;
                    break;
                }
            }
            return action;
        }
        public void ActiveActions( int idx, List<int> L, CmdSkillCtrl cmd )
        {//定点
            // Each ID in L is matched against action types in slot idx. Missing ones are skipped;
            // found ones are marked active and given the command.
            for( int i = 0; i < L.Count; i++ )
            {
                int id = L[i];
                KBaseSkillAction act = GetAction( idx, id );
                if( act != null )
                {
                    act.Active = true;
                    act.OnActive( cmd );
                }
            }
        }
        public void DeactiveActions( int idx, List<int> L )
        {
            // Counterpart of ActiveActions, with no command passed.
            for( int i = 0; i < L.Count; i++ )
            {
                int id = L[i];
                KBaseSkillAction act = GetAction( idx, id );
                if( act != null )
                {
                    act.Active = false;
                    act.OnDeactive();
                }
            }
        }


        #endregion
        #region Content
        public string DebugInfo()
        {
            // Writes one line per pool, then one line for each built slot that has a cooldown,
            // showing its percent.
            string s = "SkillPower.DebugInfo : ";
            for( int i = 0, max = mPowerList.Count; i < max; i++ )
            {
                KSkillPowerInfo powerInfo = mPowerList[i];
                s += "\n PowerID : " + powerInfo.PowerID + " Power : " + powerInfo.Current;
            }

            for( int i = 0, max = mSkillInfos.Length; i < max; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                if( info.CD != null )
                {
                    s += "\n skillID id : " + info.SkillID + " cd : " + info.CD.Percent;
                }
            }
            return s;
        }
        #endregion
        #region Content_Only
        public KSkillInfo GetSkillInfoByIdx( int idx )
        {
            // Returns null when idx is past the last slot.
            if( idx < mSkillInfos.Length )
            {
                return mSkillInfos[idx];
            }
            return null;
        }
        #endregion
        #region Others
        //Others
        public List<KSkillInfo> PassivitySkills;

        public KSkillInfo FindSkillInfoByID( int skillID )
        {
            //Avtive
            if( mSkillInfos != null )
            {
                for( int i = 0, len = mSkillInfos.Length; i < len; i++ )
                {
                    KSkillInfo info = mSkillInfos[i];
                    if( info == null )
                        continue;
                    if( info.SkillID == skillID )
                    {
                        return info;
                    }
                }
            }
            //Passivity
            if( PassivitySkills != null )
            {
                for( int i = 0, len = PassivitySkills.Count; i < len; i++ )
                {
                    KSkillInfo info = PassivitySkills[i];
                    if( info == null )
                        continue;
                    if( info.SkillID == skillID )
                    {
                        return info;
                    }
                }
            }

            return null;
        }
        public void InitPassivitySkills(IList<int> pSkills) {
            // Replaces any earlier passive list. Zero IDs are skipped, unknown IDs log an error,
            // and passive infos are not marked SkillActive.
            PassivitySkills = new List<KSkillInfo>();

            int skillCount = pSkills.Count;
            for (int i = 0; i < skillCount; i++) {
                int skillID = pSkills[i];
                if (skillID == 0)
                    continue;
                TBL.X_Skill.Data.Values val;
                if (TBL.X_Skill.Data.map.TryGetValue(skillID, out val)) {
                    var skillInfo = new KSkillInfo();
                    PassivitySkills.Add(skillInfo);
                    skillInfo.Parent = Parent;
                    skillInfo.InitSkillInfo(val);
                } else {
                    Logger.Error("TBL.dataid : {0} not found", skillID);
                }
            }
        }

        public void SetSkillUiType( int skillID, int type )
        {
            // Sets the UI type on every slot with that ID, not only the first.
            for( int i = 0, len = mSkillInfos.Length; i < len; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info != null && info.SkillID == skillID )
                {
                    info.mUIType = type;
                }
            }
        }

        public KSkillInfo GetSkillInfoBySkillID( int skillID )
        {
            KSkillInfo r = null;
            for( int i = 0, j = mSkillInfos.Length; i < j; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                if( info.SkillID == skillID )
                {
                    r = info;
                    break;
                }
            }
            return r;
        }

        public int GetIndexById( int skillID )
        {
            // Returns the slot index of the first match, or -1.
            for( int i = 0, j = mSkillInfos.Length; i < j; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                if( info.SkillID == skillID )
                {
                    return i;
                }
            }
            return -1;
        }

        // 强制结束某一个技能的施放
        public void ForceStopAllSkill( int skillId )
        {
            // Stops every skill except skillId, and only those that CanForceStopSkill allows.
            // Stopping means ForceStop on the entry, then ResetSkillData.
            if( mSkillInfos == null )
                return;
            for( int i = 0, j = mSkillInfos.Length; i < j; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                if( info.SkillID != skillId && CanForceStopSkill( info ) )
                {
                    info.Entry.ForceStop();
                    info.ResetSkillData();
                }
            }
        }

        /// <summary>
        /// 强制停止所有技能
        /// </summary>
        public void TrueForceStopAllSkill() {
            // Unlike ForceStopAllSkill, this stops every built slot, with no exception and no
            // CanForceStopSkill check.
            if( mSkillInfos == null )
                return;
            for( int i = 0, j = mSkillInfos.Length; i < j; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                info.Entry.ForceStop();
                info.ResetSkillData();
            }
        }


        /// <summary>
        /// 强制停止某个技能
        /// </summary>
        /// <param name="skillId"></param>
        public void ForceStopSill( int skillId )
        {
            // Stops only the slots that hold skillId and pass CanForceStopSkill.
            for( int i = 0, len = mSkillInfos.Length; i < len; i++ )
            {
                KSkillInfo info = mSkillInfos[i];
                if( info == null )
                    continue;
                if( info.SkillID == skillId && CanForceStopSkill( info ) )
                {
                    info.Entry.ForceStop();
                    info.ResetSkillData();
                }
            }
        }

        bool CanForceStopSkill( KSkillInfo info ) {
            // Allowed only when the skill has an entry, its record's other_skill_stop is non-zero,
            // and the entry's update list has at least one item.
            return info.Entry != null && info.Record.other_skill_stop != 0 && info.Entry.UpdateList != null && info.Entry.UpdateList.Count > 0;
        }

        public void CreatePassiveActions()
        {
            // Makes two passes, first over the hero's skill array and then over its
            // passivity_skill array. Each skill found by FindSkillInfoByID whose sequence has a
            // positive RootPassiveID gets that root created.
            TBL.X_Hero.Data.Values conf = Parent.ConfigData.HeroConfig;
            int[] ids = conf.skill;
            for( int i = 0, len = ids.Length; i < len; i++ )
            {
                int skillID = ids[i];
                KSkillInfo info =  FindSkillInfoByID( skillID );
                if( info != null )
                {
                    KBaseSequence org = KernalCache.Instance.BattleConfigManager.GetSkillSequenceById( skillID );
                    if( org.Model.RootPassiveID > 0 )
                    {
                        info.CreateToRoot( org.Model.RootPassiveID );
                    }
                }
            }

            ids = conf.passivity_skill;
            for( int i = 0, len = ids.Length; i < len; i++ )
            {
                int skillID = ids[i];
                if( skillID != 0 )
                {
                    KSkillInfo info =  FindSkillInfoByID( skillID );
                    if( info != null )
                    {
                        KBaseSequence org = KernalCache.Instance.BattleConfigManager.GetSkillSequenceById( skillID );
                        if( org.Model.RootPassiveID > 0 )
                        {
                            info.CreateToRoot( org.Model.RootPassiveID );
                        }
                    }
                }
            }
        }

        public override void Reset()
        {
            // All skills are stopped first, then each slot's cooldown is reset with AutoCoolDown,
            // then the base reset runs.
            TrueForceStopAllSkill();
            for( int i = 0, j = mSkillInfos.Length; i < j; i++ )
            {
                KSkillCDLogic skillCD = GetCD( mSkillInfos[i].SkillID );
                if( skillCD != null )
                {
                    skillCD.AutoCoolDown();
                }
            }
            base.Reset();
        }
        #endregion
    }
}
