/*
 * Holds the movement settings of the timed bomb: the source skill, the time until it explodes, an
 * automatic sticking radius and the order of target kinds to stick to. Its one trigger fires after
 * start finishes and passes the target desc info as parameter 1.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    //死亡计时炸弹 运动原子
    [System.Serializable]
    public class DeathCountBombMoveActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Only mId is set here, so the skill id, times and radius start at 0 and TargetRank at
        /// null.
        /// </summary>
        public DeathCountBombMoveActionInfo()
        {
            mId = 3024;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr = new string[]
                {
                    "时机id：1  start完成后",
                    "参数id:",
                        "   id = 1 : 目标（desc）"
                };
                return arr;
            }
        }
        public override void OnSave()
        {
            base.OnSave();
        }

        private void AddRes(string resName)
        {
            if (resName.Filled() == true)
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

        [Action("技能来源", EditorInfo.EditIndex.designer)]
        public int FromSkillId
        {
            get;
            set;
        }

        [Action("爆炸时间", EditorInfo.EditIndex.designer)]
        public LFixed BombTime
        {
            get;
            set;
        }

        //黏着范围
        [Action("自动黏着范围", EditorInfo.EditIndex.designer)]
        public LFixed Radius
        {
            get;
            set;
        }

        //黏着对象
        [Action("黏着对象,顺序,默认1自己,2友军,3敌人", EditorInfo.EditIndex.designer)]
        public string TargetRank
        {
            get;
            set;
        }
    }
}
