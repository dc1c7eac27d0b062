/*
 * Adds a birth buff whose strength scales with the summed rune levels of every hero in the battle,
 * then refills the entity's HP.
 */
namespace DRALEBEX
{
    /// <summary>
    /// Hero出生时需要额外计算的属性。
    /// </summary>
    public class KBornExtraComponent : KernalComponent
    {
        private LFixed mCalculateValue;
        
        public void Init(int buffID)
        {
            this.AddBuffByRuneTotalLevel(buffID);
        }

        /// <summary>
        /// buff_param is read as "interval,base", and the value is interval × total + base: for
        /// "2,10" and a total of 5 that is 20. Nothing happens when the total is 0 or the buff row
        /// is missing. Current HP is then set to the base total.
        /// </summary>
        private void AddBuffByRuneTotalLevel(int buffID)
        {
            //根据战场上Hero的符文等级和得到符文total等级
            int total = this.GetTotalRuneLevel();
            if (total > 0)
            {
                TBL.X_Buff.Data.Values rowData;
                if (TBL.X_Buff.Data.map.TryGetValue(buffID, out rowData))
                {
                    string[] buffParams = rowData.buff_param.Split(',');
                    LFixed intervalValue = LFixed.Parse(buffParams[0]);
                    LFixed parentValue = LFixed.Parse(buffParams[1]);

                    // mCalculateValue must be set before AddBuffWithoutSkillInfo, whose callback
                    // ExecuteBeforeAddBuff reads it.
                    mCalculateValue = intervalValue * total + parentValue;

                    var atb = Entity.Model.AllBuffs;
                    if (atb != null) atb.AddBuffWithoutSkillInfo(buffID, ExecuteBeforeAddBuff);

                    var hp = Entity.Model.HP;
                    if (hp != null) hp.SetCurrent(hp.GetBaseTotal());
                }
            }
        }
    
        //应用buff前，覆写属性。
        private void ExecuteBeforeAddBuff(KOpBuff buff)
        {
            // Marks the buff to use TargetValue, filled from the mCalculateValue computed just
            // before the buff is added.
            buff.IsUseTargetValue = true;
            buff.TargetValue = (int)mCalculateValue;
        }

        /// <summary>
        /// Sums KRuneInfo.TotalLevel across the entity manager's hero list, skipping heroes without
        /// a model or rune info.
        /// </summary>
        private int GetTotalRuneLevel()
        {
            int result = 0;
            XFragmentList<KeyValue<int, KernalEntity>> heroList = KernalCache.Instance.EntitiesManager.Heros.GetList();
            for (int i = 0, limit = heroList.Count; i < limit; ++i)
            {
                var model = heroList[i].value;
                if (model != null && model.Model != null)
                {
                    KRuneInfo ri = model.Model.RuneInfo;
                    if (ri != null) result += ri.TotalLevel;
                }
            }
            
            return result;
        }

        public override void Reset()
        {
            base.Reset();
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }
    }
}
