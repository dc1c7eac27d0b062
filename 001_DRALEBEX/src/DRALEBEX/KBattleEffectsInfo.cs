/*
 * Picks the effect resource paths for a hero's born-acceleration and kill effects from the
 * X_Effect table, based on the equipped item ids. InitBattleEffectPath runs once per instance. For
 * each item id found in the table, it records the row's buff ids against the row's type in the
 * shared VMConfig.HeroInfo.BuffId2BattleEffectType map, and takes the row's res as the path for
 * type 1 or type 2. GetDefaultBattleEffect then fills any path still empty from the first table
 * row of that type marked defaultEquipped.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KBattleEffectsInfo : KProperty
    {
        private string mBornAccelerateEffectPath = string.Empty; //出生表现（默认）
        public string BornAccelerateEffectPath
        {
            get { return mBornAccelerateEffectPath; }
        }

        private string mKillEffectPath = string.Empty; //击杀表现（默认）
        public string KillEffectPath
        {
            get { return mKillEffectPath; }
        }

        public bool HasInitRune;
        private List<int> mItemIds = null;


        public void InitBattleEffectPath(List<int> itemIds)
        {
            // HasInitRune is set before the items are read, so later calls are ignored even when
            // the first call got a null or empty list.
            if (HasInitRune)
            {
                return;
            }

            effectConfigDataList = TBL.X_Effect.Data.list;

            mItemIds = itemIds;

            HasInitRune = true;
            if (mItemIds != null && mItemIds.Count > 0)
            {
                for (int i = 0, imax = mItemIds.Count; i < imax; i++)
                {
                    int itemId = mItemIds[i];
                    TBL.X_Effect.Data.Values runeConfigData;
                    if (TBL.X_Effect.Data.map.TryGetValue(itemId, out runeConfigData))
                    {
                        for (int t = 0, tmax = runeConfigData.buffId.Length; t < tmax; t++)
                        {
                            int buffId = runeConfigData.buffId[t];
                            // Buff ids of zero or less are skipped. An id already in the shared
                            // map keeps its first type, so repeated items or instances never reach
                            // Add twice for the same key.
                            if (buffId > 0 && !VMConfig.HeroInfo.BuffId2BattleEffectType.ContainsKey(buffId))
                            {
                                VMConfig.HeroInfo.BuffId2BattleEffectType.Add(buffId, runeConfigData.type);
                            }
                        }

                        // When several items share a type, the last one in itemIds wins. Rows of
                        // other types only contribute buff mappings.
                        switch (runeConfigData.type)
                        {
                            case 1:
                                mBornAccelerateEffectPath = runeConfigData.res;
                                break;
                            case 2:
                                mKillEffectPath = runeConfigData.res;
                                break;
                        }
                    }
                }
            }

            GetDefaultBattleEffect();
        }

        List<TBL.X_Effect.Data.Values> effectConfigDataList;
        void GetDefaultBattleEffect()
        {
            // Stays null until InitBattleEffectPath assigns the table list.
            if (effectConfigDataList == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(mBornAccelerateEffectPath))
            {
                var runeConfigData = effectConfigDataList.Find(item => item.type == 1 && item.defaultEquipped == 1);
                if (runeConfigData != null)
                {
                    mBornAccelerateEffectPath = runeConfigData.res;
                }
            }

            if (string.IsNullOrEmpty(mKillEffectPath))
            {
                var runeConfigData = effectConfigDataList.Find(item => item.type == 2 && item.defaultEquipped == 1);
                if (runeConfigData != null)
                {
                    mKillEffectPath = runeConfigData.res;
                }
            }
        }
    }
}
