/*
 * Event data that carries an entity's hiding state: grass flags, anti-hide, the size of its hide
 * list, friend and enemy alpha, a building id and the ids of entities locking onto it. CopyFrom
 * snapshots these from the kernel entity's hide info, and Encode and Decode send them through a
 * binary stream with the list prefixed by its length. The object is pooled per side, and Release
 * clears it before putting it back.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KVHideInfo : EventData
    {
        public bool HasLockTargetBuff;
        /// <summary>
        /// Kept and cleared rather than replaced, so a pooled object reuses the same list across
        /// uses.
        /// </summary>
        public List<int> LockTargetByList = new List<int>();
        public int BuildingID;
        public bool IsInGrass;
        public bool IsHidingInGrass;
        public bool IsAntiHide; //看到对方，看不到自己时。
        public byte HideListCount;
        public byte FriendAlpha;
        public byte EnemyAlpha;

        public KVHideInfo() : base((byte)EventId.HideInfo)
        {
            
        }

        /// <summary>
        /// Returns early when the model has no hide info, so the object keeps its previous or reset
        /// values.
        /// </summary>
        public void CopyFrom(KernalEntityModel model)
        {
            KHideInfo info = model.HideInfo;
            if (info == null)
                return;
            IsHidingInGrass = info.IsHidingInGrass;
            // Derived from the grass id. Any id above 0 counts as in grass, so an id of 0 or a
            // negative id gives false.
            IsInGrass = info.InGrassID > 0;
            IsAntiHide = info.IsAntiHide;
            // Only the count is kept, and the cast to byte wraps: a list of 300 entries is stored
            // as 44.
            HideListCount = (byte)info.GetHideList().Count;
            HasLockTargetBuff = info.HasLockTargetBuff;
            FriendAlpha = info.FriendAlpha;
            EnemyAlpha = info.EnemyAlpha;
            // Clearing before the add means the list holds exactly the source's entries, with none
            // left from an earlier copy.
            LockTargetByList.Clear();
            LockTargetByList.AddRangeNoAlloc(info.LockTargetByList);
            BuildingID = info.BuildingID;
        }

        public override void Release()
        {
            base.Release();

            Reset();

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.HidePool : SimpleSingleton<VMCache>.Instance.DataPool.HidePool;

            pool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            HasLockTargetBuff = false;
            LockTargetByList.Clear();
            IsHidingInGrass = false;
            IsInGrass = false;
            IsAntiHide = false;
            HideListCount = 0;
            FriendAlpha = 0;
            EnemyAlpha = 0;
            BuildingID = 0;
        }

        /// <summary>
        /// Wire order is four bools, three bytes, an Int32 count, that many Int32 ids, then
        /// BuildingID. Decode must read in this same order.
        /// </summary>
        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(HasLockTargetBuff);
            Out.Write(IsHidingInGrass);
            Out.Write(IsInGrass);
            Out.Write(IsAntiHide);
            Out.Write(HideListCount);
            Out.Write(FriendAlpha);
            Out.Write(EnemyAlpha);
            // The count is written first, so Decode knows how many ids follow. An empty list
            // writes just a 0.
            int len = LockTargetByList.Count;
            Out.Write(len);
            for (int i = 0; i < len; i++)
            {
                Out.Write(LockTargetByList[i]);
            }
            Out.Write(BuildingID);
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            HasLockTargetBuff = In.ReadBoolean();
            IsHidingInGrass = In.ReadBoolean();
            IsInGrass = In.ReadBoolean();
            IsAntiHide = In.ReadBoolean();
            HideListCount = In.ReadByte();
            FriendAlpha = In.ReadByte();
            EnemyAlpha = In.ReadByte();
            // The list is cleared before reading, so a decoded object holds only the ids from this
            // stream.
            LockTargetByList.Clear();
            int len = In.ReadInt32();
            for (int i = 0; i < len; i++)
            {
                LockTargetByList.Add(In.ReadInt32());
            }
            BuildingID = In.ReadInt32();
        }

        public class Pool : XPool<KVHideInfo>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            [Obsolete("Use GetNode instead")]
            public void Get()
            {
                
            }

            public KVHideInfo GetFromPool()
            {
                return base.Get();
            }

            /// <summary>
            /// The node is stamped with this pool's side, which Release later reads to choose
            /// KernalCache or VMCache.
            /// </summary>
            public KVHideInfo GetNode()
            {
                KVHideInfo node = base.Get();
                node.SetKernalOrDisplay(Kernal);
                return node;
            }
        }
    }
}
