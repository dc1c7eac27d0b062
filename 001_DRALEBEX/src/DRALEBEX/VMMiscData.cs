/*
 * AttachInfo describes how an effect is attached to an entity: target entity, attach mode, offset
 * position, angle and attach index, serialized as int, byte, Vector3, byte, short. It is pooled
 * per side like the event payloads, with a mInPool guard against double release, and is also used
 * as an inline field, for example in AudioData. CameraShakeData is a small event payload carrying
 * one shake id after the EventData header.
 */
using UnityEngine;
using System.IO;
using System;



namespace DRALEBEX
{
    /// <summary>
    /// 附着数据（法术攻击类型和区域直径都用这个附着）
    /// </summary>
    public class AttachInfo : IEncodable, IResetable
    {
        /// <summary>
        /// Selects the pool Release returns to; it is not encoded, and neither CopyFrom nor Clone's
        /// field copy carries it over.
        /// </summary>
        [NonSerialized]
        public bool KernalOrDisplay = false;//false:displayer   true: Kernal

        public int AttachEntityID = 0;               //附着的实体id

        public const byte ATTACH_TO_PARENT = 0x00;//将特效贴在实体上, 且随实体的朝向改变而改变方向
        public const byte CREATE_FOLLOW = 0x01;//新创建特效并位于原实体的X处，以法术朝向为特效朝向，随实体移动
        public const byte CREATE_NOT_FOLLOW = 0x02;//新创建特效并位于原实体的X处，以法术朝向为特效朝向，不随实体移动
        public const byte FOLLOW_POINT_WIDOUT_ROT = 0x03;//新创建特效并位于原实体的X处,随实体移动,朝向为新生成位置，不随实体朝向为转移
        public const byte CREATE_FOLLOW_WIDOUT_Y = 0x04;//新创建特效并位于原实体处（没有兼容y轴，直接是原地）,随实体移动
        public const byte CREATE_FOLLOW_TARGET = 0x05;//新创建特效并位于原实体的X处,随实体和目标实体朝向调整旋转,挂接特效用
        public const byte ATTACH_TO_PARENT_FOLLOW = 0x06;//将特效贴在实体上, 且随实体的朝向改变而改变方向,并随实体移动
        /// <summary>
        /// Defaults to ATTACH_TO_PARENT; Reset restores it.
        /// </summary>
        public byte AttachType = ATTACH_TO_PARENT;  //附着类型
        public Vector3 Pos;   //相对实体的坐标位置
        public short Angle;   //相对实体的角度
        public byte AttachID = 9; //对应ModelCfg里的GameDefine.AttachIndex


        /// <summary>
        /// The constructor sets AttachEntityID to -1, overriding the field initializer's 0; Reset
        /// uses the same defaults.
        /// </summary>
        public AttachInfo()
        {
            AttachEntityID = -1;
            AttachID = 9;
        }

        public void SetAttachEntityID(int id)
        {
            AttachEntityID = id;
        }

        public void SetAttachType(byte val)
        {
            AttachType = val;
        }

        /// <summary>
        /// Converts through Vec3's explicit cast to Vector3.
        /// </summary>
        public void SetPos(Vec3 v)
        {
            this.Pos = (Vector3)v;
        }

        /// <summary>
        /// Each fixed-point coordinate is converted to float.
        /// </summary>
        public void SetPos(LFixed x, LFixed y, LFixed z)
        {
            Pos.x = (float)x;
            Pos.y = (float)y;
            Pos.z = (float)z;
        }

        public void SetAttachID(byte id)
        {
            AttachID = id;
        }

        /// <summary>
        /// Angle is read last even though it is declared before AttachID; Encode writes the same
        /// order.
        /// </summary>
        public void Decode(System.IO.BinaryReader In)
        {
            AttachEntityID = In.ReadInt32();
            AttachType = In.ReadByte();
            In.ReadVector3(ref Pos);
            AttachID = In.ReadByte();

            Angle = In.ReadInt16();
        }

        public void Encode(System.IO.BinaryWriter Out)
        {
            Out.Write(AttachEntityID);
            Out.Write(AttachType);
            Out.WriteVector3(ref Pos);
            Out.Write(AttachID);
            Out.Write(Angle);
        }

        /// <summary>
        /// The copy is taken from the kernel cache's AttachPool whatever this object's side is, so
        /// the clone's KernalOrDisplay comes from that pool's Kernal flag.
        /// </summary>
        public AttachInfo Clone()
        {
            Pool p = KernalCache.Instance.DataPool.AttachPool;

            AttachInfo Cloned = p.GetNode();
            Cloned.AttachEntityID = AttachEntityID;
            Cloned.AttachType = AttachType;
            Cloned.Pos = Pos;
            Cloned.Angle = Angle;
            Cloned.AttachID = AttachID;
            return Cloned;
        }
        /// <summary>
        /// Only path that clears mInPool; GetNode calls it.
        /// </summary>
        static AttachInfo Get(Pool pool)
        {
            AttachInfo ret = pool.GetFromPool();
            ret.mInPool = false;
            return ret;
        }
        bool mInPool = false;

        /// <summary>
        /// Once mInPool is set, further calls return without touching the object; Reset runs before
        /// the put so pooled nodes hold defaults.
        /// </summary>
        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
            }
            else
            {
                return;
            }

            Reset();
            Pool pl = KernalOrDisplay ? KernalCache.Instance.DataPool.AttachPool : SimpleSingleton<VMCache>.Instance.DataPool.AttachPool;
            pl.Put(this);
        }

        public void Reset()
        {
            AttachEntityID = -1;
            AttachType = ATTACH_TO_PARENT;
            Pos = new Vector3();
            Angle = 0;
            AttachID = 9;
        }

        /// <summary>
        /// Copies the wire fields only; KernalOrDisplay and mInPool stay as they are.
        /// </summary>
        public void CopyFrom(AttachInfo target)
        {
            AttachEntityID = target.AttachEntityID;
            AttachType = target.AttachType;
            Pos = target.Pos;
            Angle = target.Angle;
            AttachID = target.AttachID;
        }

        /// <summary>
        /// Any negative AttachEntityID counts as no attachment: null equals an unattached value,
        /// and two unattached values are equal whatever their other fields. Otherwise all five
        /// fields must match, with Pos compared by Unity's Vector3 ==, which tolerates tiny
        /// differences.
        /// </summary>
        public bool Equals(AttachInfo other)
        {
            if (other == null)
            {
                return AttachEntityID < 0;
            }

            if (AttachEntityID < 0 && other.AttachEntityID < 0)
            {
                return true;
            }

            return AttachEntityID == other.AttachEntityID
                && AttachType == other.AttachType
                && Pos == other.Pos
                && Angle == other.Angle
                && AttachID == other.AttachID;
        }

        /// <summary>
        /// Builds multi-line text listing the fields in wire order.
        /// </summary>
        public override string ToString()
        {
            return "AttachEntityID:" + AttachEntityID
                + "\nAttachType:" + AttachType
                + "\nPos:" + Pos
                + "\nAttachID:" + AttachID
                + "\nAngle:" + Angle;
        }

        /// <summary>
        /// As in BloodEntityModel.Pool, Get is hidden by a no-op; GetNode clears mInPool and stamps
        /// the side.
        /// </summary>
        public class Pool : XPool<AttachInfo>
        {
            public bool Kernal = false;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            [System.Obsolete("Use GetNode instead")]
            new public void Get()
            {
            }

            public AttachInfo GetFromPool()
            {
                return base.Get();
            }

            public AttachInfo GetNode()
            {
                AttachInfo info = AttachInfo.Get(this);
                info.KernalOrDisplay = Kernal;
                return info;
            }
        }
    }


    /// <summary>
    /// 镜头震动数据
    /// </summary>
    public sealed class CameraShakeData : EventData
    {
        public int ShakeID = 0;
        public CameraShakeData()
            : base(E_EventDataType.CameraShake)
        {
        }

        public void SetShakeID(int ShakeID)
        {
            this.ShakeID = ShakeID;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);

            ShakeID = In.ReadInt32();
        }

        public override void Encode(System.IO.BinaryWriter Out)
        {
            base.Encode(Out);

            Out.Write(ShakeID);
        }

        /// <summary>
        /// Clears EntityId, resets ShakeID, then returns to the side's CameraShakeDataPool.
        /// </summary>
        public override void Release()
        {
            base.Release();
            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.CameraShakeDataPool : SimpleSingleton<VMCache>.Instance.DataPool.CameraShakeDataPool;
            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            ShakeID = 0;
        }

        public class Pool : XPool<CameraShakeData>
        {
            bool KernalOrDisplay;
            public Pool(bool Kernal)
            {
                KernalOrDisplay = Kernal;
            }


            public CameraShakeData GetNode()
            {
                CameraShakeData data = Get();
                data.SetKernalOrDisplay(KernalOrDisplay);
                return data;
            }
        }
    }
}
