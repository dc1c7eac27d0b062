/*
 * Loads the X_Daliy table from the "Data" sheet of an Excel workbook, writes it to X_Daliy.bytes
 * as a run of packets, and reads that file back into memory. Loader is the entry point: Init
 * registers the row factory and empties the static Data.list and Data.map, ExcelLoad and ReadFile
 * fill them through Data.Add, and WriteFile serializes Data.list. Each row is a Data.Values
 * protocol object whose static Write and Read methods fix the binary field order, so a file can
 * only be read back by Read code that matches. Calling Init before ReadFile registers the factory
 * with ProtocolBroker and starts from empty collections.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Daliy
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
        /// Can be called repeatedly: Factory.Init registers only on its first call, while the two
        /// clears run every time, so a reload starts from empty collections rather than adding to
        /// the old rows.
        /// </summary>
        public void Init()
        {
            TBL.X_Daliy.Data.Values.Factory.Init();

            // Both collections are static and shared by every Loader instance, so clearing them
            // here empties the table for all code that reads Data.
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
            // Hands the path to Data.ExcelLoad, which throws with the failing row and column when
            // a cell cannot be converted.
            X_Daliy.Data.ExcelLoad(path);
        }

        /// <summary>
        /// 변경된 스트림인가 점검하여 맞지 않을 경우만 복사
        /// </summary>
        /// <param name="tempFileName">임시 파일 이름</param>
        /// <param name="fileName">파일 이름</param>
        /// 
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // Overwrites fileName with the temp file only when their contents differ, so an
            // unchanged table leaves the existing .bytes file as it was. A target that does not
            // exist yet is simply copied.
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tbr = new BinaryReader(File.OpenRead(tempFileName));
                // A length mismatch marks the files as different without reading any bytes; for
                // example, 120 bytes against 124 bytes skips the loop and goes straight to the
                // copy.
                if (br.BaseStream.Length != tbr.BaseStream.Length)
                    isSame = false;
                // With equal lengths both readers advance one byte at a time in step, and the loop
                // stops at the first differing byte or at the end of the target with all bytes
                // equal.
                while( isSame && br.BaseStream.Length > br.BaseStream.Position )
                {
                    if( br.ReadByte( ) != tbr.ReadByte( ) )
                    {
                        isSame = false;
                        break;
                    }
                }
                // Both streams are closed before File.Copy, so the target can be overwritten and
                // the temp file deleted afterwards.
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
            // Serializes to a fresh temp file first, so the real target is replaced only after
            // CheckReplaceFile finds a change.
            string tempFileName = Path.GetTempFileName();
            FileStream fs = new FileStream(tempFileName, FileMode.Create);

            X_Daliy.Data.WriteFile( fs );

            // The temp stream must be closed here, flushing its bytes, before CheckReplaceFile
            // opens the same file for reading and copying.
            fs.Close( );

            // Appending a backslash makes Path.GetDirectoryName return path itself as the
            // directory; for example "C:\out" becomes "C:\out\", which yields
            // "C:\out\X_Daliy.bytes".
            CheckReplaceFile(tempFileName, Path.GetDirectoryName(path + @"\") + @"\" + GetFileName() + ".bytes");
            // The temp file is removed whether or not it was copied over the target.
            File.Delete(tempFileName);
        }

        /// <summary>
        /// 확장자를 제외한 파일이름을 돌려줌
        /// </summary>
        /// <returns>파일 이름</returns>
        /// 
        public string GetFileName()
        {
            // Base name of the written .bytes file; it is the same text passed as the key to
            // ProtocolBroker.registProtocolFactory in Factory.Init.
            return "X_Daliy";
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
            // Reads the stream in 1024-byte chunks into a PacketBuffer, and after each chunk
            // extracts packets from the buffer until readPacket returns false.
            byte[] innerBuffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer inBuffer = new PacketBuffer();
            inBuffer.Init();

            // Starts at 1 only so the outer loop runs at least once; it becomes 0 when Read
            // reaches the end of the stream or when an exception is caught.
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

                        // A packet the broker cannot turn into a protocol ends only the inner
                        // loop, and reading goes on with the next chunk.
                        if (protocol == null)
                            break;

                        // Only packets whose repository_id matches this table are added; packets
                        // of any other kind are skipped without notice.
                        switch (protocol.repository_id())
                        {
                            case "TBL.X_Daliy.Data"	:
                                TBL.X_Daliy.Data.Add((TBL.X_Daliy.Data.Values)protocol);
                                break;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception, such as a failed cast or a read error, is printed to the
                    // console and ends reading, while rows added before it stay in Data.
                    System.Console.WriteLine(ex.ToString());
                    readDataSize = 0;
                }
            }
            // Closes the caller's stream once reading stops, so the caller cannot reuse it
            // afterwards.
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

        //  X_Daliy (Key:Integer=id
                map[item.id] = item;
        }
        /// <summary>
        /// Static storage for the table: list keeps rows in the order they were added, duplicates
        /// included, while map keys each row by id and keeps the last row added for that id.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

        /// <summary>
        /// Reads the "Data" sheet row by row, converts each cell by its fixed column index into a
        /// Values field, and adds the row through Add. Any conversion error is rethrown with a
        /// one-based row number and a column letter.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            // row and col are declared outside the try so the catch block can report where
            // conversion stopped.
            int row = 0;
            int col = 0;
            ExcelImporter excel = new ExcelImporter();
            try
            {
                excel.Open(path);
                string[,] sheetData = excel.GetSheet("Data");

                // Only list is cleared here; map entries are replaced by id as the rows are added.
                list.Clear();
                // Rows 0 to 2 are never read. Reading stops at the first row whose first cell is
                // "EOF" in any letter case or is empty, or after the last row of the sheet.
                for (row = 3; row < sheetData.GetLength(0); ++row)
                {
                    
                    //@ EOF 있으면 끝
                    if (sheetData[row, 0].ToUpper() == "EOF" || sheetData[row, 0].Length == 0)
                        break;
                    Values data = new Values();
                    // col is reset for each row and incremented after each field converts, so when
                    // a conversion throws it holds the index of the failing column; a bad value in
                    // column 5 leaves col at 5.
                    col = 0;

                    {
                        // Convert.ToInt32 throws FormatException for text such as "abc", and the
                        // catch below turns that into the row and column message.
                        data.id = Convert.ToInt32(sheetData[row, 0]);
                        col++;
                        data.ClassId = Convert.ToInt32(sheetData[row, 1]);
                        col++;
                        data.ClassIcon = Convert.ToString(sheetData[row, 2]);
                        col++;
                        data.FrontId = Convert.ToInt32(sheetData[row, 3]);
                        col++;
                        data.type = Convert.ToInt32(sheetData[row, 4]);
                        col++;
                        data.EventId = Convert.ToInt32(sheetData[row, 5]);
                        col++;
                        // Only the first slot of property_id and both slots of AwardId and
                        // AwardCount come from the sheet; columns 10 to 13 alternate an award id
                        // and its count.
                        data.property_id[0] = Convert.ToInt32(sheetData[row, 6]);
                        col++;
                        data.HeadTitle = Convert.ToInt32(sheetData[row, 7]);
                        col++;
                        data.subtitle = Convert.ToInt32(sheetData[row, 8]);
                        col++;
                        data.Active = Convert.ToInt32(sheetData[row, 9]);
                        col++;
                        data.AwardId[0] = Convert.ToInt32(sheetData[row, 10]);
                        col++;
                        data.AwardCount[0] = Convert.ToInt32(sheetData[row, 11]);
                        col++;
                        data.AwardId[1] = Convert.ToInt32(sheetData[row, 12]);
                        col++;
                        data.AwardCount[1] = Convert.ToInt32(sheetData[row, 13]);
                        col++;
                        data.ResetTime = Convert.ToInt32(sheetData[row, 14]);
                        col++;
                        data.EventPanelId = Convert.ToInt32(sheetData[row, 15]);
                        col++;
                    }

                	// Scans every earlier row for the same id. A duplicate is only reported on the
                	// console and is still added, so list holds both rows and map keeps the later
                	// one.
                	foreach (TBL.X_Daliy.Data.Values exValue in TBL.X_Daliy.Data.list)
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
                // row+1 turns the zero-based index into a one-based row, and col+65 maps 0 to 'A';
                // for example, a bad ClassId in the first data row (row 3, col 1) reports "row:4
                // col:B".
                throw new Exception(" convert failure : excel(X_Daliy).sheet(Data) row:" + (row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + ex.ToString());
            }
            finally
            {
                // The workbook is disposed whether loading succeeds or fails.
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
            // Writes each row of list as its own packet in list order, reusing one Packet object
            // that is cleared before each row is written into it.
            Packet packet = new Packet();
            foreach(var item in list)
            {
                packet.clear();
                item.WritePacket(packet);
                packet.setValidPacket(false);
                // Only the first getPacketSize() bytes of the packet buffer are written, so the
                // file is the packets placed one after another.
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
            /// One table row. The array fields keep their declared sizes, because CopyFrom, Compare
            /// and Read index into them: property_id has 1 slot, and AwardId and AwardCount have 2
            /// each.
            /// </summary>
            public int id;
            public int ClassId;
            public int FrontId;
            public int type;
            public int EventId;
            public int HeadTitle;
            public int subtitle;
            public int Active;
            public int ResetTime;
            public int EventPanelId;
            public string ClassIcon = string.Empty;
            public int[] property_id = new int[1];
            public int[] AwardId = new int[2];
            public int[] AwardCount = new int[2];

            public Values(){}

            public override Protocol Create()
            {
                return new TBL.X_Daliy.Data.Values();
            }

            /// <summary>
            /// Must equal the case label in Loader.ReadFile; a row whose id differs is read from
            /// the file but never added.
            /// </summary>
            public override string repository_id() { return "TBL.X_Daliy.Data"; }


            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Sets each field back to zero or an empty string. The arrays are replaced with new
            /// zeroed arrays of the same sizes rather than cleared in place, so other references to
            /// the old arrays keep their values.
            /// </summary>
            public static void Init(TBL.X_Daliy.Data.Values self)
            {
                //id 
                self.id = 0;
                //테이블 ID
                self.ClassId = 0;
                //클래스 아이콘
                self.ClassIcon = string.Empty;
                //데일리 보상 및 팝업에 출력되는 아이콘입니다.
                self.FrontId = 0;
                //주차별 주간/현재주차/보상받은 주차로 타입을 구분합니다. 1=보상받은 주차 2=현재 주차 3=앞으로 남은 주차
                self.type = 0;
                //이벤트 ID
                self.EventId = 0;
                //어떤 게임에 종속 된 항목인지 설정해야 합니다. 해당 값이 0일 경우 모든 게임에 사용되는 데일리 보상 입니다. 이벤트를 보상받기 위한 진행 조건 항목입니다. 프로퍼티 ID 중 게임에서 제공되는 조건을 검사하기 위해  사용됩니다.
                self.property_id = new int[1];
                //데일리 보상 이벤트를 출력하기 위해 표시될 타이틀 입니다. 
                self.HeadTitle = 0;
                //데일리 보상 이벤트를 출력하기 위해 표시될 섭타이틀 입니다.
                self.subtitle = 0;
                //데일리 보상이 진행 하고 있는지 체크 해야합니다. 0 진행 중 1 진행 완료
                self.Active = 0;
                //보상 오브젝트를 활성화 해야 합니다. 보상 옵젝트에 대한 아이콘 정보를 제공합니다.
                self.AwardId = new int[2];
                //보상 오브젝트를 활성화 해야 합니다. 보상되는 개수를 알려 줍니다.
                self.AwardCount = new int[2];
                //보상 이후 초기화 하는 시간 0은 결과 이후 초기화 됩니다. 5-15 : 5~15 분 이내 리셋 -1 : 이벤트 보상 10분 뒤에 1년 보상으로 이벤트 변경- 현재시간 기준 다음 날 00:00리셋. 15~20분 이벤트 -1 : 어제 이벤트 보상 이후 20분 뒤에 담날 보상받음
                self.ResetTime = 0;
                //이벤트 팝업 형태의 ID
                self.EventPanelId = 0;
            }



            /// <summary>
            /// Returns null until Factory.Init has run, because selfInstance starts as null.
            /// </summary>
            public override ProtocolFactory factoryObject()
            {
                return TBL.X_Daliy.Data.Values.Factory.Instance();
            }

            /// <summary>
            /// 값 복사
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public void CopyFrom(TBL.X_Daliy.Data.Values arg)
            {
                // Copies array contents element by element into this row's own arrays, so the two
                // rows do not share arrays afterwards; only index 0 of property_id and indexes 0
                // and 1 of the award arrays are copied.
                this.id = arg.id;
                this.ClassId = arg.ClassId;
                this.ClassIcon = arg.ClassIcon;
                this.FrontId = arg.FrontId;
                this.type = arg.type;
                this.EventId = arg.EventId;
                this.property_id[0] = arg.property_id[0];
                this.HeadTitle = arg.HeadTitle;
                this.subtitle = arg.subtitle;
                this.Active = arg.Active;
                this.AwardId[0] = arg.AwardId[0];
                this.AwardCount[0] = arg.AwardCount[0];
                this.AwardId[1] = arg.AwardId[1];
                this.AwardCount[1] = arg.AwardCount[1];
                this.ResetTime = arg.ResetTime;
                this.EventPanelId = arg.EventPanelId;

            }

            /// <summary>
            /// 값 비교
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public bool Compare(TBL.X_Daliy.Data.Values arg)
            {
                // The &= form evaluates every field even after a mismatch; ClassIcon is compared
                // by string value, and the arrays only at the same fixed indexes CopyFrom uses.
                bool bResult = true;
                bResult &= this.id == arg.id;
                bResult &= this.ClassId == arg.ClassId;
                bResult &= this.ClassIcon == arg.ClassIcon;
                bResult &= this.FrontId == arg.FrontId;
                bResult &= this.type == arg.type;
                bResult &= this.EventId == arg.EventId;
                bResult &= this.property_id[0] == arg.property_id[0];
                bResult &= this.HeadTitle == arg.HeadTitle;
                bResult &= this.subtitle == arg.subtitle;
                bResult &= this.Active == arg.Active;
                bResult &= this.AwardId[0] == arg.AwardId[0];
                bResult &= this.AwardCount[0] == arg.AwardCount[0];
                bResult &= this.AwardId[1] == arg.AwardId[1];
                bResult &= this.AwardCount[1] == arg.AwardCount[1];
                bResult &= this.ResetTime == arg.ResetTime;
                bResult &= this.EventPanelId == arg.EventPanelId;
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
                // The field data follows the base Protocol part written on the line above.
                Write(packet, this);
            }

            /// <summary>
            /// 패킷을 읽습니다.
            /// </summary>
            /// <param name="packet">읽을 패킷</param>
            /// 
            public override void ReadPacket(Packet packet)
            {
                // Read takes a ref parameter, so a local holding this is passed; Read only assigns
                // fields of that object and never replaces it.
                TBL.X_Daliy.Data.Values _self_ = this;
                Read(packet, ref _self_);
            }

            /// <summary>
            /// 패킷을 씁니다.
            /// </summary>
			/// <param name="packet">출력할 패킷</param>
			/// <param name="_self_">입력값</param>
			///
            public static void Write(Packet packet, TBL.X_Daliy.Data.Values _self_)
            {
                // This field order defines the file layout and must match Read one for one, since
                // no field is tagged. Moving or adding a field in one method but not the other
                // shifts every later value.
                Protocol.Write(packet, _self_.id);
                Protocol.Write(packet, _self_.ClassId);
                Protocol.Write(packet, _self_.ClassIcon);
                Protocol.Write(packet, _self_.FrontId);
                Protocol.Write(packet, _self_.type);
                Protocol.Write(packet, _self_.EventId);
                // Each array is written as its length followed by its elements; for AwardId that
                // is 2, then AwardId[0], then AwardId[1].
                Protocol.Write(packet, _self_.property_id.Length);
				foreach(Int32 value in _self_.property_id)
                {
                    Protocol.Write(packet, value);
                }
                Protocol.Write(packet, _self_.HeadTitle);
                Protocol.Write(packet, _self_.subtitle);
                Protocol.Write(packet, _self_.Active);
                Protocol.Write(packet, _self_.AwardId.Length);
				foreach(Int32 value in _self_.AwardId)
                {
                    Protocol.Write(packet, value);
                }
                Protocol.Write(packet, _self_.AwardCount.Length);
				foreach(Int32 value in _self_.AwardCount)
                {
                    Protocol.Write(packet, value);
                }
                Protocol.Write(packet, _self_.ResetTime);
                Protocol.Write(packet, _self_.EventPanelId);
            }

            /// <summary>
            /// 패킷을 읽습니다.
            /// </summary>
			/// <param name="packet">원본 패킷</param>
			/// <param name="_self_">읽은 값을 저장할 변수</param>
			///
            public static void Read(Packet packet, ref TBL.X_Daliy.Data.Values _self_ )
            {
                // Reads the fields back in exactly the order Write wrote them.
                Protocol.Read(packet, ref _self_.id);
                Protocol.Read(packet, ref _self_.ClassId);
                Protocol.Read(packet, ref _self_.ClassIcon);
                Protocol.Read(packet, ref _self_.FrontId);
                Protocol.Read(packet, ref _self_.type);
                Protocol.Read(packet, ref _self_.EventId);
                int property_idCount = 0;
                // The stored count drives the loop, but the values go into the existing arrays, so
                // the count must not exceed their declared sizes or the indexing throws.
                Protocol.Read( packet, ref property_idCount);
                for (int __ti0__ = 0; __ti0__ < property_idCount; ++__ti0__)
                {
                    Protocol.Read(packet, ref _self_.property_id[__ti0__]);
                }
                Protocol.Read(packet, ref _self_.HeadTitle);
                Protocol.Read(packet, ref _self_.subtitle);
                Protocol.Read(packet, ref _self_.Active);
                int AwardIdCount = 0;
                Protocol.Read( packet, ref AwardIdCount);
                for (int __ti0__ = 0; __ti0__ < AwardIdCount; ++__ti0__)
                {
                    Protocol.Read(packet, ref _self_.AwardId[__ti0__]);
                }
                int AwardCountCount = 0;
                Protocol.Read( packet, ref AwardCountCount);
                for (int __ti0__ = 0; __ti0__ < AwardCountCount; ++__ti0__)
                {
                    Protocol.Read(packet, ref _self_.AwardCount[__ti0__]);
                }
                Protocol.Read(packet, ref _self_.ResetTime);
                Protocol.Read(packet, ref _self_.EventPanelId);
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
                    // Registration happens once; later calls return at once and keep the first
                    // factory.
                    if( selfInstance != null ) return;
                    // The factory returned by the broker is cast back to this type and kept as the
                    // shared instance that factoryObject returns.
                    selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Daliy", 0, new Values.Factory());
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

				public override string repository_id() { return "TBL.X_Daliy.Data"; }

                /// <summary>
                /// 프로토콜 생성
                /// </summary>
				/// <returns>프로토콜</returns>
				///
                public override Protocol Create()
                {
                    return new TBL.X_Daliy.Data.Values();
                }
            };
        };
    };



#endregion
}
