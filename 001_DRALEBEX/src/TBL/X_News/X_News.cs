/*
 * Imports the X_News table from the "Data" sheet of a workbook, writes it as packets to
 * X_News.bytes, and reads such a file back into memory. Each row holds six integer columns: id,
 * desciption, initValue, type, displayrange and scene. Loader.Init registers the factory and
 * clears Data.list and Data.map, ExcelLoad or ReadFile fills them through Data.Add, and WriteFile
 * serializes the list. Data.Values.Write and Read define the packet field order, which both
 * directions must share.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_News
{
    public class Loader : ReaL.ILoader
    {
        public Loader( )
        {
        }

        /// <summary>
        /// The factory is registered once. Clearing both collections here keeps a following
        /// ReadFile, which only appends, from mixing in rows from a previous load.
        /// </summary>
        public void Init( )
        {
            Data.Values.Factory.Init( );
            Data.list.Clear( );
            Data.map.Clear( );

        }

        public void ExcelLoad( String path )
        {
            TBL.X_News.Data.ExcelLoad( path );
        }

        /// <summary>
        /// Overwrites fileName with the temp file when fileName is absent, differs in length, or
        /// differs in any byte; identical content is left as it is.
        /// </summary>
        public void CheckReplaceFile( String tempFileName , String fileName )
        {
            if( File.Exists( fileName ) ) 
            {
                bool same_size = true;
                BinaryReader fileReader = new BinaryReader( File.OpenRead( fileName ) );
                BinaryReader tempReader = new BinaryReader( File.OpenRead( tempFileName ) );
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

                // Both files are closed before File.Copy so the target is not held open while it
                // is being overwritten.
                fileReader.BaseStream.Close( );
                tempReader.BaseStream.Close( );

                if( same_size == false )
                    File.Copy( tempFileName , fileName , true );
            }
            else
                File.Copy( tempFileName , fileName , true );
        }

        /// <summary>
        /// Exports through a temp file, so the .bytes file is replaced only when its contents
        /// actually change.
        /// </summary>
        public void WriteFile( String path )
        {
            String tempFileName = Path.GetTempFileName( );
            FileStream fileStream;
            string m_path;
            fileStream = new FileStream( tempFileName , System.IO.FileMode.Create );
            TBL.X_News.Data.WriteFile( fileStream );
            fileStream.Close( );
            // The added backslash lets GetDirectoryName return path itself, so "D:\tables" yields
            // "D:\tables\X_News.bytes".
            m_path = Path.GetDirectoryName( path + @"\" ) + @"\" + "X_News.bytes";
            CheckReplaceFile( tempFileName , @m_path );
            File.Delete( tempFileName );
        }

        public string GetFileName()
        {
                string fileName;
                fileName = "X_News";

                return fileName;
        }

        /// <summary>
        /// Appends rows read from the stream without clearing anything first; the stream is closed
        /// when reading ends or fails.
        /// </summary>
        public void ReadFile( Stream stream , String language )
        {
            if ( language.Length > 0 ){
            }


            byte[] bytes = new byte[ 1024 ];
            ReaL.Packet packet = new ReaL.Packet( );
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer( );
            buffer.Init( );

            // Begins at 1 to enter the loop; the loop ends once Read returns 0.
            int count = 1;
            while ( count > 0 ) {
                try {
                    count = stream.Read( bytes , 0 , bytes.GetLength( 0 ) );
                    buffer.addBuffer( bytes , count );
                    while ( buffer.readPacket( ref packet ) == true ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        // An unrecognized packet stops processing of the current chunk, not the
                        // whole read.
                        if ( protocol == null ) {
                            break;
                        }
                        switch ( protocol.repository_id( ) ) {
                            case   "TBL.X_News.Data":
                                TBL.X_News.Data.Add( ( TBL.X_News.Data.Values )protocol );
                                break;
                        }
                    }
                }
                catch ( Exception e ){
                    // The error is only printed, and rows already added are kept.
                    Console.WriteLine( e.ToString( ) );
                    count = 0;
                    break;
                }
            }

            stream.Close( );
        }

    }

    public class Data
    {
        /// <summary>
        /// A duplicate id stays twice in list, while map holds the later row.
        /// </summary>
        public static void Add(Data.Values item)
        {
            list.Add( item );
            map[item.id] = item;
        }
        /// <summary>
        /// Reads rows from sheet index 3 until the first cell is empty or "EOF", converting columns
        /// A to F to Int32.
        /// </summary>
        public static void ExcelLoad(string path)
        {
            int i = 0;
            int j = 0;
            ExcelImporter reader = new ExcelImporter();
            try
            {
                reader.Open(@path);
                string[,] st = reader.GetSheet("Data");
                // map is not cleared here, so ids from an earlier load remain in it unless
                // Loader.Init ran.
                list.Clear();

                for (i = 3; i < st.GetLength(0); ++i)
                {
                    j = 0;
                    Data.Values value = new Data.Values();
                    if ( st[i,0].ToUpper() == "EOF" || st[i,0].Length == 0)
                        break;
                    value.id = System.Convert.ToInt32(st[i,0]); j++;
                    // Parsed as an integer, so a text cell here fails conversion and is reported
                    // as column B.
                    value.desciption = System.Convert.ToInt32(st[i,1]); j++;
                    value.initValue = System.Convert.ToInt32(st[i,2]); j++;
                    value.type = System.Convert.ToInt32(st[i,3]); j++;
                    value.displayrange = System.Convert.ToInt32(st[i,4]); j++;
                    value.scene = System.Convert.ToInt32(st[i,5]); j++;
                    // A repeated id is only logged; the row is still added.
                    foreach( TBL.X_News.Data.Values v in list ) {
                        if( v.id == value.id ) {
                            System.Console.WriteLine( "Data.id:" + v.id.ToString( ) + ") Duplicated!!" );
                        }
                    }
                    Data.Add(value);
                }
            }
            catch (System.Exception e)
            {
                // The row is 1-based, and the column letter is 'A' plus the number of columns
                // already converted. A failure on scene at i=7 reports "row:8 col:F".
                throw new System.Exception(" convert failure : excel(X_News).sheet(Data) row:" + (i + 1) + " col:" + System.Convert.ToChar(j+65) + "\n" + e.ToString());
            }
            finally
            {
                reader.Dispose();
            }
        }

        /// <summary>
        /// Writes one packet per row in list order, reusing a single Packet that is cleared each
        /// time.
        /// </summary>
        public static void WriteFile( Stream stream )
        {
            ReaL.Packet packet = new ReaL.Packet( );
            foreach( TBL.X_News.Data.Values var in list )
            {
                packet.clear(  );
                var.WritePacket( packet );
                packet.setValidPacket( false );
                stream.Write( packet.getPacketBuffer(  ) , 0 , packet.getPacketSize(  ) );
            }
        }

        /// <summary>
        /// Row type for this table. Its repository id "TBL.X_News.Data" must match the case in
        /// ReadFile and the Factory's repository_id.
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public override Protocol Create( ) { return new TBL.X_News.Data.Values( ); }
            public override string repository_id( ) { return "TBL.X_News.Data"; }
            public override void Init( ) { Init( this ); }
            static public void Init( Data.Values self )
            {
                self.id = 0;
                self.desciption = 0;
                self.initValue = 0;
                self.type = 0;
                self.displayrange = 0;
                self.scene = 0;
            }
            public override ProtocolFactory factoryObject( ) { return Factory.Instance( ); }

            public void CopyFrom( Data.Values arg )
            {
                id = arg.id;
                desciption = arg.desciption;
                initValue = arg.initValue;
                type = arg.type;
                displayrange = arg.displayrange;
                scene = arg.scene;
            }
            /// <summary>
            /// Compares all six fields and returns true only if each one matches.
            /// </summary>
            public bool Compare( Data.Values arg )
            {
                bool ret = true;
                ret &= id == arg.id;
                ret &= desciption == arg.desciption;
                ret &= initValue == arg.initValue;
                ret &= type == arg.type;
                ret &= displayrange == arg.displayrange;
                ret &= scene == arg.scene;

                return ret;
            }

            /// <summary>
            /// The base Protocol data precede the six fields.
            /// </summary>
            public override void WritePacket( ReaL.Packet packet )
            {
                Protocol.Write( packet , ( ReaL.Protocol ) this );
                Write( packet , this );
            }

            /// <summary>
            /// Uses a local alias because `this` cannot be passed by ref; the fields of this object
            /// are filled.
            /// </summary>
            public override void ReadPacket( ReaL.Packet packet )
            {
                Data.Values val = this;
                Read( packet , ref val );
            }

            /// <summary>
            /// The field order here and in Read must stay identical.
            /// </summary>
            static public void Write( ReaL.Packet packet , Data.Values arg )
            {
                Protocol.Write( packet , arg.id );
                Protocol.Write( packet , arg.desciption );
                Protocol.Write( packet , arg.initValue );
                Protocol.Write( packet , arg.type );
                Protocol.Write( packet , arg.displayrange );
                Protocol.Write( packet , arg.scene );
            }
            static public void Read( ReaL.Packet packet , ref Data.Values arg )
            {
                Protocol.Read( packet , ref arg.id );
                Protocol.Read( packet , ref arg.desciption );
                Protocol.Read( packet , ref arg.initValue );
                Protocol.Read( packet , ref arg.type );
                Protocol.Read( packet , ref arg.displayrange );
                Protocol.Read( packet , ref arg.scene );
            }
            public System.Int32 id;
            public System.Int32 desciption;
            public System.Int32 initValue;
            public System.Int32 type;
            public System.Int32 displayrange;
            public System.Int32 scene;
            public class Factory : ReaL.ProtocolFactory
            {
                static public void Init( )
                {
                    if( selfInstance != null )
                        return;
                    // Registers once under "X_News"; Instance returns null before this runs.
                    selfInstance = ( Data.Values.Factory )ProtocolBroker.registProtocolFactory( "X_News" , 0 , new Data.Values.Factory( ) );

                }
                static public Data.Values.Factory Instance( )
                {
                    return selfInstance;
                }
                public override string repository_id( ) { return "TBL.X_News.Data"; }
                public override Protocol Create( ) { return new TBL.X_News.Data.Values( ); }
                public static Data.Values.Factory selfInstance = null;
            }

        }

        /// <summary>
        /// All rows in load order, duplicates included.
        /// </summary>
        public static List<Data.Values> list = new List<Data.Values>( );
        /// <summary>
        /// Rows keyed by id; for a repeated id, the last row added wins.
        /// </summary>
        public static Dictionary<System.Int32, Data.Values> map = new Dictionary<System.Int32, Data.Values>( );
    }
}
