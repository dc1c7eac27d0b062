/*
 * Holds the settings of a jump action: height, hang time, gravity, a target position string, an
 * offset from the feet to the attack point, and an attack animation name, each exposed through an
 * Action attribute. The constructor fills the defaults. The T_ and ID_ constants number the
 * timings and parameters that opportunityExplain lists, and OnSave only runs the base save.
 */
using UnityEngine;
using TBL;
using UnityEngine.UI;

namespace DRALEBEX
{
    [System.Serializable]
    public class JumpActionInfo : EditorInfoNew
    {

        /// <summary>
        /// Timing ids 1 to 4 match entries 1 to 4 of opportunityExplain. Entry 5, the hero falling,
        /// has no constant here.
        /// </summary>
        public const int T_StartJump = 1;//起跳
        public const int T_StartStopInSky = 2;//开始停留在空中
        public const int T_StartFalling = 3;//开始下落
        public const int T_Landed = 4;//完成下落

        /// <summary>
        /// Parameter ids 1 to 3 match the parameter half of opportunityExplain: the character
        /// position and the clicked position as Vec3, and the attack point's y coordinate as
        /// LFixed.
        /// </summary>
        public const int ID_StartPos = 1;	//出手的起始位置
        public const int ID_EndPos = 2;	//终止位置
        public const int ID_ATTACK_Y_POS = 3; //出手点的y坐标
        public JumpActionInfo()
        {
            mId = 1066;
            Height = LFixed.zero;
            Time = LFixed.zero;
            TargetPos = string.Empty;
            // Gravity starts at minus ten, converted to fixed point by Fix.ToFix, while the other
            // numbers start at zero and the strings start empty.
            Gravity = -Fix.ToFix(10);
            StopMoveDuringJump = false;
            AttackActionName = string.Empty;
            Offset = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // A fresh array is built on each read, and its two header strings split it into a
                // timing list and a parameter list.
                string[] strs = new string[]
                {
                    "时机",
                    "id = 1,英雄起跳时",
                    "id = 2,英雄跳高最高时",
                    "id = 3,英雄开始下落的时机",
                    "id = 4,英雄完成下落的时机",
                    "id = 5,英雄下落中的时机",
                    "参数",
                    "id = 1,人物位置(ver3)",
                    "id = 2,释放者点选的位置（Vec3 逻辑）",
                    "id = 3,出手点的y坐标(LFixed逻辑)",
                };
                return strs;
            }
        }

        [Action("高度", "designer", "Height", E_EditType.INPUT)]
        public LFixed Height
        {
            get;
            set;
        }
        [Action("空中停留时间", "designer", "Time", E_EditType.INPUT)]
        public LFixed Time
        {
            get;
            set;
        }
        [Action("父原子传递(vec3)", "designer", "TargetPos", E_EditType.INPUT)]
        public string TargetPos
        {
            get;
            set;
        }
        [Action("重力加速度(LFixed)", "designer", "Gravity", E_EditType.INPUT)]
        public LFixed Gravity
        {
            get;
            set;
        }
        [Action("跳的过程停止移动", "designer", "StopMoveDuringJump", E_EditType.INPUT)]
        public bool StopMoveDuringJump
        {
            get;
            set;
        }
        [Action("人物脚底到出手点Y偏移值(LFixed)", "designer", "Offset", E_EditType.INPUT)]
        public LFixed Offset
        {
            get;
            set;
        }
        [Action("攻动作名称", "designer", "AttackActionName", E_EditType.ANIMATION)]
        public string AttackActionName
        {
            get;
            set;
        }

        public override void OnSave()
        {
            base.OnSave();
        }

        /// <summary>
        /// Adds a resource name to mSkillRes and to the effect config only when Filled() is true
        /// for it.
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
