/*
 * Holds lists of Quadrangle shapes keyed by a group name and serialises them to and from a binary
 * stream. Lookups first map a resource name to its group through SkillResNameTool.GetGroupName and
 * return null when the group is absent. The format is an entry count, then for each entry the key
 * string, a shape count and each shape's own encoding. Decode clears existing data first, and
 * Encode writes entries in the order the dictionary's list gives. LoadShieldData reads this format
 * from the encrypted ShieldData.bytes under DirTool.PersistantPath.
 */
using System.Collections.Generic;
using System.IO;

namespace DRALEBEX
{
	public class KShieldData
	{
		XDictionary<string, List<Quadrangle>> mShieldData = new XDictionary<string, List<Quadrangle>>();

		public KShieldData()
		{
			
		}

		
		public IList<Quadrangle> GetShieldData(string res)
		{
			res = SkillResNameTool.GetGroupName(res);
            string key = res;
			List<Quadrangle> val;
			if (mShieldData.TryGetValue(key, out val))
			{
				return val;
			}

			return null;
		}

		public void Decode(BinaryReader In)
		{
			mShieldData.Clear();

			int Count = In.ReadInt32();
			for (int i = 0; i < Count; i++)
			{
				string key = In.ReadString();
				List<Quadrangle> value = new List<Quadrangle>();
				int ValueCount = In.ReadInt32();
				for(int j = 0; j < ValueCount; j++)
				{
					Quadrangle quad = new Quadrangle();
					quad.Decode(In);
					value.Add(quad);
				}
				mShieldData.Add(key, value);
			}
		}

		public void Encode(BinaryWriter Out)
		{
			XList<KeyValuePair<string, List<Quadrangle>>> list = mShieldData.GetList();

			Out.Write(list.Count);
			for (int i = 0, count = list.Count; i < count; i++)
			{
				KeyValuePair<string, List<Quadrangle>> one = list[i];
				Out.Write(one.Key);

				List<Quadrangle> val = one.Value;
				Out.Write(val.Count);
				for (int j = 0, countj = val.Count; j < countj; j++)
				{
					val[j].Encode(Out);
				}
			}
		}

		public static KShieldData LoadShieldData()
		{
			KShieldData shieldData = new KShieldData();

			string path = DirTool.PersistantPath + "/" + "ShieldData.bytes";
            byte[] buf = Encryption.DecodeFile(path);
			using (StreamTool stream = new StreamTool(buf))
			{
				BinaryReader In = stream.In;
				shieldData.Decode(In);
				stream.Flush();
			}
			
			return shieldData;
		}
	}
}
