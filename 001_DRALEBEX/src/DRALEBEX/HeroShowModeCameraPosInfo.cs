/*
 * Loads a hero's show-mode camera position data from a file and caches it in a static map by hero
 * name, so a successful read is not repeated.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
public class HeroShowModeCameraPosInfo
{
    private static string mAtPath = string.Empty;
    private static Dictionary<string, Dictionary<string, StateEnum.CameraForShowModePosInfo>> sMap = new Dictionary<string, Dictionary<string, StateEnum.CameraForShowModePosInfo>>();

    public static Dictionary<string, StateEnum.CameraForShowModePosInfo> GetInfo(string heroName)
    {
        if (sMap.ContainsKey(heroName))
        {
            Dictionary<string, StateEnum.CameraForShowModePosInfo> info = sMap[heroName];
            return info;
        }

        // The file is "<heroName>.at" under DirTool.PersistantPath. When it is missing, null is
        // returned and nothing is cached, so the next call checks the disk again.
        mAtPath = string.Format("{0}/{1}.at", DirTool.PersistantPath, heroName);
        if (System.IO.File.Exists(mAtPath))
        {
            Dictionary<string, StateEnum.CameraForShowModePosInfo> resInfo = SerializeTool.ReadData<Dictionary<string, StateEnum.CameraForShowModePosInfo>>(mAtPath);
            sMap.Add(heroName, resInfo);
            return resInfo;
        }
        return null;
    }
}
}
