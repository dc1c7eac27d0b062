using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// The game's folders, on the engine's application paths, and the path map that GameLogic
    /// reads from the persistent folder.
    /// </summary>
    public static class DirTool
    {
        public static readonly Dictionary<string, string> PathMap = new Dictionary<string, string>();

        public static string PersistantPath
        {
            get { return Application.persistentDataPath; }
        }

        public static string StreamingPath
        {
            get { return Application.streamingAssetsPath; }
        }
    }
}
