/*
 * Caches a short name for each path: the part SubStrAt returns for "/", with a trailing "_h" cut
 * off through BeforeAt when the path ends in it. The dictionary is created on first use, and each
 * path is computed only once.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    public class PathSubStrManager
    {
        const string op = "/";
        Dictionary<string, string> dic;

        public PathSubStrManager()
        {
        }

        public string GetSubName(string path)
        {
            if (dic == null)
            {
                dic = new Dictionary<string, string>();
            }

            if (!dic.ContainsKey(path))
            {
                if (path.EndsWith("_h"))
                {
                    dic.Add(path, path.SubStrAt(op).BeforeAt("_h"));
                }
                else
                {
                    dic.Add(path, path.SubStrAt(op));
                }
            }
            return dic[path];
        }
    }
}
