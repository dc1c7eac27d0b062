/*
 * Loads the X_NoviceReward table from the "Data" sheet of a workbook, stores it as packets in
 * X_NoviceReward.bytes, and reads that file back. Each row holds an id and three integer amounts
 * named gold, exp and rune_chip. Loader drives the steps: Init registers the factory and empties
 * the shared Data.list and Data.map, ExcelLoad or ReadFile fills them through Data.Add, and
 * WriteFile exports the list. The order of fields in Data.Values.Write and Read is the file
 * format.
 */
using System;
using System.IO;
using System.Collections.Generic;
using ReaL;

namespace TBL.X_NoviceReward
{
    public class Loader : ReaL.ILoader
    {
        public Loader( )
        {
        }

        /// <summary>
        /// Run this before ReadFile, which appends without clearing; the factory is registered only
        /// on the first call.
        /// </summary>
        public void Init( )
        {
            Data.Values.Factory.Init( );
            Data.list.Clear( );
            Data.map.Clear( );

        }

        public void ExcelLoad( String path )
        {
            TBL.X_NoviceReward.Data.ExcelLoad( path );
        }

        /// <summary>
        /// The byte comparison runs only when both files have the same length. Any difference, or a
        /// missing fileName, leads to the copy.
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

                // Closing first matters, because the copy overwrites fileName, which File.OpenRead
                // kept open.
                fileReader.BaseStream.Close( );
                tempReader.BaseStream.Close( );

                if( same_size == false )
                    File.Copy( tempFileName , fileName , true );
            }
            else
                File.Copy( tempFileName , fileName , true );
        }

        /// <summary>
        /// Writes to a temp file, then replaces the output only when the content changed; the temp
        /// file is deleted either way.
        /// </summary>
        public void WriteFile( String path )
        {
            String tempFileName = Path.GetTempFileName( );
            FileStream fileStream;
            string m_path;
            fileStream = new FileStream( tempFileName , System.IO.FileMode.Create );
            TBL.X_NoviceReward.Data.WriteFile( fileStream );
            fileStream.Close( );
            // For path "E:\data" the target is "E:\data\X_NoviceReward.bytes", since the added
            // backslash makes GetDirectoryName keep the last folder.
            m_path = Path.GetDirectoryName( path + @"\" ) + @"\" + "X_NoviceReward.bytes";
            CheckReplaceFile( tempFileName , @m_path );
            File.Delete( tempFileName );
        }

        public string GetFileName()
        {
                string fileName;
                fileName = "X_NoviceReward";

                return fileName;
        }

        /// <summary>
        /// Reads packets from the input in 1024-byte chunks, keeping only those with this table's
        /// repository id and appending them through Data.Add.
        /// </summary>
        public void ReadFile( Stream stream , String language )
        {
            if ( language.Length > 0 ){
            }


            byte[] bytes = new byte[ 1024 ];
            ReaL.Packet packet = new ReaL.Packet( );
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer( );
            buffer.Init( );

            int count = 1;
            while ( count > 0 ) {
                try {
                    count = stream.Read( bytes , 0 , bytes.GetLength( 0 ) );
                    buffer.addBuffer( bytes , count );
                    // Every complete packet buffered so far is handled before the next Read.
                    while ( buffer.readPacket( ref packet ) == true ) {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol( packet );
                        if ( protocol == null ) {
                            break;
                        }
                        switch ( protocol.repository_id( ) ) {
                            case   "TBL.X_NoviceReward.Data":
                                TBL.X_NoviceReward.Data.Add( ( TBL.X_NoviceReward.Data.Values )protocol );
                                break;
                        }
                    }
                }
                catch ( Exception e ){
                    // Reading stops at the first exception, which is printed rather than rethrown.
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
        /// list gains every row, and map[id] is replaced when that id is already present.
        /// </summary>
        public static void Add(Data.Values item)
        {
            list.Add( item );
            map[item.id] = item;
        }
        /// <summary>
        /// Rows start at sheet index 3 and end at an empty or "EOF" first cell. Each of columns A
        /// to D must parse as Int32, so "1.5" or "abc" in gold fails with column B.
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
                // Only list is reset; stale map entries remain unless Loader.Init cleared them.
                list.Clear();

                for (i = 3; i < st.GetLength(0); ++i)
                {
                    j = 0;
                    Data.Values value = new Data.Values();
                    if ( st[i,0].ToUpper() == "EOF" || st[i,0].Length == 0)
                        break;
                    value.id = System.Convert.ToInt32(st[i,0]); j++;
                    value.gold = System.Convert.ToInt32(st[i,1]); j++;
                    value.exp = System.Convert.ToInt32(st[i,2]); j++;
                    value.rune_chip = System.Convert.ToInt32(st[i,3]); j++;
                    // Reports duplicate ids but does not skip them.
                    foreach( TBL.X_NoviceReward.Data.Values v in list ) {
                        if( v.id == value.id ) {
                            System.Console.WriteLine( "Data.id:" + v.id.ToString( ) + ") Duplicated!!" );
                        }
                    }
                    Data.Add(value);
                }
            }
            catch (System.Exception e)
            {
                // A failing rune_chip at i=4 gives "row:5 col:D", and the original exception
                // follows on a new line.
                throw new System.Exception(" convert failure : excel(X_NoviceReward).sheet(Data) row:" + (i + 1) + " col:" + System.Convert.ToChar(j+65) + "\n" + e.ToString());
            }
            finally
            {
                reader.Dispose();
            }
        }

        /// <summary>
        /// An empty list writes nothing; otherwise one packet is written per row, in list order.
        /// </summary>
        public static void WriteFile( Stream stream )
        {
            ReaL.Packet packet = new ReaL.Packet( );
            foreach( TBL.X_NoviceReward.Data.Values var in list )
            {
                packet.clear(  );
                var.WritePacket( packet );
                packet.setValidPacket( false );
                stream.Write( packet.getPacketBuffer(  ) , 0 , packet.getPacketSize(  ) );
            }
        }

        /// <summary>
        /// Row type for this table, tied to the repository id "TBL.X_NoviceReward.Data".
        /// </summary>
        [Serializable]
        public class Values : ReaL.Protocol
        {
            public override Protocol Create( ) { return new TBL.X_NoviceReward.Data.Values( ); }
            public override string repository_id( ) { return "TBL.X_NoviceReward.Data"; }
            public override void Init( ) { Init( this ); }
            static public void Init( Data.Values self )
            {
                self.id = 0;
                self.gold = 0;
                self.exp = 0;
                self.rune_chip = 0;
            }
            public override ProtocolFactory factoryObject( ) { return Factory.Instance( ); }

            public void CopyFrom( Data.Values arg )
            {
                id = arg.id;
                gold = arg.gold;
                exp = arg.exp;
                rune_chip = arg.rune_chip;
            }
            /// <summary>
            /// Returns true only when id, gold, exp and rune_chip all match.
            /// </summary>
            public bool Compare( Data.Values arg )
            {
                bool ret = true;
                ret &= id == arg.id;
                ret &= gold == arg.gold;
                ret &= exp == arg.exp;
                ret &= rune_chip == arg.rune_chip;

                return ret;
            }

            public override void WritePacket( ReaL.Packet packet )
            {
                Protocol.Write( packet , ( ReaL.Protocol ) this );
                Write( packet , this );
            }

            /// <summary>
            /// `this` cannot be passed by ref, hence the local alias; the fields of this object are
            /// filled.
            /// </summary>
            public override void ReadPacket( ReaL.Packet packet )
            {
                Data.Values val = this;
                Read( packet , ref val );
            }

            /// <summary>
            /// Read must consume these four Int32 fields in this same order.
            /// </summary>
            static public void Write( ReaL.Packet packet , Data.Values arg )
            {
                Protocol.Write( packet , arg.id );
                Protocol.Write( packet , arg.gold );
                Protocol.Write( packet , arg.exp );
                Protocol.Write( packet , arg.rune_chip );
            }
            static public void Read( ReaL.Packet packet , ref Data.Values arg )
            {
                Protocol.Read( packet , ref arg.id );
                Protocol.Read( packet , ref arg.gold );
                Protocol.Read( packet , ref arg.exp );
                Protocol.Read( packet , ref arg.rune_chip );
            }
            public System.Int32 id;
            public System.Int32 gold;
            public System.Int32 exp;
            public System.Int32 rune_chip;
            public class Factory : ReaL.ProtocolFactory
            {
                static public void Init( )
                {
                    if( selfInstance != null )
                        return;
                    // Only the first call registers with ProtocolBroker under "X_NoviceReward";
                    // Instance returns null before that.
                    selfInstance = ( Data.Values.Factory )ProtocolBroker.registProtocolFactory( "X_NoviceReward" , 0 , new Data.Values.Factory( ) );

                }
                static public Data.Values.Factory Instance( )
                {
                    return selfInstance;
                }
                public override string repository_id( ) { return "TBL.X_NoviceReward.Data"; }
                public override Protocol Create( ) { return new TBL.X_NoviceReward.Data.Values( ); }
                public static Data.Values.Factory selfInstance = null;
            }

        }

        /// <summary>
        /// Every row in load order, duplicate ids included.
        /// </summary>
        public static List<Data.Values> list = new List<Data.Values>( );
        /// <summary>
        /// Lookup by id; the last row added for an id is kept.
        /// </summary>
        public static Dictionary<System.Int32, Data.Values> map = new Dictionary<System.Int32, Data.Values>( );
    }
}
