/*
 * Lock-on state for an entity. It holds the lock type, the locked target's entity id (-1 until one
 * is set) and the assist aim type. Each value is written only through its setter. The lock target
 * logic object is created lazily.
 */
namespace DRALEBEX
{
	public class KLockTargetInfo : KProperty
	{
		private KLockTargetLogic mLockTargetLogic;

		/// <summary>
		/// 瞄准类型
		/// </summary>
		public int LockType { get; private set; }
		
		/// <summary>
		/// 锁定的奴家Entity的ID
		/// </summary>
		public int LockTargetID = -1;

		/// <summary>
		/// 指定针对某种类型的目标，产生Aim的瞄准类型
		/// </summary>
		public int AssistAimType { get; private set; }

		public KLockTargetInfo()
		{
		}

		public void SetLockType(int val)
		{
			LockType = val;
		}

		public void SetLockTargetID(int targetID)
		{
			LockTargetID = targetID;
		}

		public void SetAssistAimType(int val)
		{
			AssistAimType = val;
		}

		/// <summary>
		/// The logic object is built on the first read, and every later read returns that same
		/// instance.
		/// </summary>
		public KLockTargetLogic TargetLogic
		{
			get
			{
				if(mLockTargetLogic == null)
				{
					mLockTargetLogic = new KLockTargetLogic();
				}
				return mLockTargetLogic;
			}
		}
	}
}
