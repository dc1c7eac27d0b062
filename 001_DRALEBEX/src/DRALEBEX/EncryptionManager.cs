/*
 * Snapshots, encodes and restores the project's TmpRes asset folder. Backup walks TmpRes depth
 * first and writes every file into a single backup.bk archive, skipping any directory named
 * AssetBundles. Encode calls Encryption.EncodeFile in place on selected files and subfolders, and
 * has TableManager encode its tables. Revert writes each archived file back to its stored path and
 * then deletes the archive. Each archive record is a BinaryWriter length-prefixed string holding
 * the absolute path, an Int32 byte count and then that many raw bytes. Backup has to run before
 * Encode, otherwise Revert has no unencoded files to put back.
 */
using System.IO;

using UnityEngine;

namespace DRALEBEX
{
public static class EncryptionManager
{
    public static void Backup()
    {
        string root = Application.dataPath + "/TmpRes/";
        DirectoryInfo directory = new DirectoryInfo(root);

        using (StreamTool Stream = new StreamTool(Application.dataPath + "/backup.bk", true))
        {
            // Revert parses records until it reaches the end of the buffer, so the archive must
            // hold nothing except the records written in this run.
            Stream.Clear();

            Backup(directory, Stream.Out);

            Stream.Flush();
        }
    }

    public static void Backup(DirectoryInfo dir, BinaryWriter Out)
    {
        // The test compares the folder name only, so an AssetBundles folder at any depth is
        // skipped together with everything beneath it.
        if (dir.Name == "AssetBundles")
        {
            return;
        }

        // Files in a folder are written before its subfolders are visited, which gives a
        // depth-first order.
        FileInfo[] files = dir.GetFiles();
        for (int i = 0, imax = files.Length; i < imax; ++i)
        {
            FileInfo file = files[i];

            byte[] Data = StreamTool.OpenRead(file.FullName);

            // This is the record layout that Revert reads back: the path string, then the length,
            // then the bytes.
            Out.Write(file.FullName);
            Out.Write(Data.Length);
            Out.Write(Data);
        }

        DirectoryInfo[] dirs = dir.GetDirectories();

        for (int i = 0, imax = dirs.Length; i < imax; ++i)
        {
            DirectoryInfo adir = dirs[i];

            Backup(adir, Out);
        }
    }

    public static void Revert()
    {
        string path = Application.dataPath + "/backup.bk";
        if (!File.Exists(path))
        {
            return;
        }

        using (StreamTool Stream = new StreamTool(path, false))
        {
            Stream.Position = 0;

            // Records are read back to back, and the loop stops once the read position reaches the
            // end of the loaded buffer.
            while (Stream.Position < Stream.Buffer.Length)
            {
                string fullname = Stream.In.ReadString();
                int length = Stream.In.ReadInt32();
                byte[] Data = new byte[length];
                Stream.In.Read(Data, 0, length);

                // Each record overwrites the file at its stored absolute path. If the project has
                // moved since Backup ran, the restore goes to the old location.
                using (StreamTool Source = new StreamTool(fullname, true))
                {
                    Source.Clear();

                    Source.Out.Write(Data, 0, Data.Length);

                    Source.Flush();
                }
            }
        }

        // This line is reached only after every record has been restored. If an exception is
        // thrown above, the archive stays in place and Revert can be run again.
        File.Delete(path);
    }

    public static void Encode()
    {
        // Each step works on its own set of paths under TmpRes, so none of them depends on the
        // output of another.
        EncodeAnimInfo();
        EncodeAIBehaviorTree();
        EncodeAIStateMachine();

        EncodeTable();
        EncodeShieldData();
        EncodeSkillResData();

		EncodeMapResData();
    }

    //  融合动作Encode
    public static void EncodeAnimInfo()
    {
        string root = Application.dataPath + "/TmpRes/AnimInfo/";
        DirectoryInfo directory = new DirectoryInfo(root);

        // SearchOption.AllDirectories makes the search recursive, so .at files in nested folders
        // under AnimInfo are encoded too.
        FileInfo[] files = directory.GetFiles("*.at", SearchOption.AllDirectories);
        for (int i = 0, imax = files.Length; i < imax; ++i)
        {
            FileInfo file = files[i];
            Encryption.EncodeFile(file.FullName);
        }
    }

    public static void EncodeAIBehaviorTree()
    {
        string root = Application.dataPath + "/TmpRes/AIBehaviourTree2/";
        DirectoryInfo directory = new DirectoryInfo(root);

        FileInfo[] files = directory.GetFiles("*.bytes", SearchOption.AllDirectories);
        for (int i = 0, imax = files.Length; i < imax; ++i)
        {
            FileInfo file = files[i];
            Encryption.EncodeFile(file.FullName);
        }
    }

    public static void EncodeAIStateMachine()
    {
        string root = Application.dataPath + "/TmpRes/StateMachine/";
        DirectoryInfo directory = new DirectoryInfo(root);

        FileInfo[] files = directory.GetFiles("*.bytes", SearchOption.AllDirectories);
        for (int i = 0, imax = files.Length; i < imax; ++i)
        {
            FileInfo file = files[i];
            Encryption.EncodeFile(file.FullName);
        }
    }


    static void EncodeTable()
    {
        TableManager.TableEncryption.Encode();
    }

    static void EncodeSkillSequence()
    {
        string root = Application.dataPath + "/TmpRes/Skill/";
        DirectoryInfo directory = new DirectoryInfo(root);

        // Only the top level of the Skill folder is searched, and the case-sensitive suffix test
        // picks out the .skill files.
        FileInfo[] files = directory.GetFiles();
        for (int i = 0, imax = files.Length; i < imax; ++i)
        {
            FileInfo file = files[i];

            if (file.FullName.EndsWith(".skill"))
            {
                Encryption.EncodeFile(file.FullName);
            }
        }
    }

    static void EncodeShieldData()
    {
        // This names one fixed file and does not scan a folder.
        string path = Application.dataPath + "/TmpRes/Skill/ShieldData.bytes";
        Encryption.EncodeFile(path);
    }

    /// <summary>
    /// 编码技能资源文件
    /// </summary>
    static void EncodeSkillResData()
    {
        string path = Application.dataPath + "/TmpRes/Skill/SkillResData.bytes";
        Encryption.EncodeFile(path);
    }

	/// <summary>
	/// 编码地图资源文件
	/// </summary>
	static void EncodeMapResData()
	{
		string root = Application.dataPath + "/TmpRes/Map/";
		DirectoryInfo directory = new DirectoryInfo(root);
		
		// Only the top level of Map is searched, and only names ending in .bytes are encoded.
		FileInfo[] files = directory.GetFiles();
		for (int i = 0, imax = files.Length; i < imax; ++i)
		{
			FileInfo file = files[i];
			
			if (file.FullName.EndsWith(".bytes"))
			{
				Encryption.EncodeFile(file.FullName);
			}
		}
	}
}
}
