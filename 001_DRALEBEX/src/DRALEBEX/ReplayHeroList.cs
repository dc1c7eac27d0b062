/*
 * Holds the hero data to replay and reads a replay game record from a bytes file under the
 * application data path. ReadReplayGameData returns null when the file is absent. Otherwise it
 * reads mode, seed and a hero count, then decodes that many pooled ReplayHero entries.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
public class ReplayHeroList
{
    public const string FILE_PATH = "/Replay/HeroList.bytes";

    private static ReplayHeroList mCurrent;

    private List<ReplayHeroData> mReplayHeroList = new List<ReplayHeroData>();

    public static ReplayHeroList Current
    {
        get
        {
            if (mCurrent == null)
            {
                mCurrent = new ReplayHeroList();
            }

            return mCurrent;
        }

    }

    public void Clear()
    {
        mReplayHeroList.Clear();
    }

    public void AddHero(ReplayHeroData data)
    {
        mReplayHeroList.Add(data);
    }

    public void WriteHeroList()
    {
    }

    public ReplayGameData ReadReplayGameData()
    {
        string path = Application.dataPath + FILE_PATH;

        if (File.Exists(path))
        {
            ReplayGameData resData = new ReplayGameData();

            StreamTool st = new StreamTool(path, false);
            resData.GameMode = st.In.ReadInt32();
            resData.RandomSeed = st.In.ReadInt32();
            // A count of zero or less leaves the hero list empty.
            int count = st.In.ReadInt32();
            for (int i = 0; i < count; i++)
            {
                ReplayHero hero = ReplayHero.sPool.Get();
                hero.Decode(st.In);
                resData.mHeroList.Add(hero);
            }

            return resData;
        }

        return null;
    }


}
}
