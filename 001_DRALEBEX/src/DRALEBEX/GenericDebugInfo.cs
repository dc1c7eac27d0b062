using System.Collections.Generic;
using System.Text;

namespace DRALEBEX
{
    /// <summary>
    /// Debug text of a list: each item's text, separated by the given separator.
    /// </summary>
    public static class GenericDebugInfo
    {
        public static string DebugString<T>(List<T> list, string separator)
        {
            if (list == null)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            for (int i = 0, count = list.Count; i < count; i++)
            {
                if (i > 0)
                {
                    sb.Append(separator);
                }
                sb.Append(list[i]);
            }
            return sb.ToString();
        }
    }
}
