/*
 * Holds settings for moving a hero to a target point: the names of the parameters that give the
 * target DescInfo and the Vec3 position, both empty by default. opportunityExplain lists two
 * timings, 1 when the movement starts and 2 when it completes, and one parameter, the target
 * DescInfo.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class SetHeroToTargetPointActionInfo : EditorInfoNew
    {
        public SetHeroToTargetPointActionInfo()
        {
            mId = 2045;
            Target = string.Empty;
            Pos = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {                
                string[] explain = new string[]
                {
                   "时机：" ,
                   "1 开始位移" ,
                   "2 位移完成" ,
                   "参数：",
                   "1 目标DescInfo"                    
                };

                return explain;
            }
        }

        [Action("目标DescInfo(desc)", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [Action("位置Pos(vec3)","designer","Pos", E_EditType.INPUT)]
        public string Pos { get; set; }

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
    }

}
