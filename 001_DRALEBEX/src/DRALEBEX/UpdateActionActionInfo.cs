/*
 * Configures a per-frame update action: whether to pass on the parent, whether a countdown applies
 * and how long it lasts, and a '|'-separated list of parent parameters to cache. CacheParam_Split
 * splits that list lazily and keeps the result. The triggers are the per-frame update with Reset
 * and without it, and parameter 1 carries the cached parent data.
 */
namespace DRALEBEX
{
    using UnityEngine;
    [System.Serializable]
    public class UpdateActionActionInfo : EditorInfoNew 
    {
        public UpdateActionActionInfo ()
        {
            mId = 1015;
            IsTransmitParent = false;
            TimeLimited = false;
            Duration = LFixed.zero;
            CacheParam = string.Empty;   
        }
        [ActionAttribute("是否传递parent", "designer", "IsTransmitParent", E_EditType.INPUT)]
        public bool IsTransmitParent { get; set; }
        [ActionAttribute("是否有时间计时", "designer", "TimeLimited", E_EditType.INPUT)]
        public bool TimeLimited { get; set; }
        [ActionAttribute("倒计时持续时间，TimeLimited为true时生效", "designer", "Duration", E_EditType.INPUT)]
        public LFixed Duration { get; set; }
        [ActionAttribute("缓存父节点参数(传递 '|'分隔)", "designer", "CacheParam", E_EditType.INPUT)]
        public string CacheParam { get; set; }
        /// <summary>
        /// Set by the first read of CacheParam_Split that finds CacheParam filled; after that the
        /// same array is returned even if CacheParam changes.
        /// </summary>
        private string[] mCacheParam_Split = null;
        public string[] CacheParam_Split
        {
            get 
            {
                if(!CacheParam.Filled())
                {
                    return null;
                }
                if(mCacheParam_Split == null)
                {
                    // For example "a|b" gives {"a","b"}, and "a||b" gives {"a","","b"}, because
                    // empty entries are kept.
                    mCacheParam_Split = CacheParam.Split(new char[] {'|'});
                }
                return mCacheParam_Split;
            }
        }   
        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]{"时机id：",
                                                " id 1：每帧更新(或Reset)时",
                                                " id 2：每帧更新时",
                                                "参数:",
                                                "   id 1: CacheParam (寄存父节点数据)",
                                                };
                return explain;
             }	 
        }
        public override void OnSave()
        {
            base.OnSave();
        }
        void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
