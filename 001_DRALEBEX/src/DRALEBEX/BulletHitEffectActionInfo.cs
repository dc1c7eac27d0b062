/*
 * Configures the effects shown when a bullet hits: the hit target and position strings, two effect
 * names, an attach point defaulting to BODY_1, a follow-target flag and a human or object mode
 * flag. OnSave runs the base save and then passes HitEffect and then HitEffect2 through AddRes.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 子弹命中目标后的特效
    /// </summary>
    [Serializable]
    public class BulletHitEffectActionInfo : EditorInfoNew
    {
        public BulletHitEffectActionInfo()
            : base()
        {
            mId = 2006;

            // HitEffect2 and DifferenceHumanGoods are not set here, so they start as null and
            // false.
            HitEffect = string.Empty;
            HitDesc = string.Empty;
            HitPos = string.Empty;
            EffectAttachPoint = E_AttachPoint.BODY_1;
            FollowTarget = false;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
					};

				return result;
			}
		}

		[Action("子弹命中的目标(desc)", "designer", "HitDesc", E_EditType.INPUT)]
		public string HitDesc { get; set; }

		[Action("子弹命中的位置(V3)", "designer", "HitPos", E_EditType.INPUT)]
		public string HitPos { get; set; }

        [Action("区分人、物模式", "designer", "DifferenceHumanGoods", E_EditType.INPUT)]
        public bool DifferenceHumanGoods { get; set; }

        [Action("是否跟随目标", "coder", "FollowTarget", E_EditType.INPUT)]
        public bool FollowTarget { get; set; }

		[Action("子弹命中目标后的特效", "artist", "HitEffect", E_EditType.EFFECT)]
		public string HitEffect { get; set; }

        [Action("子弹命中目标后的特效2", "artist", "HitEffect2", E_EditType.EFFECT)]
        public string HitEffect2 { get; set; }

		[Action("特效挂载点", "designer", "EffectAttachPoint", E_EditType.ENUM)]
		public E_AttachPoint EffectAttachPoint { get; set; }

		public override void OnSave()
		{
			base.OnSave();
            AddRes(HitEffect);
            AddRes(HitEffect2);
        }

        /// <summary>
        /// Names that fail Filled() are skipped, so an atom that sets only one effect registers
        /// only that one. Each name that passes goes to both mSkillRes and AddSkillEffectConfig.
        /// </summary>
        private void AddRes(string resName)
        {
            if (resName.Filled())
            {
                mSkillRes.Add(resName);
                AddSkillEffectConfig(resName);
            }
        }
    }
}
