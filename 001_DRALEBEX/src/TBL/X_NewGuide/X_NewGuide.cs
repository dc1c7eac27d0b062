/*
 * Loads one table from the "Data" sheet of a workbook, saves it as a packet file named
 * X_NewGuide.bytes, and reads that file back into memory. Loader is the entry point. Init
 * registers the row factory and empties the shared list and map, ExcelLoad or ReadFile then fills
 * them through Data.Add, and WriteFile serializes the list. Data.list keeps every row in load
 * order, while Data.map indexes rows by id, and the later row wins when an id repeats. Each row is
 * a Data.Values, whose static Write and Read methods fix the field order of the binary format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_NewGuide
{
    /// <summary>
    /// Implements ReaL.ILoader for this table and holds no state of its own; all loaded rows live
    /// in the static Data.list and Data.map.
    /// </summary>
    public class Loader : ReaL.ILoader
    {
        public Loader( )
        {
        }

        /// <summary>
        /// Registers the factory only on the first call and clears both collections every time, so
        /// a following ReadFile, which only appends, does not stack rows onto an earlier load.
        /// </summary>
        public void Init( )
        {
            Data.Values.Factory.Init( );
            Data.list.Clear( );
            Data.map.Clear( );

        }

        /// <summary>
        /// Delegates to Data.ExcelLoad, which throws with the row and column of the first cell that
        /// fails to convert.
        /// </summary>
        public void ExcelLoad( String path )
        {
            TBL.X_NewGuide.Data.ExcelLoad( path );
        }

        /// <summary>
        /// Copies the temp file over fileName only when fileName is missing or its bytes differ, so
        /// an unchanged table leaves the existing file untouched.
        /// </summary>
        public void CheckReplaceFile( String tempFileName , String fileName )
        {
            if( File.Exists( fileName ) ) 
            {
                // Despite its name, this flag stays true only when both files have equal length
                // and identical bytes.
                bool same_size = true;
                BinaryReader fileReader = new BinaryReader( File.OpenRead( fileName ) );
                BinaryReader tempReader = new BinaryReader( File.OpenRead( tempFileName ) );
                // When the lengths differ the flag is already false and the byte loop is skipped,
                // so a 10-byte and a 12-byte file go straight to the copy. With equal lengths the
                // loop compares byte by byte and stops at the first mismatch.
                if( fileReader.BaseStream.Length != tempReader.BaseStream.Length )
                    same_size = false;

                while( same_size == true && fileReader.BaseStream.Length > fileReader.BaseStream.Position )
                {
                    if( fileReader.ReadByte( ) != tempReader.ReadByte( ) )
                    {
                        same_size = false;
                        break;
                    }
                }

                // The streams are closed before File.Copy because overwriting fileName while
                // File.OpenRead still holds it open would fail.
                fileReader.BaseStream.Close( );
                tempReader.BaseStream.Close( );

                if( same_size == false )
                    File.Copy( tempFileName , fileName , true );
            }
            else
                File.Copy( tempFileName , fileName , true );
        }

        /// <summary>
        /// Serializes the current Data.list to a temporary file, hands it to CheckReplaceFile, then
        /// deletes the temp file whether or not it was copied.
        /// </summary>
        public void WriteFile( String path )
        {
            String tempFileName = Path.GetTempFileName( );
            FileStream fileStream;
            string m_path;
            // FileMode.Create truncates the empty file that GetTempFileName already created.
            fileStream = new FileStream( tempFileName , System.IO.FileMode.Create );
            TBL.X_NewGuide.Data.WriteFile( fileStream );
            // The temp file must be closed before CheckReplaceFile reopens it for comparison.
            fileStream.Close( );
            // Appending a backslash makes GetDirectoryName return path itself, so path names the
            // output folder: "C:\out" becomes "C:\out\" and yields "C:\out\X_NewGuide.bytes".
            m_path = Path.GetDirectoryName( path + @"\" ) + @"\" + "X_NewGuide.bytes";
            CheckReplaceFile( tempFileName , @m_path );
            File.Delete( tempFileName );
        }

        /// <summary>
        /// Returns the table's base name without extension, the same name WriteFile gives the
        /// .bytes file.
        /// </summary>
        public string GetFileName()
        {
                string fileName;
                fileName = "X_NewGuide";

                return fileName;
        }

        /// <summary>
        /// Rebuilds rows from a stream written by WriteFile: it reads 1024-byte chunks, feeds them
        /// to a PacketBuffer and turns each complete packet into a protocol object through
        /// ProtocolBroker. Rows are appended with Data.Add without clearing first, so Loader.Init
        /// should run before it. The stream is closed on return.
        /// </summary>
        public void ReadFile( Stream stream , String language )
        {
            if ( language.Length > 0 ){
            }


            byte[] bytes = new byte[ 1024 ];
            ReaL.Packet packet = new ReaL.Packet( );
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer( );
            buffer.Init( );

            // Starts at 1 so the loop is entered. A Read that returns 0 at end of stream ends the
            // loop after a final empty addBuffer.
            int count = 1;
            while ( count > 0 ) {
                try {
                    count = stream.Read( bytes , 0 , bytes.GetLength( 0 ) );
                    buffer.addBuffer( bytes , count );
                    // Drains every packet the buffer can yield from the bytes so far before the
                    // next chunk is read.
                    while ( buffer.readPacket( ref packet ) == true ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        // A packet the broker cannot turn into an object stops draining for this
                        // chunk only; reading continues with the next chunk.
                        if ( protocol == null ) {
                            break;
                        }
                        // Only packets whose repository id matches this table's Values are kept;
                        // any other id is skipped silently.
                        switch ( protocol.repository_id( ) ) {
                            case   "TBL.X_NewGuide.Data":
                                TBL.X_NewGuide.Data.Add( ( TBL.X_NewGuide.Data.Values )protocol );
                                break;
                        }
                    }
                }
                catch ( Exception e ){
                    // Any failure prints the exception and ends reading; rows added before it stay
                    // in list and map.
                    Console.WriteLine( e.ToString( ) );
                    count = 0;
                    break;
                }
            }

            stream.Close( );
        }

    }

    /// <summary>
    /// Holds the loaded table in two static collections shared by all callers, and provides
    /// spreadsheet import and packet export over them.
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Appends to list and sets map by id. With two rows of id 5, list holds both and map[5] is
        /// the later one.
        /// </summary>
        public static void Add(Data.Values item)
        {
            list.Add( item );
            map[item.id] = item;
        }
        /// <summary>
        /// Fills the table from the "Data" sheet of the workbook at path. Sheet rows 0 to 2 are
        /// skipped, and reading stops at a first cell that is empty or "EOF" in any letter case.
        /// Columns 0 to 38 are converted in a fixed order into the fields of Values.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            // i and j are declared outside the try so the catch can report where conversion
            // failed.
            int i = 0;
            int j = 0;
            ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(@path);
                string[,] st = reader.GetSheet("Data");
                // Only list is cleared here. map keeps older entries until Loader.Init clears it,
                // and Add overwrites any id that appears again.
                list.Clear();

                for (i = 3; i < st.GetLength(0); ++i)
                {
                    // j counts the columns of this row converted so far, so on failure it equals
                    // the index of the failing column.
                    j = 0;
                    Data.Values value = new Data.Values();
                    // A null first cell throws here and is reported as column A by the catch.
                    if ( st[i,0].ToUpper() == "EOF" || st[i,0].Length == 0)
                        break;
                    // Convert.ToInt32 on a string throws FormatException for text that is not an
                    // integer and OverflowException outside the Int32 range; on a null string it
                    // returns 0.
                    value.id = System.Convert.ToInt32(st[i,0]); j++;
                    value.group_name = System.Convert.ToString(st[i,1]); j++;
                    value.descripe = System.Convert.ToString(st[i,2]); j++;
                    value.title_id = System.Convert.ToInt32(st[i,3]); j++;
                    value.desc_id = System.Convert.ToInt32(st[i,4]); j++;
                    value.Steam_desc_id = System.Convert.ToInt32(st[i,5]); j++;
                    value.show_head_tips = System.Convert.ToInt32(st[i,6]); j++;
                    value.show_item_tips = System.Convert.ToInt32(st[i,7]); j++;
                    value.effect_arrow = System.Convert.ToInt32(st[i,8]); j++;
                    value.group_id = System.Convert.ToInt32(st[i,9]); j++;
                    value.sub_id = System.Convert.ToInt32(st[i,10]); j++;
                    value.level_min = System.Convert.ToInt32(st[i,11]); j++;
                    value.level_max = System.Convert.ToInt32(st[i,12]); j++;
                    value.times = System.Convert.ToInt32(st[i,13]); j++;
                    value.duration = System.Convert.ToInt32(st[i,14]); j++;
                    value.raw_name = System.Convert.ToString(st[i,15]); j++;
                    value.view_name = System.Convert.ToString(st[i,16]); j++;
                    value.guide_target_name = System.Convert.ToString(st[i,17]); j++;
                    value.sub_view_name = System.Convert.ToString(st[i,18]); j++;
                    value.type = System.Convert.ToInt32(st[i,19]); j++;
                    value.percent_value = System.Convert.ToInt32(st[i,20]); j++;
                    // This is the only fractional column; Convert.ToSingle parses it with the
                    // current culture's decimal separator.
                    value.delay_time = System.Convert.ToSingle(st[i,21]); j++;
                    value.is_lock = System.Convert.ToInt32(st[i,22]); j++;
                    value.goods_id = System.Convert.ToInt32(st[i,23]); j++;
                    value.hero_other = System.Convert.ToString(st[i,24]); j++;
                    value.hero_inst = System.Convert.ToInt32(st[i,25]); j++;
                    value.use_ai = System.Convert.ToInt32(st[i,26]); j++;
                    value.battle_mode = System.Convert.ToInt32(st[i,27]); j++;
                    value.skill_pos = System.Convert.ToInt32(st[i,28]); j++;
                    value.buff_id = System.Convert.ToInt32(st[i,29]); j++;
                    value.door_index = System.Convert.ToInt32(st[i,30]); j++;
                    value.audio = System.Convert.ToInt32(st[i,31]); j++;
                    value.server_rsp = System.Convert.ToInt32(st[i,32]); j++;
                    value.before_end = System.Convert.ToInt32(st[i,33]); j++;
                    value.after_end = System.Convert.ToInt32(st[i,34]); j++;
                    value.ignore_break = System.Convert.ToInt32(st[i,35]); j++;
                    value.guide_type = System.Convert.ToInt32(st[i,36]); j++;
                    value.is_win = System.Convert.ToInt32(st[i,37]); j++;
                    value.is_recover = System.Convert.ToInt32(st[i,38]); j++;
                    // Duplicate ids are only reported on the console. The row is still added, so
                    // list keeps both rows and map the later one.
                    foreach( TBL.X_NewGuide.Data.Values v in list ) {
                        if( v.id == value.id ) {
                            System.Console.WriteLine( "Data.id:" + v.id.ToString( ) + ") Duplicated!!" );
                        }
                    }
                    Data.Add(value);
                }
            }
            catch (System.Exception e)
            {
                // Wraps any failure with a 1-based row number and a column letter built from j,
                // followed by the original exception text. A failure at i=5, j=3 gives "row:6
                // col:D".
                throw new System.Exception(" convert failure : excel(X_NewGuide).sheet(Data) row:" + (i + 1) + " col:" + System.Convert.ToChar(j+65) + "\n" + e.ToString());
            }
            finally
            {
                // Disposes the importer whether the load succeeded or threw.
                reader.Dispose();
            }
        }

        /// <summary>
        /// Writes one packet per row in list order, so the file keeps the sheet's row order; an
        /// empty list writes nothing.
        /// </summary>
        public static void WriteFile( Stream stream )
        {
            ReaL.Packet packet = new ReaL.Packet( );
            foreach( TBL.X_NewGuide.Data.Values var in list )
            {
                // The same Packet object is reused for every row, so it is cleared before each
                // one.
                packet.clear(  );
                var.WritePacket( packet );
                packet.setValidPacket( false );
                // Writes only the first getPacketSize() bytes of the packet buffer.
                stream.Write( packet.getPacketBuffer(  ) , 0 , packet.getPacketSize(  ) );
            }
        }

        /// <summary>
        /// One row of the table and its packet form. Create, repository_id and the Factory tie the
        /// row to the id "TBL.X_NewGuide.Data" that ReadFile's switch matches on.
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public override Protocol Create( ) { return new TBL.X_NewGuide.Data.Values( ); }
            public override string repository_id( ) { return "TBL.X_NewGuide.Data"; }
            public override void Init( ) { Init( this ); }
            /// <summary>
            /// Resets every field to 0 or an empty string, the same defaults a new instance has.
            /// </summary>
            static public void Init( Data.Values self )
            {
                self.id = 0;
                self.group_name = System.String.Empty;
                self.descripe = System.String.Empty;
                self.title_id = 0;
                self.desc_id = 0;
                self.Steam_desc_id = 0;
                self.show_head_tips = 0;
                self.show_item_tips = 0;
                self.effect_arrow = 0;
                self.group_id = 0;
                self.sub_id = 0;
                self.level_min = 0;
                self.level_max = 0;
                self.times = 0;
                self.duration = 0;
                self.raw_name = System.String.Empty;
                self.view_name = System.String.Empty;
                self.guide_target_name = System.String.Empty;
                self.sub_view_name = System.String.Empty;
                self.type = 0;
                self.percent_value = 0;
                self.delay_time = 0;
                self.is_lock = 0;
                self.goods_id = 0;
                self.hero_other = System.String.Empty;
                self.hero_inst = 0;
                self.use_ai = 0;
                self.battle_mode = 0;
                self.skill_pos = 0;
                self.buff_id = 0;
                self.door_index = 0;
                self.audio = 0;
                self.server_rsp = 0;
                self.before_end = 0;
                self.after_end = 0;
                self.ignore_break = 0;
                self.guide_type = 0;
                self.is_win = 0;
                self.is_recover = 0;
            }
            public override ProtocolFactory factoryObject( ) { return Factory.Instance( ); }

            /// <summary>
            /// Copies every field one by one. Strings are shared rather than copied, which is
            /// harmless because they are immutable.
            /// </summary>
            public void CopyFrom( Data.Values arg )
            {
                id = arg.id;
                group_name = arg.group_name;
                descripe = arg.descripe;
                title_id = arg.title_id;
                desc_id = arg.desc_id;
                Steam_desc_id = arg.Steam_desc_id;
                show_head_tips = arg.show_head_tips;
                show_item_tips = arg.show_item_tips;
                effect_arrow = arg.effect_arrow;
                group_id = arg.group_id;
                sub_id = arg.sub_id;
                level_min = arg.level_min;
                level_max = arg.level_max;
                times = arg.times;
                duration = arg.duration;
                raw_name = arg.raw_name;
                view_name = arg.view_name;
                guide_target_name = arg.guide_target_name;
                sub_view_name = arg.sub_view_name;
                type = arg.type;
                percent_value = arg.percent_value;
                delay_time = arg.delay_time;
                is_lock = arg.is_lock;
                goods_id = arg.goods_id;
                hero_other = arg.hero_other;
                hero_inst = arg.hero_inst;
                use_ai = arg.use_ai;
                battle_mode = arg.battle_mode;
                skill_pos = arg.skill_pos;
                buff_id = arg.buff_id;
                door_index = arg.door_index;
                audio = arg.audio;
                server_rsp = arg.server_rsp;
                before_end = arg.before_end;
                after_end = arg.after_end;
                ignore_break = arg.ignore_break;
                guide_type = arg.guide_type;
                is_win = arg.is_win;
                is_recover = arg.is_recover;
            }
            /// <summary>
            /// Returns true only when every field is equal; the &amp;= chain evaluates all
            /// comparisons. delay_time is compared exactly as a float, and strings are compared by
            /// value.
            /// </summary>
            public bool Compare( Data.Values arg )
            {
                bool ret = true;
                ret &= id == arg.id;
                ret &= group_name == arg.group_name;
                ret &= descripe == arg.descripe;
                ret &= title_id == arg.title_id;
                ret &= desc_id == arg.desc_id;
                ret &= Steam_desc_id == arg.Steam_desc_id;
                ret &= show_head_tips == arg.show_head_tips;
                ret &= show_item_tips == arg.show_item_tips;
                ret &= effect_arrow == arg.effect_arrow;
                ret &= group_id == arg.group_id;
                ret &= sub_id == arg.sub_id;
                ret &= level_min == arg.level_min;
                ret &= level_max == arg.level_max;
                ret &= times == arg.times;
                ret &= duration == arg.duration;
                ret &= raw_name == arg.raw_name;
                ret &= view_name == arg.view_name;
                ret &= guide_target_name == arg.guide_target_name;
                ret &= sub_view_name == arg.sub_view_name;
                ret &= type == arg.type;
                ret &= percent_value == arg.percent_value;
                ret &= delay_time == arg.delay_time;
                ret &= is_lock == arg.is_lock;
                ret &= goods_id == arg.goods_id;
                ret &= hero_other == arg.hero_other;
                ret &= hero_inst == arg.hero_inst;
                ret &= use_ai == arg.use_ai;
                ret &= battle_mode == arg.battle_mode;
                ret &= skill_pos == arg.skill_pos;
                ret &= buff_id == arg.buff_id;
                ret &= door_index == arg.door_index;
                ret &= audio == arg.audio;
                ret &= server_rsp == arg.server_rsp;
                ret &= before_end == arg.before_end;
                ret &= after_end == arg.after_end;
                ret &= ignore_break == arg.ignore_break;
                ret &= guide_type == arg.guide_type;
                ret &= is_win == arg.is_win;
                ret &= is_recover == arg.is_recover;

                return ret;
            }

            /// <summary>
            /// Writes the base Protocol part first, then the fields through the static Write.
            /// </summary>
            public override void WritePacket( ReaL.Packet packet )
            {
                Protocol.Write( packet , ( ReaL.Protocol ) this );
                Write( packet , this );
            }

            /// <summary>
            /// `this` cannot be passed by ref, so a local alias is used; Read fills the fields of
            /// this same object.
            /// </summary>
            public override void ReadPacket( ReaL.Packet packet )
            {
                Data.Values val = this;
                Read( packet , ref val );
            }

            /// <summary>
            /// Fixes the binary field order. Read must list the same fields in the same order with
            /// the same types. A new field also has to be added to Init, CopyFrom, Compare and
            /// ExcelLoad.
            /// </summary>
            static public void Write( ReaL.Packet packet , Data.Values arg )
            {
                Protocol.Write( packet , arg.id );
                Protocol.Write( packet , arg.group_name );
                Protocol.Write( packet , arg.descripe );
                Protocol.Write( packet , arg.title_id );
                Protocol.Write( packet , arg.desc_id );
                Protocol.Write( packet , arg.Steam_desc_id );
                Protocol.Write( packet , arg.show_head_tips );
                Protocol.Write( packet , arg.show_item_tips );
                Protocol.Write( packet , arg.effect_arrow );
                Protocol.Write( packet , arg.group_id );
                Protocol.Write( packet , arg.sub_id );
                Protocol.Write( packet , arg.level_min );
                Protocol.Write( packet , arg.level_max );
                Protocol.Write( packet , arg.times );
                Protocol.Write( packet , arg.duration );
                Protocol.Write( packet , arg.raw_name );
                Protocol.Write( packet , arg.view_name );
                Protocol.Write( packet , arg.guide_target_name );
                Protocol.Write( packet , arg.sub_view_name );
                Protocol.Write( packet , arg.type );
                Protocol.Write( packet , arg.percent_value );
                Protocol.Write( packet , arg.delay_time );
                Protocol.Write( packet , arg.is_lock );
                Protocol.Write( packet , arg.goods_id );
                Protocol.Write( packet , arg.hero_other );
                Protocol.Write( packet , arg.hero_inst );
                Protocol.Write( packet , arg.use_ai );
                Protocol.Write( packet , arg.battle_mode );
                Protocol.Write( packet , arg.skill_pos );
                Protocol.Write( packet , arg.buff_id );
                Protocol.Write( packet , arg.door_index );
                Protocol.Write( packet , arg.audio );
                Protocol.Write( packet , arg.server_rsp );
                Protocol.Write( packet , arg.before_end );
                Protocol.Write( packet , arg.after_end );
                Protocol.Write( packet , arg.ignore_break );
                Protocol.Write( packet , arg.guide_type );
                Protocol.Write( packet , arg.is_win );
                Protocol.Write( packet , arg.is_recover );
            }
            /// <summary>
            /// Mirrors Write, reading each field into arg in the order Write wrote it.
            /// </summary>
            static public void Read( ReaL.Packet packet , ref Data.Values arg )
            {
                Protocol.Read( packet , ref arg.id );
                Protocol.Read( packet , ref arg.group_name );
                Protocol.Read( packet , ref arg.descripe );
                Protocol.Read( packet , ref arg.title_id );
                Protocol.Read( packet , ref arg.desc_id );
                Protocol.Read( packet , ref arg.Steam_desc_id );
                Protocol.Read( packet , ref arg.show_head_tips );
                Protocol.Read( packet , ref arg.show_item_tips );
                Protocol.Read( packet , ref arg.effect_arrow );
                Protocol.Read( packet , ref arg.group_id );
                Protocol.Read( packet , ref arg.sub_id );
                Protocol.Read( packet , ref arg.level_min );
                Protocol.Read( packet , ref arg.level_max );
                Protocol.Read( packet , ref arg.times );
                Protocol.Read( packet , ref arg.duration );
                Protocol.Read( packet , ref arg.raw_name );
                Protocol.Read( packet , ref arg.view_name );
                Protocol.Read( packet , ref arg.guide_target_name );
                Protocol.Read( packet , ref arg.sub_view_name );
                Protocol.Read( packet , ref arg.type );
                Protocol.Read( packet , ref arg.percent_value );
                Protocol.Read( packet , ref arg.delay_time );
                Protocol.Read( packet , ref arg.is_lock );
                Protocol.Read( packet , ref arg.goods_id );
                Protocol.Read( packet , ref arg.hero_other );
                Protocol.Read( packet , ref arg.hero_inst );
                Protocol.Read( packet , ref arg.use_ai );
                Protocol.Read( packet , ref arg.battle_mode );
                Protocol.Read( packet , ref arg.skill_pos );
                Protocol.Read( packet , ref arg.buff_id );
                Protocol.Read( packet , ref arg.door_index );
                Protocol.Read( packet , ref arg.audio );
                Protocol.Read( packet , ref arg.server_rsp );
                Protocol.Read( packet , ref arg.before_end );
                Protocol.Read( packet , ref arg.after_end );
                Protocol.Read( packet , ref arg.ignore_break );
                Protocol.Read( packet , ref arg.guide_type );
                Protocol.Read( packet , ref arg.is_win );
                Protocol.Read( packet , ref arg.is_recover );
            }
            public System.Int32 id;
            public System.String group_name = System.String.Empty;
            public System.String descripe = System.String.Empty;
            public System.Int32 title_id;
            public System.Int32 desc_id;
            public System.Int32 Steam_desc_id;
            public System.Int32 show_head_tips;
            public System.Int32 show_item_tips;
            public System.Int32 effect_arrow;
            public System.Int32 group_id;
            public System.Int32 sub_id;
            public System.Int32 level_min;
            public System.Int32 level_max;
            public System.Int32 times;
            public System.Int32 duration;
            public System.String raw_name = System.String.Empty;
            public System.String view_name = System.String.Empty;
            public System.String guide_target_name = System.String.Empty;
            public System.String sub_view_name = System.String.Empty;
            public System.Int32 type;
            public System.Int32 percent_value;
            /// <summary>
            /// Declared as Single rather than Int32, so the float overloads of Protocol.Write and
            /// Protocol.Read are chosen for it.
            /// </summary>
            public System.Single delay_time;
            public System.Int32 is_lock;
            public System.Int32 goods_id;
            public System.String hero_other = System.String.Empty;
            public System.Int32 hero_inst;
            public System.Int32 use_ai;
            public System.Int32 battle_mode;
            public System.Int32 skill_pos;
            public System.Int32 buff_id;
            public System.Int32 door_index;
            public System.Int32 audio;
            public System.Int32 server_rsp;
            public System.Int32 before_end;
            public System.Int32 after_end;
            public System.Int32 ignore_break;
            public System.Int32 guide_type;
            public System.Int32 is_win;
            public System.Int32 is_recover;
            /// <summary>
            /// Singleton factory that creates empty Values for the broker.
            /// </summary>
            public class Factory : ReaL.ProtocolFactory
            {
                /// <summary>
                /// Registers with ProtocolBroker under the name "X_NewGuide" only once; later calls
                /// return early and keep the first instance.
                /// </summary>
                static public void Init( )
                {
                    if( selfInstance != null )
                        return;
                    selfInstance = ( Data.Values.Factory )ProtocolBroker.registProtocolFactory( "X_NewGuide" , 0 , new Data.Values.Factory( ) );

                }
                /// <summary>
                /// Returns null until Init has run, and factoryObject passes that value on.
                /// </summary>
                static public Data.Values.Factory Instance( )
                {
                    return selfInstance;
                }
                public override string repository_id( ) { return "TBL.X_NewGuide.Data"; }
                public override Protocol Create( ) { return new TBL.X_NewGuide.Data.Values( ); }
                public static Data.Values.Factory selfInstance = null;
            }

        }

        /// <summary>
        /// Every loaded row in load or file order, including rows whose ids repeat.
        /// </summary>
        public static List<Data.Values> list = new List<Data.Values>( );
        /// <summary>
        /// Rows by id; when an id repeats, the row added last is the one stored.
        /// </summary>
        public static Dictionary<System.Int32, Data.Values> map = new Dictionary<System.Int32, Data.Values>( );
    }
}
