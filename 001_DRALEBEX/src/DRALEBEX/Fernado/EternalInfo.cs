/*
 * Editor data for a timed skill: an effect at an attach point, a check range given as a typed
 * value or chosen through an E_Skill_Range selector, four switches for the unit kinds it affects,
 * a duration and a buff id list. CasterBuff is the edited comma-separated text. Each OnSave
 * registers Effect_0 and then rebuilds CasterBuffList from that text, so the list matches the text
 * as it stood at the last save.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX.Fernado
{
    /// <summary>
    /// 范尼多的技能二-永恒
    /// </summary>
    [Serializable]
    public class EternalInfo: EditorInfo
    {

        public EternalInfo()
        {
            this.mId = E_SkillAction.Eternal_Skill_Action;
            Effect_0 = string.Empty;
            CasterBuff = string.Empty;
            HitHero = true;
            HitPawn = true;
            HitCastle = true;
            HitShield = true;
            During = Fix.ToFix(4);
            AttachPoint = E_AttachPoint.BODY_3;
            CheckerRange = LFixed.zero;
            CheckerRangeGetValue = E_Skill_Range.NONE;
            // The capacity of 4 only presizes the list; OnSave clears and refills it, so it can
            // hold any number of ids.
            CasterBuffList = new List<int>(4);
        }

        [Action("挂接点类型", "artist", "AttachPoint", EditType: E_EditType.ENUM)]
        public E_AttachPoint AttachPoint { get; set; }

        [Action("枪口特效", "artist", "Effect_0", EditType: E_EditType.EFFECT)]
        public string Effect_0 { get; set; } //枪口的特效

        [Action("检测范围", "designer", "CheckerRange", EditType: E_EditType.INPUT)]
        public LFixed CheckerRange { get; set; }

        [Action("检测范围取值字段", "designer", "CheckerRangeGetValue", EditType:E_EditType.ENUM)]
        public E_Skill_Range CheckerRangeGetValue { get; set; }

        [Action("是否对炮塔生效", "designer", "HitCastle", EditType: E_EditType.INPUT)]
        public bool HitCastle { get; set; }

        [Action("是否对小兵生效", "designer", "HitPawn", EditType: E_EditType.INPUT)]
        public bool HitPawn { get; set; }

        [Action("是否对英雄生效", "designer", "HitHero", EditType: E_EditType.INPUT)]
        public bool HitHero { get; set; }

        [Action("是否对盾牌生效", "designer", "HitShield", EditType: E_EditType.INPUT)]
        public bool HitShield { get; set; }

        [Action("技能持续时间", "designer", "During", EditType: E_EditType.INPUT)]
        public LFixed During { get; set; }

        [Action("对技能禁用的buff", "designer", "CasterBuff", EditType: E_EditType.INPUT)]
        public string CasterBuff { get; set; }

        /// <summary>
        /// Derived, not edited: it has no Action attribute, and only OnSave fills it, from
        /// CasterBuff.
        /// </summary>
        public List<int> CasterBuffList { get; set; }

        public override void OnSave()
        {
            base.OnSave();
            AddRes(Effect_0);
            // Clearing first makes each save replace the ids rather than append them, so saving
            // "101,102" twice still yields [101, 102].
            CasterBuffList.Clear();
            if (CasterBuff.Filled())
            {
                string[] strList = CasterBuff.Split(',');
                int length = strList.Length;
                for (int i = 0; i < length; i++)
                {
                    string str = strList[i];
                    if (str.Filled())
                    {
                        // int.Parse throws FormatException on a non-numeric piece such as "a",
                        // which ends OnSave with the list only partly filled; surrounding spaces
                        // are accepted, so "101, 102" still parses.
                        int id = int.Parse(str);
                        CasterBuffList.Add(id);
                    }
                }
            }
        }
        private void AddRes(string str)
        {
            if (str.Filled())
            {
                //添加资源
                this.mSkillRes.Add(str);
                AddSkillEffectConfig(str);
            }
        }
    }
}
