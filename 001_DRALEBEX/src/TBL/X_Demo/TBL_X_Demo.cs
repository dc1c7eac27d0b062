/*
 * Loads the X_Demo table from the "Data" sheet of an Excel workbook, writes it to X_Demo.bytes as
 * a run of packets, and reads that file back. Loader drives the work: Init registers the row
 * factory and clears the static Data.list and Data.map, ExcelLoad and ReadFile fill them through
 * Data.Add, and WriteFile serializes Data.list through a temp file. Each row is a Data.Values
 * object holding id, cmpst_id, type, prodct_odds and five property_id values, and its Write and
 * Read methods must keep the same field order.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_Demo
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
        /// Factory.Init registers the factory only on its first call; the clears run on every call,
        /// so repeated loads do not add to old rows.
        /// </summary>
        public void Init()
        {
            TBL.X_Demo.Data.Values.Factory.Init();

            Data.list.Clear();
            // map is static and shared by all Loader instances, as is list.
            Data.map.Clear();
        }

        /// <summary>
        /// 엑셀로부터 값을 읽어옴
        /// </summary>
        /// <param name="path">엑셀 파일 경로</param>
        /// 
        public void ExcelLoad(string path)
        {
            X_Demo.Data.ExcelLoad(path);
        }

        /// <summary>
        /// 변경된 스트림인가 점검하여 맞지 않을 경우만 복사
        /// </summary>
        /// <param name="tempFileName">임시 파일 이름</param>
        /// <param name="fileName">파일 이름</param>
        /// 
        public void CheckReplaceFile(string tempFileName, string fileName)
        {
            // Copies the temp file over fileName when the target is missing or its bytes differ,
            // and leaves the target as it was when both files are identical.
            if (File.Exists(fileName) == true)
            {
                bool isSame = true;

                BinaryReader br = new BinaryReader(File.OpenRead(fileName));
                BinaryReader tbr = new BinaryReader(File.OpenRead(tempFileName));
                // Files of different length are different without any byte comparison, so the loop
                // below is skipped.
                if (br.BaseStream.Length != tbr.BaseStream.Length)
                    isSame = false;
                // Both readers move forward together one byte per pass; the first unequal byte
                // ends the loop with isSame false.
                while( isSame && br.BaseStream.Length > br.BaseStream.Position )
                {
                    if( br.ReadByte( ) != tbr.ReadByte( ) )
                    {
                        isSame = false;
                        break;
                    }
                }
                // The files must be closed before File.Copy replaces the target and before
                // WriteFile deletes the temp file.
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
            // The table goes to a temp file first, so the real .bytes file changes only when its
            // contents would differ.
            FileStream fs = new FileStream(tempFileName, FileMode.Create);

            X_Demo.Data.WriteFile( fs );

            // Closing flushes the temp file, which CheckReplaceFile then opens for reading.
            fs.Close( );

            // The extra backslash makes GetDirectoryName return path itself, so "D:\data" yields
            // "D:\data\X_Demo.bytes".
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
            return "X_Demo";
        }

        /// <summary>
        /// 파일을 로그파일리파지토리로 읽어들인다.
        /// </summary>
        /// <param name="stream">읽을 스트림</param>
        /// 
        public void ReadFile(Stream stream, string language)
        {
            // Reads 1024 bytes at a time into the packet buffer and, after each chunk, takes out
            // packets until readPacket returns false.
            if( language.Length > 0)
            {
            }
            byte[] innerBuffer = new byte[1024];
            Packet packet = new Packet();
            PacketBuffer inBuffer = new PacketBuffer();
            inBuffer.Init();

            // Set to 1 so the loop body runs once; a read of 0 bytes at the end of the stream, or
            // a caught exception, ends the loop.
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

                        // A packet that yields no protocol stops the inner loop; the outer loop
                        // still reads the next chunk.
                        if (protocol == null)
                            break;

                        switch (protocol.repository_id())
                        {
                            // Only rows tagged "TBL.X_Demo.Data" are stored; other repository ids
                            // fall through the switch.
                            case "TBL.X_Demo.Data"	:
                                TBL.X_Demo.Data.Add((TBL.X_Demo.Data.Values)protocol);
                                break;

                        }
                    }
                }
                catch (Exception ex)
                {
                    // The error is only written to the console; rows already added remain in Data.
                    System.Console.WriteLine(ex.ToString());
                    readDataSize = 0;
                }
            }
            // The caller's stream is closed here, not by the caller.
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

        //  X_Demo (Key:Integer=id
                map[item.id] = item;
        }
        /// <summary>
        /// Shared static table data: list in load order, map by id, where a later row with the same
        /// id replaces the earlier map entry.
        /// </summary>
        public static List<Values> list = new List<Values>();
        public static Dictionary<Int32, Values> map = new Dictionary<Int32, Values>();

        /// <summary>
        /// Converts each sheet row from index 3 onward into a Values object by fixed column indexes
        /// and stores it through Add; a conversion error is rethrown with the row and column
        /// counters.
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

                // Clears list only; map entries are replaced by id as new rows arrive.
                list.Clear();
                // Rows 0 to 2 are not read, and the loop ends at a first cell of "EOF" in any
                // letter case, at an empty first cell, or after the last row.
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
                        // Column 1 is not read, so cmpst_id comes from column 2 and the remaining
                        // fields from columns 3 to 9.
                        data.cmpst_id = Convert.ToInt32(sheetData[row, 2]);
                        col++;
                        data.type = Convert.ToInt32(sheetData[row, 3]);
                        col++;
                        data.prodct_odds = Convert.ToInt32(sheetData[row, 4]);
                        col++;
                        // The five property_id slots are filled from columns 5 to 9 in order,
                        // which matches the array size of 5.
                        data.property_id[0] = Convert.ToInt32(sheetData[row, 5]);
                        col++;
                        data.property_id[1] = Convert.ToInt32(sheetData[row, 6]);
                        col++;
                        data.property_id[2] = Convert.ToInt32(sheetData[row, 7]);
                        col++;
                        data.property_id[3] = Convert.ToInt32(sheetData[row, 8]);
                        col++;
                        data.property_id[4] = Convert.ToInt32(sheetData[row, 9]);
                        col++;
                    }

                	// A row whose id already appears in list is reported on the console but still
                	// added, so list keeps both rows and map keeps the newer one.
                	foreach (TBL.X_Demo.Data.Values exValue in TBL.X_Demo.Data.list)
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
                throw new Exception(" convert failure : excel(X_Demo).sheet(Data) row:" + (row+1).ToString() + " col:" + Convert.ToChar(col+65) + "\n" + ex.ToString());
            }
            finally
            {
                // The importer is disposed on both success and failure.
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
            // Each row becomes one packet; the single Packet object is cleared before every row
            // and its used bytes are appended to the stream.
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
            /// The arrays keep their declared sizes because CopyFrom, Compare and Read index into
            /// them; property_id always has 5 slots here.
            /// </summary>
            public int id;
            public int cmpst_id;
            public int type;
            public int prodct_odds;
            public int[] property_id = new int[5];

            public Values(){}

            public override Protocol Create()
            {
                return new TBL.X_Demo.Data.Values();
            }

            /// <summary>
            /// Must match the case label in Loader.ReadFile, or rows read from the file are never
            /// added.
            /// </summary>
            public override string repository_id() { return "TBL.X_Demo.Data"; }


            public override void Init()
            {
                Init(this);
            }

            /// <summary>
            /// Zeroes each number and gives property_id a new array of 5 zeros instead of clearing
            /// the existing one.
            /// </summary>
            public static void Init(TBL.X_Demo.Data.Values self)
            {
                //준비 번호
                self.id = 0;
                //조합 아이템 번호
                self.cmpst_id = 0;
                //조합 타입(30보다 크면 판매금으로 처리함)
                self.type = 0;
                //조합 확률 설정
                self.prodct_odds = 0;
                //자원or 아이템
                self.property_id = new int[5];
            }



            public override ProtocolFactory factoryObject()
            {
                // Null until Factory.Init has run.
                return TBL.X_Demo.Data.Values.Factory.Instance();
            }

            /// <summary>
            /// 값 복사
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public void CopyFrom(TBL.X_Demo.Data.Values arg)
            {
                // Copies the five property_id values into this row's own array, so the two rows
                // never share it.
                this.id = arg.id;
                this.cmpst_id = arg.cmpst_id;
                this.type = arg.type;
                this.prodct_odds = arg.prodct_odds;
                this.property_id[0] = arg.property_id[0];
                this.property_id[1] = arg.property_id[1];
                this.property_id[2] = arg.property_id[2];
                this.property_id[3] = arg.property_id[3];
                this.property_id[4] = arg.property_id[4];

            }

            /// <summary>
            /// 값 비교
            /// </summary>
			/// <param name="arg">입력값</param>
			///
            public bool Compare(TBL.X_Demo.Data.Values arg)
            {
                // Evaluates every field with &= and reports true only if all of them, including
                // all five property_id slots, are equal.
                bool bResult = true;
                bResult &= this.id == arg.id;
                bResult &= this.cmpst_id == arg.cmpst_id;
                bResult &= this.type == arg.type;
                bResult &= this.prodct_odds == arg.prodct_odds;
                bResult &= this.property_id[0] == arg.property_id[0];
                bResult &= this.property_id[1] == arg.property_id[1];
                bResult &= this.property_id[2] == arg.property_id[2];
                bResult &= this.property_id[3] == arg.property_id[3];
                bResult &= this.property_id[4] == arg.property_id[4];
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
                // Read only assigns fields of the object passed by ref and never swaps it, so this
                // row is filled in place.
                TBL.X_Demo.Data.Values _self_ = this;
                Read(packet, ref _self_);
            }

            /// <summary>
            /// 패킷을 씁니다.
            /// </summary>
			/// <param name="packet">출력할 패킷</param>
			/// <param name="_self_">입력값</param>
			///
            public static void Write(Packet packet, TBL.X_Demo.Data.Values _self_)
            {
                // This order is the file layout, and Read must match it field for field.
                Protocol.Write(packet, _self_.id);
                Protocol.Write(packet, _self_.cmpst_id);
                Protocol.Write(packet, _self_.type);
                Protocol.Write(packet, _self_.prodct_odds);
                // The array length is written before its values: for five slots that is 5 followed
                // by property_id[0] to property_id[4].
                Protocol.Write(packet, _self_.property_id.Length);
				foreach(Int32 value in _self_.property_id)
                {
                    Protocol.Write(packet, value);
                }
            }

            /// <summary>
            /// 패킷을 읽습니다.
            /// </summary>
			/// <param name="packet">원본 패킷</param>
			/// <param name="_self_">읽은 값을 저장할 변수</param>
			///
            public static void Read(Packet packet, ref TBL.X_Demo.Data.Values _self_ )
            {
                Protocol.Read(packet, ref _self_.id);
                Protocol.Read(packet, ref _self_.cmpst_id);
                Protocol.Read(packet, ref _self_.type);
                Protocol.Read(packet, ref _self_.prodct_odds);
                int property_idCount = 0;
                // The count read from the file drives the loop, and it must not exceed the 5 slots
                // of property_id or the indexing throws.
                Protocol.Read( packet, ref property_idCount);
                for (int __ti0__ = 0; __ti0__ < property_idCount; ++__ti0__)
                {
                    Protocol.Read(packet, ref _self_.property_id[__ti0__]);
                }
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
                    // The first call registers the factory; later calls return without registering
                    // again.
                    if( selfInstance != null ) return;
                    // The broker's return value is cast back to this factory type and kept for
                    // factoryObject.
                    selfInstance = (Values.Factory)ProtocolBroker.registProtocolFactory("X_Demo", 0, new Values.Factory());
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

				public override string repository_id() { return "TBL.X_Demo.Data"; }

                /// <summary>
                /// 프로토콜 생성
                /// </summary>
				/// <returns>프로토콜</returns>
				///
                public override Protocol Create()
                {
                    return new TBL.X_Demo.Data.Values();
                }
            };
        };
    };



#endregion
}
