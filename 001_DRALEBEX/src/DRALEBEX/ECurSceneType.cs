/*
 * Defines the scene and mode codes as plain int constants, stored by DataGlobal in fields such as
 * CurSceneName and CurSceneModeType, and maps each code back to its constant's name.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 模式
    /// </summary>
    public class ECurSceneType
    {
        public const int ACCOUNT_SCENE = -1;
        /// <summary>
        /// 登录场景
        /// </summary>
        public const int LOGINT_SCENE = 0;
        /// <summary>
        /// 主场景
        /// </summary>
        public const int MAIN_SCENE = 1;
        /// <summary>
        /// 战斗场景
        /// </summary>
        public const int BATTLE = 2;

        public const int BATTLE_OVER = 3;

        /// <summary>
        /// Returns the constant's own name for the five known codes, so 2 gives "BATTLE", and
        /// returns an empty string for any other value such as 4.
        /// </summary>
        public static string GetTypeName(int type)
        {
            switch (type)
            {
                case LOGINT_SCENE:
                    return "LOGINT_SCENE";
                case MAIN_SCENE:
                    return "MAIN_SCENE";
                case BATTLE:
                    return "BATTLE";
                case BATTLE_OVER:
                    return "BATTLE_OVER";
                case ACCOUNT_SCENE:
                    return "ACCOUNT_SCENE";
                default:
                    return string.Empty;
            }
        }
    }
}
