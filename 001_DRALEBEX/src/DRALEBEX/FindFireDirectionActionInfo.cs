/*
 * Works out the fire direction from the joystick. A stick offset above MarginRadius counts as
 * moved, and targets are checked within CheckRadius, optionally including summons and bosses.
 * Trigger 1 fires once the result is computed, and parameter 1 carries the direction as a Vec3.
 */
using System;

namespace DRALEBEX
{
    // 1068					检测摇杆方向
    [Serializable]
    public class FindFireDirectionActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Named forms of trigger id 1 and parameter id 1 from opportunityExplain.
        /// </summary>
        public const int T_COMPLETE = 1;

        public const int ID_DIR = 1;

        public FindFireDirectionActionInfo()
        {
            mId = 1068;
            MarginRadius = LFixed._01;
            CheckRadius = LFixed.two;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机：1计算结果以后",
                    "参数：1(Vec3)释放朝向"
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("大于多少判定为已经摇过摇杆", "designer")]
        public LFixed MarginRadius { get; set; }

        [ActionAttribute("检测目标的半径", "designer")]
        public LFixed CheckRadius { get; set; }

        [ActionAttribute("是否检测召唤物", "designer")]
        public bool CheckSummon { get; set; }

        [ActionAttribute("是否检测Boss", "designer")]
        public bool CheckBoss { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Registers a name only when Filled() accepts it.
        /// </summary>
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
