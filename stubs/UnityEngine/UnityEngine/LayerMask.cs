// Stand-in of the Unity engine: LayerMask (the engine's default layer names).
namespace UnityEngine
{
	public struct LayerMask
	{
		// Built-in layers; the game's own layer names take the free user layers (8..31) as they are first named.
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
			"", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "" };

		int m_Mask;

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static string LayerToName(int layer)
		{
			return layer >= 0 && layer < sNames.Length ? sNames[layer] : "";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < sNames.Length; i++)
			{
				if (sNames[i].Length > 0 && sNames[i] == layerName) return i;
			}
			if (string.IsNullOrEmpty(layerName)) return -1;
			for (int i = 8; i < sNames.Length; i++)
			{
				if (sNames[i].Length == 0)
				{
					sNames[i] = layerName;
					return i;
				}
			}
			return -1;
		}

		public static int GetMask(params string[] layerNames)
		{
			int mask = 0;
			foreach (string n in layerNames)
			{
				int l = NameToLayer(n);
				if (l >= 0) mask |= 1 << l;
			}
			return mask;
		}
	}
}
