/*
 * Commands for the view layer, each recycled through a static VMPool of its own type. VMCmdAlter
 * is a partial update: each private setter ORs a bit into mFileds, and Encode writes Uid and the
 * mask, then only the fields whose bits are set. Decode reads the same layout back. VMCmdPause,
 * VMCmdResume, VMCmdStart and VMCmdStatus carry no payload and differ only in CmdType (2 to 5,
 * with Alter as 1). Every type guards Release with mInPool so a second Release does not push the
 * same object into its pool twice; Get clears the flag.
 */
using UnityEngine;
using System.IO;


namespace DRALEBEX
{
    public class VMCmdAlter : IVMCmd
    {
        bool mInPool = false;
        /// <summary>
        /// Bitmask of fields present in this command; the bits are the F_ constants below, distinct
        /// powers of two so several can be combined.
        /// </summary>
        ushort mFileds = 0;

        const ushort F_Exists = 1;
        byte mExists = 0;

        const ushort F_Pos = 2;
        float mX = 0;
        float mZ = 0;

        const ushort F_Angle = 4;
        float mAngle = 0;

        const ushort F_Visible = 8;
        byte mVisibleStatus = 0;

        const ushort F_Scale = 16;
        float mScaleX = 0;
        float mScaleZ = 0;

        const ushort F_AttachPoint = 32;
        byte mAttachPoint = 0;

        public VMCmdAlter()
        {
            CmdType = 1;
        }

        public int CmdType { get; set; }

        /// <summary>
        /// The mInPool check makes repeated Release calls harmless; without it the same object
        /// could be handed out twice by later Get calls.
        /// </summary>
        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                sPool.Put(this);
            }
        }

        /// <summary>
        /// Only the mask and Uid are cleared; old field values stay in the object but are not
        /// encoded because their bits are off.
        /// </summary>
        public static VMCmdAlter Get()
        {
            VMCmdAlter ret = sPool.Get();
            ret.mInPool = false;
            ret.mFileds = 0;
            ret.Uid = 0;
            return ret;
        }

        public int Uid { get; private set; }

        public byte Exists
        {
            get { return mExists; }
            private set
            {
                // Literal 1 here is the same bit as F_Exists.
                mFileds |= (1);
                mExists = value;
            }
        }

        /// <summary>
        /// True when this command carries an Exists value; it reads the mask, not the value itself.
        /// </summary>
        public bool ExistsChanged
        {
            get { return (mFileds & F_Exists) != 0; }
        }

        /// <summary>
        /// X and Z share F_Pos, so setting either one marks the pair and Encode writes both.
        /// </summary>
        public float X
        {
            get { return mX; }
            private set
            {
                mX = value;
                mFileds |= F_Pos;
            }
        }

        public float Z
        {
            get { return mZ; }
            private set
            {
                mFileds |= F_Pos;
                mZ = value;
            }
        }

        public bool PosChanged
        {
            get { return (mFileds & F_Pos) != 0; }
        }

        public float Angle
        {
            get { return mAngle; }
            private set
            {
                mAngle = value;
                mFileds |= F_Angle;
            }
        }

        public bool AngleChanged
        {
            get { return (mFileds & F_Angle) != 0; }
        }

        public byte VisibleStatus
        {
            get { return mVisibleStatus; }
            private set
            {
                mVisibleStatus = value;
                mFileds |= F_Visible;
            }
        }

        public bool VisibleStatusChanged
        {
            get { return (mFileds & F_Visible) != 0; }
        }

        /// <summary>
        /// ScaleX and ScaleZ share F_Scale the same way X and Z share F_Pos.
        /// </summary>
        public float ScaleX
        {
            get { return mScaleX; }
            private set
            {
                mScaleX = value;
                mFileds |= F_Scale;
            }
        }

        public float ScaleZ
        {
            get { return mScaleZ; }
            private set
            {
                mScaleZ = value;
                mFileds |= F_Scale;
            }
        }

        public bool ScaleChanged
        {
            get { return (mFileds & F_Scale) != 0; }
        }

        public byte AttachPoint
        {
            get { return mAttachPoint; }
            private set
            {
                mAttachPoint = value;
                mFileds |= F_AttachPoint;
            }
        }

        /// <summary>
        /// Layout: int Uid, ushort mask, then flagged fields in a fixed order (Exists, Pos, Angle,
        /// Visible, Scale, AttachPoint). Example: mask 6 (Pos and Angle) gives 4 + 2 + 4 + 4 + 4 =
        /// 18 bytes.
        /// </summary>
        public void Encode(StreamTool st)
        {
            BinaryWriter Out = st.Out;
            Out.Write(Uid);
            Out.Write(mFileds);
            if ((mFileds & F_Exists) != 0)
            {
                Out.Write(mExists);
            }
            if ((mFileds & F_Pos) != 0)
            {
                Out.Write(mX);
                Out.Write(mZ);
            }
            if ((mFileds & F_Angle) != 0)
            {
                Out.Write(mAngle);
            }
            if ((mFileds & F_Visible) != 0)
            {
                Out.Write(mVisibleStatus);
            }
            if ((mFileds & F_Scale) != 0)
            {
                Out.Write(mScaleX);
                Out.Write(mScaleZ);
            }
            if ((mFileds & F_AttachPoint) != 0)
            {
                Out.Write(mAttachPoint);
            }
        }

        /// <summary>
        /// Mirrors Encode's order. Fields whose bits are off are not read and keep whatever value
        /// the object held before, so the Changed properties (or mFileds) tell which values belong
        /// to this command.
        /// </summary>
        public void Decode(StreamTool st)
        {
            BinaryReader In = st.In;
            Uid = In.ReadInt32();
            mFileds = In.ReadUInt16();
            if ((mFileds & F_Exists) != 0)
            {
                mExists = In.ReadByte();
            }

            if ((mFileds & F_Pos) != 0)
            {
                mX = In.ReadSingle();
                mZ = In.ReadSingle();
            }

            if ((mFileds & F_Angle) != 0)
            {
                mAngle = In.ReadSingle();
            }

            if ((mFileds & F_Visible) != 0)
            {
                mVisibleStatus = In.ReadByte();
            }

            if ((mFileds & F_Scale) != 0)
            {
                mScaleX = In.ReadSingle();
                mScaleZ = In.ReadSingle();
            }

            if ((mFileds & F_AttachPoint) != 0)
            {
                mAttachPoint = In.ReadByte();
            }
        }

        /// <summary>
        /// One pool shared by all VMCmdAlter objects, created when the class is initialized; its
        /// constructor registers it with the VMCache singleton.
        /// </summary>
        static VMPool<VMCmdAlter> sPool = new VMPool<VMCmdAlter>();
    }

    /// <summary>
    /// Payload-free command; only CmdType identifies it.
    /// </summary>
    public class VMCmdPause : IVMCmd
    {
        bool mInPool = false;

        public VMCmdPause()
        {
            CmdType = 2;
        }

        public int CmdType { get; set; }

        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                sPool.Put(this);
            }
        }

        public static VMCmdPause Get()
        {
            VMCmdPause ret = sPool.Get();
            ret.mInPool = false;
            return ret;
        }

        /// <summary>
        /// Nothing is written, so the stream carries no body for this command.
        /// </summary>
        public void Encode(StreamTool st)
        {
        }

        public void Decode(StreamTool st)
        {
        }

        static VMPool<VMCmdPause> sPool = new VMPool<VMCmdPause>();
    }

    /// <summary>
    /// Same pattern as VMCmdPause, with CmdType 3.
    /// </summary>
    public class VMCmdResume : IVMCmd
    {
        bool mInPool = false;

        public VMCmdResume()
        {
            CmdType = 3;
        }

        public int CmdType { get; set; }

        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                sPool.Put(this);
            }
        }

        public static VMCmdResume Get()
        {
            VMCmdResume ret = sPool.Get();
            ret.mInPool = false;
            return ret;
        }

        public void Encode(StreamTool st)
        {
        }

        public void Decode(StreamTool st)
        {
        }

        static VMPool<VMCmdResume> sPool = new VMPool<VMCmdResume>();
    }

    /// <summary>
    /// Same pattern, with CmdType 4.
    /// </summary>
    public class VMCmdStart : IVMCmd
    {
        bool mInPool = false;

        public VMCmdStart()
        {
            CmdType = 4;
        }

        public int CmdType { get; set; }

        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                sPool.Put(this);
            }
        }

        public static VMCmdStart Get()
        {
            VMCmdStart ret = sPool.Get();
            ret.mInPool = false;
            return ret;
        }

        public void Encode(StreamTool st)
        {
        }

        public void Decode(StreamTool st)
        {
        }

        static VMPool<VMCmdStart> sPool = new VMPool<VMCmdStart>();
    }

    /// <summary>
    /// Same pattern, with CmdType 5.
    /// </summary>
    public class VMCmdStatus : IVMCmd
    {
        bool mInPool = false;

        public VMCmdStatus()
        {
            CmdType = 5;
        }

        public int CmdType { get; set; }

        public void Release()
        {
            if (!mInPool)
            {
                mInPool = true;
                sPool.Put(this);
            }
        }

        public static VMCmdStatus Get()
        {
            VMCmdStatus ret = sPool.Get();
            ret.mInPool = false;
            return ret;
        }

        public void Encode(StreamTool st)
        {
        }

        public void Decode(StreamTool st)
        {
        }

        static VMPool<VMCmdStatus> sPool = new VMPool<VMCmdStatus>();
    }
}
