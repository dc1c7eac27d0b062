/*
 * Three pooled event payloads for the view side: health changes, entity deaths and audio. Each
 * writes its fields after the EventData header in the same order Decode reads them. On Release
 * each clears itself and goes into the matching pool of the kernel cache or the VMCache singleton,
 * chosen by KernalOrDisplay. Each nested Pool stamps its constructor flag onto the nodes it hands
 * out, so Release later finds the same side.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class BloodEntityModel : EventData, IDisposable
    {
        /// <summary>
        /// ValType codes carried in the payload.
        /// </summary>
        public const Byte CURE = 0x00;
        public const Byte DAMAGE = 0x01;
        public const Byte CRIT_DAMAGE = 0x02;
        public const Byte KING_HP_RECOVER = 0x03;//用于扣皇血量的一个类型

        public int Val = 0;
        public byte ValType = 0;
        public int AttackerEntityID = -1;
        /// <summary>
        /// Set on Release and cleared when handed out through GetNode, so a second Release returns
        /// early.
        /// </summary>
        bool mInPool = false;
        public BloodEntityModel()
            : base(E_EventDataType.BloodEntityModel)
        {
        }

        public void SetVal(int val)
        {
            Val = val;
        }

        public void SetValType(byte valType)
        {
            ValType = valType;
        }

        public void SetAttackerEntityID(int id)
        {
            AttackerEntityID = id;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            Val = In.ReadInt32();
            ValType = In.ReadByte();
            AttackerEntityID = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(Val);
            Out.Write(ValType);
            Out.Write(AttackerEntityID);
        }

        /// <summary>
        /// base.Release runs before the guard, so a repeated Release still resets EntityId but does
        /// not put the object into the pool again.
        /// </summary>
        public override void Release()
        {
            base.Release();
            if (mInPool)
            {
                return;
            }

            mInPool = true;
            Reset();
            // KCache and VCache are the static shortcuts declared below.
            Pool pl = KernalOrDisplay ? KCache.DataPool.BloodPool : VCache.DataPool.BloodPool;
            pl.Put(this);
        }

        /// <summary>
        /// Only path that clears mInPool; GetNode goes through it.
        /// </summary>
        static BloodEntityModel Get(Pool pool)
        {
            BloodEntityModel ret = pool.GetFromPool();
            ret.mInPool = false;
            return ret;
        }

        public static VMCache VCache { get { return SimpleSingleton<VMCache>.Instance; } }
        public static KernalCache KCache { get { return KernalCache.Instance; } }

        public override void Reset()
        {
            base.Reset();
            AttackerEntityID = -1;
            Val = 0;
            ValType = 0;

        }

        bool mDisposed = false;
        /// <summary>
        /// Only flips mDisposed, once; no other state is touched.
        /// </summary>
        public virtual void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Get is hidden by a no-op, so a caller holding this Pool type gets nothing from Get and
        /// must use GetNode, which also clears mInPool and sets the side flag.
        /// </summary>
        public class Pool : XPool<BloodEntityModel>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            [System.Obsolete("Use GetNode instead")]
            new public void Get()
            {
            }

            /// <summary>
            /// Reaches XPool's own Get past the hiding no-op; used by the static Get above.
            /// </summary>
            public BloodEntityModel GetFromPool()
            {
                return base.Get();
            }

            public BloodEntityModel GetNode()
            {
                BloodEntityModel model = BloodEntityModel.Get(this);
                model.SetKernalOrDisplay(Kernal);
                return model;
            }
        }
    }

    public sealed class EntityDeadData : EventData
    {
        public int DeaderID;
        public int AttackerID;
        public int SkillID;
        public float DeathActionTime;
        public int ContinueKillCount;
        public bool Shutdown;
        public int MultiplyKillCount;
        public List<int> AllMultiKillCounts = new List<int>();

        /// <summary>
        /// The base constructor already sets Type to EntityDeadData; SetType repeats the same
        /// value.
        /// </summary>
        public EntityDeadData()
            : base(E_EventDataType.EntityDeadData)
        {
            SetType(E_EventDataType.EntityDeadData);
        }

        /// <summary>
        /// Kill counts are appended, not replaced, so the list must be empty beforehand; Release
        /// calls Reset, which clears it.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            DeaderID = In.ReadInt32();
            AttackerID = In.ReadInt32();
            SkillID = In.ReadInt32();
            DeathActionTime = In.ReadSingle();
            ContinueKillCount = In.ReadInt32();
            MultiplyKillCount = In.ReadInt32();
            Shutdown = In.ReadBoolean();
            int count = In.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                AllMultiKillCounts.Add(In.ReadInt32());
            }
        }

        /// <summary>
        /// MultiplyKillCount is written before Shutdown, and Decode reads them in that order. The
        /// list goes as an int count then each value: [2, 3] takes 4 + 4 + 4 = 12 bytes.
        /// </summary>
        public override void Encode(System.IO.BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(DeaderID);
            Out.Write(AttackerID);
            Out.Write(SkillID);
            Out.Write(DeathActionTime);
            Out.Write(ContinueKillCount);
            Out.Write(MultiplyKillCount);
            Out.Write(Shutdown);
            int count = AllMultiKillCounts.Count;
            Out.Write(count);
            for (int i = 0; i < count; i++)
            {
                Out.Write(AllMultiKillCounts[i]);
            }
        }

        public override void Release()
        {
            base.Release();
            Reset();
            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.DeadPool : SimpleSingleton<VMCache>.Instance.DataPool.DeadPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            DeaderID = 0;
            AttackerID = 0;
            SkillID = 0;
            DeathActionTime = 0;
            Shutdown = false;
            MultiplyKillCount = 0;
            AllMultiKillCounts.Clear();
        }

        /// <summary>
        /// Pool bound to one side by its constructor flag; GetNode stamps it on every node.
        /// </summary>
        public class Pool : XPool<EntityDeadData>
        {
            bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }


            public EntityDeadData GetNode()
            {
                EntityDeadData data = Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }
        }
    }

    public sealed class AudioData : EventData
    {
        public int Order = 0;
        public bool PlayOrStop = false;
        public int AudioID = 0;
        /// <summary>
        /// 音源类别, 用于迷雾处理
        /// NestDefine.EAudioSourceType
        /// </summary>
        public int AudioType = 0;
        /// <summary>
        /// Nested attachment descriptor owned by this object: created once in the constructor,
        /// encoded inline after the audio fields, and reset rather than released.
        /// </summary>
        public AttachInfo AttachData;

        public AudioData()
            : base(E_EventDataType.AudioData)
        {
            AttachData = new AttachInfo();
        }

        public void SetOrder(int order)
        {
        }

        public void SetPlayOrStop(bool playOrStop)
        {
            PlayOrStop = playOrStop;
        }

        public void SetAudioID(int audioID)
        {
            AudioID = audioID;
        }

        public void SetAudioType(int audioType)
        {
            AudioType = audioType;
        }

        /// <summary>
        /// Reads AudioID, AudioType, PlayOrStop, then the AttachInfo block; Order is not part of
        /// the wire format.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            AudioID = In.ReadInt32();
            AudioType = In.ReadInt32();
            PlayOrStop = In.ReadBoolean();
            AttachData.Decode(In);
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(AudioID);
            Out.Write(AudioType);
            Out.Write(PlayOrStop);
            AttachData.Encode(Out);
        }

        public override void Release()
        {
            base.Release();
            Reset();
            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.AudioPool : SimpleSingleton<VMCache>.Instance.DataPool.AudioPool;
            pool.Put(this);
        }

        /// <summary>
        /// Resets the nested AttachData in place, so the same instance stays with the pooled
        /// AudioData.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
            AudioID = 0;
            AudioType = 0;
            PlayOrStop = false;
            AttachData.Reset();
        }

        public class Pool : XPool<AudioData>
        {
            bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }

            public AudioData GetNode()
            {
                AudioData data = Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }
        }
    }
}
