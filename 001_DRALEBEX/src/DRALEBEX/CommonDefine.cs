/*
 * Holds a battle map's spawn, gate, barrier, building and cliff layout in a binary form, plus a
 * table of colliders per resource name, buff type ids with their grouping lists, and an AI flag
 * holder. BornPosInfo is filled from scene objects by CopyFrom, which turns Transforms and
 * BoxColliders into TransformData and MapColliderInfo records. It is then written with Encode and
 * read back with Decode. Encode and Decode walk the members in one fixed order, with each list
 * prefixed by its Int32 count, so the two must be changed together. CollisionConfig stores
 * collider lists keyed by resource name with the same count-prefixed layout, and E_BuffType
 * classes a buff config as positive, negative or other from table fields and its fixed lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using UnityEngine;



namespace DRALEBEX
{
	/// <summary>
	/// Map layout record for one battle scene. CopyFrom and Decode refill the same object in place,
	/// and each clears a list before filling it.
	/// </summary>
	public class BornPosInfo : IEncodable
	{
		/// <summary>
		/// Bounds written and read right after DynamicGates through StreamExt's XZ helpers.
		/// CopyFrom does not set them, so they come only from Decode or direct assignment.
		/// </summary>
		public Vec3 Min;	public Vec3 Max;
		/// <summary>
		/// Ground position and yaw of one point. Only the raw x and z fixed-point values and the
		/// angle are serialized; y is not written, so after Decode it keeps whatever the field held
		/// before.
		/// </summary>
		public class TransformData : IEncodable
		{
			public Vec3 Pos;
			public short Angle;

			/// <summary>
			/// Reads 18 bytes in the order Encode writes them: two Int64 raw values for x and z,
			/// then an Int16 angle.
			/// </summary>
			public void Decode(BinaryReader In)
			{
                Pos.x.L = In.ReadInt64();
                Pos.z.L = In.ReadInt64();
                Angle = In.ReadInt16();
			}

			public void Encode(BinaryWriter Out)
			{
                Out.Write(Pos.x.L);
                Out.Write(Pos.z.L);
                Out.Write(Angle);
			}

			/// <summary>
			/// Captures a scene Transform: the world position through Vec3's conversion from the
			/// Unity vector, and the yaw from eulerAngles.y. The cast to short truncates the float
			/// before ClampAngle, so a yaw of 270.9 becomes 270.
			/// </summary>
			static public TransformData Make(Transform t)
			{
				TransformData d = new TransformData();
				d.Pos = t.position;
				d.Angle = ShortExt.ClampAngle((short)t.eulerAngles.y);
				return d;
			}
		}
		/// <summary>
		/// Per-team point lists. GetResurgencePoint reads only the index 0 pair, indexed by the
		/// hero's team slot.
		/// </summary>
		public List<TransformData> teamA0 = new List<TransformData>();
		public List<TransformData> teamB0 = new List<TransformData>();

		public List<TransformData> teamA1 = new List<TransformData>();
		public List<TransformData> teamB1 = new List<TransformData>();

		public List<TransformData> teamA2 = new List<TransformData>();
		public List<TransformData> teamB2 = new List<TransformData>();

		/// <summary>
		/// Gate colliders, each built from a BoxCollider found under the scene objects given to
		/// CopyFrom.
		/// </summary>
		public List<MapColliderInfo> GateAList = new List<MapColliderInfo>();
		public List<MapColliderInfo> GateBList = new List<MapColliderInfo>();

		public List<TransformData> BastionBornA = new List<TransformData>();
		public List<TransformData> BastionBornB = new List<TransformData>();
		public List<TransformData> PowerPoint = new List<TransformData>();
		public List<TransformData> BossBorn = new List<TransformData>();

		public List<MapColliderInfo> TeamABarrier = new List<MapColliderInfo>();
		public List<MapColliderInfo> TeamBBarrier = new List<MapColliderInfo>();

		public List<MapColliderInfo> SupplyBornA = new List<MapColliderInfo>();
		public List<MapColliderInfo> SupplyBornB = new List<MapColliderInfo>();

		/// <summary>
		/// Each inner list is a group of ints, serialized as a count followed by the values.
		/// CopyFrom never fills it, so it is set only by Decode or by other code.
		/// </summary>
		public List<List<int>> AutoGates = new List<List<int>>();

		public BuffLogicData.List BuffLogicList = new BuffLogicData.List();

		public List<TransformData> OccupyPoints = new List<TransformData>();
		public List<TransformData> GemStonePoints = new List<TransformData>();


		/// <summary>
		/// Building corner rectangles grouped by building UniID. GetBuildingData fills it, and
		/// Decode fills it when bytes remain.
		/// </summary>
		public VBuildingConfigDataMap BuildingData = new VBuildingConfigDataMap();

		public CliffDataList CliffData = new CliffDataList();


		/// <summary>
		/// Groups of gate colliders, serialized as a count of groups followed by each group's count
		/// and records. CopyFrom leaves it untouched.
		/// </summary>
		public List<List<MapColliderInfo>> DynamicGates = new List<List<MapColliderInfo>>();


		/// <summary>
		/// Optional. Encode writes a bool before it so that Decode can tell a null rectangle from a
		/// present one.
		/// </summary>
		public Quadrangle CarRect;

		public BornPosInfo()
		{
		}

		/// <summary>
		/// Looks the hero up in VMConfig.HeroInfo by entity id, then picks that hero's slot in
		/// teamA0 or teamB0. For a record with IsTeamA false and TeamIdx 2, it returns teamB0[2]. A
		/// TeamIdx past the end of the list makes the List indexer throw.
		/// </summary>
		public TransformData GetResurgencePoint(int heroEntityID)
		{
			MatchHeroInfo vec = VMConfig.HeroInfo;
			MatchHeroInfo.Record record = vec.VecRecord[heroEntityID];
			int teamIdx = record.TeamIdx;
			bool isTeamA = record.IsTeamA;
			if (isTeamA)
			{
				return teamA0[teamIdx];
			}
			else
			{
				return teamB0[teamIdx];
			}
		}

		/// <summary>
		/// A buff area: its x/z position, instance id, refresh time, a full-HP check flag and the
		/// buff ids it applies.
		/// </summary>
		public class BuffLogicData : IEncodable
		{
			public List<int> mBuffID = new List<int>();
			public int instID;
			public LFixed x;
			public LFixed z;
			public LFixed refreshTime;
			public bool CheckHpFull;

			/// <summary>
			/// Count-prefixed list of BuffLogicData. Decode clears it first, so reading into a used
			/// list replaces its contents instead of appending.
			/// </summary>
			public class List : System.Collections.Generic.List<BuffLogicData>, IEncodable
			{
				public List()
				{
				}
				/// <summary>
				/// Reads a count, then that many records, so a count of zero leaves the list empty.
				/// </summary>
				public void Decode(BinaryReader In)
				{
					this.Clear();
					int num = In.ReadInt32();
					for (int i = 0; i < num; i++)
					{
						BuffLogicData instance = new BuffLogicData();
						instance.Decode(In);
						this.Add(instance);
					}
				}

				public void Encode(BinaryWriter Out)
				{
					Out.Write(this.Count);
					for(int i = 0, count = this.Count; i < count; ++i)
					{
						BuffLogicData element = this[i];
                        element.Encode(Out);
					}
				}
			}

			/// <summary>
			/// The field order here (x, z, instID, refreshTime, CheckHpFull, buff count, buff ids)
			/// must match Decode exactly. A record with two buff ids takes 8+8+4+8+1+4+2*4 = 41
			/// bytes.
			/// </summary>
			public void Encode(BinaryWriter Out)
			{
                Out.Write(x.L);
                Out.Write(z.L);
                Out.Write(instID);
                Out.Write(refreshTime.L);
                Out.Write(CheckHpFull);
                Out.Write(mBuffID.Count);
                for (int i = 0, count = mBuffID.Count; i < count; ++i)
				{
					int element = mBuffID[i];
                    Out.Write(element);
				}
			}

			/// <summary>
			/// mBuffID is cleared after the count is read, so a reused instance ends with just the
			/// decoded ids.
			/// </summary>
			public void Decode(BinaryReader In)
			{
                x.L = In.ReadInt64();
                z.L = In.ReadInt64();
                instID = In.ReadInt32();
                refreshTime.L = In.ReadInt64();
                CheckHpFull = In.ReadBoolean();
				int num = In.ReadInt32();
				mBuffID.Clear();
				for (int i = 0; i < num; i++)
				{
					int item = In.ReadInt32();
					mBuffID.Add(item);
				}
			}
		}

		/// <summary>
		/// Reads the instance held by KernalCache on every access.
		/// </summary>
		static public BornPosInfo Current
		{
			get { return KernalCache.Instance.BornPosData; }
		}

		/// <summary>
		/// Rebuilds the layout from a BornPos scene component. Only the sixteen point and collider
		/// lists plus the building and cliff data are refreshed. CarRect, Min, Max, DynamicGates,
		/// AutoGates, BuffLogicList, OccupyPoints and GemStonePoints keep their previous values.
		/// </summary>
		public void CopyFrom(BornPos bp)
		{
			MakeList(bp.teamA0, teamA0);
			MakeList(bp.teamB0, teamB0);
			MakeList(bp.teamA1, teamA1);
			MakeList(bp.teamB1, teamB1);
			MakeList(bp.teamA2, teamA2);
			MakeList(bp.teamB2, teamB2);
			MakeList(bp.GateAList, GateAList);
			MakeList(bp.GateBList, GateBList);
			MakeList(bp.BastionBornA, BastionBornA);
			MakeList(bp.BastionBornB, BastionBornB);
			MakeList(bp.PowerPoint, PowerPoint);
			MakeList(bp.BossBorn, BossBorn);
			MakeList(bp.TeamABarrier, TeamABarrier);
			MakeList(bp.TeamBBarrier, TeamBBarrier);
			MakeList(bp.SupplyBornA, SupplyBornA);
			MakeList(bp.SupplyBornB, SupplyBornB);
			GetBuildingData(bp);
			GetCliffData(bp);
		}

		/// <summary>
		/// Turns each active cliff unit into a CliffUnitData computed from its box and center. Null
		/// entries are skipped, as are units whose own GameObject is inactive (activeSelf ignores
		/// parents). A null or empty array leaves CliffData empty.
		/// </summary>
		void GetCliffData(BornPos bp)
		{
			CliffData.Clear();
			VCliffUnit[] cliffInfo = bp.CliffInfo;
			if (cliffInfo != null && cliffInfo.Length > 0)
			{
				for (int i = 0, count = cliffInfo.Length; i < count; ++i)
				{
					VCliffUnit element = cliffInfo[i];
					if (null == element)
					{
						continue;
					}
					if (!element.gameObject.activeSelf)
					{
						continue;
					}
					CliffUnitData cud = new CliffUnitData();
					CliffUnitDataExt.Calculate(cud, element.box, element.center);
					CliffData.Add(cud);
				}
			}
		}

		/// <summary>
		/// For each building with a positive UniID, converts every non-null BoxCollider into four
		/// corner points through KRectInfo and stores them under that UniID. Null buildings and any
		/// UniID of zero or below are skipped, so a building with UniID 0 contributes nothing.
		/// </summary>
		void GetBuildingData(BornPos bp)
		{
			BuildingData.Clear();
			var map = BuildingData.mMap;
			var vec = bp.BuildingInfo;
			for (int i = 0, count = vec.Count; i < count; ++i)
			{
				VBuildingCtrl element = vec[i];
				if (null == element)
				{
					continue;
				}
				if (0 >= element.UniID)
				{
					continue;
				}
				VBuildingConfigDataList L = BuildingData.MakeList(element.UniID);
				BoxCollider[] vec1 = element.vecCollider;
				for (int j = 0, count1 = vec1.Length; j < count1; ++j)
				{
					BoxCollider element1 = vec1[j];
					if (null == element1)
					{
						continue;
					}
					MapColliderInfo mci = MapColliderInfo.Make(element1);
					VBuildingConfigData R = new VBuildingConfigData();
					{
						// The collider's position, yaw and scale are loaded into the logic
						// transform before CalculatePointsStatic. That call computes the corners a
						// to d, which are copied out below.
						KRectInfo krec = new KRectInfo();
						krec.mLogicTransform.position = mci.Position;
						krec.mLogicTransform.rotation = new Rot(mci.EularAngleY);
						krec.mLogicTransform.localScale = mci.LocalScale;
						krec.CalculatePointsStatic(mci);
						R.a = krec.a;
						R.b = krec.b;
						R.c = krec.c;
						R.d = krec.d;

					}
					// Every corner record carries its building's UniID, so a building with three
					// colliders adds three records with the same ID.
					R.ID = element.UniID;
					L.Add(R);
				}
			}
		}

		/// <summary>
		/// Gathers every Collider of the gate, barrier and supply objects of a BornPos into one
		/// set, so a collider reached from two listed objects appears once. Spawn points, bastions
		/// and the other lists are not included.
		/// </summary>
		static public HashSet<Collider> GetSet(BornPos bp)
		{
			HashSet<Collider>S = new HashSet<Collider>();
			Fill(S, bp.GateAList);
			Fill(S, bp.GateBList);

			Fill(S, bp.TeamABarrier);
			Fill(S, bp.TeamBBarrier);
			Fill(S, bp.SupplyBornA);
			Fill(S, bp.SupplyBornB);
			return S;
		}

		/// <summary>
		/// GetComponentsInChildren returns the object's own colliders as well as those of its
		/// descendants. The Contains check before Add keeps the set free of repeats.
		/// </summary>
		static void Fill(HashSet<Collider> S, List<GameObject> L)
		{
			for (int i = 0, cnt = L.Count; i < cnt; ++i)
			{
				GameObject go = L[i];
				Collider[] cs = go.GetComponentsInChildren<Collider>();
				for (int j = 0, cnt1 = cs.Length; j < cnt1; ++j)
				{
					Collider c = cs[j];
					if (!S.Contains(c))
					{
						S.Add(c);
					}
				}
			}
		}
		/// <summary>
		/// Maps the Transforms to their GameObjects so the GameObject overload does the collecting.
		/// </summary>
		static void Fill(HashSet<Collider> S, List<Transform> L)
		{
			List<GameObject> l1 = L.Select(x => x.gameObject).ToList();
			Fill(S, l1);
		}
		/// <summary>
		/// Maps the DescInfo entries to their GameObjects for the same GameObject overload.
		/// </summary>
		static void Fill(HashSet<Collider> S, List<DescInfo> L)
		{
			List<GameObject> l1 = L.Select(x => x.gameObject).ToList();
			Fill(S, l1);
		}
		/// <summary>
		/// Clears the target first, so a null source yields an empty list rather than stale points.
		/// Each Transform becomes one TransformData, kept in source order.
		/// </summary>
		void MakeList(List<Transform> L1, List<TransformData> L2)
		{
			L2.Clear();
			if (null != L1)
			{
				for (int i = 0, cnt = L1.Count; i < cnt; ++i)
				{
					Transform tr = L1[i];
					TransformData td = TransformData.Make(tr);
					L2.Add(td);
				}
			}
		}
		/// <summary>
		/// Collects every BoxCollider under each listed object into MapColliderInfo records. The
		/// set S spans all objects in one call, so a collider reachable from both a listed parent
		/// and a listed child is added once, at its first position.
		/// </summary>
		void MakeList(List<GameObject> L1, List<MapColliderInfo> L2)
		{
			System.Collections.Generic.HashSet<object> S = new HashSet<object>();
			L2.Clear();
			if (null != L1)
			{
				for (int i = 0, cnt = L1.Count; i < cnt; ++i)
				{
					GameObject go1 = L1[i];
					BoxCollider[] bs1 = go1.GetComponentsInChildren<BoxCollider>();
					for (int j = 0, cnt1 = bs1.Length; j < cnt1; ++j)
					{
						BoxCollider b1 = bs1[j];
						if (S.Contains(b1))
						{
							continue;
						}else
						{
							S.Add(b1);
						}
						MapColliderInfo mci1 = MapColliderInfo.Make(b1);
						L2.Add(mci1);
					}
					BoxCollider[] bs2 = go1.GetComponentsInChildren<BoxCollider>();
					for (int j = 0, cnt1 = bs2.Length; j < cnt1; ++j)
					{
						BoxCollider b1 = bs2[j];
						if (S.Contains(b1))
						{
							continue;
						}
						else
						{
							S.Add(b1);
						}
						MapColliderInfo mci1 = MapColliderInfo.Make(b1);
						L2.Add(mci1);
					}
				}
			}
		}
		/// <summary>
		/// Maps the Transforms to GameObjects and hands them to the GameObject overload, which
		/// builds the collider records.
		/// </summary>
		void MakeList(List<Transform> L1, List<MapColliderInfo> L2)
		{
			List<GameObject> l1 = L1.Select(x => x.gameObject).ToList();
			MakeList(l1, L2);
		}
		void MakeList(List<DescInfo> L1, List<MapColliderInfo> L2)
		{
			List<GameObject> l1 = L1.Select(x => x.gameObject).ToList();
			MakeList(l1, L2);
		}
		/// <summary>
		/// Layout: an Int32 group count, then for each group an Int32 count followed by its ints.
		/// DecodeAutoGates reads the same layout.
		/// </summary>
		void EncodeAutoGates(BinaryWriter Out)
		{
			int cnt = AutoGates.Count;
			Out.Write(cnt);
			for (int i = 0; i < cnt; ++i)
			{
				List<int> ls = AutoGates[i];
				int cnt1 = ls.Count;
				Out.Write(cnt1);
				for (int j = 0; j < cnt1; ++j)
				{
					Out.Write(ls[j]);
				}
			}
		}
		/// <summary>
		/// Each list in the stream is an Int32 count followed by that many records, which tells
		/// DecodeList how many to read. An empty list writes just the 4-byte count.
		/// </summary>
		void EncodeList(BinaryWriter Out, List<TransformData> L)
		{
			Out.Write(L.Count);
			for (int i = 0, cnt = L.Count; i < cnt; ++i)
			{
				TransformData td = L[i];
				td.Encode(Out);
			}
		}
		void EncodeList(BinaryWriter Out, List<MapColliderInfo> L)
		{
			Out.Write(L.Count);
			for (int i = 0, cnt = L.Count; i < cnt; ++i)
			{
				MapColliderInfo mci = L[i];
				mci.Encode(Out);
			}
		}
		/// <summary>
		/// Nested layout: the outer count, then each group's count and records. Two groups of 1 and
		/// 3 colliders write 2, then 1 and one record, then 3 and three records.
		/// </summary>
		void EncodeList(BinaryWriter Out, List<List<MapColliderInfo>> L)
		{
			int count1 = L.Count;
			Out.Write(count1);
			for (int i = 0; i < count1; ++i)
			{
				List<MapColliderInfo> ls = L[i];
				int cnt = ls.Count;
				Out.Write(cnt);
				for (int i1 = 0, cnt1 = ls.Count; i1 < cnt1; ++i1)
				{
					MapColliderInfo mci = ls[i1];
					mci.Encode(Out);
				}

			}
		}
		/// <summary>
		/// Rebuilds AutoGates from scratch. Each group is added to AutoGates before its ints are
		/// read into it.
		/// </summary>
		void DecodeAutoGates(BinaryReader In)
		{
			AutoGates.Clear();
			int cnt1 = In.ReadInt32();
			for(int i = 0; i < cnt1; ++i)
			{
				List<int> ls = new List<int>();
				AutoGates.Add(ls);
				int cnt2 = In.ReadInt32();
				for(int j = 0; j < cnt2; ++j)
				{
					ls.Add(In.ReadInt32());
				}
			}
		}
		/// <summary>
		/// Clears before reading, so Decode replaces the list rather than appending to it.
		/// </summary>
		void DecodeList(BinaryReader In, List<TransformData> L)
		{
			L.Clear();
			int cnt = In.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				TransformData td = new TransformData();
				td.Decode(In);
				L.Add(td);
			}
		}

		void DecodeList(BinaryReader In, List<MapColliderInfo> L)
		{
			L.Clear();
			int cnt = In.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				MapColliderInfo mci = new MapColliderInfo();
				mci.Decode(In);
				L.Add(mci);
			}
		}
		/// <summary>
		/// Each group is filled completely before it is added, and the outer list is cleared first.
		/// </summary>
		void DecodeList(BinaryReader In, List<List<MapColliderInfo>> L)
		{
			L.Clear();
			int cnt = In.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				int cnt1 = In.ReadInt32();
				List<MapColliderInfo> ls = new List<MapColliderInfo>();
				for (int j = 0; j < cnt1; ++j)
				{
					MapColliderInfo mci = new MapColliderInfo();
					mci.Decode(In);
					ls.Add(mci);
				}
				L.Add(ls);

			}
		}
		/// <summary>
		/// The write order below is the stream format. Decode reads the same order and reads the
		/// last three sections only while bytes remain, so a section placed earlier would shift
		/// every later read.
		/// </summary>
		public void Encode(BinaryWriter Out)
		{
			var bw = Out;
			if (null != CarRect)
			{
				bw.Write(true);
				CarRect.Encode(bw);
			}else
			{
				bw.Write(false);
			}
			EncodeList(bw, teamA0);
			EncodeList(bw, teamB0);
			EncodeList(bw, teamA1);
			EncodeList(bw, teamB1);
			EncodeList(bw, teamA2);
			EncodeList(bw, teamB2);
			EncodeList(bw, GateAList);
			EncodeList(bw, GateBList);
			EncodeList(bw, BastionBornA);
			EncodeList(bw, BastionBornB);
			EncodeList(bw, PowerPoint);
			EncodeList(bw, BossBorn);
			EncodeList(bw, TeamABarrier);
			EncodeList(bw, TeamBBarrier);
			EncodeList(bw, SupplyBornA);
			EncodeList(bw, SupplyBornB);
			EncodeList(bw, DynamicGates);
			// Min and Max sit between DynamicGates and BuffLogicList in the stream.
			StreamExt.WriteVecXZ(Out, ref Min);
			StreamExt.WriteVecXZ(Out, ref Max);
			BuffLogicList.Encode(Out);
			EncodeList(bw, OccupyPoints);
			EncodeList(bw, GemStonePoints);
			BuildingData.Encode(Out);
			CliffData.Encode(Out);
			EncodeAutoGates(Out);
		}

		/// <summary>
		/// Mirrors Encode step by step. A false flag sets CarRect to null, so a reused instance
		/// does not keep an old rectangle.
		/// </summary>
		public void Decode(BinaryReader In)
		{
			var br = In;
			if (br.ReadBoolean())
			{
				CarRect = new Quadrangle();
				CarRect.Decode(br);
			}else
			{
				CarRect = null;
			}

			DecodeList(br, teamA0);
			DecodeList(br, teamB0);
			DecodeList(br, teamA1);
			DecodeList(br, teamB1);
			DecodeList(br, teamA2);
			DecodeList(br, teamB2);
			DecodeList(br, GateAList);
			DecodeList(br, GateBList);
			DecodeList(br, BastionBornA);
			DecodeList(br, BastionBornB);
			DecodeList(br, PowerPoint);
			DecodeList(br, BossBorn);
			DecodeList(br, TeamABarrier);
			DecodeList(br, TeamBBarrier);
			DecodeList(br, SupplyBornA);
			DecodeList(br, SupplyBornB);
			DecodeList(br, DynamicGates);
			StreamExt.ReadVecXZ(In, ref Min);
			StreamExt.ReadVecXZ(In, ref Max);
			BuffLogicList.Decode(In);
			DecodeList(br, OccupyPoints);
			DecodeList(br, GemStonePoints);
			// BuildingData is emptied before the length check, so a stream that ends after
			// GemStonePoints leaves it empty. Each trailing section is read only if the stream
			// still has bytes past the current position. Stream.Length needs a seekable stream for
			// this check.
			BuildingData.Clear();
			if (In.BaseStream.Length - In.BaseStream.Position > 0)
			{
				BuildingData.Decode(In);
			}
			if (In.BaseStream.Length - In.BaseStream.Position > 0)
			{
				CliffData.Decode(In);
			}
			if (In.BaseStream.Length - In.BaseStream.Position > 0)
			{
				DecodeAutoGates(In);
			}
		}
	}

	/// <summary>
	/// Table of collider lists keyed by resource name, read and written as an Int32 record count
	/// followed by the records.
	/// </summary>
	public class CollisionConfig : IEncodable
	{
		public class Record
		{
			public string mResName;
			public List<MapColliderInfo> mColliders = new List<MapColliderInfo>();

			public Record()
			{
			}
			/// <summary>
			/// Reads the name, then a count and that many colliders. Capacity is set to the count
			/// up front, so the list allocates its storage once.
			/// </summary>
			public void Decode(BinaryReader In)
			{
				mResName = In.ReadString();
				int cnt = In.ReadInt32();
				mColliders.Clear();
				mColliders.Capacity = cnt;
				for (int i = 0; i < cnt; ++i)
				{
					MapColliderInfo mci = new MapColliderInfo();
					mci.Decode(In);
					mColliders.Add(mci);
				}
			}

			public void Encode(BinaryWriter Out)
			{
				Out.Write(mResName);
				Out.Write(mColliders.Count);
				for (int i = 0, cnt = mColliders.Count; i < cnt; ++i)
				{
					MapColliderInfo element = mColliders[i];
					element.Encode(Out);

				}
			}
		}

		/// <summary>
		/// Keyed by each record's mResName. Add and Decode both use that name as the key.
		/// </summary>
		private XDictionary<string, Record> mMap = new XDictionary<string, Record>();

		public CollisionConfig()
		{
		}

		public void Add(Record r)
		{
			mMap.Add(r.mResName, r);
		}

		public int Count
		{
			get
			{
				return mMap.Count;
			}
		}

		/// <summary>
		/// Returns the value TryGetValue writes to r; the bool result is not checked.
		/// </summary>
		public Record this[string key]
		{
			get
			{
				Record r = null;
				mMap.TryGetValue(key, out r);
				return r;
			}
		}

		/// <summary>
		/// Clears the map, then adds the records in stream order, using their names as keys.
		/// </summary>
		public void Decode(BinaryReader In)
		{
			mMap.Clear();
			int cnt = In.ReadInt32();
			for (int i = 0; i < cnt; ++i)
			{
				Record r = new Record();
				r.Decode(In);
				mMap.Add(r.mResName, r);
			}
		}

		/// <summary>
		/// Writes the count, then the records in the order mMap.GetList returns them. No key is
		/// written separately, because each record carries its own name.
		/// </summary>
		public void Encode(BinaryWriter Out)
		{

            Out.Write(mMap.Count);
            XList<KeyValuePair<string, Record>> L = mMap.GetList();
            for (int i = 0, cnt = L.Count; i < cnt; ++i)
			{
				Record element = L[i].Value;
                element.Encode(Out);
 			}
		}
	}

    /// <summary>
    /// Integer buff type ids compared against buff_type from the buff table, plus fixed lists used
    /// to class a type as positive, negative or control.
    /// </summary>
    public static class E_BuffType
    {
        public const int DEMAGE                         = 1; // 伤害
        public const int CURE                           = 2; // 治疗
        public const int INCREASE_SPEED                 = 3; // 加速
        public const int DECREASE_SPEED                 = 4; // 减速
        public const int CANNOT_MOVE                    = 5; // 定身
        public const int DIZZ                           = 6; // 眩晕
        public const int INVINCIBLE                     = 7; // 无敌
        public const int UNLOCKABLE                     = 8; // 免疫
        public const int CANNOT_ATTACK                  = 9;
        public const int INCREASE_ATTACK                = 10;// 提升攻击力
        public const int INCREASE_DPS                   = 11;// 提升攻速
        public const int INCREASE_DEF                   = 12;// 提升护甲
        public const int INCREASE_DEF_P                 = 13;// 提升护甲百分比
        public const int INCREASE_CR                    = 14;// 机甲量
        public const int INCREASE_CR_P                  = 15;// 机甲量百分比
        public const int CLEAR_NEGATIVE_BUFF            = 16;// 清除所有负面buff
        public const int FLY                            = 17;// 飞行状态
        public const int LOCK_SKILL                     = 18;// 禁魔状态
        public const int INVINCIBLE_HIT                 = 19;// 无敌击退状态
        public const int ROLL                           = 20;// 翻滚状态
        public const int DISABLED_ALl_SKILL             = 21;// 禁用所有技能
        public const int VERTIGO                        = 22;// 专用眩晕状态
        public const int BORN_SPEED_UP                  = 23;// 出生加速状态
        public const int FIGHTINGYPE                    = 24;// 战斗状态
        public const int BLOW_FLY_BUFF                  = 25;// 击飞状态
        public const int NO_BLOW_FLY_BUFF               = 26;// 免疫击飞状态
        public const int CURE_BY_CONSTANT_PERCENTAGES   = 27;// 治疗
        public const int UNDEAD_BUFF                    = 28;// 免死状态
        public const int SMOKE_SHELL                    = 29;// 烟圈状态
        public const int SIGN_BUFF                      = 30;// 标记状态
        public const int IMMUNE                         = 31;// 免疫所有状态
        public const int CHANGE_DAMGE                   = 32;// 增减伤害
        public const int SUCK_DAMAGE                    = 33;// 伤害吸收
        public const int FEAR                           = 34;// 恐惧状态
        public const int CTRL_RESISTANCE                = 35;// 减少受控制影响时间
        public const int ARMOR                          = 36;// 护盾状态
        public const int BLOW_DRAG_BUFF                 = 37;// 牵引状态
        public const int NO_BLOW_DRAG_BUFF              = 38;// 免疫牵引状态
        public const int DECREASE_CURE_EFFECT           = 39;// 降低治疗效果
        public const int ELAPSED_HP_CUR                 = 40;// 消耗生命值类buff
        public const int LIMITED_AMP_DAMAGE             = 42;// 伤害放大有有限度buff
        public const int INCREASE_RANGE_MARK            = 43;// 远程标记提高命中和射程
        public const int IMMUNE_DEAD                    = 44;// 免死状态
        public const int HIDING                         = 45;// 排岩状态
        public const int DECREASE_DPS                   = 46;// 降低攻速
        public const int IMMUNE_HIDING                  = 47;// 不能进入隐身状态
        public const int LIMITED_INCIDENTAL_BUFF        = 48;// 附属buff出现次数封顶
        public const int PERSENT_DAMAGE                 = 49;// 伤害统一百分比修改
        public const int CURSED                         = 50;// 诅咒状态
        public const int SPECIFIED_SKILL_INCREASE       = 51;// 特定技能增减伤害
        public const int ADD_CRITICLE_RAND              = 52;// 增加暴击概率
        public const int EXTRA_CURRENT_HP_PERCENT_HURT  = 53;// 按照当前HP额外造成效果
        public const int AIM_AT                         = 54;// 锁定目标
        public const int EXTRA_MAX_HP_PERCENT_HURT      = 55;// 按照HP上限额外扣除效果
        public const int ANTI_HIDE                      = 56;// 反隐状态
        public const int ESCAPE                         = 57;// 不可选中状态
        public const int ATTACK_START_DISABLED_ALl_SKILL= 58;
        public const int DEATH_IMMEDIATELY              = 59;//立即定死目标
        public const int INCREASE_RANG_DEF_P            = 60;// 提升远程这防御百分比
        public const int DAMAGE_WITH_HURT_PERCENT       = 61;// 按百分比有伤害转换的伤害效果
        public const int LOCK_TARGET                    = 62;// 强制锁定目标
        public const int KILLER_ADD_EXP                     = 63;// 击杀增加自身经验
        public const int MARK_FLYING                        = 64;// 标记飞行
        public const int WAIT_FOR_REBORN                    = 65;// 标记已死亡，等待重生

        public const int ADD_POWER                      = 66;
        public const int CLIFF_KILL                     = 69;
        public const int INCREASE_SPEED_POWER           = 70;// 自由增速比例 千分比
        public const int HP_DECREASE_LIMIT              = 71;// 生命值减少下限
        public const int INCREASE_HP_UPPER              = 72;// 生命值上限提升
        public const int FLASH_BANG                     = 73;// 闪光弹状态
        public const int IN_HIDE_SERIS                  = 74;// 隐身系列状态
        public const int RECOVERY_BLOOD                 = 75; // 回血系列状态
        public const int UNCURE                         = 76;// 为愈状态
        public const int INCREASE_SHIELD_EFFECT         = 77;// 增加护盾效果
        public const int ROTATE_REPLACE_MOVE            = 78;// 原地转向状态
        public const int HERO_DAMAGE_PERCENT            = 79;// 英雄伤害统一百分比修改
        public const int DECREASE_ATK                   = 80;// 下降攻击力状态
        public const int ADD_SELF_HURT                  = 81;// 受到自残伤害加成
        public const int RED__EFFECT_WARNING            = 82;// 红屏效果提醒
        public const int OVERYING_COUNT_SIGN            = 83;// 叠加层数效果
        public const int PETRIFACTION                   = 84;// 石化状态
        public const int BULLET_SLAKE                   = 85;// 减少技能次数状态
        public const int MODIFY_POWER                   = 86;// 修改战力状态
        public const int ADD_BUFF_CIRCLE                = 87;// 添加buff范围状态
        public const int BLEED_INSTEAD_HURT             = 88;// 流血状态

        public const int LOCK_SKILL_STYLE               = 89;//禁用技能状态


        public const int DEFENSE_ONCE_DAMAGE = 90; //抵御一次伤害


        public const int ADD_OR_REDUCE_REVIVE_TIME = 91; //增减复活时间

        public const int ADD_CURE_EFFECT = 92; //增加治疗效果
        public const int FEIGN_DEATH = 93; //假死状态
        public const int DECREASE_CURE_EFFECT_RUNE = 94; //诅咒---创世纪符文版（符文版）

        public const int SUCK_PERCENT = 95;// 新增吸血效果
        public const int SECOND_KILL = 96;// 二次击杀
        public const int EXTRA_LIMIT_HURT = 97;// 额外的有上限的默认
        // Buff types that the skill and buff code names and that no buff of the shipped table has
        // yet; they count from 1000 so as not to take an id the table may give another type.
        public const int AbsorbHPCure = 1000;
        public const int AddSpecialPower = 1001;
        public const int AddSuckBlood = 1002;
        public const int BUFF_DontHide = 1003;
        public const int BUFF_HP_RECOVERING = 1004;
        public const int BanBruteForce = 1005;
        public const int BanMoveToFear = 1006;
        public const int BanSkillCrazy = 1007;
        public const int BanSkillFear = 1008;
        public const int BanSkillToIdl = 1009;
        public const int BeCuredValueRatio = 1010;
        public const int BeginCriticalHit = 1011;
        public const int BeginCriticalHit_Damage = 1012;
        public const int Binding = 1013;
        public const int BuffOrBuffChk = 1014;
        public const int CantSetTarget = 1015;
        public const int DamagePerSecond = 1016;
        public const int DebuffTransHost = 1017;
        public const int DifferenceSkillHurt = 1018;
        public const int ELEMENT_BOUND = 1019;
        public const int ELEMENT_DRAG = 1020;
        public const int EscapeAttack = 1021;
        public const int ExplodeDamage = 1022;
        public const int ExtraEffectBuff = 1023;
        public const int ForbidReceiveHealValue = 1024;
        public const int Frozen = 1025;
        public const int ImmuneControl = 1026;
        public const int IncreaseCriticalMultiplier = 1027;
        public const int IncreaseCriticalPercent = 1028;
        public const int IncreaseHighestDamage = 1029;
        public const int IncreaseOutDamage = 1030;
        public const int MinimunCureValueBuff = 1031;
        public const int MiscActionModify = 1032;
        public const int MiscDamageToIdleAction = 1033;
        public const int MiscStealthWithReturn = 1034;
        public const int NO_MAGIC_DAMAGE = 1035;
        public const int OutDamage = 1036;
        public const int OutDamageCrazy = 1037;
        public const int OutDamagePerSecond = 1038;
        public const int OverlyingCount = 1039;
        public const int PurifyByType = 1040;
        public const int ReduceCtrlTime = 1041;
        public const int SPECIAL_ARROW = 1042;
        public const int Sacrifice = 1043;
        public const int SaveMe = 1044;
        public const int SetSuckBlood = 1045;
        public const int SkillAmpDamage = 1046;
        public const int SkillAmpDamageValueByCaster = 1047;
        public const int Sleep = 1048;
        public const int SlogYaw = 1049;
        public const int SpecialValue = 1050;
        public const int StealthIngore = 1051;
        public const int StrongControl = 1052;
        public const int Surrozyte = 1053;
        public const int TargetNoAction = 1054;
        public const int TransferDamage = 1055;
        public const int UpdateReceiveHealValue = 1056;
        public const int MODIFY_MOVE_SPEED = 1057;
        public const int ATTACK_CIRCLE = 1058;
        public const int E_STATIC_AA_FUCK = 1059;
        public const int E_STATIC_SKILL = 1060;
        public const int E_STATIC_SKILL_FUCK = 1061;
        public const int E_STATIC_IMMUNE_TAG = 1062;
        public const int E_DISABLE_OP_SKILL = 1063;
        public const int E_STATIC_OP_FUCK = 1064;
        public const int E_SKILL_PAUSE = 1065;
        public const int E_BUFF_FUCK = 1066;
        public const int REPEAL = 1067;
        public const int kBuffTypeBlock = 1068;
        public const int F_ANTIADSORB = 1069;
        public const int F_SLEEP = 1070;
        public const int F_MASSIVEBEAT = 1071;
        public const int F_FREEZE = 1072;
        public const int NotContinousAttack = 1073;
        public const int E_BUFF_CONTROL_FLYINSKY = 1074;

        /// <summary>
        /// Seven control types. It shares five with REDUCE_CTRL_TIME_TYPE_LIST, but lists
        /// BLOW_FLY_BUFF and BLOW_DRAG_BUFF where that list has DECREASE_SPEED and DIZZ.
        /// </summary>
        public static readonly int[] BuffsInterruptSkill = new int[]{
            VERTIGO,
            BLOW_FLY_BUFF,
            BLOW_DRAG_BUFF,
            FEAR,
            ESCAPE,
            PETRIFACTION,
            CURSED
        };

        /// <summary>
        /// Fallback set for CheckBuffEffectType, used when a config's benefit_type is not 1, 2 or
        /// 3. Lookup is a linear Contains scan.
        /// </summary>
        public static readonly List<int> POSITIVE_LIST = new List<int>(){
            CURE,
            INCREASE_SPEED,
            CANNOT_MOVE,
            INVINCIBLE,
            UNLOCKABLE,
            CANNOT_ATTACK ,
            INCREASE_ATTACK,
            INCREASE_DPS,
            INCREASE_DEF,
            INCREASE_DEF_P,
            INCREASE_CR,
            INCREASE_CR_P,
            CLEAR_NEGATIVE_BUFF,
            LOCK_SKILL,
            INVINCIBLE_HIT,
            FLY,
            CURE_BY_CONSTANT_PERCENTAGES,
            ELAPSED_HP_CUR,
            INCREASE_RANGE_MARK,
            ADD_POWER,
            INCREASE_SPEED_POWER,
            INCREASE_HP_UPPER,
            HERO_DAMAGE_PERCENT,
            DEFENSE_ONCE_DAMAGE,
            SUCK_PERCENT,
            SECOND_KILL,
            EXTRA_LIMIT_HURT
        };
        /// <summary>
        /// Checked only after POSITIVE_LIST, so a type in both lists would be classed positive.
        /// </summary>
        public static readonly List<int> NEGATIVE_LIST = new List<int>(){
            DEMAGE,
            DECREASE_SPEED,
            DIZZ,
            DISABLED_ALl_SKILL,
            VERTIGO,
            SMOKE_SHELL,
            FEAR,
            ESCAPE,
            DECREASE_CURE_EFFECT,
            DECREASE_DPS,
            PERSENT_DAMAGE,
            CURSED,
            EXTRA_CURRENT_HP_PERCENT_HURT,
            EXTRA_MAX_HP_PERCENT_HURT,
            SPECIFIED_SKILL_INCREASE,
            DEATH_IMMEDIATELY,
            DAMAGE_WITH_HURT_PERCENT,
            FLASH_BANG,
            RECOVERY_BLOOD,
            UNCURE,
            DECREASE_ATK,
            ADD_SELF_HURT,
            OVERYING_COUNT_SIGN,
            PETRIFACTION,
            LOCK_SKILL_STYLE,
            DECREASE_CURE_EFFECT_RUNE
        };

        /// <summary>
        /// The types that IsCtrl treats as control effects.
        /// </summary>
        public static readonly List<int > REDUCE_CTRL_TIME_TYPE_LIST = new List<int>(){
            DECREASE_SPEED,
            DIZZ,
            VERTIGO,
            FEAR,
            ESCAPE,
            PETRIFACTION,
            CURSED,
        };

        //1--正面 2--负面 3--其他
        public static int CheckBuffEffectType(TBL.X_Buff.Data.Values buffConfig)
        {
            // An explicit benefit_type of 1, 2 or 3 in the config wins. Any other value, such as
            // 0, falls out of the switch to the list checks, and a null config is classed 3.
            if (null != buffConfig)
            {
                switch(buffConfig.benefit_type)
                {
                    case 1:
                        return 1;
                    case 2:
                        return 2;
                    case 3:
                        return 3;
                }
            }
            else
            {
                return 3;
            }
            // Example: benefit_type 0 with buff_type 2 (CURE) is found in POSITIVE_LIST and
            // returns 1. A buff_type of 1000 is in neither list and returns 3.
            if(POSITIVE_LIST.Contains(buffConfig.buff_type))
            {
                return 1;
            }
            else if(NEGATIVE_LIST.Contains(buffConfig.buff_type))
            {
                return 2;
            }
            else
            {
                return 3;
            }
        }
        /// <summary>
        /// True only for the seven types in REDUCE_CTRL_TIME_TYPE_LIST. IsCtrl(DIZZ), which is 6,
        /// returns true, and IsCtrl(CURE) returns false.
        /// </summary>
        public static bool IsCtrl(int type)
        {
            return REDUCE_CTRL_TIME_TYPE_LIST.Contains(type);
        }
    }

    /// <summary>
    /// Adds a robot flag and an AI level to KProperty, defaulting to false and 1000.
    /// </summary>
    public class KAIInfo : 
        KProperty
    {
        public bool IsRobot = false;
		public Int32 AILevel = 1000;
        public KAIInfo()
        {
        }
    }  
}
