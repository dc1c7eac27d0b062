/*
 * Defines the header layouts for UDP packets. Each writes its 16-bit fields in network byte order
 * through a StreamTool writer and reads them back in the same order. UdpHead is the 10-byte header
 * that PingManager puts before every probe body. UdpServerHead carries a frame id and a length in
 * 4 bytes. UdpMsgHead adds a leading command byte to make 5 bytes, and UdpServerPackHead keeps the
 * 4-byte form but can also decode from a stream. UdpActionHead reads only a length.
 */
using System;
using System.Text;

namespace DRALEBEX
{
    #region UDP  11Byte

    /// <summary>
    /// UDP链接包头
    /// </summary>
    public class UdpHead
    {
        /// <summary>
        /// Five 16-bit fields make 10 bytes, the same as PingManager's HEAD_OFFSET.
        /// </summary>
        public const int HEAD_SIZE = 10;

        // 接受时sid的范围均在0～65535范围内
        // 发送中，sid用于发送和服务器的标识。

        /// <summary>
        /// 服务器端接收时的Sid
        /// </summary>
        public UInt16 sid;

        /// <summary>
        /// 客户端间的包id、定义设简称proto_id，
        /// 一个是用作校验，可以根据cmd的公式得到check_sum，
        /// 一个是用作协议模块判断各自含义
        /// </summary>
        public UInt16 cmd;

        /// <summary>
        /// 包序列号
        /// </summary>
        public UInt16 frame_id;

        // 校验和
        // 只用于客户端之间，服务端不关心
        public UInt16 check_sum;

        // 包体长度
        public UInt16 length;

        public UdpHead()
        {
        }

        public void PrintMsg()
        {
            StringBuilder o = new StringBuilder(1024);
            o.Append("sid:").Append(sid).AppendLine();
            o.Append("cmd:").Append(cmd).AppendLine();
            o.Append("frame_id:").Append(frame_id).AppendLine();
            o.Append("check_sum:").Append(check_sum).AppendLine();
            o.Append("length:").Append(length).AppendLine();
        }

        // 编码
        public void Encode(StreamTool st)
        {
            System.IO.BinaryWriter w = st.Out;

            // sid
            Int16 sint = (Int16)sid;
            // Each unsigned field is cast to Int16 because HostToNetworkOrder takes signed types.
            // The bit pattern survives, so 65535 goes out as the bytes FF FF.
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // cmd
            sint = (Int16)cmd;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // frame_id
            sint = (Int16)frame_id;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // check_sum
            check_sum = 0X7C7A;
            // The line above sets check_sum to a fixed value on every Encode. A value set before
            // the call is not sent, and the field keeps the fixed value afterwards.
            sint = (Int16)check_sum;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // length
            sint = (Int16)length;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));
        }

        // 解码
        public void Decode(StreamTool st)
        {
            System.IO.BinaryReader r = st.In;

            // sid
            Int16 sint = r.ReadInt16();
            // Fields are read in the same order Encode writes them. Casting back to UInt16
            // restores values above 32767 unchanged.
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            sid = (UInt16)sint;

            // cmd
            sint = r.ReadInt16();
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            cmd = (UInt16)sint;

            // frame_id
            sint = r.ReadInt16();
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            frame_id = (UInt16)sint;

            // check_sum
            sint = r.ReadInt16();
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            check_sum = (UInt16)sint;

            // length
            sint = r.ReadInt16();
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            length = (UInt16)sint;
        }
    }

    /// <summary>
    /// 前置服务器到客户端的消息头
    /// </summary>
    public class UdpServerHead
    {
        /// <summary>
        /// frame_id plus length, two 16-bit fields, make 4 bytes.
        /// </summary>
        public const int SIZE = 4;

        // 包序列号
        public UInt16 frame_id;

        // 包体长度
        public UInt16 length;

        public UdpServerHead()
        {
        }

        public void SetFrameID(UInt16 framID)
        {
            frame_id = framID;
        }

        public void SetLength(UInt16 len)
        {
            length = len;
        }

        public void PrintMsg()
        {
            StringBuilder o = new StringBuilder(1024);
            o.Append("frame_id:").Append(frame_id).AppendLine();
            o.Append("length:").Append(length).AppendLine();
        }

        public virtual void Encode(StreamTool st)
        {
            System.IO.BinaryWriter w = st.Out;

            // frame_id
            Int16 sint = (Int16)frame_id;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // length
            sint = (Int16)length;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));
        }

        public virtual void Decode(byte[] data)
        {
            // Reads frame_id from bytes 0–1 and length from bytes 2–3, both big-endian.
            Int16 sint = BitConverter.ToInt16(data, 0);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            frame_id = (UInt16)sint;

            sint = BitConverter.ToInt16(data, 2);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            length = (UInt16)sint;
        }
    }

    /// <summary>
    /// 前置服务器返回给客户端的消息头
    /// </summary>
    public class UdpMsgHead : UdpServerHead
    {
        /// <summary>
        /// One command byte plus the two 16-bit fields of the base header.
        /// </summary>
        public const int SIZE = 5;

        // 命令类型
        public Byte Cmd;

        public UdpMsgHead()
        {
        }

        /// <summary>
        /// FramesCount and TotalSize are int views of frame_id and length. The setters cut values
        /// to 16 bits, so 70000 is stored as 4464.
        /// </summary>
        public int FramesCount
        {
            get { return frame_id; }
        }

        public void SetFramesCount(int n)
        {
            SetFrameID((UInt16)n);
        }

        public int TotalSize
        {
            get { return length; }
        }

        public void SetTotalSize(int n)
        {
            SetLength((UInt16)n);
        }

        public override void Decode(byte[] data)
        {
            // The command byte comes first, so the 16-bit fields start at offsets 1 and 3 instead
            // of the base class's 0 and 2.
            Cmd = data[0];

            Int16 sint = BitConverter.ToInt16(data, 1);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            SetFrameID((UInt16)sint);

            sint = BitConverter.ToInt16(data, 3);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            SetLength((UInt16)sint);
        }

        public override void Encode(StreamTool st)
        {
            // Writes the order Decode reads: the command byte, then frame_id and length, both
            // big-endian.
            System.IO.BinaryWriter w = st.Out;

            // cmd
            w.Write(Cmd);

            // frame_id
            Int16 sint = (Int16)frame_id;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // length
            sint = (Int16)length;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));
        }
    }

    /// <summary>
    /// 前置服务器转发时使用的包头
    /// </summary>
    public class UdpServerPackHead : UdpServerHead
    {
        public const int SIZE = 4;

        /// <summary>
        /// Reused across stream decodes so that each call does not allocate. It holds SIZE bytes.
        /// </summary>
        private byte[] readBuffer;
        public int FramesCount
        {
            get { return frame_id; }
        }

        public void SetFramesCount(int n)
        {
            SetFrameID((UInt16)n);
        }

        public int TotalSize
        {
            get { return length; }
        }

        public void SetTotalSize(int n)
        {
            SetLength((UInt16)n);
        }

        public void Decode(StreamTool st)
        {
            // Reads the next 4 stream bytes into the reused buffer and then decodes them with the
            // byte-array overload.
            if (readBuffer == null)
            {
                readBuffer = new byte[4];
            }

            st.In.Read(readBuffer, 0, readBuffer.Length);
            Decode(readBuffer);
        }

        public override void Decode(byte[] data)
        {
            Int16 sint = BitConverter.ToInt16(data, 0);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            SetFrameID((UInt16)sint);

            sint = BitConverter.ToInt16(data, 2);
            sint = System.Net.IPAddress.NetworkToHostOrder(sint);
            SetLength((UInt16)sint);
        }

        public override void Encode(StreamTool st)
        {
            System.IO.BinaryWriter w = st.Out;

            // frame_id
            Int16 sint = (Int16)frame_id;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));

            // length
            sint = (Int16)length;
            w.Write(System.Net.IPAddress.HostToNetworkOrder(sint));
        }
    }

    /// <summary>
    /// UDP Action包头
    /// </summary>
    public class UdpActionHead
    {
        // 包体长度
        public Int16 length;

        public UdpActionHead()
        {
        }

        public Int16 Decode(StreamTool st)
        {
            // The value read is stored in length and also returned, so callers can use it
            // directly.
            length = st.In.ReadInt16N();
            return length;
        }
    }
    #endregion
}
