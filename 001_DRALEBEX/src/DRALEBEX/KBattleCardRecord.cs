/*
 * Holds one card's battle data. Init looks up a card ID in the X_Card table and builds two lists:
 * the card's nonzero effect IDs from card_effect_id, and the X_CardEffect records those IDs
 * resolve to. HasEffect checks the ID list while GetEffectRecord scans the record list. An effect
 * ID with no table row therefore counts as present for HasEffect but yields null from
 * GetEffectRecord. Init reuses existing lists by clearing them, while Reset sets them to null, so
 * a reset record answers false and null until Init runs again.
 */
using System.Collections.Generic;
using TBL;
using X_Card = TBL.X_Card;
using X_CardEffect = TBL.X_CardEffect;

namespace DRALEBEX
{
    /// <summary>
    /// 注意：KBattleCardRecord实例是从客户端下载下来的卡牌母本纸，在该实例中已经记录了卡牌的等级
    /// </summary>
    public class KBattleCardRecord
    {
        public int CardID = 0; //卡牌于TBL表中的ID 0表示无卡
        public int Level = 0; //卡牌等级

        //记录从客户端下载下来的卡牌记录
        public X_Card.Data.Values CardRecord = null;
        //记录卡牌卡牌方案中的卡牌效果ID
        public List<int> CEIDList { get; private set; }
        //卡牌效果ID对应的卡牌效果从客户端下载下来的卡牌效果记录
        public List<X_CardEffect.Data.Values> CERecordList = null;

        /// <summary>
        /// An empty or null ID list simply means no effect, so this returns false rather than
        /// throwing.
        /// </summary>
        public bool HasEffect(int effectID)
        {
            if (CEIDList != null && CEIDList.Count > 0)
            {
                return CEIDList.IndexOf(effectID) != -1;
            }
            return false;
        } //是否包含某个卡牌效果

        /// <summary>
        /// Returns the first record whose id matches, or null when the lists are unset or no record
        /// matches.
        /// </summary>
        public X_CardEffect.Data.Values GetEffectRecord(int effectID)
        {
            if (CERecordList != null)
            {
                for (int i = 0, cnt = CERecordList.Count; i < cnt; ++i)
                {
                    X_CardEffect.Data.Values o = CERecordList[i];
                    if (o.id == effectID)
                    {
                        return o;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 初始化卡牌信息
        /// </summary>
        /// <param name="cardID">服务器的卡牌ID</param>
        /// <param name="cardLevel">卡牌等级</param>
        public void Init(int cardID, int cardLevel)
        {
            CardID = cardID;
            Level = cardLevel;
            if (CEIDList == null)
            {
                CEIDList = new List<int>();
            }
            else
            {
                CEIDList.Clear();
            }

            if (CERecordList == null)
            {
                CERecordList = new List<X_CardEffect.Data.Values>();
            }
            else
            {
                CERecordList.Clear();
            }

            // When the ID has no X_Card row, TryGetValue leaves CardRecord null and both lists
            // stay empty, the same state as CardID 0.
            if (X_Card.Data.map.TryGetValue(CardID, out CardRecord))
            {
                int[] CEIDs = CardRecord.card_effect_id;
                for (int i = 0, cnt = CEIDs.Length; i < cnt; ++i)
                {
                    int id = CEIDs[i];
                    // Zero entries are empty slots and are skipped. A nonzero ID still enters
                    // CEIDList even when its X_CardEffect lookup fails, so the two lists can
                    // differ in length.
                    if (id != 0)
                    {
                        CEIDList.Add(id);
                        X_CardEffect.Data.Values record = null;
                        if (X_CardEffect.Data.map.TryGetValue(id, out record))
                        {
                            CERecordList.Add(record);
                        }
                    }
                }
            }
        }

        public void Reset()
        {
            this.CardID = 0;
            this.Level = 0;
            this.CEIDList = null;
            this.CardRecord = null;
            this.CERecordList = null;
        }
    }
}
