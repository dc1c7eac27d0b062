/*
 * Supplies Lua paths. The resource prefix depends on whether the current UI mode is the Steam UI.
 * The script root is the project's data folder when LOCAL_TEST is set, and the persistent path
 * otherwise.
 */
namespace DRALEBEX
{
    using UnityEngine;

    public class LuaConfig
    {
        public static string RES_PREFIX
        {
            get
            {
                if (InputHelper.GetCurrentUIMode() == PlatFormUI.eSteamUI)
                {
                    return "SteamUI/LuaModules";
                }
                else
                {
                    return "UI/LuaModules";
                }                
            }
        }
        public static string SCRIPT_PREFIX
        {
            get
            {
                if (LOCAL_TEST)
                {
                    return UnityEngine.Application.dataPath + "/uLua/Lua";
                }
                else
                {
                    return DirTool.PersistantPath + "/Lua";
                }
            }
        }
        public static bool LOCAL_TEST = false;
        public static bool LuaEnabled = true;
        /// <summary>
        /// Computed once during static initialization, when LOCAL_TEST still holds its initial
        /// false, so it is based on the persistent path and does not follow later changes to
        /// LOCAL_TEST.
        /// </summary>
        public static readonly string LUA_ENTRANCE_PATH = SCRIPT_PREFIX + "/Module/LuaEnt.lua";
        public static bool OPEN_LUA_TEST = false;
    }
}
