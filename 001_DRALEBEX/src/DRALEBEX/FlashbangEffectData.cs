/*
 * Flashbang parameters travel as five floats after the EventData header, in the same order in
 * Encode and Decode. Release first clears EntityId via the base, then Reset restores defaults, and
 * only then is the object put into the kernel or display FlashbangEffectDataPool picked by
 * KernalOrDisplay. The nested Pool sets that flag when handing out a node.
 */
using System.IO;

namespace DRALEBEX
{
    /// <summary>
    /// 闪光弹数据
    /// </summary>
    public class FlashbangEffectData : EventData
    {
        public float maxBrightness;
        public float maxAlpha;
        public float fadeinTime;
        public float brightDuration;
        public float fadeoutTime;


        public FlashbangEffectData()
            : base(E_EventDataType.FlashbangEffectData)
        {
        }

        public void SetmaxBrightness(float val) { maxBrightness = val; }
        public void SetmaxAlpha(float val) { maxAlpha = val; }
        public void SetfadeinTime(float val) { fadeinTime = val; }
        public void SetbrightDuration(float val) { brightDuration = val; }
        public void SetfadeoutTime(float val) { fadeoutTime = val; }

        /// <summary>
        /// Read order must match Encode exactly; since all five values are floats, swapping two
        /// reads would silently mix up values instead of failing.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            maxBrightness = In.ReadSingle();
            maxAlpha = In.ReadSingle();
            fadeinTime = In.ReadSingle();
            brightDuration = In.ReadSingle();
            fadeoutTime = In.ReadSingle();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            Out.Write(maxBrightness);
            Out.Write(maxAlpha);
            Out.Write(fadeinTime);
            Out.Write(brightDuration);
            Out.Write(fadeoutTime);
        }

        public override void Release()
        {
            base.Release();

            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.FlashbangEffectDataPool : SimpleSingleton<VMCache>.Instance.DataPool.FlashbangEffectDataPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();

            // maxBrightness resets to 1 rather than 0, unlike the other four fields, so a reused
            // node starts with maxBrightness 1.
            maxBrightness = 1;
            maxAlpha = 0;
            fadeinTime = 0;
            brightDuration = 0;
            fadeoutTime = 0;
        }

        /// <summary>
        /// Each pool instance is fixed to one side by its constructor flag.
        /// </summary>
        public class Pool : XPool<FlashbangEffectData>
        {
            bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }


            public FlashbangEffectData GetNode()
            {
                FlashbangEffectData data = Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }
        }
    }
}
