/*
 * Builds the packed resource set in StreamingAssets and unpacks it again at run time. MergeFiles
 * clears old outputs, gathers files from the TmpRes folder under Application.dataPath by a list of
 * search patterns, and packs them into Record objects, each capped at MAX_SIZE_PER_FILE bytes.
 * Every record is saved as a numbered .bytes file, and a Description.bytes summary is written
 * after all of them. Unpack and UnpackAsync read one saved record back and write each entry under
 * a prefix directory, handing LuaPackage.bytes on to UnpackLuaFiles, which splits it into files
 * under DirTool.PersistantPath. EncryptionManager.Backup and Encode run before any file work, and
 * Revert runs after the summary is written.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;
    using System.IO;
    using UnityEngine;
    public class MergeLogic
    {
        public const string DESCRIPTION = "Description.bytes";

        public const string MAP_NAME = "Path_Map.txt";

        public const string FIRST_RECHARGE_VIDEO = "FirstRecharge.mp4";

        public const string SPLASH_MOVIE = "splash.mp4";

        public static void MergeFiles()
        {
            EncryptionManager.Backup();
            EncryptionManager.Encode();
            // Paths are turned into forward-slash form, the separator that the TmpRes key handling
            // below splits on.
            string tmpDir = (Application.dataPath + "/TmpRes");
            tmpDir = tmpDir.Replace('\\', '/');

            string aimDir = (Application.dataPath + "/StreamingAssets");
            aimDir = aimDir.Replace('\\', '/');
            // Only the top level of StreamingAssets is listed. Every file there except the version
            // data and the two videos is deleted, including numbered records and Description.bytes
            // from an earlier run, so no stale record survives beside the new set.
            string[] files = Directory.GetFiles(aimDir);
            for (int i = 0, imax = files.Length; i < imax; ++i)
            {
                string filePath = files[i];
                string fileName = Path.GetFileName(filePath);

                if (fileName.Equals(VersionInfo.VERSION_DATA))
                {
                    continue;
                }
                else if (fileName.Equals(FIRST_RECHARGE_VIDEO))
                {
                    continue;
                }
                else if (fileName.Equals(SPLASH_MOVIE))
                {
                    continue;
                }
                if (File.Exists(filePath))
                {
                    File.Delete(filePath);
                }
            }
            // Maps the str key computed for each TmpRes file to its full path. The first file seen
            // for a key wins, so a file matched by two patterns, or two files giving the same key,
            // is packed once.
            XDictionary<string, string> cacheDictionary = new XDictionary<string, string>();

            // The platform name is used as a search pattern, so a file named exactly after the
            // platform is included alongside the extension patterns.
            List<string> searchPattern = new List<string>() { AssetBundleUtility.GetPlatformName(), "*.ab", "*.bytes", "*.manifest", "*.at", "*.skill","*.txt" };

            for (int f = 0, fmax = searchPattern.Count; f < fmax; ++f)
            {
                string file = searchPattern[f];

                // For each pattern, matching files anywhere under persistentDataPath are deleted,
                // except Data.txt and DataCopy.txt, before the TmpRes files for that pattern are
                // collected.
                string[] persistentFiles = Directory.GetFiles(UnityEngine.Application.persistentDataPath, file, SearchOption.AllDirectories);
                for (int i = 0, imax = persistentFiles.Length; i < imax; ++i)
                {
                    var filePath = persistentFiles[i];
                    string fileName = Path.GetFileName(filePath);
                    if (fileName.Equals("Data.txt") || fileName.Equals("DataCopy.txt"))
                    {
                        continue;
                    }
                    if (File.Exists(filePath))
                    {
                        File.Delete(filePath);
                    }
                }


                string[] tempFiles = Directory.GetFiles(tmpDir + "/", file, SearchOption.AllDirectories);
                for (int i = 0, imax = tempFiles.Length; i < imax; ++i)
                {
                    string filePath = tempFiles[i];
                    string key = filePath.Replace('\\', '/');
                    string lastDir = key.BeforeTo("/");
                    string str = key.StringAfter(lastDir);
                    // Any file whose key contains _tmp is left out of the pack.
                    if (str.Contains("_tmp"))
                    {
                        continue;
                    }

                    if (!cacheDictionary.ContainsKey(str))
                    {
                        cacheDictionary.Add(str, key);
                    }
                }
            }

            // Packing is next-fit: files go into the current record until one does not fit, then a
            // new record is opened, and earlier records are never revisited. Example with
            // MAX_SIZE_PER_FILE 24657920: record 1 holds 20000000 bytes, and a 5000000-byte file
            // exceeds its LeftSpace of 4657920, so it starts record 2.
            List<Record> records = new List<Record>();
            Record record = null;
            var datas = cacheDictionary.GetList();
            // packedCount starts at the number of collected files and drops once for each file
            // that fits in no record, so the summary counts only packed files.
            int packedCount = datas.Count;

            for (int i = 0, imax = datas.Count; i < imax; ++i)
            {
                var kv = datas[i];
                if (record == null)
                {
                    record = new Record();
                    records.Add(record);
                    // mID is set after Add, so the first record gets 1 and ids match 1-based list
                    // positions. next.mID below uses Count + 1 for the same reason, since next is
                    // added only after a successful Insert.
                    record.mID = records.Count;
                }
                string fileName = kv.Key;
                string filePath = kv.Value;
                if (!record.Insert(filePath, fileName))
                {
                    Record next = new Record();
                    next.mID = records.Count + 1;
                    // A file that fails even in an empty record is missing or larger than
                    // MAX_SIZE_PER_FILE. In that case next is dropped, and the current record
                    // stays open for later, smaller files.
                    if (next.Insert(filePath, fileName))
                    {
                        record = next;
                        records.Add(record);
                    }
                    else
                    {
                        --packedCount;
                        Debug.LogError(string.Format("{0} could not be packed; it is missing or larger than {1} bytes.", filePath, Record.MAX_SIZE_PER_FILE));
                    }
                }
            }

            long totalBytes = 0;
            for (int i = 0, imax = records.Count; i < imax; ++i)
            {
                // Each record is written as its mID followed by .bytes in StreamingAssets, and the
                // sum of their stream lengths gives the total size.
                totalBytes += records[i].SaveData(aimDir);
            }

            string filePath1 = string.Format("{0}/{1}", aimDir, DESCRIPTION);
            using (StreamTool tool = new StreamTool(filePath1, true))
            {
                tool.Out.Write(records.Count);
                tool.Out.Write(packedCount);
                // The size is stored as whole megabytes, truncated: 50000000 bytes gives 50000000
                // / 1024 / 1024 = 47.
                tool.Out.Write((int)(totalBytes / 1024 / 1024));
                tool.Flush();
            }
            EncryptionManager.Revert();
        }

        /// <summary>
        /// One pack file held in memory: parallel lists of entry names and their bytes. mUsedBytes
        /// tracks the sum of the entry sizes, so LeftSpace can reject any file that would push the
        /// record past MAX_SIZE_PER_FILE.
        /// </summary>
        public class Record
        {
            public const int MAX_SIZE_PER_FILE = 24657920;

            public List<string> mFileNames { get; set; }
            public List<byte[]> mData { get; set; }

            public Record()
            {
                this.mFileNames = new List<string>();
                this.mData = new List<byte[]>();
            }

            public int mUsedBytes { get; set; }

            public int mID { get; set; }

            public int LeftSpace { get { return Record.MAX_SIZE_PER_FILE - this.mUsedBytes; } }

            /// <summary>
            /// Reads the whole file into memory only when it exists and its size is at most
            /// LeftSpace. A file exactly equal to LeftSpace is accepted and leaves 0 bytes free. A
            /// false result leaves the record unchanged.
            /// </summary>
            public bool Insert(string filePath, string fileName)
            {
                bool inserted = false;
                if (File.Exists(filePath))
                {
                    using (StreamTool tool = new StreamTool(filePath, false))
                    {
                        int size = tool.BytesAvaliable;
                        if (size <= LeftSpace)
                        {
                            byte[] tempData = tool.In.ReadBytes(size);
                            this.mFileNames.Add(fileName);
                            this.mData.Add(tempData);
                            this.mUsedBytes += size;
                            inserted = true;
                        }
                    }
                }
                return inserted;
            }

            /// <summary>
            /// The output layout is an int entry count, then for each entry its name string, an int
            /// byte length and the raw bytes. Unpack and UnpackAsync read entries back in that same
            /// order.
            /// </summary>
            public long SaveData(string prefix)
            {
                long length = 0;
                string pattern = string.Format("{0}/{1}.bytes", prefix, this.mID);
                using (StreamTool tool = new StreamTool(pattern, true))
                {
                    int count = this.mFileNames.Count;
                    var writer = tool.Out;
                    writer.Write(count);
                    for (int i = 0; i < count; ++i)
                    {
                        string fileName = this.mFileNames[i];
                        writer.Write(fileName);
                        byte[] datas = this.mData[i];
                        writer.Write(datas.Length);
                        writer.Write(datas, 0, datas.Length);
                    }
                    // The length is taken from the writer's base stream after every entry is
                    // written, so it covers the whole record file, count and per-entry headers
                    // included.
                    length = writer.BaseStream.Length;
                    tool.Flush();
                }
                return length;
            }

            /// <summary>
            /// Expects data in the layout SaveData writes. Each entry is written in full to
            /// prefix/name, and an entry named LuaPackage.bytes is then also split by
            /// UnpackLuaFiles after its own file is written.
            /// </summary>
            public static void Unpack(byte[] data, string prefix)
            {
                using (StreamTool tool = new StreamTool(data))
                {
                    var reader = tool.In;

                    int count = reader.ReadInt32();

                    for (int i = 0; i < count; ++i)
                    {
                        string fileName = reader.ReadString();
                        int Len = reader.ReadInt32();
                        byte[] mData1 = reader.ReadBytes(Len);
                        string pattern = string.Format("{0}/{1}", prefix, fileName);

                        using (StreamTool tool1 = new StreamTool(pattern, true))
                        {
                            tool1.Position = 0;
                            tool1.Buffer.SetLength(0);
                            tool1.Out.Write(mData1, 0, mData1.Length);
                            tool1.Flush();
                        }

                        if (fileName.Equals("LuaPackage.bytes"))
                        {
                            Record.UnpackLuaFiles(mData1);
                        }
                    }
                }
            }
            /// <summary>
            /// Does the same work as Unpack and also increments AsyncUnpackLogic.sUnpackedCount
            /// after each entry, under a lock on AsyncUnpackLogic.sMonitor, so the increment cannot
            /// interleave with other code that locks the same monitor.
            /// </summary>
            public static void UnpackAsync(byte[] data, string prefix)
            {
                using (StreamTool tool = new StreamTool(data))
                {
                    var reader = tool.In;

                    int count = reader.ReadInt32();

                    for (int i = 0; i < count; ++i)
                    {
                        string fileName = reader.ReadString();
                        int Len = reader.ReadInt32();
                        byte[] mData1 = reader.ReadBytes(Len);
                        string pattern = string.Format("{0}/{1}", prefix, fileName);

                        using (StreamTool tool1 = new StreamTool(pattern, true))
                        {
                            tool1.Position = 0;
                            tool1.Buffer.SetLength(0);
                            tool1.Out.Write(mData1, 0, mData1.Length);
                            tool1.Flush();
                        }

                        if (fileName.Equals("LuaPackage.bytes"))
                        {
                            Record.UnpackLuaFiles(mData1);
                        }
                        lock (AsyncUnpackLogic.sMonitor)
                        {
                            ++AsyncUnpackLogic.sUnpackedCount;
                        }
                    }
                }
            }


            /// <summary>
            /// The package holds its own int count, then for each entry a name string, an int
            /// length and the bytes. The directory part from BeforeTo("/") is created under
            /// DirTool.PersistantPath if absent. The file path is that directory string joined
            /// directly to the SubStrAt("/") part, with no separator added here, and each file's
            /// bytes pass through LuaEncryption.Encode before being written.
            /// </summary>
            public static void UnpackLuaFiles(byte[] datas)
            {
                using (StreamTool tool = new StreamTool(datas))
                {
                    var reader = tool.In;
                    int count = reader.ReadInt32();
                    for (int i = 0; i < count; ++i)
                    {
                        string fileName = reader.ReadString();
                        string name = fileName.SubStrAt("/");
                        string first = fileName.BeforeTo("/");
                        fileName = DirTool.PersistantPath + "/" + first;
                        if (!Directory.Exists(fileName))
                        {
                            Directory.CreateDirectory(fileName);
                        }
                        int Len = reader.ReadInt32();
                        byte[] mData1 = reader.ReadBytes(Len);

                        string pattern = fileName + name;

                        mData1 = LuaEncryption.Encode(mData1);
                        using (StreamTool tool1 = new StreamTool(pattern, true))
                        {
                            tool1.Clear();
                            tool1.Position = 0;
                            tool1.Buffer.SetLength(0);
                            tool1.Out.Write(mData1, 0, mData1.Length);
                            tool1.Flush();
                        }
                    }
                }
            }
        }
    }
}
