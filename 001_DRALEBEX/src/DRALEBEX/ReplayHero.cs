/*
 * A hero entry that reads and writes itself in one fixed binary order. That order is entity ID,
 * hero ID, Uid, team, IsPlayer, then Name. ReplayHeroList takes instances from the shared sPool
 * and decodes one per recorded hero.
 */
using System.IO;

namespace DRALEBEX
{
public class ReplayHero : ICmdEncodable
{
    public int EntityID;            //id
    public int HeroID;              //hero id
    public ulong Uid;                  //player id
    public uint TeamID;             //team
    public string Name;             //name
    public int IsPlayer;            // replay player;

    public ReplayHero()
    {

    }

    /// <summary>
    /// Reads fields in the order Encode writes them, where IsPlayer comes before Name unlike the
    /// declarations, and always returns 0.
    /// </summary>
    public int Decode(BinaryReader In)
    {
        EntityID = In.ReadInt32();
        HeroID = In.ReadInt32();
        Uid = In.ReadUInt64();
        TeamID = In.ReadUInt32();
        IsPlayer = In.ReadInt32();
        this.Name = In.ReadString();

        return 0;
    }

    public void Encode(BinaryWriter Out)
    {
        Out.Write(EntityID);
        Out.Write(HeroID);
        Out.Write(Uid);
        Out.Write(TeamID);
        Out.Write(IsPlayer);
        Out.Write(this.Name);
    }

    public static readonly XPool<ReplayHero> sPool = new XPool<ReplayHero>();
}
}
