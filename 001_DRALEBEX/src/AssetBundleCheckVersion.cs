/*
 * Builds incremental update packs at build time. It bumps the resource version, fingerprints every
 * non-.meta file under TmpRes with an MD5, and saves that list as this version's record in
 * VersionInfo. It then compares the list with each kept earlier record and writes one diff pack
 * per old version into VersionData. CheckVersion fixes the order: the version is rewritten first,
 * stale packs and records are deleted before the new record is saved, and old records are read
 * only after that. The static mOldResPackList and mNewResPack carry state between these steps, and
 * FileInfo.txt lists every pack with its size.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Linq;
using UnityEngine;

/// <summary>
/// 用于在生成AssetBundle前检查资源版本
/// </summary>
public class AssetBundleCheckVersion
{
    /// <summary>
    /// Folder scanned for built resources. Record names are cut from the "TmpRes/" segment onward,
    /// so the folder must keep exactly that spelling.
    /// </summary>
    public static string TMPRES_PATH = Application.dataPath + "/TmpRes/";
	/// <summary>
	/// Holds one record per resource version, each file named by the bare version number with no
	/// extension.
	/// </summary>
	public static string VERSION_INFO_PATH = Application.dataPath + "/VersionInfo/";
	/// <summary>
	/// Output folder for diff packs and FileInfo.txt; every file in it is deleted at the start of
	/// each run and rebuilt.
	/// </summary>
	public static string VERSION_DATA_PATH = Application.dataPath + "/VersionData/";

    /// <summary>
    /// Earlier records, newest first, filled by LoadOldResPack and read by CheckAndCreateDiffData.
    /// </summary>
    private static List<ResPack> mOldResPackList = new List<ResPack>();
    private static ResPack mNewResPack = new ResPack();

    /// <summary>
    /// Window of versions kept for diff updates. With ResVersion 150, records 50 and below are
    /// deleted and records 149 down to 51 are compared, so at most 99 diff packs are produced.
    /// </summary>
    public static int DIFF_VERSION_COUNT = 100;

	/// <summary>
	/// 检查并修改资源信息
	/// </summary>
    public static void CheckVersion()
    {
        // Every later step reads DRALEBEX.VersionInfo.ResVersion, so the version info is loaded
        // and rewritten before anything else.
        CreatNewVersionInfo();
        DeleteOutDataPack();
        // The new record is written before old ones are read. LoadOldResPack starts one below the
        // current version, so the fresh file is never loaded as an old one.
        CreatNewResPack();
        LoadOldResPack();
        CheckAndCreateDiffData();
    }
	
	/// <summary>
	/// 创造新的版本信息
	/// </summary>
    public static void CreatNewVersionInfo()
    {
        DRALEBEX.VersionInfo.LoadVersion(DRALEBEX.DirTool.StreamingPath);
        

        // Expects at least two dot-separated parts. Only the first two are kept and the third
        // becomes ResVersion + 1, so "1.2.7" with ResVersion 7 becomes "1.2.8".
        string[] versionStrs = DRALEBEX.VersionInfo.FullResVersion.Split('.');
        DRALEBEX.VersionInfo.FullResVersion = DRALEBEX.StringTools.Format("{0}.{1}.{2}", versionStrs[0], versionStrs[1], DRALEBEX.VersionInfo.ResVersion + 1);
        DRALEBEX.VersionInfo.SaveVersion(DRALEBEX.DirTool.StreamingPath);   
    }

	/// <summary>
	/// 删除更早的更新包
	/// </summary>
    static void DeleteOutDataPack()
    {
        // Every diff pack is regenerated from scratch, so all files here are removed first,
        // FileInfo.txt included.
        var verPackFiles = Directory.GetFiles(VERSION_DATA_PATH);
        for (int i = 0, imax = verPackFiles.Length; i < imax; i++)
        {
            string verPackFile = verPackFiles[i];
            File.Delete(verPackFile);
        }

        //查看当前VersionInfo，如果超过允许差异化更新的版本数将其删除
        //否则会导致包越来越大，而且这些包已经是无效的了
        var verInfoFiles = Directory.GetFiles(VERSION_INFO_PATH);

        //如果当前版本是第一版，需要全部删除，否则一直的数据会导致错误
        if (DRALEBEX.VersionInfo.ResVersion == 1)
        {
            for (int i = 0, imax = verInfoFiles.Length; i < imax; i++)
            {
                string verInfoFile = verInfoFiles[i];
                File.Delete(verInfoFile);
            }
        }
        else if (DRALEBEX.VersionInfo.ResVersion > DIFF_VERSION_COUNT)
        {
            for (int i = 0, imax = verInfoFiles.Length; i < imax; i++)
            {
                string verInfoFile = verInfoFiles[i];
                // Every file in the folder must be named by an integer; any other name makes
                // int.Parse throw and stops the run.
                int fileVer = int.Parse(Path.GetFileNameWithoutExtension(verInfoFile));

                // This branch only runs above DIFF_VERSION_COUNT, so at versions 2 to 100 no
                // record is removed.
                if (fileVer <= DRALEBEX.VersionInfo.ResVersion - DIFF_VERSION_COUNT)
                {
                    File.Delete(verInfoFile);
                }
            }
        }
    }

	/// <summary>
	/// 检查并修改资源信息的辅助函数
	/// </summary>
    static void CheckAndCreateDiffData()
    {
        //创建差异化更新数据
        string[] fileInfo = new string[mOldResPackList.Count];

        // One diff pack per old record. Each Check call writes its pack file and sets PackSize,
        // which goes into the line built here.
        for (int i = 0, imax = mOldResPackList.Count; i < imax; i++)
        {
            ResPack resPack = mOldResPackList[i];
            DiffInfo diffInfo = resPack.Check(mNewResPack);


            // Each line names the pack file and then its size in bytes. For example, a pack from 5
            // to 8 of 2048 bytes gives "{platform}_5_8.bytes:2048".
            fileInfo[i] = DRALEBEX.StringTools.Format("{0}_{1}_{2}.bytes:{3}",
                AssetBundleUtility.GetPlatformName(),
                diffInfo.From,
                diffInfo.To,
                diffInfo.PackSize);
        }

        string fileInfoPath = VERSION_DATA_PATH + "FileInfo.txt";
        // With no old records, as on version 1, this writes an empty file.
        File.WriteAllLines(fileInfoPath, fileInfo, Encoding.UTF8);
    }

	/// <summary>
	/// 读取以前版本的资源表，用于对比修改记录
	/// </summary>
    static void LoadOldResPack()
    {
        mOldResPackList.Clear();

        int verInfoVersion = DRALEBEX.VersionInfo.ResVersion;
        // Walks back from the previous version and stops at the first missing record, so a gap in
        // the numbering hides every older record. The bound keeps at most DIFF_VERSION_COUNT - 1
        // records.
        for (int ver = verInfoVersion - 1; ver > verInfoVersion - DIFF_VERSION_COUNT; ver--)
        {
            if (!File.Exists(VERSION_INFO_PATH + ver))
            {
                break;
            }

            ResPack resPack = new ResPack();
            // The version is not stored inside the record file; it comes from the file name.
            resPack.version = ver;

            using (var st = new DRALEBEX.StreamTool(VERSION_INFO_PATH + resPack.version, false))
            {
                resPack.Decode(st);
            }

            mOldResPackList.Add(resPack);
        }
    }

	/// <summary>
	/// 生成当前版本的资源表
	/// </summary>
    static void CreatNewResPack()
    {
        // mNewResPack is static and reused across runs, so it is cleared before each scan.
        mNewResPack.Clear();
        mNewResPack.version = DRALEBEX.VersionInfo.ResVersion;

        //列出全部已经生成的资源
        string[] paths = Directory.GetFiles(TMPRES_PATH, "*", SearchOption.AllDirectories);
        for (int i = 0; i < paths.Length; i++)
        {
            //在TmpRes目录下，所以认为所以被改动的文件都是已经处理过并且是需要更新的
            if (paths[i].EndsWith(".meta"))
            {
                continue;
            }

            // Any file that cannot be read aborts the whole run through the exception from
            // GetMD5HashFromFile.
            string md5 = GetMD5HashFromFile(paths[i]);

            MD5Record record = new MD5Record();
            // Keeps the path from "TmpRes/" onward, so ".../Assets/TmpRes/ui/a.ab" becomes
            // "TmpRes/ui/a.ab". MergePack later reopens the file relative to Application.dataPath.
            record.mFileName = paths[i].Substring(paths[i].IndexOf("TmpRes/"));
            record.mMD5 = md5;

            mNewResPack.Add(record);
        }

        //将新版本资源信息写入本地，用于下载器检查
        using (var st = new DRALEBEX.StreamTool(VERSION_INFO_PATH + DRALEBEX.VersionInfo.ResVersion, true))
        {
            st.Clear();
            mNewResPack.Encode(st);
            st.Flush();
        }
    }

	/// <summary>
	/// 获取某个文件的MD5码
	/// </summary>
    static string GetMD5HashFromFile(string fileName)
    {
        try
        {
            byte[] bytes = DRALEBEX.StreamTool.OpenRead(fileName);
            
            // Produces a 16-byte digest, which the x2 format turns into 32 lowercase hex
            // characters.
            MD5 md5 = new MD5CryptoServiceProvider();
            byte[] retVal = md5.ComputeHash(bytes);

            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < retVal.Length; i++)
            {
                sb.Append(retVal[i].ToString("x2"));
            }
            return sb.ToString();
        }
        catch (Exception ex)
        {
            // Rethrows as a plain Exception carrying only the original message, without the file
            // name or the original exception attached.
            throw new Exception("GetMD5HashFromFile() fail, error:" + ex.Message);
        }
    }
}

/// <summary>
/// 资源版本表
/// </summary>
public class MD5Record : IEquatable<MD5Record>
{
    /// <summary>
    /// 资源名（相对路径）
    /// </summary>
    public string mFileName;
    
    /// <summary>
    /// 资源的MD5码
    /// </summary>
    public string mMD5;

    /// <summary>
    /// The field order here must match Decode: name first, then MD5.
    /// </summary>
    public void Encode(DRALEBEX.StreamTool st)
    {
        var writer = st.Out;
        writer.Write(mFileName);
        writer.Write(mMD5);
    }

    public void Decode(DRALEBEX.StreamTool st)
    {
        var reader = st.In;
        mFileName = reader.ReadString();
        mMD5 = reader.ReadString();
    }

    /// <summary>
    /// Equality is by file name only, ignoring MD5. This lets Except and IndexOf in ResPack.Check
    /// pair an old and a new record for the same path even when the content changed.
    /// </summary>
    public bool Equals(MD5Record r)
    {
        return mFileName.Equals(r.mFileName);
    }


    /// <summary>
    /// Hashes the file name to stay consistent with Equals, which Except relies on.
    /// </summary>
    public override int GetHashCode()
    {
        return mFileName.GetHashCode();
    }
}

/// <summary>
/// 资源包
/// </summary>
public class ResPack : List<MD5Record>
{
    /// <summary>
    /// Not written by Encode; LoadOldResPack and CreatNewResPack set it from the file name or the
    /// current version.
    /// </summary>
    public int version;
    
    public void Encode(DRALEBEX.StreamTool st)
    {
        // Layout is an Int32 count followed by each record, which Decode reads back in the same
        // order.
        st.Out.Write(this.Count);
        for (int i = 0, imax = this.Count; i < imax; i++)
        {
            var record = this[i];
            record.Encode(st);
        }
    }

    public void Decode(DRALEBEX.StreamTool st)
    {
        int count = st.In.ReadInt32();
        this.Clear();
        for (int i = 0; i < count; i++)
        {
            MD5Record mw = new MD5Record();
            mw.Decode(st);
            this.Add(mw);
        }
    }

	/// <summary>
	/// 根据以前的资源表和新的资源表，生成差异包
	/// </summary>
    public DiffInfo Check(ResPack newPack)
    {
        DiffInfo diffInfo = new DiffInfo();
        diffInfo.From = version;
        diffInfo.To = newPack.version;
        // Old names with no match in the new list become the deleted files; old {a, b} and new {b,
        // c} give [a].
        diffInfo.mDeleteFiles = this.Except(newPack).Select(x => x.mFileName).ToList();

        List<string> filesNeedToUpdate = new List<string>();
        diffInfo.mNewFiles = filesNeedToUpdate;

        for (int i = 0, imax = newPack.Count; i < imax; i++)
        {
            MD5Record newOne = newPack[i];

            //先查找新的文件是否原来就有
            int sameIndex = this.IndexOf(newOne);

            if (sameIndex < 0)
            {
                //文件名都不一致时，说明新增了文件，需要更新
                filesNeedToUpdate.Add(newOne.mFileName);
            }
            else
            {
                //当文件名一致时，需要判断其MD5码是否一致
                MD5Record oldOne = this[sameIndex];
                // Continuing that example, c is added as a new file, and b is added only if its
                // MD5 differs.
                if (oldOne.mMD5 != newOne.mMD5)
                {
                    //只有当MD5码不一致时，说明此文件被重新制作过，需要更新
                    filesNeedToUpdate.Add(newOne.mFileName);
                }
            }
        }

        // 生成差异文件时，加密状态可能变化
        DRALEBEX.EncryptionManager.Backup();
        DRALEBEX.EncryptionManager.Encode();
        // The pack is written after EncryptionManager.Encode and before Revert.
        diffInfo.MergePack();
        DRALEBEX.EncryptionManager.Revert();

        return diffInfo;
    }
}

/// <summary>
/// 差异信息，包括两个版本间增删文件信息，文件大小等
/// </summary>
public class DiffInfo
{
    /// <summary>
    /// Versions of the old and new record; they name the pack file and its FileInfo.txt line.
    /// </summary>
    public int From;
    public int To;

    /// <summary>
    /// After MergePack the deleted entries are bare file names, while mNewFiles keeps paths
    /// relative to Application.dataPath.
    /// </summary>
    public List<string> mDeleteFiles;
    public List<string> mNewFiles;

    /// <summary>
    /// 差异化文件的大小
    /// </summary>
    public long PackSize;

    /// <summary>
    /// 将需要更新的文件一进一个文件里面
    /// </summary>
    public void MergePack()
    {
        //去掉路径信息，只保留文件名
        for (int i = 0; i < mDeleteFiles.Count; i++)
        {
            // Cut to file names because UpdateData deletes and writes files by name directly under
            // the persistent data folder.
            mDeleteFiles[i] = Path.GetFileName(mDeleteFiles[i]);
        }

        string fileName = string.Format(
            AssetBundleCheckVersion.VERSION_DATA_PATH + "{0}_{1}_{2}.bytes",
            AssetBundleUtility.GetPlatformName(), From, To);

        // One 1 KB buffer is reused for every file copy.
        byte[] bytes = new byte[1024];
        using (DRALEBEX.StreamTool st = new DRALEBEX.StreamTool(fileName, true))
        {
            //打包开始处先写要删除的文件，然后写要增加的文件
            st.WriteStrings(mDeleteFiles);

            //开始写入要增加/修改的文件
            st.Out.Write(mNewFiles.Count);
            for (int i = 0, imax = mNewFiles.Count; i < imax; i++)
            {
                string filePath = mNewFiles[i];

                using (DRALEBEX.StreamTool froms = new DRALEBEX.StreamTool(Application.dataPath + "/" + filePath, false))
                {
                    froms.Position = 0;

                    // The byte count is written before the content so UpdateData can read exactly
                    // that many bytes for each entry.
                    int length = froms.BytesAvaliable;

                    //写入文件名和文件内容，并且在解压的时候做判断，这样减少文件大小
                    string name = Path.GetFileName(filePath);

                    st.Out.Write(name);
                    st.Out.Write(length);

                    //将froms stream拷贝给st
                    froms.CopyTo(st, length, bytes);
                }
            }

            st.Flush();
        }

        FileInfo fileInfo = new FileInfo(fileName);
        // PackSize is the size of the finished file, read after the stream is flushed and closed.
        PackSize = fileInfo.Length;

    }
}
