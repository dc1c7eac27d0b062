using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// The strings that kernel and view share during one battle: made when the battle's kernel
    /// scene is built, dropped when the view scene shuts down.
    /// </summary>
    public static class KVStringMap
    {
        private static Dictionary<int, string> sMap;

        public static void Create()
        {
            sMap = new Dictionary<int, string>();
        }

        public static void CleanUp()
        {
            if (sMap != null)
            {
                sMap.Clear();
                sMap = null;
            }
        }
    }
}
