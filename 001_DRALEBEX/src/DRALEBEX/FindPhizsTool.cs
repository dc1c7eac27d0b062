/*
 * Finds phiz codes in a string. Each match becomes a pooled object that holds the index of a '%'
 * and the three-character code starting there. A match is kept only when TBL.X_Phizs lists that
 * code as an id. Split scans left to right and jumps past each matched code. Get and Release move
 * objects out of and back into one static XPool, and mInPool blocks a second return.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX {
internal class FindPhizsTool {
    public int idx;
    public string mark;

    bool mInPool;
	
	public void Release() {
        // A second Release on the same object returns here, so the pool never holds it twice.
        if (mInPool) {
            return;
        }
        mInPool = true;

        idx = 0;
        mark = default(string);
        sPool.Put(this);
	}

    static XPool<FindPhizsTool> sPool = new XPool<FindPhizsTool>();
    public static FindPhizsTool Get() {
        var tool = sPool.Get();
        tool.idx = 0;
        tool.mark = string.Empty;
        tool.mInPool = false;
        return tool;
    }

    /// <summary>
    /// tmp is reused across calls. Index 0 stays '%', and indices 1 and 2 are overwritten each
    /// time. The caller must ensure that i + 2 is inside str.
    /// </summary>
    public FindPhizsTool Init(string str, int i, char[] tmp) {
        idx = i;
        tmp[1] = str[i+1];
        tmp[2] = str[i+2];
        mark = new string(tmp);
        return this;
    }

    public static List<FindPhizsTool> Split(string str) {
        var lst = new List<FindPhizsTool>();
        char[] tmp = { '%', '0', '0' };
        // Stopping at Length - 2 keeps i + 2 in range. For example, "a%12b" has length 5, so i
        // runs from 0 to 2, and at i = 1 the mark is "%12".
        for (int i = 0; i < str.Length-2; ++i) {
            if (str[i] == '%') {
                var tool = FindPhizsTool.Get();
                tool.Init(str, i, tmp);
                if (hasPhizsById(tool.mark)) {
                    lst.Add(tool);
                    // Together with ++i, this moves past the matched code. An unmatched '%'
                    // advances only one character, so "%%12" tests "%%1" and then "%12".
                    i += 2;
                }
            }
        }
        return lst;
    }

    /// <summary>
    /// This is a linear search of the table list using exact, case-sensitive string equality.
    /// </summary>
    public static bool hasPhizsById(string id) {
        var lst = TBL.X_Phizs.Data.list;
        for (int i = 0, imax = lst.Count; i < imax; ++i) {
            var data = lst[i];
            if (data.id == id) {
                return true;
            }
        }
        return false;
    }
}
}
