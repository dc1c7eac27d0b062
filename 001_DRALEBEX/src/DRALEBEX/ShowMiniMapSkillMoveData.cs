/*
 * A pooled event carrying one skill ID after the base EventData fields; Release resets it and puts
 * it back in the KernalCache pool or the VMCache pool, whichever the flag set by Pool.GetNode
 * names.
 */
using System.IO;
namespace DRALEBEX
{
    
    public sealed class ShowMiniMapSkillMoveData : EventData
    {
        public int SkillID;

        public ShowMiniMapSkillMoveData()
            : base(E_EventDataType.ShowMiniMapSkillMove)
        {
            SetType(E_EventDataType.ShowMiniMapSkillMove);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            // Read after the base fields, in the same order Encode writes them.
            SkillID = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            Out.Write(SkillID);
        }

        public override void Release()
        {
            base.Release();

            Reset();
            // KernalOrDisplay was set by Pool.GetNode, so the object goes back to the pool it came
            // from.
            var pool = KernalOrDisplay ? KernalCache.Instance.DataPool.SkillMovePool : SimpleSingleton<VMCache>.Instance.DataPool.SkillMovePool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            SkillID = 0;
        }

        public class Pool : XPool<DRALEBEX.ShowMiniMapSkillMoveData>
        {
            bool KernalOrDisplay;

            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            public ShowMiniMapSkillMoveData GetNode()
            {
                ShowMiniMapSkillMoveData data = Get() ;
                // Stamping the flag here lets Release pick the matching cache later.
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }
        }
    }
}
