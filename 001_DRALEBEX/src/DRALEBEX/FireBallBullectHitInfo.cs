// 火球子弹受击原子
using System.Collections.Generic;

namespace DRALEBEX {

    /// <summary>
    /// Editor data for a fireball bullet's hit stage: whether to play the hit action, a hit effect
    /// with its attach point, and a comma-separated text of buff IDs.
    /// </summary>
    [System.Serializable]
    public class FireBallBullectHitInfo : EditorInfo
    {
        public FireBallBullectHitInfo()
        {
            // Sets mId to 28. DelayBuffIdList is not set here; its field initialiser has already
            // created it before this body runs.
            mId = 28;
            IsPlayHitAction = false;
            HitEffect = string.Empty;
            HitEffectPoint = E_AttachPoint.BODY_2;
            DelayBuff = string.Empty;
        }

        /// <summary>是否播发受击动作</summary>
        [ActionAttribute("是否播发受击动作", "designer", "IsPlayHitAction", E_EditType.INPUT)]
        public bool IsPlayHitAction { get; set; }

        /// <summary>特效挂接点</summary>
        [ActionAttribute("特效挂接点", "artist", "HitEffectPoint", E_EditType.ENUM)]
        public E_AttachPoint HitEffectPoint { get; set; }

        /// <summary>受击阶段挂载特效</summary>
        [ActionAttribute("受击阶段挂载特效", "artist", "HitEffect", E_EditType.EFFECT)]
        public string HitEffect { get; set; }

        /// <summary>原子需要延迟添加Buff集合</summary>
        [ActionAttribute("原子需要延迟添加Buff集合", "designer", "DelayBuff", E_EditType.INPUT)]
        public string DelayBuff { get; set; }
        /// <summary>
        /// Built from DelayBuff by OnSave and rebuilt on every save, so direct edits to it do not
        /// survive a save.
        /// </summary>
        public List<int> DelayBuffIdList = new List<int>();

        public override void OnSave()
        {
            base.OnSave();
            if (StringExt.Filled(HitEffect))
            {
                mSkillRes.Add(HitEffect);
                AddSkillEffectConfig(HitEffect);
            }

            // Clearing first stops repeated saves from adding the same IDs again, and leaves the
            // list empty when DelayBuff is empty.
            DelayBuffIdList.Clear();
            if (StringExt.Filled(DelayBuff))
            {
                // For example, "101,202" splits into "101" and "202" and gives [101, 202], and
                // "5,5" keeps both 5s. A piece that int.Parse cannot read, such as the empty piece
                // after a trailing comma, throws, which leaves only the IDs added before it.
                string[] strArray = DelayBuff.Split(',');
                for (int i = 0, iMax = strArray.Length; i < iMax;++i)
                {
                    string data = strArray[i];
                    DelayBuffIdList.Add(int.Parse(data));
                }
            }
        } 
    }
}
