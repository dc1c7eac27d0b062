/*
 * Plays a one-shot effect when a bullet hits, either placed at a hit position or attached to the
 * hit entity. Start optionally reads the hit entity and the hit position from the parent, then
 * takes one of two paths depending on DifferenceHumanGoods. An effect is created only when its
 * name is filled and present in SkillEffectConfigDic, whose entry supplies the effect's duration.
 */
namespace DRALEBEX
{
    public class KOpBulletHitEffect : KInstantAction
    {
        public BulletHitEffectActionInfo Model;
        private KernalEntity mHitDesc;
        /// <summary>
        /// Assigned only when Model.HitPos is filled.
        /// </summary>
        private Vec3 mHitPos;

        public KOpBulletHitEffect()
        {
            Model = new BulletHitEffectActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpBulletHitEffect>(ActionType.O_BULLET_HIT_EFFECT, "子弹命中目标后特效");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as BulletHitEffectActionInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            mHitDesc = null;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.HitDesc))
            {
                SetParamValue(parent, Model.HitDesc, out mHitDesc);
            }
            if (StringExt.Filled(Model.HitPos))
            {
                SetParamValue_Vec3(parent, Model.HitPos, out mHitPos);
            }
            // With DifferenceHumanGoods off, HitEffect is used in every case. With it on,
            // PlayEffect2 uses HitEffect for an entity hit and HitEffect2 for a hit with no
            // entity.
            if (!Model.DifferenceHumanGoods)
            {
                PlayEffect(Model.HitEffect, mHitDesc);
            }
            else
            {
                PlayEffect2();
            }
        }
        private void PlayEffect(string effectName, KernalEntity desc)
        {
            if (StringExt.Filled(effectName))
            {
                if (Model.SkillEffectConfigDic.ContainsKey(effectName))
                {
                    SkillEffectConfig config = Model.SkillEffectConfigDic[effectName];
                    // A filled HitPos wins: the effect is placed at that position even when a hit
                    // entity exists. Attaching to the entity instead requires trigger info tagged
                    // ENTITY and an attach point other than NULL; if either is missing, nothing
                    // plays.
                    if (StringExt.Filled(Model.HitPos))
                    {
                        CreateAttachLocal(effectName, config.Duration, mHitPos, Rot.identity, AttachPointType.BIND_POINT);
                    }
                    else if (desc != null && desc.Model.TriggerInfo != null
                        && desc.Model.TriggerInfo.Trigger.Tag == E_TagI.ENTITY
                        && Model.EffectAttachPoint != E_AttachPoint.NULL)
                    {
                        CreateAttachLocal(effectName, config.Duration, desc, AttachPointConvertor.ToInt(Model.EffectAttachPoint), SkillInfo.GetCasterSkinID);
                    }
                }
            }
        }
        private void PlayEffect2()
        {
            // When there is a hit entity, HitEffect is attached to it without the trigger-tag
            // check. When there is none, HitEffect2 is placed at mHitPos.
            KernalEntity desc = mHitDesc;
            if (desc != null)
            {
                if (StringExt.Filled(Model.HitEffect) && Model.SkillEffectConfigDic.ContainsKey(Model.HitEffect))
                {
                    SkillEffectConfig config = Model.SkillEffectConfigDic[Model.HitEffect];
                    CreateAttachLocal(Model.HitEffect, config.Duration, desc, AttachPointConvertor.ToInt(Model.EffectAttachPoint), SkillInfo.GetCasterSkinID);
                }
            }
            else if (StringExt.Filled(Model.HitEffect2) && Model.SkillEffectConfigDic.ContainsKey(Model.HitEffect2))
            {
                SkillEffectConfig config = Model.SkillEffectConfigDic[Model.HitEffect2];
                CreateAttachLocal(Model.HitEffect2, config.Duration, mHitPos, Rot.identity, AttachPointType.BIND_POINT);
            }
        }
    }
}
