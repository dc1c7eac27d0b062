/*
 * Event data that describes a bullet flight for the display: flight time, vertical and horizontal
 * offsets, a play-or-stop flag, and start and target positions. Setters fill the fields one at a
 * time, and Encode and Decode carry them through a binary stream using Vector3 helpers for the
 * positions. Release resets everything to zero and returns the object to the pool of its stamped
 * side.
 */
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    public sealed class RandomBulletMoveData : EventData
    {
        public float FlyTime;
        public float YOffset;
        public float XZOffset;
        public bool PlayOrStop;
        public Vector3 StartPos;
        public Vector3 TargetPos;

        public RandomBulletMoveData()
            : base((byte)EventId.RandomBulletMove)
        {
        }

        public void SetFlyTime(float flyTime)
        {
            FlyTime = flyTime;
        }

        public void SetYOffset(float offset)
        {
            YOffset = offset;
        }

        public void SetXZOffset(float offset)
        {
            XZOffset = offset;
        }

        public void SetPlayOrStop(bool playOrStop)
        {
            PlayOrStop = playOrStop;
        }
        
        public void SetStartPos(Vector3 v)
        {
            StartPos = v;
        }
        
        public void SetTargetPos(Vector3 v)
        {
            TargetPos = v;
        }

        /// <summary>
        /// The wire order differs from the field order, with PlayOrStop read right after FlyTime.
        /// Encode writes the same sequence, and both must change together.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            FlyTime = In.ReadSingle();
            PlayOrStop = In.ReadBoolean();
            YOffset = In.ReadSingle();
            XZOffset = In.ReadSingle();
            // Fills the existing Vector3 fields by reference instead of assigning new values.
            In.ReadVector3(ref StartPos);
            In.ReadVector3(ref TargetPos);
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(FlyTime);
            Out.Write(PlayOrStop);
            Out.Write(YOffset);
            Out.Write(XZOffset);
            Out.WriteVector3(ref StartPos);
            Out.WriteVector3(ref TargetPos);
        }

        /// <summary>
        /// Reset runs before Put, so positions and timings from the last bullet never leak into the
        /// next GetNode.
        /// </summary>
        public override void Release()
        {
            base.Release();
            Reset();
            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.RandomBulletMoveDataPool : SimpleSingleton<VMCache>.Instance.DataPool.RandomBulletMoveDataPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            PlayOrStop = false;
            FlyTime = 0;
            YOffset = 0;
            XZOffset = 0;
            // new Vector3() is the zero vector, so both positions return to the origin.
            StartPos = new Vector3();
            TargetPos = new Vector3();
        }

        //Pool
        public class Pool : XPool<RandomBulletMoveData>
        {
            private bool KernalOrDisplay;

            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            /// <summary>
            /// Stamps the node with this pool's side, which Release reads to choose the KernalCache
            /// or VMCache pool.
            /// </summary>
            public RandomBulletMoveData GetNode()
            {
                RandomBulletMoveData node = this.Get();
                node.SetKernalOrDisplay(KernalOrDisplay);
                return node;
            }
        }
    }
}
