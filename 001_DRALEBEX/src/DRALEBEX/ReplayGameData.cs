/*
 * Holds a replay's game mode, random seed and decoded heroes.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
/// <summary>
/// 留个口子 direction有需要用到play
/// </summary>
public class ReplayGameData
{
    public int GameMode;
    public int RandomSeed;
    public List<ReplayHero> mHeroList = new List<ReplayHero>();
}
}
