/*
 * Holds the cards an entity brings into battle, MAX_CARD_COUNT slots long. Each slot is a record
 * borrowed from a shared pool, and all records go back to that pool before every refill. The
 * server-driven InitCardMsg initialises each record at level 1. It then runs the equip-time
 * numeric effect pass for the owning model, collecting the applied effect IDs in
 * mCurEquipCardEffect. The query methods scan the cards in order and act on the first card whose
 * effect list or card ID matches, so with duplicates only the first card counts.
 */
using System.Collections.Generic;
using TBL;
using X_CardEffect = TBL.X_CardEffect;

namespace DRALEBEX
{
    public class KCardInfo : KProperty
    {
        //最大卡牌数
        public const int MAX_CARD_COUNT = 1;
        //玩家卡牌信息
        public List<KBattleCardRecord> Cards = new List<KBattleCardRecord>(MAX_CARD_COUNT);

        /// <summary>
        /// Filled by KCardUtil.EquipHeroNumericalCardEffect with the IDs of effects it applied and
        /// can later reverse.
        /// </summary>
        List<int> mCurEquipCardEffect = new List<int>();

        public KCardInfo()
        {
        }

        public void InitCardMsg(List<uint> serverCards)
        {
            XPool<KBattleCardRecord> pool = KernalCache.Instance.PoolManager.KBattleCardRecord_Pool;
            ClearCards(pool);
            for (int i = 0; i < MAX_CARD_COUNT; i++)
            {
                KBattleCardRecord cardModel = pool.Get();
                // serverCards must hold at least MAX_CARD_COUNT entries. Each uint is cast to the
                // card ID, and the level is fixed at 1.
                uint cardInfo = serverCards[i];
                cardModel.Init((int)cardInfo, 1);
                Cards.Add(cardModel);
            }
            // Runs only after Cards is filled, because the effect pass reads the card list through
            // the model's CardInfo.
            KernalCache.Instance.CardUtil.EquipHeroNumericalCardEffect(Parent, ref mCurEquipCardEffect);
        }

        /// <summary>
        /// Fills the slots with pooled records without calling Init or applying effects, so each
        /// record keeps whatever state the pool hands back.
        /// </summary>
        public void InitCardMsg()
        {
            XPool<KBattleCardRecord> pool = KernalCache.Instance.PoolManager.KBattleCardRecord_Pool;
            ClearCards(pool);
            for (int i = 0; i < MAX_CARD_COUNT; i++)
            {
                KBattleCardRecord cardModel = pool.Get();
                Cards.Add(cardModel);
            }
        }

        /// <summary>
        /// Every record is handed back to the pool before the list is cleared, so callers must not
        /// keep references to old entries.
        /// </summary>
        void ClearCards(XPool<KBattleCardRecord> pool)
        {
            int i = 0, cnt = Cards.Count;
            while (i < cnt)
            {
                KBattleCardRecord child = Cards[i];
                pool.Put(child);
                ++i;
            }
            Cards.Clear();
        }
        /// <summary>
        /// 获取指定效果玩家装备的卡牌等级
        /// </summary>
        /// <param name="cardEffectID"></param>
        /// <returns></returns>
        public int GetCardLevel(int cardEffectID)
        {
            var it = Cards.GetEnumerator();
            while (it.MoveNext())
            {
                var card = it.Current;
                if (card.HasEffect(cardEffectID))
                {
                    return card.Level;
                }
            }
            // A result of 0 also means no equipped card carries the effect.
            return 0;
        }

        /// <summary>
        /// Returns the first card whose effect ID list contains the effect, or null when none does.
        /// </summary>
        public KBattleCardRecord GetBattleCard(int cardEffectID)
        {
            int i = 0, cnt = Cards.Count;
            while (i < cnt)
            {
                KBattleCardRecord card = Cards[i];
                if (card.HasEffect(cardEffectID))
                {
                    return card;
                }
                ++i;
            }
            return null;
        }

        /// <summary>
        /// 检查玩家是否装备了指定cardID的卡牌
        /// </summary>
        /// <param name="cardID"></param>
        /// <returns>Return Value</returns>
        public bool CheckHasCardByCardID(int cardID)
        {
            var it = Cards.GetEnumerator();
            while (it.MoveNext())
            {
                var card = it.Current;
                if (card.CardID == cardID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns false with both outputs at 0 when no card has the effect. Otherwise the table
        /// row is read by indexer, and the level indexes card_level_effect from 1, so level 1 reads
        /// element 0.
        /// </summary>
        public bool GetCardLevelEffect(int cardEffectID, out int fnType, out int cardLevelEffect)
        {
            var card = GetBattleCard(cardEffectID);
            if (card == null)
            {
                fnType = 0;
                cardLevelEffect = 0;
                return false;
            }
            int lv = card.Level;
            var cfg = X_CardEffect.Data.map[cardEffectID];
            fnType = cfg.fn_type;
            cardLevelEffect = cfg.card_level_effect[lv - 1];
            return true;
        }

        /// <summary>
        /// 检查玩家是否装备了指定卡牌效果
        /// </summary>
        /// <param name="cardEffectID"></param>
        /// <returns></returns>
        public bool CheckHasCardByEffectID(int cardEffectID)
        {
            var it = Cards.GetEnumerator();
            while (it.MoveNext())
            {
                var card = it.Current;
                if (card.HasEffect(cardEffectID))
                {
                    return true;
                }
            }
            return false;
        }

        public string GetSkillCanUseInControlBySkillID(int skillID)
        {
            for (int i = 0, iMax = Cards.Count; i < iMax; ++i)
            {
                var card = Cards[i];
                // Skips empty slots. Only effects of type ReplaceSkillCanUseInControl whose
                // skill_id equals skillID count, and the first match's string is returned.
                if (card.CardID != 0 && card.CERecordList != null && card.CERecordList.Count > 0)
                {
                    for (int j = 0, jMax = card.CERecordList.Count; j < jMax; ++j)
                    {
                        var record = card.CERecordList[j];
                        if (record.fn_type == KCardUtil.ReplaceSkillCanUseInControl &&
                            record.skill_id == skillID)
                        {
                            return record.card_effect_for_string;
                        }
                    }
                }
            }
            return string.Empty;
        }
    }
}
