/*
 * Circular trigger on the XZ plane, taken from and returned to KernalCache's KCircleInfoPool. Each
 * CalculatePoints variant places the center from the logic transform, flattens y to zero and
 * refreshes the axis-aligned bound. Hit tests compare squared fixed-point distances, and a
 * positive mSizer turns a circle into a ring that rejects overlaps lying deep inside it.
 */
using UnityEngine;
namespace DRALEBEX
{
	public class KCircleInfo : KTrigger
	{
		public KCircleInfo()
		{
		}

		public void SetUpBound()
		{
			boundArea.xMin.L = this.center.x.L - this.radius.L;
			boundArea.xMax.L = this.center.x.L + this.radius.L;
			boundArea.zMin.L = this.center.z.L - this.radius.L;
			boundArea.zMax.L = this.center.z.L + this.radius.L;
		}

		public void CalculatePointsStatic(MapColliderInfo data = null)
		{

			if (data != null)
			{
				center = data.Center;
				radius = data.Radius;
			}
			else
			{
				// Without collider data, the circle sits at the local origin with radius
				// LFixed._03 before the transform is applied.
				center.x.L = (center.y.L = (center.z.L = 0L));
				radius.L = LFixed._03.L;
			}
			Rot rotation = mLogicTransform.rotation;
			Vec3 position = mLogicTransform.position;
			// The local center is rotated and then offset by the position, which gives the world
			// center.
			center = rotation * center + position;
			center.y.L = 0L;
			SetUpBound();
		}

		public void CalculatePoints()
		{
			Vec3 position = mLogicTransform.position;
			center = position;
			center.y.L = 0L;
			SetUpBound();
		}

		public void CalculatePoints(Vec3 mov)
		{
			Vec3 position = mLogicTransform.position;
			center = position + mov;
			center.y.L = LFixed.zero.L;
			SetUpBound();
		}

		public static KCircleInfo Get()
		{
			KCircleInfo kcircleInfo = KernalCache.Instance.KCircleInfoPool.Get();
			// Cleared so that Release will return this instance. Release sets the flag again,
			// which makes a second Release a no-op instead of a second Put.
			kcircleInfo.mInPool = false;
			return kcircleInfo;
		}

		public override void Release()
		{
			if (!mInPool)
			{
				base.Release();
				mSizer = LFixed.minus;
				radius.L = 0L;
				center.x.L = (center.y.L = (center.z.L = 0L));
				mInPool = true;
				ignoreCliff = false;
				KernalCache.Instance.KCircleInfoPool.Put(this);
			}
		}

		public bool Hit(KRectInfo ri)
		{
			if (ri.IsAABB)
			{
				return MyPhys.AABB_Hit_Circle(ri.a.x, ri.b.x, ri.a.z, ri.c.z, this.center.x, this.center.z, this.radius);
			}
			return MyPhys.Hit(ri, this);
		}

		public bool Hit2(KRectInfo ri)
		{
			return MyPhys.Hit(ri, this);
		}

		public Vec3 AdjustMoveVel(Vec3 moveSpeed)
		{
			Vec3 vec = this.b - this.a;
			return MyPhys.CalMoveVel(moveSpeed, vec);
		}

		public bool Hit(KCircleInfo ci)
		{
			LFixed lfixed = this.radius + ci.radius;
			LFixed lfixed2 = lfixed * lfixed;

			LFixed x = this.center.x - ci.center.x;
			LFixed z = this.center.z - ci.center.z;
			LFixed pow = x.pow_2;
			LFixed pow2 = z.pow_2;

			// The comparison is strict, so circles that only touch do not hit. For example, with
			// radii 2 and 3 and centers 5 apart, 25 < 25 is false.
			bool isHit = (pow + pow2).L < lfixed2.L;
			if (isHit)
			{
				// On a hit, a and b collapse to the center, so GetNearestSide returns a single
				// point and AdjustMoveVel works with a zero vector.
				this.a = this.center;
                b = a;
				if (this.mSizer.L > 0L)
				{
					// Ring test: with mSizer 10 and ci.radius 2, a center distance of 9 hits
					// because 81 > 64, while a distance of 7 does not because 49 < 64.
					lfixed = this.mSizer - ci.radius;
					if (lfixed.L < 0L)
					{
						isHit = true;
					}
					else
					{
						lfixed2 = lfixed.pow_2;
						isHit = ((pow + pow2).L > lfixed2.L);
					}
				}
			}
			if (isHit && ci.mSizer.L > 0L)
			{
				lfixed = ci.mSizer - this.radius;
				if (lfixed.L < 0L)
				{
					isHit = true;
				}
				else
				{
					lfixed2 = lfixed.pow_2;
					isHit = ((pow + pow2).L > lfixed2.L);
				}
			}
			return isHit;
		}

		public KSideInfo GetNearestSide(Vec3 hitPoint)
		{
			KSideInfo kSideInfo = KSideInfo.Get();
			kSideInfo.a = this.a;
			kSideInfo.b = this.b;
			return kSideInfo;
		}

		public override short ReflectAngle(Vec3 origin, Vec3 hitPoint)
		{
			Vec3 vec = hitPoint - origin;
			short inAngle = (short)Tr.Angle(vec.x, vec.z);
			Vec3 vec2;
			if (!MyPhys.CrossoverLineAndCirle(origin, hitPoint, this.center, this.radius, out vec2))
			{
				// If the segment does not cross the circle, the incoming angle comes back
				// unchanged.
				return inAngle;
			}
			Vec3 vec3 = this.center - vec2;
			short normalAngle = (short)Tr.Angle(vec3.x, vec3.z);
			// The angle is mirrored about the normal, turned 180 degrees and then passed through
			// ClampAngle. For example, normal 90 and incoming 30 give 330.
			short reflected = (short)((int)normalAngle * 2 - (int)inAngle + 180);
			return ShortExt.ClampAngle(reflected);
		}

		public override long CalculateMD5()
		{
			return this.center.CalculateMD5() + this.radius.L;
		}

		public Vec3 center;

		public LFixed radius;

		public Vec3 a;

		public Vec3 b;

		public LFixed mSizer = LFixed.minus;

		public bool ignoreCliff;

		private bool mInPool;
	}
}
