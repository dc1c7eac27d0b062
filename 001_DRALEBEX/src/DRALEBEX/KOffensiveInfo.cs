/*
 * Tracks who has recently hit an entity so that kills and assists can be credited. Each attacker
 * is a pooled Record in an OrderedSet, which keeps a list in insertion order and a map keyed by
 * entity id side by side. A record expires once the time since its last hit exceeds
 * GameConfig.ASSISTS_TIME, and every LastAttacker or IsAttacher query prunes expired records
 * first. During feign death, the frames since it began are left out of the age, which keeps
 * attackers from expiring while the entity pretends to be dead. Attack resolves a child entity to
 * its parent hero before recording it.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
	public class KOffensiveInfo : KProperty
	{
		public class OrderedSet
		{
			/// <summary>
			/// Equality and hashing use mEntityId only. Two records for the same entity count as
			/// equal whatever their frames.
			/// </summary>
			public class Record : IEquatable<Record>
			{
				public LFixed TimeOut = GameConfig.ASSISTS_TIME;
				
				public int mEntityId;
				public int mLastAttackFrame;

				public Record()
				{
				}

				public bool IsTimeout
				{
					get
					{
						// Age is frames elapsed times the seconds per frame. With FTime 0.05 and
						// TimeOut 5, for example, a record last hit 120 frames ago is 6 seconds
						// old and counts as timed out.
						int x = FrameInfo.CurFrame - mLastAttackFrame;
						return (GameConfig.FTime * x) > TimeOut;
					}
				}

				public string DebugInfo()
				{
					string s = "mEntityId:" + mEntityId + " mLastAttackFrame:" + mLastAttackFrame;
					return s;
				}

				public void PutToPool()
				{
					KernalCache.Instance.PoolManager.OffensiveInfo_OrderedSet_Record_Pool.Put(Reset());
				}

				public Record Reset()
				{
					mEntityId = 0;
					mLastAttackFrame = 0;
					return this;
				}

				public bool Equals (Record r)  
				{  
					return mEntityId == r.mEntityId;  
				}  

				public override bool Equals (Object obj)  
				{  
				    Record other = obj as Record;  
				    if(other == null) {  
				        return false;  
				    }  
					return other.mEntityId==mEntityId;
				}

				public override int GetHashCode()
				{
					return mEntityId;
				}

				public struct Cmp : IEqualityComparer<Record>
				{
					public bool Equals(Record x, Record y)
					{
						return x.mEntityId == y.mEntityId;
					}

					public int GetHashCode(Record obj)
					{
						return obj.mEntityId;
					}
				}
			}
			
			public LFixed TimeOut = GameConfig.ASSISTS_TIME;
			/// <summary>
			/// mList and mMap must always hold the same records. Add, Remove and ClearTimeoutItems
			/// update both together.
			/// </summary>
			public XArray<Record> mList = new XArray<Record>();
			public Dictionary<int, Record> mMap = new Dictionary<int, Record>();

			public OrderedSet()
			{
			}

			public void Reset()
			{
				// Expired records are pooled first, then every remaining record, and finally both
				// containers are emptied.
				ClearTimeoutItems(0);
				for (int i = 0, c = mList.Count; i < c; i++)
				{
					Record r = mList[i];
					r.PutToPool();
				}
				mList.Clear();
				mMap.Clear();
			}

			public XArray<Record> ClearTimeoutItems(int ignoreFrameCount = 0)
			{
				// Moving "now" back by ignoreFrameCount leaves those frames out of each record's
				// age. At frame 1000 with an ignore count of 200, the records are aged as if the
				// current frame were 800.
				LFixed curTimeMinusIgnoreTime = (FrameInfo.CurFrame - ignoreFrameCount) * GameConfig.FTime;
				
				// Removals during the loop go through RemoveDelay and take effect at the Flush
				// that follows. The loop therefore walks the full count c without its indices
				// shifting. The first Flush applies any removal still pending beforehand.
				mList.Flush();
				for (int i = 0, c = mList.Count; i < c; i++)
				{
					Record r = mList[i];
					LFixed t = r.mLastAttackFrame * GameConfig.FTime;
					if (curTimeMinusIgnoreTime - t > TimeOut)
					{
						mList.RemoveDelay(r);
						mMap.Remove(r.mEntityId);
						r.PutToPool();
					}
				}
				mList.Flush();
				return mList;
			}

			public void Remove(int entity)
			{
				Record r = null;
				if (mMap.TryGetValue(entity, out r))
				{
					mMap.Remove(entity);
					mList.RemoveDelay(r);
					mList.Flush();
					r.PutToPool();
				}
			}

			public Record Add(int entity)
			{
				Record r = null;
				// A repeat attacker does not get a second record. Its existing record only has its
				// frame refreshed, so it keeps its original place in the list.
				if (!mMap.TryGetValue(entity, out r))
				{
					r = KernalCache.Instance.PoolManager.OffensiveInfo_OrderedSet_Record_Pool.Get();
					r.mEntityId = entity;
					mMap[entity] = r;
					mList.Add(r);
				}
				r.mLastAttackFrame = FrameInfo.CurFrame;
				return r;
			}
		}

		public List<int> mMultiKillList = new List<int>();
		public OrderedSet mItems = new OrderedSet();
		
		private int mLastAttacker = -1;
		/// <summary>
		/// Holds the frame on which feign death started. A value of 0 means the entity is not
		/// feigning.
		/// </summary>
		private int mFeignDeadStart;

		public KOffensiveInfo()
		{
		}

		public void Relive()
		{
			mItems.Reset();
		}

		public void Clear()
		{
		}

		/// <summary>
		/// Returns the value cached by the last LastAttacker read, with no pruning. It is -1 if
		/// that property has never been read.
		/// </summary>
		public int GetLastAttacker()
		{
			return mLastAttacker;
		}

		public int LastAttacker
		{
			get
			{
				// The attacker chosen is the record with the largest mLastAttackFrame. On a tie
				// the earlier list entry wins. If no records are left, the result is
				// VMConfig.KilledBySelf, and this is also cached in mLastAttacker.
				if (mFeignDeadStart > 0)
				{
					mItems.ClearTimeoutItems(FrameInfo.CurFrame - mFeignDeadStart);
				}
				else
				{
					mItems.ClearTimeoutItems(0);
				}
				XArray<KOffensiveInfo.OrderedSet.Record> l = mItems.mList;
				if (l.Count == 0)
				{
					mLastAttacker = VMConfig.KilledBySelf;
					return VMConfig.KilledBySelf;
				}
				OrderedSet.Record r = l[0];
				for (int i = 1; i < l.Count; i++)
				{
					OrderedSet.Record nr = l[i];
					if (nr.mLastAttackFrame > r.mLastAttackFrame)
					{
						r = nr;
					}
				}
				mLastAttacker = r.mEntityId;
				return r.mEntityId;
			}
		}

		public void StartFeignDead()
		{
			mFeignDeadStart = FrameInfo.CurFrame;
		}

		public void EndFeignDead()
		{
			mFeignDeadStart = 0;
		}

		/// <summary>
		/// Prunes with the same feign-death rule as LastAttacker, then looks for a live record with
		/// the given entity id.
		/// </summary>
		public bool IsAttacher(int entityID)
		{
			if (mFeignDeadStart > 0)
			{
				mItems.ClearTimeoutItems(FrameInfo.CurFrame - mFeignDeadStart);
			}
			else
			{
				mItems.ClearTimeoutItems(0);
			}
			XArray<OrderedSet.Record> l = mItems.mList;
			if (l.Count == 0)
			{
				return false;
			}
			for (int i = 0, c = l.Count; i < c; i++)
			{
				if (l[i].mEntityId == entityID)
				{
					return true;
				}
			}
			return false;
		}

		public string DebugInfo()
		{
			string s = "OffensiveInfo List:";
			XArray<OrderedSet.Record> l = mItems.mList;
			for (int i = 0; i < l.Count; i++)
			{
				OrderedSet.Record r = l[i];
				s += "   " + r.DebugInfo();
			}
			return s;
		}

		public void Attack(int attackerEntityId)
		{
			// Hits by the entity itself are ignored. Attacker ids that the entities manager cannot
			// find are dropped as well. If the attacker has a parent entity, the hit is credited
			// to that parent's model ID.
			if (attackerEntityId == Parent.ID)
			{
				return;
			}
			var em = KernalCache.Instance.EntitiesManager;
			var killerEntity = em.FindEntityByID(attackerEntityId);
			if (killerEntity != null)
			{
				if (killerEntity.ParentEntity != null)
				{
					var hero = killerEntity.GetParentEntity();
					if (hero != null)
					{
						attackerEntityId = hero.Model.ID;
					}
				}
				mItems.Add(attackerEntityId);
			}
		}

		/// <summary>
		/// Refreshes the most recently added record, which is the last in the list and not always
		/// the latest by frame. If the list is empty, eid stays the entity's own ID, so the call to
		/// Attack returns without recording anything.
		/// </summary>
		public void MarkSelf()
		{
			int eid = Parent.ID;
			OrderedSet oSet = mItems;
			if (oSet != null && oSet.mList != null)
			{
				int oCount = oSet.mList.Count;
				if (oCount > 0)
				{
					eid = oSet.mList[oCount - 1].mEntityId;
				}
			}
			Attack(eid);
		}
	}
}
