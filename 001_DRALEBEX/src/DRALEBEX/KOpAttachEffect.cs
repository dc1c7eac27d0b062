
/*
 * Creates one skill effect entity when the action starts, places it according to mMode, and keeps
 * the action running until an elapsed-time counter reaches a set duration. Start builds the entity
 * through the factory with the caster's skin ID, or 1 when that ID is 0. It then either sets the
 * effect's transform directly or attaches it to mAttachEntity with the refer type that matches the
 * mode. UpdateSelf adds one frame time per call, and SetDuring sets the limit and restarts the
 * count. OnBeforeReset releases the effect early only when mDestoryImmediately is set, while Reset
 * always releases it and clears the name, timers and flag.
 */
namespace DRALEBEX
{
	/// <summary>
	/// 挂接效果原子
	/// 挂一个效果图素在某个挂点上
	/// </summary>
	public class KOpAttachEffect : KBaseAction
	{
		/// <summary>
		/// 特效的挂载模式
		/// </summary>
		public enum E_Mode
		{
			/// <summary>
			/// 本地坐标系下的、自己管理的、一次性的挂接方式
			/// </summary>
			PLACE_LOCAL,

			/// <summary>
			/// 世界坐标系下的、自动管理的、只有一次定位的挂接方式
			/// </summary>
			PLACE_HOLD,
			
			/// <summary>
			/// 世界坐标系下的、自动管理的、持续定位的挂接方式
			/// </summary>
			PLACE_TRACING,
		}
		
		/// <summary>
		/// 挂接图素模式，针对挂接图素需要做出指定的几个重载函数的调用
		/// </summary>
		public KernalEntity mAttachEntity;

		/// <summary>
		/// 挂载点
		/// </summary>
		public byte mAttachPoint;

		/// <summary>
		/// 偏移量
		/// </summary>
		public Vec3 mPos;

		/// <summary>
		/// 旋转
		/// </summary>
		public Rot mRot;

        /// <summary>
        /// 创建的特效实体
        /// </summary>
        KernalEntity mEffect = null;

        /// <summary>
        /// 创建特效的实体,用来创建换肤特效
        /// </summary>
	    public int mCasterSkinID = 0;
		
		
		/// <summary>
		/// 效果名
		/// </summary>
		public string mResName = null;
        /// <summary>
        /// 结束时是否立即销毁
        /// </summary>
        public bool mDestoryImmediately = false;

        /// <summary>
        /// Editor info handed to SetEditorInfo in the constructor.
        /// </summary>
        AttachEffectInfo Model = new AttachEffectInfo();

		/// <summary>
		/// 已存活时间
		/// </summary>
		LFixed mElapsedTime;

		/// <summary>
		/// Effect存活时间
		/// </summary>
		LFixed mDuring;

		/// <summary>
		/// 挂载模式默认为直接创建
		/// </summary>
		public E_Mode mMode = E_Mode.PLACE_LOCAL;
		
		public KOpAttachEffect()
		{
			SetEditorInfo(Model);
		}
		
		public static void SetUp(KActionReflector R)
		{
			R.Regist<KOpAttachEffect>( E_KActionType.KOpAttachEffect, "挂接特效" );
		}
		/// <summary>
		/// Clears per-run state so the instance can be reused. mResName is nulled here, so it must
		/// be set again before the next Start. mDuring returns to zero, so unless SetDuring is
		/// called, the next run finishes on its first update.
		/// </summary>
		protected override void Reset()
		{
			base.Reset();
			// Release happens here unconditionally, whether or not OnBeforeReset already released
			// it.
			ReleaseSkillEntity( ref mEffect );

			mResName = null;
			mElapsedTime = LFixed.zero;
			mDuring = LFixed.zero;
            mDestoryImmediately = false;
        }

		protected override void OnBeforeReset()
		{
            // Runs before Reset, so with the flag set the effect is released at this earlier
            // point.
            if (mDestoryImmediately)
            {
                ReleaseSkillEntity(ref mEffect);
            }
		}
		
		protected override KActionResult UpdateSelf()
		{
			// Finishes on the call that brings the count to or past mDuring. With mDuring set to 3
			// × FTime, the first two calls continue and the third returns FINISHED.
			mElapsedTime += GameConfig.FTime;
			if (mElapsedTime >= mDuring)
			{
				return KActionResult.FINISHED;
			}
			return KActionResult.CONTINUE;
		}

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // When the skill has no entity or model, team 0 and a null caster are passed on, and
            // mCasterSkinID keeps whatever value it already had.
            int teamID = 0;
            KernalEntity Caster = null;
            if (SkillInfo != null && SkillInfo.Entity != null && SkillInfo.Entity.Model != null)
            {
                teamID = SkillInfo.Entity.Model.TeamID;
                Caster = SkillInfo.Entity;
				mCasterSkinID = SkillInfo.GetCasterSkinID;
            }

			// A skin ID of 0 falls back to 1 in the factory call.
			if (mCasterSkinID != 0)
			{
				mEffect = KCache.Factory.CreateSkillEntity(mResName, null, mCasterSkinID, teamID, Caster, destoryWithSkill: true);
			}
			else
			{
				mEffect = KCache.Factory.CreateSkillEntity(mResName, null, 1, teamID, Caster, destoryWithSkill: true);
			}


            // PLACE_HOLD and PLACE_TRACING differ only in the refer type passed to AttachTo, and
            // neither checks mAttachEntity for null.
            switch (mMode)
            {
                case E_Mode.PLACE_LOCAL:
                    //特效挂载在Entity上，并且角色朝向相对于Entity正方向
                    if (mAttachEntity == null)
                    {
                        // With no attach entity, mPos and mRot are used as the effect's own
                        // position and rotation rather than as offsets.
                        mEffect.Transform.position = mPos;
                        mEffect.Transform.rotation = mRot;
                    }
                    else
                    {
                        mEffect.AttachTo(mAttachEntity, mPos, mRot, mAttachPoint, (byte)E_AttachPointReferType.InEntity);
                    }
                    break;
                case E_Mode.PLACE_HOLD:
                    mEffect.AttachTo(mAttachEntity, mPos, mRot, mAttachPoint, (byte)E_AttachPointReferType.Hold);
                    break;
                case E_Mode.PLACE_TRACING:
                    mEffect.AttachTo(mAttachEntity, mPos, mRot, mAttachPoint, (byte)E_AttachPointReferType.Tracing);
                    break;
            }
        }


	    public KernalEntity GetEffect()
		{
			// Null before Start and after the effect has been released.
			return mEffect;
		}

		/// <summary>
		/// 重置Effect存活时间
		/// </summary>
		/// <param name="during"></param>
		public void SetDuring(LFixed during)
		{
		    // Resetting the elapsed time means the full new duration is counted from this call,
		    // not from Start.
		    mDuring = during;
		    mElapsedTime = LFixed.zero;
		}

        /// <summary>
        /// 重置Effect销毁属性
        /// </summary>
        /// <param name="immediately"></param>
        public void SetDestoryImmediately(bool immediately)
        {
            // Only read in OnBeforeReset, so the choice applies to the next reset.
            mDestoryImmediately = immediately;
        }
    }
}
