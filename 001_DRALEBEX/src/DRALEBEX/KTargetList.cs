/*
 * Holds target search results. KTargetResult carries one found target's angle, ID, position,
 * model, type score and distance. KTargetList keeps candidates in three parallel lists filled by
 * Append and picks either the nearest candidate or the lowest-HP one, with HP ties broken by
 * distance.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX{
public struct KTargetResult : IEquatable<KTargetResult>
{
    public short angle;
    public int targetID;
    public Vec3 targetPos;
    public KernalEntityModel GM;
    public int TypeScore;
    public LFixed Distance;

    /// <summary>
    /// Lets callers test a result directly; a targetID of -1 converts to false.
    /// </summary>
    public static implicit operator bool(KTargetResult r)
    {
        return r.targetID >= 0;
    }

    public bool Equals(KTargetResult other)
    {
        return false;
    }
}


public class KTargetList
{
    /// <summary>
    /// These three lists are parallel: index i refers to the same candidate in each. Append and
    /// Clear keep them aligned.
    /// </summary>
    public List<KernalEntity> mList = new List<KernalEntity>();
    public List<LFixed> mDis = new List<LFixed>();
    public List<LFixed> mHps = new List<LFixed>();

    /// <summary>
    /// Reused scratch list; GetMinHp empties it before returning.
    /// </summary>
    private List<int> mCachedSameIndex = new List<int>();//临时变量

    public KTargetList()
    {
    }

    /// <summary>
    /// The strict comparison keeps the first minimum on ties; an empty list returns null.
    /// </summary>
    public KernalEntity GetMinDis()
    {
        if (mList.Count == 0)
            return null;
        LFixed minDis = mDis[0];
        KernalEntity ent = mList[0];
        for (int i = 1; i < mList.Count; i++)
        {
            if (mDis[i] < minDis)
            {
                minDis = mDis[i];
                ent = mList[i];
            }
        }
        return ent;
    }

    public KernalEntity GetMinHp()
    {
        if (mList.Count == 0)
            return null;

        LFixed minHp = mHps[0];
        KernalEntity ent = mList[0];

        int minIndex = 0;
        for (int i = 1; i < mList.Count; i++)
        {
            if (mHps[i] < minHp)
            {
                minHp = mHps[i];
                ent = mList[i];
                minIndex = i;
            }
        }

        // Collects the other indices with the same minimum HP. For HPs [5, 3, 3] and distances [1,
        // 4, 2], the minimum index is 1, ties gives [2, 1], and index 2 wins with distance 2.
        for (int i = 0; i < mHps.Count; i++)
        {
            if (i != minIndex && mHps[i] == minHp)
            {
                mCachedSameIndex.Add(i);
            }
        }

        if (mCachedSameIndex.Count > 0)
        {
            int firstIndex = mCachedSameIndex[0];
            LFixed tmpMinDis = mDis[firstIndex];
            ent = mList[firstIndex];

            mCachedSameIndex.Add(minIndex);

            for (int i = 1; i < mCachedSameIndex.Count; i++)
            {
                int tmpIndex = mCachedSameIndex[i];
                LFixed tmpDis = mDis[tmpIndex];
                if (tmpDis < tmpMinDis)
                {
                    tmpMinDis = tmpDis;
                    ent = mList[tmpIndex];
                }
            }
        }

        mCachedSameIndex.Clear();

        return ent;
    }

    public void Clear()
    {
        mList.Clear();
        mDis.Clear();
        mHps.Clear();
    }

    public bool HasResult
    {
        get { return mList.Count > 0; }
    }

    public void Append(KernalEntity ge, LFixed dis, LFixed hp)
    {
        mList.Add(ge);
        mDis.Add(dis);
        mHps.Add(hp);
    }
}
}
