/*
 * Carries one event's attacker ID between the kernel and display sides. Encode writes the
 * EventData header and then the ID, and Decode reads them back in that order. Release resets the
 * ID to -1 and returns the object to the hurt-effect pool of its side, chosen by KernalOrDisplay.
 * The nested Pool's GetNode sets that flag on each object it hands out.
 */
using System;
using System.IO;

namespace DRALEBEX
{
	public class HurtEffectData : EventData
	{
		public HurtEffectData() : base(E_EventDataType.HurtEffectData)
		{ }

		public int AttackerID { get; private set; }

		public void SetAttackerID(int value)
		{
			this.AttackerID = value;
		}


		public override void Release()
		{
			base.Release();
			Reset();

			HurtEffectData.Pool pool = this.KernalOrDisplay ? KernalCache.Instance.DataPool.HurtEffectPool : SimpleSingleton<VMCache>.Instance.DataPool.HurtEffectPool;
			pool.Put(this);
		}
		public override void Reset()
		{
			base.Reset();
			AttackerID = -1;
		}
		public override void Decode(BinaryReader In)
		{
			base.Decode(In);
			this.AttackerID = In.ReadInt32();
		}
		public override void Encode(BinaryWriter Out)
		{
			base.Encode(Out);
			Out.Write(this.AttackerID);
		}

		public class Pool : XPool<HurtEffectData>
		{
			public bool KernalOrDisplay;
			public Pool(bool kernal)
			{
				this.KernalOrDisplay = kernal;
			}
			[ObsoleteAttribute("Use GetNode instead")]
			public void Get()
			{
			}
			public HurtEffectData GetFromPool()
			{
				return base.Get();
			}
			public HurtEffectData GetNode()
			{
				HurtEffectData obj = base.Get();
				obj.SetKernalOrDisplay(this.KernalOrDisplay);
				return obj;
			}
		}
	}
}
