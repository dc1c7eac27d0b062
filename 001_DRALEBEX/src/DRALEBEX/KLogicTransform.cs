/*
 * A lightweight transform for logic-side entities, made of a position, a fixed-point rotation and
 * a scale. Each instance gets an ID from a shared static counter. Rotation changes made through
 * rotation or Angle are passed on to an attached KAnimAngleInfo. Release hands the object to the
 * pool manager once, guarded by mInPool.
 */
using UnityEngine;

namespace DRALEBEX
{
	public class KLogicTransform
	{
		public int ID;
		public bool mInPool;

		public Vec3		center = Vec3.zero,
						position;
		
		private Rot		mRot = Rot.identity;

		public KAnimAngleInfo AngleInfo;

		public Vec3 localScale = Vec3.one;

		/// <summary>
		/// Shared by all instances and never reset, so every constructed transform gets the next
		/// number: 1, 2, 3 and so on.
		/// </summary>
		private static int mInstID = 0;

		public KLogicTransform()
		{
			mInstID++;
			ID = mInstID;
		}

		public Rot GetRot()
		{
			// Built from Angle, which truncates the rotation to a short. The result can differ
			// from the stored mRot if the angle carries a fraction.
			return new Rot((int)Angle);
		}

		public void Release()
		{
			// mInPool stops a second Release from putting the same object into the pool twice.
			// Nothing in this class sets it back to false.
			if (!mInPool)
			{
				mInPool = true;
				KernalCache.Instance.PoolManager.PutLogicTransform(this);
			}
		}

		public override string ToString()
		{
			return "LogicTransform:" + ID;
		}

		public string DebugInfo()
		{
			string str = "x:" + position.x.L + " z:" + position.z.L;
			str += " rot:" + mRot.Angle;
			return str;
		}

		public void SwapPosAndRot(KLogicTransform lt)
		{
			Vec3 tPos = lt.position;
			lt.position = position;
			position = tPos;

			Rot rot = lt.rotation;
			lt.rotation = rotation;
			rotation = rot;
		}

		public void SetAngleInfo(KAnimAngleInfo angleInfo)
		{
			AngleInfo = angleInfo;
		}

		/// <summary>
		/// Clears only the rotation, position and scale. center, AngleInfo and mInPool keep their
		/// values. The rotation is set on mRot directly, so AngleInfo is not notified.
		/// </summary>
		public KLogicTransform Reset()
		{
			mRot = Rot.identity;
			position = Vec3.zero;
			localScale = Vec3.one;
			return this;
		}

		public Vec3 right
		{
			get
			{
				// Turns the current angle by 90 degrees before rotating the forward axis. At angle
				// 0, for example, this rotates forward by 90.
				Rot r = new Rot(Angle + 90);
				return r * Vec3.forward;
			}
		}

		public void CopyFrom(KLogicTransform tr)
		{
			position = tr.position;
			rotation = tr.rotation;
			localScale = tr.localScale;
		}

		public void CopyPosAndRot(KLogicTransform tr)
		{
			position = tr.position;
			rotation = tr.rotation;
		}
		
		public Vec3 forward
		{
			get
			{
				return mRot * Vec3.forward;
			}
		}

		public Rot rotation
		{
			get
			{
				return this.mRot;
			}
			// Setting the rotation also pushes the new angle, truncated to int, to AngleInfo when
			// one is attached. This keeps the animation facing in step with the logic.
			set
			{
				this.mRot = value;
				if (AngleInfo != null)
				{
					AngleInfo.SetMoveAngle((int)mRot.Angle);
				}
			}
		}
		
		public short Angle
		{
			get
			{
				return (short)mRot.Angle;
			}
			set
			{
				mRot = new Rot((int)value);
				if (AngleInfo != null)
					AngleInfo.SetMoveAngle(value);
			}
		}
	}
}
