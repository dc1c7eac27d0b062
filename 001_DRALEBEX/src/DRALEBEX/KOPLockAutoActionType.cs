
/*
 * Instant action that resolves a target entity from the parent's parameters. It sets that entity's
 * animation component to lock or unlock its auto-play movement state, and picks which state is
 * locked.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 锁定角色自动播放时移动的动画类型
    /// </summary>
    public class KOPLockAutoActionType : KInstantAction
    {
        public LockAutoActionTypeInfo model;

        private KernalEntity mTargetEntity;

        public KOPLockAutoActionType()
        {
            this.model = new LockAutoActionTypeInfo(); this.SetEditorInfo(this.model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOPLockAutoActionType>(E_KActionType.KOPLockAutoActionType, "锁定角色自动播放时移动的动画类型");
        }

        protected override void OnEditorInfoChange()
        {
            this.model = this.EditorInfo as LockAutoActionTypeInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            this.SetParamValue<KernalEntity>(parent, this.model.Target, out mTargetEntity);
            if ((mTargetEntity == null) || (mTargetEntity.KAnim == null))
                return;

            KAnimComponent kanimcom = mTargetEntity.KAnim;
            kanimcom.isLockAutoState = this.model.IsLockActionType;
            // An editor type of 0 maps to state 2, and any other value maps to 3.
            kanimcom.lockedAutoState = ((int)this.model.LockedAutoActionType == 0) ? 2 : 3;
        }

    }
}
