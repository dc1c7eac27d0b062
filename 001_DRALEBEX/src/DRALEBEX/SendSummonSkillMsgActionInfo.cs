/*
 * Defines FilterRecord, a key and integer pair read from comma-separated text, and the settings of
 * an action that tells summons to try casting a skill. The action's settings name the summon, the
 * skill to cast, whether to stop the summon's other skills, a removal list text, and a marker buff
 * id for hidden summons. Its timing constants mark the moments before and after each notification
 * and after all of them. Its parameter constants expose the current summon as an entity and as a
 * DescInfo, plus the count of successful notifications.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class FilterRecord
    {
        public FilterRecord()
        {

        }

        /// <summary>
        /// Both properties can only be set inside the class, so Parse is the way they get values.
        /// </summary>
        public string Key { get; private set; }
        public int intValue { get; private set; }

        /// <summary>
        /// Fills this record in place and returns it, so calls can be chained as new
        /// FilterRecord().Parse(text). For "speed,3", Key becomes "speed" and intValue becomes 3.
        /// </summary>
        public FilterRecord Parse(string str)
        {
            string[] split = str.Split(',');
            if (2 < split.Length )
            {
            }
            Key = split[0];
            // Text with no comma has no second element, so split[1] throws
            // IndexOutOfRangeException. A non-integer second part makes int.Parse throw
            // FormatException. Parts after the second are ignored.
            intValue = int.Parse(split[1]);
            return this;
        }

       
    }

    [System.Serializable]
    public class SendSummonSkillMsgActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SendSummonSkillMsgActionInfo()
        {
            // SummonSkillID and HidingSignBuffId are not set here and start at 0.
            mId = 2021;
            StopOtherSkill = false;
            SummonID = string.Empty;
            RemoveSummonFromList = string.Empty;
        }

        /// <summary>
        /// 通知召唤物尝试释放技能之前
        /// </summary>
        public const int T_BeforeNotify = 1;
        /// <summary>
        /// 通知召唤物尝试释放技能之后
        /// </summary>
        public const int T_AfterNotify = 2;

        /// <summary>
        /// 所有召唤物已经通知过
        /// </summary>
        public const int T_SendOver = 3;
        /// <summary>
        ///  当前通知的是哪一个召唤物
        /// </summary>
        public const int ID_Entity = 1;
        /// <summary>
        /// 当前通知的是哪一个召唤物
        /// </summary>
        public const int ID_DescInfo = 2;
        /// <summary>
        /// 成功通知了多少个召唤物.
        /// </summary>
        public const int ID_SendCount = 3;

        public override string[] opportunityExplain
        {
            get
            {              
                string[] explain = new string[]
                {      
                    "时机ID:" ,
                    "   1: 通知召唤物之前的时机",
                    "   2: 通知召唤物之后的时机",
                    "   2: 全部通知完毕之后的时机",
                    "参数ID:",
                    "   1: 当前通知的召唤物（GameEntity）",       
                    "   2: 当前通知的召唤物 (DescInfo)" ,
                    "   3: 成功通知的召唤物数量 (int)",                   
                };
                return explain;
            }
        }
        #region 参数
       
        #endregion
        #endregion

        /// <summary>
        /// Adds no resources; only the base save runs.
        /// </summary>
        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Filled names go into mSkillRes and to AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        /// <summary>
        /// 召唤物ID
        /// </summary>
        [Action("召唤物ID", "coder", "SummonID", E_EditType.INPUT)]
        public string SummonID { get; set; }

        /// <summary>
        /// 需要召唤物释放的技能
        /// </summary>
        [Action("需要召唤物释放的技能ID", "coder", "SummonSkillID", E_EditType.INPUT)]
        public int SummonSkillID { get; set; }

        /// <summary>
        /// 是否需要停止召唤物的其他技能
        /// </summary>
        [Action("是否需要停止召唤物其他技能", "coder", "StopOtherSkill", E_EditType.INPUT)]
        public bool StopOtherSkill { get; set; }

        /// <summary>
        /// 如果填了，则移除召唤物列表中的召唤物
        /// </summary>
        [Action("如果填了则移除列表中的召唤物", "coder", "RemoveSummonFromList", E_EditType.INPUT)]
        public string RemoveSummonFromList { get; set; }

        /// <summary>
        /// 隐身召唤物上有标记buff
        /// </summary>
        [Action("隐身标记buff", "coder", "HidingSignBuffId", E_EditType.INPUT)]
        public int HidingSignBuffId { get; set; }
    }
}
