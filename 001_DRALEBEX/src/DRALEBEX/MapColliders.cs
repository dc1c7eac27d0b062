/*
 * Converts Unity box and capsule colliders into a fixed-point, serializable form and reads the
 * per-map collider file back at runtime. Each MapColliderInfo stores its shape flag, index,
 * position and tag, plus yaw and XZ extents for boxes or a scaled radius for capsules.
 * GetColliders and GetColliders2 both open the current map's _Colliders.bytes file, decode the
 * collider list, then read cell data in two different layouts, a BornPosInfo record and gate
 * indices. The MapColliders component publishes itself through a static Current from Awake until
 * it is destroyed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// PVECell专用碰撞(BoxCollider 和 CapsuleColllider 两种排版格式)
    /// 用于高效序列化，方便碰撞信息和路径信息同步到其它平台
    /// </summary>
    public class MapColliderInfo : IEncodable
    {
        public bool IsBox;
        public int Index;
        public Vec3 Position;
        public Vec3 LocalScale;
        public LFixed EularAngleY;
        public Vec3 Center;
        public Vec3 Size;
        public LFixed Radius;
        public E_TagI Tag;

        public MapColliderInfo()
        {
        }

        /// <summary>
        /// Index is supplied by the caller; only the Y Euler angle of the rotation is kept.
        /// </summary>
        public MapColliderInfo(BoxCollider box, int index)
        {
            this.IsBox = true;
            this.Index = index;
            this.Position = (Vec3)box.transform.position;
            this.LocalScale = (Vec3)box.transform.localScale;
            this.EularAngleY = Fix.ToFix(box.transform.rotation.eulerAngles.y);
            this.Center = (Vec3)box.center;
            this.Size = (Vec3)box.size;
            this.Radius = LFixed.zero;
            this.Tag = E_Tag.ToTagI(box.tag);
        }

        public MapColliderInfo(CapsuleCollider capsule, int index)
        {
            this.IsBox = false;
            this.Index = index;
            this.Position = (Vec3)capsule.transform.position;
            this.LocalScale = (Vec3)capsule.transform.localScale;
            this.EularAngleY = Fix.ToFix(capsule.transform.rotation.eulerAngles.y);
            this.Center = (Vec3)capsule.center;
            this.Size = Vec3.zero;
            // The capsule radius is scaled by the x component of localScale only; y and z scale do
            // not affect it.
            this.Radius = Fix.ToFix(capsule.radius) * this.LocalScale.x;
            this.Tag = E_Tag.ToTagI(capsule.tag);
        }

        /// <summary>
        /// Same capture as the box constructor except that Index is fixed at 0.
        /// </summary>
        public static MapColliderInfo Make(BoxCollider box)
        {
            Transform tf = box.transform;
            MapColliderInfo info = new MapColliderInfo()
            {
                LocalScale = (Vec3)tf.localScale,
                Position = (Vec3)tf.position,
                IsBox = true,
                Index = 0,
                EularAngleY = Fix.ToFix(tf.eulerAngles.y),
                Center = (Vec3)box.center,
                Radius = LFixed.zero,
                Size = (Vec3)box.size,
                Tag = E_Tag.ToTagI(box.tag)
            };
            return info;
        }

        /// <summary>
        /// Like the capsule constructor but with Index 0; Size is not assigned.
        /// </summary>
        public static MapColliderInfo Make(CapsuleCollider cap)
        {
            MapColliderInfo info = new MapColliderInfo();
            Transform tf = cap.transform;
            info.LocalScale = (Vec3)tf.localScale;
            info.Position = (Vec3)tf.position;
            info.IsBox = false;
            info.Index = 0;
            info.EularAngleY = (Fix.ToFix(tf.eulerAngles.y));
            info.Center = (Vec3)cap.center;
            info.Radius = Fix.ToFix(cap.radius) * info.LocalScale.x;
            info.Tag = E_Tag.ToTagI(cap.tag);
            return info;
        }

        
        /// <summary>
        /// Layout: IsBox, Index, full Position, Tag as int, then for boxes the yaw and the x and z
        /// parts of LocalScale, Center and Size, and for capsules only Radius. A capsule's
        /// LocalScale, Center and yaw, and a box's y components and Radius, are not written, so
        /// they come back unset after Decode.
        /// </summary>
        public void Encode(BinaryWriter Out)
        {
            BinaryWriter writer = Out;
            writer.Write(this.IsBox);
            writer.Write(this.Index);
            writer.WriteVec3(ref this.Position);
            writer.Write((int)this.Tag);
            if (this.IsBox == true)
            {
                Fix.WriteFixed(writer, EularAngleY);
                writer.WriteVecXZ(ref this.LocalScale);
                writer.WriteVecXZ(ref this.Center);
                writer.WriteVecXZ(ref this.Size);
            }
            else
            {
                Fix.WriteFixed(writer, Radius);
            }
        }

        /// <summary>
        /// Must mirror Encode field for field; the IsBox flag read first decides which tail
        /// follows.
        /// </summary>
        public void Decode(BinaryReader In)
        {
            BinaryReader Reader = In;
            this.IsBox = Reader.ReadBoolean();
            this.Index = Reader.ReadInt32();
            Reader.ReadVec3(ref this.Position);
            this.Tag = (E_TagI)Reader.ReadInt32();
            if (this.IsBox == true)
            {
                EularAngleY = Fix.ReadFixed(Reader);
                Reader.ReadVecXZ(ref this.LocalScale);
                Reader.ReadVecXZ(ref this.Center);
                Reader.ReadVecXZ(ref this.Size);
            }
            else
            {
                Radius = Fix.ReadFixed(Reader);
            }
        }

        /// <summary>
        /// Editor-side location for the same file name that GetColliders reads from the persistent
        /// path.
        /// </summary>
        public static string GetEditorSavePath(string mapName)
        {
            string dir = UnityEngine.Application.dataPath + "/TmpRes/Map";
            return string.Format("{0}/{1}_Colliders.bytes", dir, mapName);
        }

        //获取当前正在玩的地图的碰撞体配置
        public static List<MapColliderInfo> GetColliders(out BornPosInfo bpi, out List<int> gateIndexList, out List<int> L2)
        {
            // The data is read strictly in order: colliders, one cell block per collider, a
            // BornPosInfo, then the gate count and gate indices.
            List<MapColliderInfo> mcs = new List<MapColliderInfo>();
            string mapId = DRALEBEX.KGameScene.Current.CurMapID;
            string fileName = string.Format("{0}/{1}_Colliders.bytes", DirTool.PersistantPath, mapId);
            var data = Encryption.DecodeFile(fileName);
            using (var st = new StreamTool(data))
            {
                BinaryReader In = st.In;
                int colliderCount = In.ReadInt32();
                for (int i = 0; i < colliderCount; ++i)
                {
                    MapColliderInfo info = new MapColliderInfo();
                    info.Decode(In);
                    mcs.Add(info);
                }

                L2 = new List<int>();
                // There is one block per collider, so this loop reuses colliderCount.
                for (int s = 0; s < colliderCount; ++s)
                {
                    // Each block is flattened into L2 as its count followed by its indices, so
                    // blocks {4, 7} and {} give L2 = [2, 4, 7, 0]; callers must walk it using
                    // those counts.
                    int L2ColliderCount = In.ReadInt32();
                    L2.Add(L2ColliderCount);
                    for (int i = 0; i < L2ColliderCount; ++i)
                    {
                        int colliderIndex = In.ReadInt32();
                        L2.Add(colliderIndex);
                    }
                }

                bpi = new BornPosInfo();
                bpi.Decode(In);
                gateIndexList = new List<int>();
                int gateCount = In.ReadInt32();
                for (int i = 0; i < gateCount; ++i)
                {
                    gateIndexList.Add(In.ReadInt32());
                }
            }
            return mcs;
        }
        /// <summary>
        /// Reads the same file name as GetColliders but expects a different section after the
        /// colliders, so a given file matches only one of the two readers.
        /// </summary>
        public static List<MapColliderInfo> GetColliders2(out BornPosInfo bpi, out List<int> gateIndexList, out Dictionary<int, List<int>[]> L2)
        {
            List<MapColliderInfo> mcs = new List<MapColliderInfo>();
            string mapId = DRALEBEX.KGameScene.Current.CurMapID;
            string fileName = string.Format("{0}/{1}_Colliders.bytes", DirTool.PersistantPath, mapId);
            var data = Encryption.DecodeFile(fileName);
            using(var st = new StreamTool(data))
            {
                BinaryReader In = st.In;
                int colliderCount = In.ReadInt32();
                for (int i = 0; i < colliderCount; ++i)
                {
                    MapColliderInfo info = new MapColliderInfo();
                    info.Decode(In);
                    mcs.Add(info);
                }

                // The section holds L2num entries of cellIdx, a square index list and a circle
                // index list; each cell maps to a two-element array {square, circle}, and a
                // repeated cellIdx keeps the later entry.
                int L2num = In.ReadInt32();
                L2 = new Dictionary<int, List<int>[]>(L2num);
                for(int s = 0; s < L2num; ++s)
                {
                    int cellIdx = In.ReadInt32();
                    int listCount = In.ReadInt32();
                    List<int> square = new List<int>(listCount);
                    for(int i = 0; i < listCount; ++i)
                    {
                        square.Add(In.ReadInt32());
                    }

                    int circleCount = In.ReadInt32();
                    List<int> circle = new List<int>(circleCount);
                    for (int i = 0; i < circleCount; ++i)
                    {
                        circle.Add(In.ReadInt32());
                    }

                    L2[cellIdx] = new List<int>[] { square, circle };
                }
                


                bpi = new BornPosInfo();
                bpi.Decode(In);
                gateIndexList = new List<int>();
                int gateCount = In.ReadInt32();
                for (int i = 0; i < gateCount; ++i)
                {
                    gateIndexList.Add(In.ReadInt32());
                }
            }
            return mcs;
        }
    }


    /// <summary>
    /// Scene component holding box and capsule collider lists and a BuffLogic list.
    /// </summary>
    public class MapColliders : MonoBehaviour, IDisposable
    {
        private bool mDispose = false;

        public List<BoxCollider> Boxes = new List<BoxCollider>();

        public List<CapsuleCollider> Capsules = new List<CapsuleCollider>();

        public List<BuffLogic> Buffs = new List<BuffLogic>();

        public MapColliders()
        {
        }

        /// <summary>
        /// Guarded so a second call returns at once; the first clears the static Current and
        /// replaces both collider lists with what TryDispose returns.
        /// </summary>
        public virtual void Dispose()
        {
            if (!this.mDispose)
            {
                this.mDispose = true;
            }
            else
            {
                return;
            }
            Current = null;
            Boxes = Boxes.TryDispose();
            Capsules = Capsules.TryDispose();
        }

        /// <summary>
        /// Destroying the GameObject disposes the component, so Current stops pointing at it.
        /// </summary>
        private void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// Whichever instance awakes last becomes Current.
        /// </summary>
        private void Awake()
        {
            Current = this;
        }

        public static MapColliders Current;

        
    }
}
