/*
 * Groups X_Card table rows by hero_id into a static dictionary built on first use, then answers
 * per-hero lookups from it. Before returning a hero's list, GetCardConfigListByHeroId moves the
 * first card with auto_get == 1 to index 0 of the cached list itself. The reorder therefore
 * persists, and GetAutoGetCardByHeriId simply takes element 0.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public static class CardConfigExt
    {
        static Dictionary<int, List<TBL.X_Card.Data.Values>> heroConfigList;

        /// <summary>
        /// Builds the index only once; within each hero's list the rows keep their table order.
        /// </summary>
        static void InitConfigList()
        {
            if (heroConfigList == null)
            {
                heroConfigList = new Dictionary<int, List<TBL.X_Card.Data.Values>>();

                List<TBL.X_Card.Data.Values> list = TBL.X_Card.Data.list;
                for (int i = 0, lenI = list.Count; i < lenI; i++)
                {
                    var config = list[i];
                    var key = config.hero_id;
                    if (!heroConfigList.ContainsKey(key))
                    {
                        heroConfigList[key] = new List<TBL.X_Card.Data.Values>();
                    }
                    heroConfigList[key].Add(config);
                }
            }
        }

        public static List<TBL.X_Card.Data.Values> GetCardConfigListByHeroId(int heroId)
        {
            InitConfigList();

            if (heroConfigList.ContainsKey(heroId))
            {
                var list = heroConfigList[heroId];
                if (list != null)
                {
                    for (int i = 0; i < list.Count; i++)
                    {
                        var cardconfig = list[i];

                        if (cardconfig.auto_get == 1)
                        {
                            // Removing before inserting keeps the other cards in their relative
                            // order. The change is made to the shared cached list, so every caller
                            // receives the reordered list.
                            if (i != 0)
                            {
                                //有些卡表里配置，不是放在第一张,有点蛋疼，先特殊处理下
                                list.RemoveAt(i);
                                list.Insert(0, cardconfig);
                            }
                            break;
                        }
                    }
                }

                return list;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the auto_get card when the hero has one, otherwise the first configured card,
        /// and null for a hero with no rows. A list is created only when a row is added, so it is
        /// never empty.
        /// </summary>
        public static TBL.X_Card.Data.Values GetAutoGetCardByHeriId(this int heroId)
        {
            var list = GetCardConfigListByHeroId(heroId);
            if (list != null)
            {
                return list[0];
            }
            else
            {
                return null;
            }
        }
    }
}
