/*
 * Holds the editor settings of a displacement action: which Desc target moves, how far, which
 * range field the distance is taken from, how long the mover is gone, and whether the body is
 * hidden while it moves. The help text lists three timings (start, end of the move, reset) and the
 * parameters the action passes on: the positions before and after the move and the mover. OnSave
 * only runs the base save.
 */
namespace DRALEBEX
{
    [System.Serializable]
    public class CommonDisplacementActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Distance starts at zero while DistanceGetValue starts at FIRE_RADIUS, and
        /// NeedEnabledBody starts as true.
        /// </summary>
        public CommonDisplacementActionInfo()
        {
            mId = 1041;
            Distance = LFixed.zero;
            DistanceGetValue = E_Skill_Range.FIRE_RADIUS;
            DisappearedTime = LFixed.zero;
            Target = string.Empty;
            NeedEnabledBody = true;
        }

        public override string[] opportunityExplain
        {
            get
            {
                return new string[]
                {
                    "时机：",
                    "1 开始时",
                    "2 位移结束",
                    "3 原子Reset",
                    "参数: ",
                    "1 位移前位置Vec3",
                    "2 位移后位置Vec3",
                    "3 位移者DescInfo",
                };
            }
        }

		/// opcode = 1041
        [ActionAttribute("位移目标", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }                      // 位移目标
        [ActionAttribute("位移距离", "designer", "Distance", E_EditType.INPUT)]
        public LFixed Distance { get; set; }                    // 位移距离
        [ActionAttribute("闪现距离取值字段", "designer", "DistanceGetValue", E_EditType.ENUM)]
        public E_Skill_Range DistanceGetValue { get; set; }     // 闪现距离取值字段
        [ActionAttribute("从消失到出现的时间", "designer", "DisappearedTime", E_EditType.INPUT)]
        public LFixed DisappearedTime { get; set; }             // 从消失到出现的时间
        [ActionAttribute("是否需要隐藏身体", "designer", "NeedEnabledBody", E_EditType.INPUT)]
        public bool NeedEnabledBody { get; set; }               // 位移期间是否需要隐藏身体
		
		/// <summary>
		/// Nothing is added beyond the base save, because no setting of this class holds an effect
		/// name.
		/// </summary>
		public override void OnSave()
		{
			base.OnSave();
		}
		/// <summary>
		/// Adds a non-empty name to mSkillRes and passes it to AddSkillEffectConfig.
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
