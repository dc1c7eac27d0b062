/*
 * Configures caching of an enemy target for an ultimate, as the explain text set in the
 * constructor says. CacheV0Key is the key, E_CacheOperation picks the operation from an enum, and
 * Target names the object to cache. Trigger 1 fires when saving is done and trigger 2 when reading
 * is done, and each passes the currently cached object as parameter 1.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class ZhinCacheEnemyInfo : EditorInfoNew 
    {
        public ZhinCacheEnemyInfo ()
        {
            mId = 3043;
            explain = "烬大招缓存目标对象";
        }
        [ActionAttribute("缓存key", "designer", "CacheV0Key", E_EditType.INPUT)]
        public string CacheV0Key { get; set; }
        [ActionAttribute("操作类型", "designer", "E_CacheOperation", E_EditType.ENUM)]
        public E_CacheOperation E_CacheOperation { get; set; }
        [ActionAttribute("缓存对象", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id:",
                                                 "   id = 1 : 保存完毕",
                                                 "   id = 2 : 读取完毕",
                                                 string.Empty,
                                                 "参数id:",
                                                 "   id = 1 : 当前缓存的对象"
                                             };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
