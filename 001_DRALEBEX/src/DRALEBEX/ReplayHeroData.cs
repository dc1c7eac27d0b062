using UnityEngine;

namespace DRALEBEX
{
/// <summary>
/// Same fields as ReplayHero, but with no Encode or Decode of its own.
/// </summary>
public class ReplayHeroData
{
    public int EntityID;            //id
    public int HeroID;              //hero id
    public uint TeamID;          //team
    public string Name;             //name
    public ulong UID;               //player id
    public int IsPlayer;
}
}
