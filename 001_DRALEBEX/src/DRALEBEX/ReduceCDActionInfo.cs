/*
 * Editor configuration for shortening a skill's cooldown, tagged E_ActionType.ReduceCD. SkillID
 * picks the skill, ReduceTime sets the amount, and GetHost sets whether a summon's owner is
 * targeted. CardEffect is a card-effect text that OnSave parses into CardEffectIDL. No timing help
 * is given, and no resources are registered.
 */
using System;
using System.Collections.Generic;


namespace DRALEBEX
{
    [Serializable]
    public class ReduceCDActionInfo : EditorInfoNew
    {
        public ReduceCDActionInfo()
        : base()
        {
            mId = E_ActionType.ReduceCD;
            CardEffect = string.Empty;
            CardEffectIDL = new List<int>();
            ReduceTime = LFixed.zero;
            SkillID = 0;
            GetHost = false;
        }

        [ActionAttribute("将要被减少CD的技能", "designer", "SkillID", E_EditType.INPUT, null)]
        public int SkillID { get; set; }

        [ActionAttribute("卡牌效果", "designer", "CardEffect", E_EditType.INPUT, null)]
        public string CardEffect { get; set; }

        /// <summary>
        /// Has no ActionAttribute; it is rebuilt from CardEffect on every save.
        /// </summary>
        public List<int> CardEffectIDL { get; set; }

        [ActionAttribute("减少CD值", "designer", "ReduceTime", E_EditType.INPUT, null)]
        public LFixed ReduceTime { get; set; }

        [ActionAttribute("如果是召唤物是否要取主人作为减cd目标", "designer", "GetHost", E_EditType.INPUT, null)]
        public bool GetHost { get; set; }


        public override string[] opportunityExplain
        {
            get
            {
                string[] opportunity =
                    {
                    };

                return opportunity;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
            // The list is emptied first, so a cleared CardEffect leaves no stale IDs. A filled
            // CardEffect replaces the list with the result of SplitToIntList, called here without
            // an explicit separator.
            if(null == CardEffectIDL)
            {
                CardEffectIDL = new List<int>();
            }
            else
            {
                CardEffectIDL.Clear();
            }

            if(StringExt.Filled(CardEffect))
            {
                CardEffectIDL = StringExt.SplitToIntList(CardEffect);
            }
        }

        private void AddRes(string resName)
        {
            if(StringExt.Filled(resName))
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }

    }
}
