/*
 * Loads the X_Division table from the "Data" sheet of an Excel workbook, writes it to
 * X_Division.bytes as packets, and reads the file back into the static Data.list and Data.map.
 * Loader.Init registers the row factory and clears both collections; ExcelLoad and ReadFile both
 * add rows through Data.Add; WriteFile serializes list through a temp file and replaces the target
 * only on change. Each row is a Data.Values object of seven integers and an icon string, with no
 * array fields, and its Write and Read methods share one fixed field order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Division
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
        /// Registration happens on the first call only; the clears run every time so each load
        /// starts empty.
        /// </summary>
        public void Init()
        {
            TBL.X_Division.Data.Values.Factory.Init();

            Data.list.Clear();
            // The collections are static, so this empties the table for every user of Data.
            Data.map.Clear();
        }

        /// <summary>
        /// 엑셀로부터 값을 읽어옴
        /// </summary>
        /// <param name="path">엑셀 파일 경로</param>
        /// 
        public void ExcelLoad(string path)
        {
            X_Division.Data.ExcelLoad(path);
        }

        /// <summary>
        /// 변경된 스트림인가 점검하여 맞지 않을 경우만 복사
        /// </summary>
        /// <param name="tempFileName">임시 파일 이름</param>
        /// <param name="fileName">파일 이름</param>
        /// 
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // The target is rewritten only when it is missing or its bytes differ from the temp
            // file.
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tbr = new BinaryReader(File.OpenRead(tempFileName));
                // Unequal lengths settle the comparison at once and skip the byte loop.
                if (br.BaseStream.Length != tbr.BaseStream.Length)
                    isSame = false;
                // Compares byte by byte and stops at the first mismatch or when the end is reached
                // with no mismatch.
                while( isSame && br.BaseStream.Length > br.BaseStream.Position )
                {
                    if( br.ReadByte( ) != tbr.ReadByte( ) )
                    {
                        isSame = false;
                        break;
                    }
                }
                // Both files are closed before the copy and before the temp file is deleted.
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
            // Writing to a temp file first lets CheckReplaceFile compare the complete new output
            // with the current file.
            FileStream fs = new FileStream(tempFileName, FileMode.Create);

            X_Division.Data.WriteFile( fs );

            // The stream is closed before CheckReplaceFile reopens the temp file.
            fs.Close( );

            // The added backslash makes GetDirectoryName return path itself, so "E:\tables" gives
            // "E:\tables\X_Division.bytes".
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
            return "X_Division";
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
            // Reads the stream in 1024-byte chunks and drains complete packets from the buffer
            // after each chunk.
            byte[] innerBuffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer inBuffer = new PacketBuffer();
            inBuffer.Init();

            // Starts at 1 to enter the loop; becomes 0 at the end of the stream or after a caught
            // exception.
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

                        // A null protocol ends the inner loop only; the outer loop reads on.
                        if (protocol == null)
                            break;

                        switch (protocol.repository_id())
                        {
                            // Other repository ids are ignored.
                            case "TBL.X_Division.Data"	:
                                TBL.X_Division.Data.Add((TBL.X_Division.Data.Values)protocol);
                                break;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // Logging ends reading; rows already added are kept.
                    System.Console.WriteLine(ex.ToString());
                    readDataSize = 0;
                }
            }
            // Closes the stream passed in by the caller.
            stream.Close();
        }
    }



    /// <summary>
    /// TBL 데이터 스트림
    /// </summary>
    ///
#region Data
    public class Data
    {
        /// <summary>
        /// 데이터 추가
        /// </summary>
        ///
        public static void Add(Values item)
        {
            // 인덱스맵
            list.Add(item);

        //  X_Division (Key:Integer=id
                map[item.id] = item;
        }
        /// <summary>
        /// list keeps every row in load order; map holds one row per id, the last one added.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

        /// <summary>
        /// Converts sheet rows from index 3 onward into Values objects by fixed column index and
        /// adds them; errors are rethrown with the row and column counters.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheetData = excel.GetSheet("Data");

                // Clears list only; map entries are replaced by id as rows are added.
                list.Clear();
                // Rows 0 to 2 are not read; an "EOF" first cell in any letter case, an empty first
                // cell or the end of the sheet stops the loop.
                for (row = 3; row < sheetData.GetLength(0); ++row)
                {
                    
                    //@ EOF 있으면 끝
                    if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0)
                        break;
                    Values data = new Values();
                    col = 0;

                    {
                        data.id = Convert.ToInt32(sheetData[row, 0]);
                        col++;
                        data.nameId = Convert.ToInt32(sheetData[row, 1]);
                        col++;
                        // Column 2 is not read, so star_count comes from column 3 and the later
                        // fields from columns 4 to 8.
                        data.star_count = Convert.ToInt32(sheetData[row, 3]);
                        col++;
                        data.maxScore = Convert.ToInt32(sheetData[row, 4]);
                        col++;
                        data.minScore = Convert.ToInt32(sheetData[row, 5]);
                        col++;
                        data.decreaseStar = Convert.ToInt32(sheetData[row, 6]);
                        col++;
                        // icon is kept as text through Convert.ToString; all other fields are
                        // integers.
                        data.icon = Convert.ToString(sheetData[row, 7]);
                        col++;
                        data.rewardCount = Convert.ToInt32(sheetData[row, 8]);
                        col++;
                    }

                	// A repeated id is only reported on the console; the row is still added, and
                	// map keeps the later one.
                	foreach (TBL.X_Division.Data.Values exValue in TBL.X_Division.Data.list)
		            {
                        if (exValue.id == data.id)
						{
							System.Console.WriteLine("Data.id:"+exValue.id.ToString()+") Duplicated!!");
						}
                    }

                    Add(data);
                }
            }
            catch (Exception ex)
            {
                throw new Exception(" convert failure : excel(X_Division).sheet(Data) row:" + (row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + ex.ToString());
            }
            finally
            {
                // Disposed whether loading succeeds or fails.
                excel.Dispose();
            }
        }

        /// <summary>
        /// 파일 쓰기
        /// </summary>
        /// <param name="stream">스트림</param>
        /// 
        public static void WriteFile(Stream stream)
        {
            // Writes one packet per row in list order, clearing the shared Packet before each row.
            Packet packet = new Packet();
            foreach(var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                stream.Write(packet.getPacketBuffer(), 0, packet.getPacketSize());
            }
        }

        /// <summary>
        /// 데이터 컬럼 클래스입니다.
        /// </summary>
        ///
        [Serializable]
        public class Values : Protocol
        {
            /// <summary>
            /// A plain row with no arrays, so Write and Read move exactly eight values per row.
            /// </summary>
            public int id;
            public int nameId;
            public int star_count;
            public int maxScore;
            public int minScore;
            public int decreaseStar;
            public int rewardCount;
            public string icon = string.Empty;

            public Values(){}

            public override Protocol Create()
            {
                return new TBL.X_Division.Data.Values();
            }

            /// <summary>
            /// Must match the case label in Loader.ReadFile for rows to be stored.
            /// </summary>
            public override string repository_id() { return "TBL.X_Division.Data"; }


            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Resets each integer to 0 and icon to an empty string.
            /// </summary>
            public static void Init(TBL.X_Division.Data.Values self)
            {
                //클래스 ID 
                self.id = 0;
                //클래스별 이름 테이블 ID
                self.nameId = 0;
                //클래스별 별해당 갯수
                self.star_count = 0;
                //점수
                self.maxScore = 0;
                //점수
                self.minScore = 0;
                //점수
                self.decreaseStar = 0;
                //클래스별 아이콘 이름
                self.icon = string.Empty;
                //보상 개수
                self.rewardCount = 0;
            }



            public override ProtocolFactory factoryObject()
            {
                // Null until Factory.Init has run.
                return TBL.X_Division.Data.Values.Factory.Instance();
            }

            /// <summary>
            /// 값 복사
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public void CopyFrom(TBL.X_Division.Data.Values arg)
            {
                this.id = arg.id;
                this.nameId = arg.nameId;
                this.star_count = arg.star_count;
                this.maxScore = arg.maxScore;
                this.minScore = arg.minScore;
                this.decreaseStar = arg.decreaseStar;
                // Strings are immutable, so sharing the icon reference does not let the two rows
                // affect each other.
                this.icon = arg.icon;
                this.rewardCount = arg.rewardCount;

            }

            /// <summary>
            /// 값 비교
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public bool Compare(TBL.X_Division.Data.Values arg)
            {
                // The &= form checks every field; icon is compared by string value.
                bool bResult = true;
                bResult &= this.id == arg.id;
                bResult &= this.nameId == arg.nameId;
                bResult &= this.star_count == arg.star_count;
                bResult &= this.maxScore == arg.maxScore;
                bResult &= this.minScore == arg.minScore;
                bResult &= this.decreaseStar == arg.decreaseStar;
                bResult &= this.icon == arg.icon;
                bResult &= this.rewardCount == arg.rewardCount;
                return bResult;
            }


            /// <summary>
            /// 패킷을 씁니다.
            /// </summary>
			/// <param name="packet">출력할 패킷</param>
			///
            public override void WritePacket(Packet packet)
            {
                // writing base class
                Write(packet, (Protocol)this);
                Write(packet, this);
            }

            /// <summary>
            /// 패킷을 읽습니다.
            /// </summary>
            /// <param name="packet">읽을 패킷</param>
            /// 
            public override void ReadPacket(Packet packet)
            {
                // Read fills this object's fields in place through the ref local.
                TBL.X_Division.Data.Values _self_ = this;
                Read(packet, ref _self_);
            }

            /// <summary>
            /// 패킷을 씁니다.
            /// </summary>
			/// <param name="packet">출력할 패킷</param>
			/// <param name="_self_">입력값</param>
			///
            public static void Write(Packet packet, TBL.X_Division.Data.Values _self_)
            {
                // Field order defines the file layout and must stay the same as in Read.
                Protocol.Write(packet, _self_.id);
                Protocol.Write(packet, _self_.nameId);
                Protocol.Write(packet, _self_.star_count);
                Protocol.Write(packet, _self_.maxScore);
                Protocol.Write(packet, _self_.minScore);
                Protocol.Write(packet, _self_.decreaseStar);
                Protocol.Write(packet, _self_.icon);
                Protocol.Write(packet, _self_.rewardCount);
            }

            /// <summary>
            /// 패킷을 읽습니다.
            /// </summary>
			/// <param name="packet">원본 패킷</param>
			/// <param name="_self_">읽은 값을 저장할 변수</param>
			///
            public static void Read(Packet packet, ref TBL.X_Division.Data.Values _self_ )
            {
                // Reads the eight values in the same order Write wrote them.
                Protocol.Read(packet, ref _self_.id);
                Protocol.Read(packet, ref _self_.nameId);
                Protocol.Read(packet, ref _self_.star_count);
                Protocol.Read(packet, ref _self_.maxScore);
                Protocol.Read(packet, ref _self_.minScore);
                Protocol.Read(packet, ref _self_.decreaseStar);
                Protocol.Read(packet, ref _self_.icon);
                Protocol.Read(packet, ref _self_.rewardCount);
            }

			/// <summary>
            /// 팩토리
            /// </summary>
            ///
            public class Factory : ProtocolFactory
            {
                /// <summary>
                /// 초기화
                /// </summary>
                /// 
				public static void Init()
                {
                    // Only the first call registers; later calls return at once.
                    if( selfInstance != null ) return;
                    // Keeps the registered factory for factoryObject to return.
                    selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Division", 0, new Values.Factory());
                }

                /// <summary>
                /// 인스턴스
                /// </summary>
				/// <returns>클래스 팩토리</returns>
				///
                public static Factory Instance()
                {
                    return selfInstance;
                }

                public static Factory selfInstance = null;

				public override string repository_id() { return "TBL.X_Division.Data"; }

                /// <summary>
                /// 프로토콜 생성
                /// </summary>
				/// <returns>프로토콜</returns>
				///
                public override Protocol Create()
                {
                    return new TBL.X_Division.Data.Values();
                }
            };
        };
    };



#endregion
}
