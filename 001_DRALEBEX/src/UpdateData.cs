/*
 * Applies an update pack in the format DiffInfo.MergePack writes. It deletes the listed files,
 * then writes each contained file by name directly under Application.persistentDataPath, skipping
 * any path that resolves outside that folder. The given stream is taken over and disposed after
 * the last entry is written.
 */
using System.Security.Cryptography;
using System.Collections.Generic;
using System.IO;
using DRALEBEX;
using UnityEngine;

public class UpdateData
{
    StreamTool mFileDatas;
    List<string> mDeleteFiles = new List<string>();

    public static void UnpackAndSaveToLocalPath(StreamTool st)
    {
        var ud = new UpdateData();

        // Rewinds before reading, so the stream may be handed over at any position.
        st.Position = 0;
        st.ReadStrings(ud.mDeleteFiles);

        ud.mFileDatas = st;
        ud.UnpackToLocalPath();
    }

    /// <summary>
    /// 将数据写回本地
    /// </summary>
    private void UnpackToLocalPath()
    {
        if (mFileDatas == null)
        {
            return;
        }

        string typePath = Application.persistentDataPath;

        //要删除的文件直接删掉，一般是由于Asset目录下有文件移动操作，造成少更新文件
        for (int i = 0, imax = mDeleteFiles.Count; i < imax; i++)
        {
            string deletePath = mDeleteFiles[i];
            string fullDeletePath = string.Format("{0}/{1}", typePath, deletePath);

            if (IsInsideFolder(typePath, fullDeletePath) && File.Exists(fullDeletePath))
            {
                File.Delete(fullDeletePath);
            }
        }
        
        var reader = mFileDatas.In;
        int totalFile = reader.ReadInt32();
        
        // The 25 KB buffer grows to the largest entry and is reused, so only the first length
        // bytes belong to the current file.
        var bytes = new byte[1024 * 25];
        for (int i = 0; i < totalFile; i++)
        {
            string fileName = reader.ReadString();
            int length = reader.ReadInt32();

            if (length > bytes.Length)
            {
                System.Array.Resize(ref bytes, length);
            }

            // Each entry is read before the path check, so a skipped file's bytes are still
            // consumed and the next header stays aligned.
            reader.Read(bytes, 0, length);

            string outPath = string.Format("{0}/{1}", typePath, fileName);
            if (!IsInsideFolder(typePath, outPath))
            {
                continue;
            }

            using (var sw = new StreamTool(outPath, true))
            {
                sw.Clear();
                sw.Out.Write(bytes, 0, length);
                sw.Flush();
            }
            
            if(fileName.Equals("LuaPackage.bytes"))
            {
                MergeLogic.Record.UnpackLuaFiles(bytes);
            }
        }

        if (mFileDatas != null)
        {
            mFileDatas.Dispose();
            mFileDatas = null;
        }
    }

    private static bool IsInsideFolder(string basePath, string fullPath)
    {
        // The added separator keeps a sibling such as "/data2" from passing for base "/data".
        // GetFullPath resolves "..", so "/data/../x" becomes "/x" and is rejected.
        string root = Path.GetFullPath(basePath).TrimEnd('/', '\\') + Path.DirectorySeparatorChar;
        return Path.GetFullPath(fullPath).StartsWith(root, System.StringComparison.Ordinal);
    }
}
