/*
 * Loader for the X_DropItem table: Init registers the row factory of Data.Values and clears the
 * static Data.list and Data.map, ExcelLoad passes an Excel path to Data.ExcelLoad, and WriteFile
 * has Data serialize its rows to a temp file that replaces X_DropItem.bytes only when the bytes
 * differ. ReadFile parses packets from a stream and adds every row tagged "TBL.X_DropItem.Data"
 * through Data.Add.
 */
using System;
using System.IO;
using ReaL;

namespace TBL.X_DropItem
{
    /// <summary>
    /// 테이블 클래스로더
    /// </summary>
    /// 
    public class Loader : ILoader
    {
        /// <summary>
        /// 초기화
        /// </summary>
        /// 
        public Loader()
        {

        }
        /// <summary>
        /// Factory.Init is expected to register only once, but the two clears run on every call, so
        /// reloading starts from empty collections.
        /// </summary>
        public void Init()
        {
            TBL.X_DropItem.Data.Values.Factory.Init();

            Data.list.Clear();
            Data.map.Clear();
        }

        /// <summary>
        /// 엑셀로부터 값을 읽어옴
        /// </summary>
        /// <param name="path">엑셀 파일 경로</param>
        /// 
        public void ExcelLoad(string path)
        {
            X_DropItem.Data.ExcelLoad(path);
        }

        /// <summary>
        /// 변경된 스트림인가 점검하여 맞지 않을 경우만 복사
        /// </summary>
        /// <param name="tempFileName">임시 파일 이름</param>
        /// <param name="fileName">파일 이름</param>
        /// 
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // The target is replaced when it is missing or when its length or any byte differs
            // from the temp file.
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tbr = new BinaryReader(File.OpenRead(tempFileName));
                if (br.BaseStream.Length != tbr.BaseStream.Length)
                    isSame = false;
                while( isSame && br.BaseStream.Length > br.BaseStream.Position )
                {
                    if( br.ReadByte( ) != tbr.ReadByte( ) )
                    {
                        isSame = false;
                        break;
                    }
                }
                // Both files are closed before the copy and the later delete.
                br.BaseStream.Close( );
                tbr.BaseStream.Close( );
                if (isSame == false)
                    File.Copy(tempFileName, fileName, true);
            }
            else
                File.Copy(tempFileName, fileName, true);
        }

        /// <summary>
        /// 레파지토리를 파일로 기록
        /// </summary>
        /// <param name="path">덤프될 파일의 경로</param>
        /// 
        public void WriteFile(string path)
        {
            string tempFileName = Path.GetTempFileName();
            // The table is written to a temp file first so that an unchanged X_DropItem.bytes is
            // left as it was.
            FileStream fs = new FileStream(tempFileName, FileMode.Create);

            X_DropItem.Data.WriteFile( fs );

            fs.Close( );

            // The added backslash makes GetDirectoryName return path itself, giving path +
            // "\X_DropItem.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            File.Delete(tempFileName);
        }

        /// <summary>
        /// 확장자를 제외한 파일이름을 돌려줌
        /// </summary>
        /// <returns>파일 이름</returns>
        /// 
        public string GetFileName()
        {
            return "X_DropItem";
        }

        /// <summary>
        /// 파일을 로그파일리파지토리로 읽어들인다.
        /// </summary>
        /// <param name="stream">읽을 스트림</param>
        /// 
        public void ReadFile(Stream stream, string language)
        {
            if( language.Length > 0)
            {
            }
            byte[] innerBuffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer inBuffer = new PacketBuffer();
            inBuffer.Init();

            // Starts at 1 so the loop runs; a read of 0 bytes or a caught exception stops it.
            int readDataSize = 1;

            while (readDataSize > 0)
            {
                try
                {
                    readDataSize = stream.Read(innerBuffer, 0, innerBuffer.GetLength(0));
                    inBuffer.addBuffer(innerBuffer, readDataSize);

                    while (inBuffer.readPacket(ref packet) == true)
                    {
                        Protocol protocol = ProtocolBroker.createProtocol(packet);

                        // A null protocol stops only the inner loop; reading continues with the
                        // next chunk.
                        if (protocol == null)
                            break;

                        switch (protocol.repository_id())
                        {
                            case "TBL.X_DropItem.Data"	:
                                TBL.X_DropItem.Data.Add((TBL.X_DropItem.Data.Values)protocol);
                                break;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error goes to the console and reading stops; rows added before it
                    // remain.
                    System.Console.WriteLine(ex.ToString());
                    readDataSize = 0;
                }
            }
            // The caller's stream is closed here.
            stream.Close();
        }
    }
}
