using System.Collections.Generic;
using System.IO;
using DRALEBEX;

/// <summary>
/// The battle map's grid that MapConfigData.LoadMapConfig reads from the persistent path
/// (MapName.bytes), written by the game's own MapInfo.SaveToFile, then Encryption.EncodeFile:
/// Map05, the map GameConfig.GetMapName gives the single hero mode (the training map) and any
/// mode it does not name; a square of cells of MapInfo.BOX_SIZE around the origin, all walkable.
/// </summary>
public static class Maps
{
	private const int Cells = 50;

	public static void Write(string work, List<string> packed)
	{
		MapInfo map = new MapInfo();
		map.mapName = "Map05";
		map.nCols = Cells;
		map.nRows = Cells;
		LFixed half = MapInfo.BOX_SIZE * Cells / 2;
		map.minPoint = new Vec3(-half, LFixed.zero, -half);
		map.maxPoint = new Vec3(half, LFixed.zero, half);
		for (int i = 0; i < Cells * Cells; i++)
			map.mList.Add(new MapInfo.Record(map, i));
		string file = Path.Combine(work, map.mapName + ".bytes");
		map.SaveToFile(file);
		Encryption.EncodeFile(file);
		packed.Add(file);
		System.Console.WriteLine("map " + Path.GetFileName(file));
	}
}
