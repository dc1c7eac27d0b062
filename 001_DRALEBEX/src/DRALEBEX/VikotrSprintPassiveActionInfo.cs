/*
 * Configures a passive tied to a card effect: the card effect id, an effect type and a cooldown
 * that defaults to 30. OnSave replaces the contents of AddBuffEffectIDList with CardEffectID alone
 * and hands that list to AddCardEffectBuffRes, so only the current card effect is registered.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class VikotrSprintPassiveActionInfo : EditorInfo 
    {
        public const int E_Cure = 1;
        public const int E_Speed = 2;
        public VikotrSprintPassiveActionInfo ()
        {
            mId = 3021;
            CardEffectID = 0;
            EffectType = E_Cure;
            CD = Fix.ToFix(30);
        }
        [ActionAttribute("卡牌效果ID", "designer", "CardEffectID", E_EditType.INPUT)]
        public int CardEffectID { get; set; }
        [ActionAttribute("效果1，恢复，2加速,3添加", "designer", "EffectType", E_EditType.INPUT)]
        public int EffectType { get; set; }
        [ActionAttribute("被动技能的冷却时间", "designer", "CD", E_EditType.INPUT)]
        public LFixed CD { get; set; }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
        public override void OnSave()
        {
            base.OnSave();
            // When AddBuffEffectIDList is null nothing is registered; with the default
            // CardEffectID the list becomes a single 0.
            if(AddBuffEffectIDList != null)
            {
                AddBuffEffectIDList.Clear();
                AddBuffEffectIDList.Add(CardEffectID);
                AddCardEffectBuffRes(AddBuffEffectIDList);
            }    
        }
    }
}
