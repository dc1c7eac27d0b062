/*
 * A growable byte buffer that writes primitive values and strings at a movable Position and reads
 * them back. Each typed Write stores the value in the TypeTransform overlay and copies its bytes
 * out in memory order after making room through EnsureCapacity. Each Read copies bytes into the
 * overlay and returns the typed field, so values use the byte order of the machine running the
 * code. Length grows by the size of every write, and BytesAvailiable is Length minus Position.
 * Reads check neither Length nor the array bounds themselves, so callers must read only what was
 * written.
 */
namespace DRALEBEX
{
    using System;
    using System.Runtime.InteropServices;

    public class MiniBuffer
    {
        public int Position { get; set; }

        public int Length { get; private set; }

        /// <summary>
        /// Example: after writing an int and a long, Length is 12, and with Position set back to 4,
        /// 8 bytes remain.
        /// </summary>
        public int BytesAvailiable { get { return Length - Position; } }

        /// <summary>
        /// Resets the counters only: the array keeps its capacity and its old bytes, which later
        /// writes overwrite.
        /// </summary>
        public void Clear()
        {
            Length = 0;
            Position = 0;
        }

        /// <summary>
        /// The backing store only grows, through EnsureCapacity, and may be longer than Length.
        /// </summary>
        private byte[] mOriginData;

        public MiniBuffer(int capacity)
        {
            this.mOriginData = new byte[capacity];
        }

        /// <summary>
        /// Starts with room for one long or double, 8 bytes, and larger content grows the array on
        /// demand.
        /// </summary>
        public MiniBuffer()
            : this(sizeof(long))
        {
        }

        #region Operations

        /// <summary>
        /// Each buffer instance has its own overlay, used for each value it converts.
        /// </summary>
        private TypeTransform TT = new TypeTransform();

        /// <summary>
        /// Every write grows the array through here: it doubles, or grows to the size needed if
        /// that is larger. With the default 8 bytes, writing an int at Position 6 needs 10 bytes
        /// and the array grows to 16. Growing to at least the size needed also makes writes work
        /// on a zero-capacity buffer, where doubling alone would stay at 0.
        /// </summary>
        private void EnsureCapacity(int needed)
        {
            if (this.mOriginData.Length < needed)
            {
                Array.Resize<byte>(ref this.mOriginData, Math.Max(this.mOriginData.Length * 2, needed));
            }
        }

        /// <summary>
        /// Position and Length advance before capacity is checked, so idx keeps the start offset,
        /// and capacity is then ensured for idx plus the value size. The four overlay bytes are
        /// copied in order, so on a little-endian machine writing 1 stores 01 00 00 00.
        /// </summary>
        public void Write(int i)
        {
            int idx = this.Position;
            this.Position += sizeof(int);
            this.Length += sizeof(int);
            EnsureCapacity(idx + sizeof(int));
            TT.int32 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
        }

        public void Write(uint i)
        {
            int idx = this.Position;
            this.Position += sizeof(uint);
            this.Length += sizeof(uint);
            EnsureCapacity(idx + sizeof(uint));
            TT.uint32 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
        }

        /// <summary>
        /// A float is copied as its four raw bits, not converted, so values such as -0 round-trip
        /// exactly.
        /// </summary>
        public void Write(float i)
        {
            int idx = this.Position;
            this.Position += sizeof(float);
            this.Length += sizeof(float);
            EnsureCapacity(idx + sizeof(float));
            TT.float32 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
        }

        /// <summary>
        /// Eight-byte values copy all of b1 to b8, which together cover the whole overlay.
        /// </summary>
        public void Write(long i)
        {
            int idx = this.Position;
            this.Position += sizeof(long);
            this.Length += sizeof(long);
            EnsureCapacity(idx + sizeof(long));
            TT.int64 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
            this.mOriginData[idx + 4] = TT.b5;
            this.mOriginData[idx + 5] = TT.b6;
            this.mOriginData[idx + 6] = TT.b7;
            this.mOriginData[idx + 7] = TT.b8;
        }

        public void Write(double i)
        {
            int idx = this.Position;
            this.Position += sizeof(double);
            this.Length += sizeof(double);
            EnsureCapacity(idx + sizeof(double));
            TT.float64 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
            this.mOriginData[idx + 4] = TT.b5;
            this.mOriginData[idx + 5] = TT.b6;
            this.mOriginData[idx + 6] = TT.b7;
            this.mOriginData[idx + 7] = TT.b8;
        }

        public void Write(ulong i)
        {
            int idx = this.Position;
            this.Position += sizeof(ulong);
            this.Length += sizeof(ulong);
            EnsureCapacity(idx + sizeof(ulong));
            TT.uint64 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
            this.mOriginData[idx + 2] = TT.b3;
            this.mOriginData[idx + 3] = TT.b4;
            this.mOriginData[idx + 4] = TT.b5;
            this.mOriginData[idx + 5] = TT.b6;
            this.mOriginData[idx + 6] = TT.b7;
            this.mOriginData[idx + 7] = TT.b8;
        }

        /// <summary>
        /// A char is stored as the two bytes of its UTF-16 code unit, not as an encoded byte
        /// sequence.
        /// </summary>
        public void Write(char i)
        {
            int idx = this.Position;
            this.Position += sizeof(char);
            this.Length += sizeof(char);
            EnsureCapacity(idx + sizeof(char));
            TT.c = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
        }

        /// <summary>
        /// A byte needs no overlay and is stored directly; here capacity is ensured before Position
        /// moves.
        /// </summary>
        public void Write(byte i)
        {
            EnsureCapacity(this.Position + sizeof(byte));
            this.mOriginData[Position] = i;
            this.Position += sizeof(byte);
            this.Length += sizeof(byte);
        }

        /// <summary>
        /// The sbyte goes through int8, so its bit pattern lands in b1; for example, -1 is stored
        /// as 0xFF.
        /// </summary>
        public void Write(sbyte i)
        {
            EnsureCapacity(this.Position + sizeof(byte));
            TT.int8 = i;
            this.mOriginData[Position] = TT.b1;
            this.Position += sizeof(byte);
            this.Length += sizeof(byte);
        }

        /// <summary>
        /// Two-byte values use only b1 and b2 of the overlay.
        /// </summary>
        public void Write(short i)
        {
            int idx = this.Position;
            this.Position += sizeof(short);
            this.Length += sizeof(short);
            EnsureCapacity(idx + sizeof(short));
            TT.int16 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
        }

        public void Write(ushort i)
        {
            int idx = this.Position;
            this.Position += sizeof(ushort);
            this.Length += sizeof(ushort);
            EnsureCapacity(idx + sizeof(ushort));
            TT.uint16 = i;
            this.mOriginData[idx] = TT.b1;
            this.mOriginData[idx + 1] = TT.b2;
        }

        /// <summary>
        /// A string is written as its int char count followed by two bytes per char, so "ab" takes
        /// 4 + 2 * 2 = 8 bytes. A null string throws on str.Length.
        /// </summary>
        public void Write(string str)
        {
            this.Write(str.Length);
            for (int i = 0, imax = str.Length; i < imax; ++i)
            {
                this.Write(str[i]);
            }
        }

        /// <summary>
        /// Reads mirror the writes: Position advances by the value size, the bytes are loaded into
        /// the overlay's b fields, and the typed field is returned. Reading past the array end
        /// throws IndexOutOfRangeException, while reading between Length and the array end returns
        /// whatever bytes are left there.
        /// </summary>
        public int ReadInt32()
        {
            int i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(int);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            i32 = TT.int32;
            return i32;
        }

        public uint ReadUInt32()
        {
            uint ui32 = 0;
            int idx = this.Position;
            this.Position += sizeof(uint);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            ui32 = TT.uint32;
            return ui32;
        }

        public float ReadSingle()
        {
            float i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(float);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            i32 = TT.float32;
            return i32;
        }

        public double ReadDouble()
        {
            double i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(double);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            TT.b5 = this.mOriginData[idx + 4];
            TT.b6 = this.mOriginData[idx + 5];
            TT.b7 = this.mOriginData[idx + 6];
            TT.b8 = this.mOriginData[idx + 7];
            i32 = TT.float64;
            return i32;
        }

        public short ReadInt16()
        {
            short i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(short);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            i32 = TT.int16;
            return i32;
        }

        public ushort ReadUInt16()
        {
            ushort i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(ushort);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            i32 = TT.uint16;
            return i32;
        }

        public char ReadChar()
        {
            char i32 = '0';
            int idx = this.Position;
            this.Position += sizeof(char);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            i32 = TT.c;
            return i32;
        }

        /// <summary>
        /// int8 reinterprets b1 as signed, so a stored 0xFF reads back as -1.
        /// </summary>
        public sbyte ReadInt8()
        {
            sbyte i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(byte);
            TT.b1 = this.mOriginData[idx];
            i32 = TT.int8;

            return i32;
        }

        public byte ReadUInt8()
        {
            byte i32 = 0;
            int idx = this.Position;
            this.Position += sizeof(byte);
            i32 = this.mOriginData[idx];

            return i32;
        }



        public long ReadInt64()
        {
            long i64 = 0;
            int idx = this.Position;
            this.Position += sizeof(long);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            TT.b5 = this.mOriginData[idx + 4];
            TT.b6 = this.mOriginData[idx + 5];
            TT.b7 = this.mOriginData[idx + 6];
            TT.b8 = this.mOriginData[idx + 7];
            i64 = TT.int64;
            return i64;
        }

        public ulong ReadUInt64()
        {
            ulong ui64 = 0;
            int idx = this.Position;
            this.Position += sizeof(ulong);
            TT.b1 = this.mOriginData[idx];
            TT.b2 = this.mOriginData[idx + 1];
            TT.b3 = this.mOriginData[idx + 2];
            TT.b4 = this.mOriginData[idx + 3];
            TT.b5 = this.mOriginData[idx + 4];
            TT.b6 = this.mOriginData[idx + 5];
            TT.b7 = this.mOriginData[idx + 6];
            TT.b8 = this.mOriginData[idx + 7];
            ui64 = TT.uint64;
            return ui64;
        }

        /// <summary>
        /// Reads the int count written by Write(string), then that many chars. A count of 0 yields
        /// an empty string, and a negative count throws when the array is allocated.
        /// </summary>
        public string ReadString()
        {
            int size = this.ReadInt32();
            char[] tempData = new char[size];
            for (int i = 0; i < size; ++i)
            {
                tempData[i] = this.ReadChar();
            }
            return new string(tempData);
        }

        #endregion
        
        /// <summary>
        /// Explicit layout puts every typed field at offset 0 and b1 to b8 at offsets 0 to 7, so
        /// writing one field and reading the bytes, or the reverse, reinterprets the same 8 bytes.
        /// Fields narrower than 8 bytes leave the higher bytes as they were, and the buffer never
        /// copies those bytes for such types.
        /// </summary>
        [StructLayout(LayoutKind.Explicit, Size = sizeof(Double))]
        public struct TypeTransform
        {
            [FieldOffset(0)]
            public float float32;
            [FieldOffset(0)]
            public Int32 int32;
            [FieldOffset(0)]
            public double float64;
            [FieldOffset(0)]
            public Int64 int64;
            [FieldOffset(0)]
            public Int16 int16;
            [FieldOffset(0)]
            public uint uint32;
            [FieldOffset(0)]
            public UInt16 uint16;
            [FieldOffset(0)]
            public UInt64 uint64;
            [FieldOffset(0)]
            public sbyte int8;
            [FieldOffset(0)]
            public char c;
            [FieldOffset(0)]
            public byte b1;
            [FieldOffset(1)]
            public byte b2;
            [FieldOffset(2)]
            public byte b3;
            [FieldOffset(3)]
            public byte b4;
            [FieldOffset(4)]
            public byte b5;
            [FieldOffset(5)]
            public byte b6;
            [FieldOffset(6)]
            public byte b7;
            [FieldOffset(7)]
            public byte b8;
        }
    }

}
