/*
 * A pooled event asking for an entity to be moved toward TargetPos over DuringTime, along with an
 * attacker entity ID; Encode and Decode write and read these three after the base fields in one
 * fixed order. Instances come from Pool.GetNode, which clears the in-pool mark and records whether
 * KernalCache or VMCache owns them. Release checks that mark, so a second Release does not put the
 * same object into the pool twice.
 */
using UnityEngine;
using System;
using System.IO;
namespace DRALEBEX
{
    /// <summary>
    /// 触发实体位移
    /// </summary>
    public class TransCtrlModel : EventData, IDisposable
    {
        public int AttackerEntityID;
        public Vector3 TargetPos; //位移目标点
        public float DuringTime; //位移或者说减速过程的持续时间

        public TransCtrlModel():base((byte)27)
        {
            AttackerEntityID = -1;
        }
        public void SetTargetPos(Vector3 v)
        {
            TargetPos = v;
        }
        public void SetDuringTime(float t)
        {
            DuringTime = t;
        }
        public void SetAttackerEntityID(int id)
        {
            AttackerEntityID = id;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            // Order must match Encode: position, duration, then attacker ID.
            StreamExt.ReadVector3(In, ref TargetPos);
            DuringTime = In.ReadSingle();
            AttackerEntityID = In.ReadInt32();

        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            StreamExt.WriteVector3(Out, ref TargetPos);
            Out.Write(DuringTime);
            Out.Write(AttackerEntityID);

        }

        public override void Release()
        {
            base.Release();
            // base.Release still runs before this check, but the reset and Put happen only once
            // per trip out of the pool.
            if (mInPool)
            {
                return;
            }
            mInPool = true;
            Reset();
            var pool = KernalOrDisplay ? KCache.DataPool.TransPool : VCache.DataPool.TransPool;
            pool.Put(this);
        }

        public class Pool : XPool<TransCtrlModel>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            [System.Obsolete("Use GetNode instead")]
            public new void Get()
            {

            }

            public TransCtrlModel GetFromPool()
            {
                // Unlike GetNode, this leaves mInPool untouched and sets no cache flag.
                return base.Get();
            }

            public TransCtrlModel GetNode()
            {
                TransCtrlModel t = TransCtrlModel.Get(this);
                t.SetKernalOrDisplay(Kernal);
                return t;
            }
        }

        bool mInPool;
        private static TransCtrlModel Get(TransCtrlModel.Pool pool)
        {
            TransCtrlModel t = pool.GetFromPool();
            // Cleared here so the next Release is allowed to return the object.
            t.mInPool = false;
            return t;
        }

        public static VMCache VCache { get { return SimpleSingleton<VMCache>.Instance; } }
        public static KernalCache KCache { get { return KernalCache.Instance; } }


        public override void Reset()
        {
            base.Reset();
            TargetPos = Vector3.zero;
            DuringTime = 0f;
            // -1 matches the constructor's starting value.
            AttackerEntityID = -1;
        }

        bool mDisposed;
        public virtual void Dispose()
        {
            if (mDisposed == false)
            {
                mDisposed = true;
            }
            else
                return;
        }




    }
}
