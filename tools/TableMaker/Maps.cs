using System.Collections.Generic;
using System.IO;
using DRALEBEX;

/// <summary>
/// The battle maps' grids that MapConfigData.LoadMapConfig reads from the persistent path
/// (MapName.bytes), written by the game's own MapInfo.SaveToFile, then Encryption.EncodeFile:
/// Map05, the map GameConfig.GetMapName gives the single hero mode (the training map) and any
/// mode it does not name, and Map01, the one it gives mode 2 (the quick match's random fight);
/// each a square of cells of MapInfo.BOX_SIZE around the origin, all walkable. Beside each, the
/// map's collider file that KPhys.BuildStaticGrid reads (MapName_Colliders.bytes, as
/// MapColliderInfo.GetColliders2 lays it out): no colliders, and the spawn points of the map's
/// scene (BornPosInfo: three a side, facing each other across the middle); and its height map that
/// MapHypsogramManager.CreateMapHypsogramInfo reads (MapHypsogram_MapName.bytes: a one-height palette,
/// the square's corners, its points at MapHypsogramManager.PointInterval, all flat at height 0).
/// </summary>
public static class Maps
{
	private const int Cells = 50;

	public static void Write(string work, List<string> packed)
	{
		Write(work, packed, "Map05");
		Write(work, packed, "Map01");
	}

	static void Write(string work, List<string> packed, string name)
	{
		MapInfo map = new MapInfo();
		map.mapName = name;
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

		BornPosInfo born = new BornPosInfo();
		for (int i = -1; i <= 1; i++)
		{
			born.teamA0.Add(Spawn(i * 3, -5, 0));
			born.teamB0.Add(Spawn(i * 3, 5, 180));
		}
		string colliders = Path.Combine(work, map.mapName + "_Colliders.bytes");
		using (StreamTool st = new StreamTool(colliders, true))
		{
			st.Clear();
			st.Out.Write(0);
			st.Out.Write(0);
			born.Encode(st.Out);
			st.Out.Write(0);
			st.Flush();
		}
		Encryption.EncodeFile(colliders);
		packed.Add(colliders);

		string heights = Path.Combine(work, "MapHypsogram_" + map.mapName + ".bytes");
		int points = (int)(map.maxPoint.x - map.minPoint.x) * 2 + 1;
		using (StreamTool st = new StreamTool(heights, true))
		{
			st.Clear();
			st.Out.Write((ushort)1);
			Fix.WriteFixed(st.Out, LFixed.zero);
			foreach (Vec3 corner in new Vec3[] { map.minPoint, map.maxPoint })
			{
				Fix.WriteFixed(st.Out, corner.x);
				Fix.WriteFixed(st.Out, corner.y);
				Fix.WriteFixed(st.Out, corner.z);
			}
			st.Out.Write(points);
			st.Out.Write(points);
			st.Out.Write(LFixed.zero.L);
			st.Out.Write(new byte[points * points]);
			st.Flush();
		}
		Encryption.EncodeFile(heights);
		packed.Add(heights);
	}

	static BornPosInfo.TransformData Spawn(int x, int z, short angle)
	{
		BornPosInfo.TransformData t = new BornPosInfo.TransformData();
		t.Pos = new Vec3(x, 0, z);
		t.Angle = angle;
		return t;
	}
}
