/*
 * Mirrors the sprint passive above under its own id: a card effect id, an effect type that its
 * label limits to 1 for healing and 2 for speed, and a cooldown that defaults to 30. OnSave
 * empties AddBuffEffectIDList, puts CardEffectID in it and passes it to AddCardEffectBuffRes.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class VikotrSprintPassiveActionInfo2 : EditorInfo 
    {
        public const int E_Cure = 1;
        public const int E_Speed = 2;
        public VikotrSprintPassiveActionInfo2 ()
        {
            mId = 3022;
            CardEffectID = 0;
            EffectType = E_Cure;
            CD = Fix.ToFix(30);
        }
        [ActionAttribute("卡牌效果ID", "designer", "CardEffectID", E_EditType.INPUT)]
        public int CardEffectID { get; set; }
        [ActionAttribute("效果1，恢复，2加速", "designer", "EffectType", E_EditType.INPUT)]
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
            // The null check means a missing list skips registration; otherwise the list ends with
            // exactly one entry, CardEffectID.
            if(AddBuffEffectIDList != null)
            {
                AddBuffEffectIDList.Clear();
                AddBuffEffectIDList.Add(CardEffectID);
                AddCardEffectBuffRes(AddBuffEffectIDList);
            }    
        }
    }
}
