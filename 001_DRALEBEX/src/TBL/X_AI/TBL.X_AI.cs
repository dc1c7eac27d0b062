/*
 * Connects the X_AI table to ReaL.ILoader, with every call working on the static Data store.
 * ReadFile turns a byte stream into packets with ReaL.PacketBuffer and builds a protocol object
 * from each through ReaL.ProtocolBroker. Objects identified as TBL.X_AI.Data are added to Data,
 * and Init clears Data.list and Data.map beforehand so that repeated loads do not pile up rows.
 * WriteFile goes the other way: it serializes Data to a temporary file and, through
 * CheckReplaceFile, replaces X_AI.bytes only when the bytes differ.
 */
using System;
using System.IO;


namespace TBL.X_AI
{
    public class Loader : ReaL.ILoader
    {
        public Loader()
        {
        }
        
        public void Init()
        {
            Data.Values.Factory.Init();
            Data.list.Clear();
            Data.map.Clear();
        }
        
        public void ExcelLoad(string path)
        {
            Data.ExcelLoad(path);
        }
        
        public void CheckReplaceFile(string tempFileName, string fileName)
        {			
            if ( System.IO.File.Exists( fileName ) )
            {
                bool isSame = true;
                // Lengths are compared first; only files of equal length are compared byte by
                // byte, stopping at the first difference.
                System.IO.BinaryReader oldfilestream = new System.IO.BinaryReader(System.IO.File.OpenRead(fileName));
                System.IO.BinaryReader newfilestream = new System.IO.BinaryReader(System.IO.File.OpenRead(tempFileName));
                if(oldfilestream.BaseStream.Length != newfilestream.BaseStream.Length){
                    isSame = false;
                }
                while((isSame == true) && (oldfilestream.BaseStream.Length > oldfilestream.BaseStream.Position))
                {
                    if(oldfilestream.ReadByte() != newfilestream.ReadByte()){
                        isSame = false;
                        break;
                    }
                }
                // Both readers are closed before File.Copy so fileName is no longer held open when
                // it is overwritten.
                oldfilestream.BaseStream.Close();
                newfilestream.BaseStream.Close();
                // An identical file is left untouched, so its timestamp does not change when the
                // content has not changed.
                if(isSame == false)
                {
                    System.IO.File.Copy(tempFileName, fileName, true);
                }
            }
            else
            {
                System.IO.File.Copy(tempFileName, fileName, true);
            }            
        }
        
        public void WriteFile(string path)
        {
            string tempFileName = System.IO.Path.GetTempFileName();
            System.IO.FileStream filestream = new System.IO.FileStream(tempFileName, System.IO.FileMode.Create);
            Data.WriteFile(filestream);
            filestream.Close();
            // Appending a backslash makes GetDirectoryName treat path as a folder. For example,
            // C:\out becomes C:\out\, whose directory is C:\out, which gives C:\out\X_AI.bytes.
            CheckReplaceFile(tempFileName, System.IO.Path.GetDirectoryName(path+"\\")+"\\X_AI.bytes");            
            File.Delete(tempFileName);
        }
        public string GetFileName()
        {
		    return "X_AI";
        }
        public void ReadFile(System.IO.Stream stream, string language)
        {
		    // Reads in chunks of up to 1024 bytes, appends each chunk to the buffer, and then
		    // takes out whatever packets readPacket returns.
		    byte[] bytes = new byte[1024];
            ReaL.Packet packet= new ReaL.Packet();
            ReaL.PacketBuffer buffer = new ReaL.PacketBuffer();
            buffer.Init();
            int n = 1;
            while (n > 0)
            {
                try
                {
                    // Read returns 0 at the end of the stream, which ends the outer loop after one
                    // last addBuffer call with a count of 0.
                    n = stream.Read(bytes, 0, bytes.GetLength(0));
                    buffer.addBuffer(bytes, n);
                    while (buffer.readPacket(ref packet))
                    {
                        ReaL.Protocol protocol = ReaL.ProtocolBroker.createProtocol(packet);
                        if (protocol == null)
                        {
                            // A null protocol stops taking packets out for this chunk only;
                            // reading goes on with the next chunk.
                            break;
                        }
                        switch(protocol.repository_id())
                        {
 				            case "TBL.X_AI.Data":
                                // Packets with any other repository id are passed over.
                                Data.Add((Data.Values)protocol);				            
                            break;
                        }
                    }
                }  
                catch (Exception ex)
                {
                    // Any exception is written to the console and ends reading, and rows added
                    // before it stay in Data.
                    Console.WriteLine(ex.ToString());
                    n = 0;
                }  
            }
            // Closes the caller's stream, so callers must not reuse it after ReadFile returns.
            stream.Close();
        }
    }
}
