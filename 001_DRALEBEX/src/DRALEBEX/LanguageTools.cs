/*
 * Stores a single-byte language choice in LanguageConfig.bytes. The file lives in the project's
 * TmpRes folder under the Windows and macOS editors, and under DirTool.PersistantPath on every
 * other platform, including built players.
 */
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
public class LanguageTools 
{
    public const int CHN = 1;
    public const int EN = 2;

    static string Path
    {
        get
        {
            //END工具 记录配置路径
            // end 操作前置原因 windows没有对应前置目录
            string path = string.Empty;
            // Path is worked out again on every access, so editor and device builds each use their
            // own file without any setup.
            switch (Application.platform)
            {
                case RuntimePlatform.WindowsEditor:     //BEGIN_OR_END
                case RuntimePlatform.OSXEditor:         //BEGIN_OR_END
                    path = Application.dataPath + "/TmpRes/LanguageConfig.bytes";
                    break;
                default:
                    path = DirTool.PersistantPath + "/LanguageConfig.bytes";
                    break;
            }
            return path;
        }
    }

    public static void WriteLanguageConfig(byte type)
    {
        using (StreamTool Stream = new StreamTool(Path, true))
        {
            // The file holds exactly one byte, and ReadLanguageConfig reads it back with ReadByte.
            Stream.Out.Write(type);
            Stream.Out.Flush();
        }
    }

    public static void ReadLanguageConfig()
    {
        string path = Path; 

        // If the file does not exist yet, nothing is read.
        if (File.Exists(path))
        {
            using (StreamTool Stream = new StreamTool(path, false))
            { 
                byte type = Stream.In.ReadByte();
            }
        }
    }
}
}
