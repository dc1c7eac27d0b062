
/*
 * Instant action that resolves a target entity from the parent's parameters and copies two editor
 * settings onto its animation component. One setting decides whether animation speed follows move
 * speed, and the other is the reference speed used for that. Nothing is restored on reset.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 角色动画播放速度是否匹配角色的移动速度
    /// </summary>
    public class KOPAnimationSpeedAdaptMoveSpeed : KInstantAction
    {
        public AnimationSpeedAdaptMoveSpeedInfo model;

        private KernalEntity mTargetEntity;

        public KOPAnimationSpeedAdaptMoveSpeed()
        {
            this.model = new AnimationSpeedAdaptMoveSpeedInfo(); this.SetEditorInfo(this.model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOPAnimationSpeedAdaptMoveSpeed>(E_KActionType.KOPAnimationSpeedAdaptMoveSpeed, "角色动画播放速度是否匹配角色的移动速度");
        }

        protected override void OnEditorInfoChange()
        {
            this.model = this.EditorInfo as AnimationSpeedAdaptMoveSpeedInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, this.model.Target, out mTargetEntity);
            // With no target or no animation component, the action changes nothing and still
            // finishes on its first update.
            if ((mTargetEntity == null) || (mTargetEntity.KAnim == null))
                return;

            KAnimComponent kanimcom = mTargetEntity.KAnim;
            kanimcom.isAnimationSpeedAdaptMoveSpeed = model.IsEnableAnimationSpeedAdapt;
            kanimcom.animationRepresentSpeed = model.AnimationRepresentSpeed;
        }

    }
}
