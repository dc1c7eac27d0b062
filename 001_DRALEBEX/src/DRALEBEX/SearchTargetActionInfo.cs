/*
 * Holds settings for a target search: a radius, which defaults to 10 through Fix.ToFix, and
 * whether to pick the nearest target. The outcome is reported through two timings, T_TargetFound
 * (1) and T_Timeout (2). The found target is exposed as parameter ID_TargetDesc (1), as
 * opportunityExplain lists.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class SearchTargetActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SearchTargetActionInfo()
        {
            mId = 3010;
            Radius = Fix.ToFix(10);
        }

        //时机
        // 找到了目标
        public const int T_TargetFound = 1;
        // 超时
        public const int T_Timeout = 2;

        public override string[] opportunityExplain
        {
            get
            {             
                string[] explain = new string[]
                {      
                    "后续原子时机：",
                    "   1:T_TargetFound找到了目标的时机",
                    "   2:T_Timeout超时的时机",
                    "获取的参数:" ,                       
                    "   1:ID_TargetDesc(DescInfo)获取搜索到的目标" ,                    
                };

                return explain;
            }
        }


        #region 参数
        // 找目标的半径
        [Action("找目标的半径", "designer", "Radius", E_EditType.INPUT)]
        public LFixed Radius { get; set; }

        /// <summary>
        /// There is no constructor default here, so the flag starts false.
        /// </summary>
        [Action("是否最近的目标", "designer", "IsNearest", E_EditType.INPUT)]
        public bool IsNearest { get; set; }

        /// <summary>
        /// The parameter id that later actions use to read the found target as a DescInfo; it
        /// matches entry 1 under the parameter heading.
        /// </summary>
        public const int ID_TargetDesc = 1;

        #endregion
        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
