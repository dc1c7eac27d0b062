/*
 * Holds settings for computing a new position around a target, within a circle whose radius
 * defaults to 1.5 through Fix.ToFix. After the calculation, one timing, T_AfterCalculateNewPos
 * (1), fires. Four parameter ids then expose the new position, the original position, the original
 * entity and the rotation angle.
 */
namespace DRALEBEX 
{
    [System.Serializable]
    public class SelectSurroundPosActionInfo : EditorInfoNew
    {
        #region mSkillEditorInfo
        public SelectSurroundPosActionInfo()
        {
            mId = 2028;  
            Radius = Fix.ToFix(1.5);
        }

        //计算新的位置完成,transform.localPos.

        public const int T_AfterCalculateNewPos = 1;
        /// <summary>
        /// Parameter ids 1 to 4 line up with the numbered entries under the parameter heading in
        /// opportunityExplain, so changing one means changing the other.
        /// </summary>
        public const int ID_NewPos = 1;
        //原始的位置,transform.localPos
        public const int ID_OriginPos = 2;
        //原始的实体
        public const int ID_OriginEntity = 3;
        //应该旋转的角度
        public const int ID_RotAngle = 4;

        public override string[] opportunityExplain
        {
            get
            {               
                string[] explain = new string[]
                {                    
                    "触发时机:" ,
                    "   1:计算位置完成以后T_AfterCalculateNewPos" ,                
                    "获取参数:" ,
                    "   1:计算好的位置ID_NewPos(Vec3)" ,
                    "   2:获取原始位置(Vec3)",
                    "   3:原始的实体(GameEntity)",
                    "   4:旋转角度(int)",
                };
                return explain;
            }
        }

        [Action("Get(GameEntity)目标", "coder", "ParamID_Target", E_EditType.INPUT)]
        public string ParamID_Target { get; set; }

        /// <summary>
        /// Set in the constructor, so an unedited action keeps 1.5.
        /// </summary>
        [Action("检测的圆的半径", "coder", "Radius", E_EditType.INPUT)]
        public LFixed Radius { get; set; }

        #endregion

        /// <summary>
        /// Adds no resources; only the base save runs.
        /// </summary>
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
