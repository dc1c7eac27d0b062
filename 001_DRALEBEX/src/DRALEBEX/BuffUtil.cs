namespace DRALEBEX
{
    /// <summary>
    /// Values changed by the buffs an entity carries.
    /// </summary>
    public static class BuffUtil
    {
        /// <summary>
        /// baseValue changed by the owner's buffs of buffType (added, or taken off when isAdd is
        /// false); a skillID above 0 counts only the buffs that apply to that skill. target is
        /// the entity the value is gained from.
        /// </summary>
        public static LFixed GetBuffValue(KernalEntityModel owner, KernalEntityModel target, int buffType, LFixed baseValue, bool isAdd, int skillID)
        {
            KPropertyValue property = KPropertyValue.Get();
            property.SetBaseValue(baseValue);
            if (owner != null && owner.AllBuffs != null)
            {
                if (skillID > 0)
                    owner.AllBuffs.GetPropertyValueByTypeAndSkillID(buffType, skillID, property, isAdd);
                else
                    owner.AllBuffs.GetPropertyValueByType(buffType, property, isAdd);
            }
            LFixed result = property.Result;
            KPropertyValue.Release(ref property);
            return result;
        }
    }
}
