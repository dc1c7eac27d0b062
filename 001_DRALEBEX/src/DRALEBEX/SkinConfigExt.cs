/*
 * Groups the X_Skin table rows by heroId on the first call and returns the skin list for a hero,
 * or null when the hero has no skins.
 */
using TBL;
using System.Collections.Generic;
using X_Skin = TBL.X_Skin;
namespace DRALEBEX
{
    public class SkinConfigExt
    {
        static Dictionary<int, List<X_Skin.Data.Values>> heroConfigList;

        private static void InitConfigList()
        {
            // Built once and then reused. The returned list is the stored one, so changes made by
            // a caller show up in later calls.
            if (heroConfigList == null)
            {
                heroConfigList = new Dictionary<int, List<X_Skin.Data.Values>>();
                List<X_Skin.Data.Values> list = X_Skin.Data.list;
                int len = list.Count;
                for (int i = 0; i < len; ++i)
                {
                    X_Skin.Data.Values item = list[i];
                    int heroId = item.heroId;
                    if (!heroConfigList.ContainsKey(heroId))
                    {
                        heroConfigList[heroId] = new List<X_Skin.Data.Values>();
                    }
                    // Skins keep their table order within each hero.
                    heroConfigList[heroId].Add(item);
                }
            }
        }
        public static List<X_Skin.Data.Values> GetSkinConfigListByHeroId(int heroId)
        {
            InitConfigList();
            if (heroConfigList.ContainsKey(heroId))
            {
                return heroConfigList[heroId];
            }
            return null;
        }
    }
}
