/*
 * Lookups over the rune tables. Rows from TBL.X_RuneV3_Occupation are grouped by occupation id the
 * first time a lookup needs them. GetRuneOccupationConfig returns the row matching a color and
 * level for an occupation, which is either given directly or found through a hero id in X_Hero.
 * GetRuneHeroConfig reads X_RuneV3_Hero.Data.map by rune id. GetRuneConfigById reads mRuneLevelDic
 * by hero id and then by a (color, level) pair, and returns null when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;
using TBL.X_RuneV3_Occupation;
using TBL;
using Values = TBL.X_RuneV3_Occupation.Data.Values;
using X_Hero = TBL.X_Hero;
using X_RuneV3_Hero = TBL.X_RuneV3_Hero;

namespace DRALEBEX
{
    public class RuneConfigExt
    {
        /// <summary>
        /// 玩家职业ID，对应的数据文件（红蓝职业相生天赋职业公用）
        /// </summary>
        private static XDictionary<int, List<Values>> mDicRuneOccupationData;

        /// <summary>
        /// 职业颜色对应的数据   
        /// </summary>
        private static XDictionary<int, XDictionary<IntXY, TBL.X_RuneV2.Data.Values>> mRuneLevelDic;

        public RuneConfigExt()
        {

        }

        private static void InitRuneList()
        {
            // The grouping is built once, so later changes to the table's list are not picked up.
            if (mDicRuneOccupationData == null)
            {
                mDicRuneOccupationData = new XDictionary<int, List<Values>>();
                mDicRuneOccupationData.Clear();
                int len = TBL.X_RuneV3_Occupation.Data.list.Count;
                for (int i = 0; i < len; i++)
                {
                    var item = TBL.X_RuneV3_Occupation.Data.list[i];
                    if (!mDicRuneOccupationData.ContainsKey(item.Occupation_id))
                        mDicRuneOccupationData[item.Occupation_id] = new List<Values>();

                    // Rows keep their table order within each occupation, and that order decides
                    // which row Find returns first.
                    mDicRuneOccupationData[item.Occupation_id].Add(item);
                }
            }
        }

        /// <summary>
        /// 根据英雄的Id，颜色 和 级别获取具体的数据
        /// </summary>
        /// <param name="heroId">英雄id</param>
        /// <param name="color">颜色</param>
        /// <param name="level">级别</param>
        /// <returns></returns>
        public static TBL.X_RuneV2.Data.Values GetRuneConfigById(int heroId, int color, int level)
        {
            InitRuneList();
            if (mRuneLevelDic != null)
            {
                // The key pairs color first and level second; for example, color 2 and level 5
                // give IntXY(2, 5).
                IntXY intXY = new IntXY(color, level);
                if (mRuneLevelDic.ContainsKey(heroId) && mRuneLevelDic[heroId].ContainsKey(intXY))
                {
                    return mRuneLevelDic[heroId][intXY];
                }
            }
            return null;
        }
        public static Values GetRuneOccupationConfig(StateEnum.EHeroStype type, int color, int level)
        {
            InitRuneList();
            // The enum's integer value is used directly as the occupation id key.
            int occupation = (int)type;

            //不同职业用不同的技能天赋, 同色同级的，不像幻兔,小羊是一样的。             这个是: 同色同级 却可能不一样
            if (mDicRuneOccupationData.ContainsKey(occupation))
            {
                List<Values> itemData = mDicRuneOccupationData[occupation];

                // Find returns the first row in table order that matches both color and level, or
                // the default value when none matches.
                Values item = itemData.Find((delegate(Values data)
                {
                    return (data.color == color && data.level == level);
                }));

                return item;
            }
            return null;
        }
        public static Values GetRuneOccupationConfig(int color, int heroId, int runeLevel)
        {
            List<X_Hero.Data.Values> heroList = X_Hero.Data.list;
            // The hero table is searched linearly on every call. An unknown hero id returns null
            // before any rune lookup is done.
            X_Hero.Data.Values hero = heroList.Find(item => item.id == heroId);
            if (hero != null)
            {
                StateEnum.EHeroStype occupation = (StateEnum.EHeroStype)hero.occupation;
                return GetRuneOccupationConfig(occupation, color, runeLevel);
            }
            return null;
        }
        public static X_RuneV3_Hero.Data.Values GetRuneHeroConfig(int runeId)
        {
            X_RuneV3_Hero.Data.Values runeHeroItem = null;
             // The result of TryGetValue is not checked; a missing rune id returns the out
             // parameter's default value.
             X_RuneV3_Hero.Data.map.TryGetValue(runeId,out runeHeroItem);
             return runeHeroItem;
        }
    }
}
