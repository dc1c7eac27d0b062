/*
 * Defines a bullet that moves at MoveSpeed and has a detector radius, a lifetime, an offset for
 * its effect and a start position given as a string. The help text names parameter id 1 as the
 * logical start position. The constructor sets only mId, so every other property keeps its C#
 * default until the data is loaded or edited.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    /// <summary>
    /// Editor record for a flexible bullet. The bullet effect, hit effect and end effect are gathered
    /// as resources on save.
    /// </summary>
    [Serializable]
    public class CommonFlexibleBulletActionInfo : EditorInfoNew
    {
        [ActionAttribute("弹到移动速度", "designer", "MoveSpeed", E_EditType.INPUT)]
        public LFixed MoveSpeed { get; set; }

        [ActionAttribute("弹到最大伤害距离", "designer", "MaxSize", E_EditType.INPUT)]
        public LFixed MaxSize { get; set; }//弹道最大距离，超过最大距离,将不会造成影响和伤害



        [ActionAttribute("弹道特效", "designer", "BulletEffect", E_EditType.EFFECT)]
        public string BulletEffect { get; set; }

        [ActionAttribute("受击特效", "designer", "HitEffect", E_EditType.EFFECT)]
        public string HitEffect { get; set; }

        [ActionAttribute("弹道特效消失特效", "designer", "BulletEndEffect", E_EditType.EFFECT)]
        public string BulletEndEffect { get; set; }

        [ActionAttribute("弹道特效偏移量", "coder", "BulletExcursion", E_EditType.INPUT)]
        public Serializable_Vector3 BulletExcursion { get; set; }
        /// <summary>
        /// Reads BulletExcursion through its Get() as a Vec3.
        /// </summary>
        public Vec3 BulletDelta_V3 { get { return BulletExcursion.Get(); } }

        [ActionAttribute("弹道特效检测器半径", "coder", "BulletRadius", E_EditType.INPUT)]
        public LFixed BulletRadius { get; set; }

        [ActionAttribute("弹道特效持续时间", "coder", "BulletSustainTime", E_EditType.INPUT)]
        public LFixed BulletSustainTime { get; set; }

        [ActionAttribute("子弹开始位置(V2 逻辑)", "coder", "StartPos", E_EditType.INPUT)]
        public string StartPos { get; set; }

        /// <summary>
        /// Only mId is set here; BulletEffect, HitEffect, BulletEndEffect and StartPos stay null
        /// until assigned.
        /// </summary>
        public CommonFlexibleBulletActionInfo()
        {
            mId = 1019;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "参数id:",
                    "   id = 1 : 开始位置(V3 逻辑)",
                };
                return help;
            }
        }

        public override void OnSave()
        {
            base.OnSave();

            // HitEffect is passed to AddRes, so it is added to this record's resource
            // list.
            AddRes(BulletEffect);

            AddRes(HitEffect);

            // Registered last, after BulletEffect and HitEffect, so mSkillRes receives the three
            // paths in this order.
            AddRes(BulletEndEffect);
        }

        /// <summary>
        /// Adds each filled name to mSkillRes and then to AddSkillEffectConfig; any of the three
        /// effect fields left unfilled is skipped.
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
