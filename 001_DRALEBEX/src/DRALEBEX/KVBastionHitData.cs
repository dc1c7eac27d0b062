/*
 * A bare event with no payload beyond the EventData header, typed as EntityViewMode.BastionHit;
 * Encode and Decode only pass through to the base. Release resets the object and returns it to the
 * bastion-hit pool of the side named by KernalOrDisplay, which the pool's GetNode sets.
 */
using System.IO;

namespace DRALEBEX
{
	/// <summary>
	/// 用于显示层处理破环据点的动作（攻击动作）的命中时间
	/// </summary>
	public sealed class KVBastionHitData : EventData
	{
		public KVBastionHitData() : base((byte)EntityViewMode.BastionHit)
		{
			SetType((byte)EntityViewMode.BastionHit);
		}

		public override void Decode(BinaryReader In)
		{
			base.Decode(In);
		}

		public override void Encode(BinaryWriter Out)
		{
			base.Encode(Out);
		}

		public override void Release()
		{
			base.Release();
			Reset();
			KVBastionHitData.Pool pool = this.KernalOrDisplay ? KernalCache.Instance.DataPool.BastionHitPool : SimpleSingleton<VMCache>.Instance.DataPool.BastionHitPool;
			pool.Put(this);
		}

		public override void Reset()
		{
			base.Reset();
		}

		public class Pool : XPool<KVBastionHitData>
		{
			private bool KernalOrDisplay;

			public Pool(bool Kernal)
			{
				this.KernalOrDisplay = Kernal;
			}

			public KVBastionHitData GetNode()
			{
				var obj = this.Get();
				obj.SetKernalOrDisplay(this.KernalOrDisplay);
				return obj;
			}
		}
	}
}
