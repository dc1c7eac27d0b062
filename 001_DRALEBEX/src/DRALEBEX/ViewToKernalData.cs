/*
 * Carries a batch of commands as a list of typed payload objects that are encoded into and decoded
 * from a binary stream. Each BaseData subclass fixes its type tag in its constructor. Encode
 * writes the list count, then for each entry its tag and its own fields; Decode reads a tag, takes
 * a matching object from a pool chosen by KernalOrDisplay, and lets it read its fields. Release
 * hands every payload back to its typed pool and then the batch back to its own pool, so instances
 * are reused rather than reallocated.
 */
using System;
using System.IO;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class ViewToKernalData : IEncodable
    {
        /// <summary>
        /// Tag values written before each payload by Encode and used as keys into DataPool. They
        /// must stay distinct and unchanged, because a reader maps a tag back to a class only
        /// through these numbers. A new command needs a constant here, a BaseData subclass whose
        /// constructor sets it, and an entry in DataPool.
        /// </summary>
        public class VK_DataType
        {
            public const int MoveCmd = 1;
            public const int StopCmd = 2;
            public const int ReloadCmd = 10;
            public const int SkillCtrlCmd = 5;
            public const int LevelUpCmd = 7;
            public const int ChangeLockTypeCmd = 8;
            public const int RotateCmd = 11;
            public const int AddOrRemoveBuffType = 100;
            public const int AddTalentExp = 101;
            public const int ResetTalent = 102;
            public const int SetOccupySpeed = 103;
            public const int SetTalentExpPause = 104;
            public const int ForceStopTargetSkill = 105;
            public const int RemovePassiveAction = 106;
            public const int ResetSkillUsingState = 107;
            public const int SetFramePause = 108;
            public const int StopTargetAI = 109;
            public const int CreateGuideEnemy = 110;
            public const int OpenOrCloseDynamicGate = 111;
            public const int SetCarSpeed = 112;
        }

        /// <summary>
        /// Pool of batches that stamps each batch it hands out with its own KernalOrDisplay flag.
        /// That flag later decides whether CreateDataByType and Release use the KernalCache pools
        /// or the VMCache pools.
        /// </summary>
        public class Pool : XPool<ViewToKernalData>
        {
            public bool KernalOrDisplay;

            public Pool(bool kernal)
            {
                KernalOrDisplay = kernal;
            }

            /// <summary>
            /// Hides the inherited Get with a method that does nothing and returns nothing, so a
            /// caller holding a Pool-typed reference gets no batch from it; GetNode and GetFromPool
            /// are the calls that return one.
            /// </summary>
            [Obsolete("Use GetNode instead")]
            public new void Get()
            {
            }

            /// <summary>
            /// Takes a batch from the base pool without touching its KernalOrDisplay flag, so the
            /// batch keeps whatever flag it had from construction or an earlier use.
            /// </summary>
            public ViewToKernalData GetFromPool()
            {
                return base.Get();
            }

            /// <summary>
            /// Takes a batch and sets its flag from this pool, which decides where its payloads are
            /// later created and returned.
            /// </summary>
            public ViewToKernalData GetNode()
            {
                var res = base.Get();
                res.SetKernalOrDisplay(KernalOrDisplay);
                return res;
            }
        }

        /// <summary>
        /// type is the wire tag. Subclass Encode and Decode handle only the payload fields; the
        /// outer batch writes and reads the tag.
        /// </summary>
        public abstract class BaseData : IEncodable
        {
            public int type;

            public abstract void Encode(BinaryWriter Out);

            public abstract void Decode(BinaryReader In);
        }

        /// <summary>
        /// The payload layout is whatever CmdMove writes. The wrapped object is created once in the
        /// constructor and kept while the instance cycles through the pool.
        /// </summary>
        public class MoveCmdData : BaseData
        {
            public CmdMove move;

            public MoveCmdData()
            {
                type = VK_DataType.MoveCmd;
                move = new CmdMove();
            }

            public override void Encode(BinaryWriter Out)
            {
                move.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                move.Decode(In);
            }
        }

        public class StopCmdData : BaseData
        {
            public CmdStop cmd;

            public StopCmdData()
            {
                type = VK_DataType.StopCmd;
                cmd = new CmdStop();
            }

            public override void Encode(BinaryWriter Out)
            {
                cmd.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                cmd.Decode(In);
            }
        }

        public class ReloadCmdData : BaseData
        {
            public CmdReload cmd;

            public ReloadCmdData()
            {
                type = VK_DataType.ReloadCmd;
                cmd = new CmdReload();
            }

            public override void Encode(BinaryWriter Out)
            {
                cmd.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                cmd.Decode(In);
            }
        }

        public class SkillCtrlCmdData : BaseData
        {
            public CmdSkillCtrl cmd;

            public SkillCtrlCmdData()
            {
                type = VK_DataType.SkillCtrlCmd;
                cmd = new CmdSkillCtrl();
            }

            public override void Encode(BinaryWriter Out)
            {
                cmd.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                cmd.Decode(In);
            }
        }

        public class LevelUpCmdData : BaseData
        {
            public CmdLevelUp cmd;

            public LevelUpCmdData()
            {
                type = VK_DataType.LevelUpCmd;
                cmd = new CmdLevelUp();
            }

            public override void Encode(BinaryWriter Out)
            {
                cmd.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                cmd.Decode(In);
            }
        }

        public class ChangeLockTypeCmdData : BaseData
        {
            public CmdChangeLockType cmd;

            public ChangeLockTypeCmdData()
            {
                type = VK_DataType.ChangeLockTypeCmd;
                cmd = new CmdChangeLockType();
            }

            public override void Encode(BinaryWriter Out)
            {
                cmd.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                cmd.Decode(In);
            }
        }

        public class AddOrRemoveBuffData : BaseData
        {
            //1增加 0 删除
            public bool IsAdd;
            public int EntityID;
            public int BuffID;
            
            public AddOrRemoveBuffData()
            {
                type = VK_DataType.AddOrRemoveBuffType;
            }

            /// <summary>
            /// Writes 9 bytes: EntityID and BuffID as 4-byte integers, then IsAdd as one byte. This
            /// order differs from the field declaration order, and Decode must read in the same
            /// order.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(BuffID);
                Out.Write(IsAdd);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                BuffID = In.ReadInt32();
                IsAdd = In.ReadBoolean();
            }
        }

        public class AddTalentExpData : BaseData
        {
            public int EntityID;
            public int Exp;
            public AddTalentExpData()
            {
                type = VK_DataType.AddTalentExp;
            }

            /// <summary>
            /// Writes 8 bytes, EntityID then Exp; a batch holding only this payload encodes to 4
            /// (count) + 4 (tag) + 8 = 16 bytes.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(Exp);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                Exp = In.ReadInt32();
            }
        }

        public class ResetTalentData : BaseData
        {
            public int EntityID;
            public ResetTalentData()
            {
                type = VK_DataType.ResetTalent;
            }

            /// <summary>
            /// Writes only the 4-byte EntityID.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
            }
        }
        
        public class SetOccupySpeedData : BaseData
        {
            public LFixed Speed;
            public SetOccupySpeedData()
            {
                type = VK_DataType.SetOccupySpeed;
            }

            /// <summary>
            /// Speed goes through Fix.WriteFixed and Decode reads it back with Fix.ReadFixed, so
            /// both ends must use the same fixed-point encoding.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Fix.WriteFixed(Out, Speed);
            }

            public override void Decode(BinaryReader In)
            {
                Speed = Fix.ReadFixed(In);
            }
        }
        public class SetCarSpeedData : BaseData
        {
            public LFixed SpeedTimes;
            public SetCarSpeedData()
            {
                type = VK_DataType.SetCarSpeed;
            }

            public override void Encode(BinaryWriter Out)
            {
                // Uses the same Fix write/read pair as SetOccupySpeedData, so its payload has the
                // same shape under a different tag.
                Fix.WriteFixed(Out, SpeedTimes);
            }

            public override void Decode(BinaryReader In)
            {
                SpeedTimes = Fix.ReadFixed(In);
            }
        }

        public class SetTalentExpPauseData : BaseData
        {
            public int EntityID;
            public bool IsPause;
            public SetTalentExpPauseData()
            {
                type = VK_DataType.SetTalentExpPause;
            }

            /// <summary>
            /// Writes 5 bytes: the 4-byte EntityID followed by one byte for IsPause.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(IsPause);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                IsPause = In.ReadBoolean();
            }
        }

        public class ForceStopTargetSkillData : BaseData
        {
            public int EntityID;
            public int SkillPos;
            
            public ForceStopTargetSkillData()
            {
                type = VK_DataType.ForceStopTargetSkill;
            }

            /// <summary>
            /// Writes EntityID then SkillPos, 8 bytes. RemovePassiveActionData and
            /// ResetSkillUsingStateData share this exact layout, so only the tag tells the three
            /// apart.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(SkillPos);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                SkillPos = In.ReadInt32();
            }
        }

        public class RemovePassiveActionData : BaseData
        {
            public int EntityID;
            public int SkillPos;

            public RemovePassiveActionData()
            {
                type = VK_DataType.RemovePassiveAction;
            }

            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(SkillPos);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                SkillPos = In.ReadInt32();
            }
        }

        public class ResetSkillUsingStateData : BaseData
        {
            public int EntityID;
            public int SkillPos;

            public ResetSkillUsingStateData()
            {
                type = VK_DataType.ResetSkillUsingState;
            }

            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(SkillPos);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                SkillPos = In.ReadInt32();
            }
        }

        public class SetFramePauseData : BaseData
        {
            public bool IsPause;
            
            public SetFramePauseData()
            {
                type = VK_DataType.SetFramePause;
            }

            /// <summary>
            /// Writes a single byte, the smallest payload here: with its tag it takes 4 + 1 = 5
            /// bytes in the batch.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(IsPause);
            }

            public override void Decode(BinaryReader In)
            {
                IsPause = In.ReadBoolean();
            }
        }
        
        public class StopTargetAIData : BaseData
        {
            public int EntityID;
            public bool IsStop;

            public StopTargetAIData()
            {
                type = VK_DataType.StopTargetAI;
            }

            /// <summary>
            /// Writes 5 bytes, EntityID then IsStop.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(EntityID);
                Out.Write(IsStop);
            }

            public override void Decode(BinaryReader In)
            {
                EntityID = In.ReadInt32();
                IsStop = In.ReadBoolean();
            }
        }
        
        public class CreateGuideEnemyData : BaseData
        {
            public Vec3 Position;
            
            public CreateGuideEnemyData()
            {
                type = VK_DataType.CreateGuideEnemy;
            }

            /// <summary>
            /// Position is passed by ref to the BinaryWriter and BinaryReader extension methods;
            /// Decode fills the field in place.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.WriteVec3(ref Position);
            }

            public override void Decode(BinaryReader In)
            {
                In.ReadVec3(ref Position);
            }
        }
        
        public class OpenOrCloseDynamicGateData : BaseData
        {
            public int GateIndex;//-1表示全部门
            public bool IsOpen;
            
            public OpenOrCloseDynamicGateData()
            {
                type = VK_DataType.OpenOrCloseDynamicGate;
            }

            /// <summary>
            /// GateIndex is written as a 4-byte signed integer, so -1 reads back unchanged; IsOpen
            /// follows as one byte.
            /// </summary>
            public override void Encode(BinaryWriter Out)
            {
                Out.Write(GateIndex);
                Out.Write(IsOpen);
            }

            public override void Decode(BinaryReader In)
            {
                GateIndex = In.ReadInt32();
                IsOpen = In.ReadBoolean();
            }
        }

        public class RotateCmdData : BaseData
        {
            public CmdRotate rotate;

            public RotateCmdData()
            {
                type = VK_DataType.RotateCmd;
                rotate = new CmdRotate();
            }

            public override void Encode(BinaryWriter Out)
            {
                rotate.Encode(Out);
            }

            public override void Decode(BinaryReader In)
            {
                rotate.Decode(In);
            }
        }

        /// <summary>
        /// Holds the payloads in encode order. Decode refills it and Release empties it.
        /// </summary>
        private List<BaseData> DataList = new List<BaseData>();

        /// <summary>
        /// True selects the pools in KernalCache.Instance and false those in
        /// SimpleSingleton&lt;VMCache&gt;.Instance, both for creating and for releasing payloads.
        /// It must match the side that owns the batch, so that objects go back to the pool they
        /// came from.
        /// </summary>
        public bool KernalOrDisplay { get; private set; }

        public void SetKernalOrDisplay(bool KernalOrDisplay)
        {
            this.KernalOrDisplay = KernalOrDisplay;
        }

        /// <summary>
        /// Looks up the typed pool by tag and returns a pooled instance whose constructor has
        /// already set its type field.
        /// </summary>
        public BaseData CreateDataByType(int type)
        {
            KVDataPool src;
            if (KernalOrDisplay)
            {
                src = KernalCache.Instance.DataPool;
            }
            else
            {
                src = SimpleSingleton<VMCache>.Instance.DataPool;
            }

           return  src.ViewToKernalData_DataPool.Get(type);
        }

        /// <summary>
        /// Returns the live list, not a copy. The entries stay owned by this batch and go back to
        /// their pools through Release.
        /// </summary>
        public IList<BaseData> GetDataList()
        {
            return DataList;
        }

        public void AddData(BaseData data)
        {
            DataList.Add(data);
        }

        /// <summary>
        /// Layout: a 4-byte count, then for each payload a 4-byte tag and its fields. Example: a
        /// MoveCmd payload followed by a SetFramePause payload writes 2, then tag 1 and the CmdMove
        /// bytes, then tag 108 and one byte.
        /// </summary>
        public void Encode(BinaryWriter Out)
        {
            Out.Write(DataList.Count);
            for (int i = 0, imax = DataList.Count; i < imax; i++)
            {
                var data = DataList[i];
                Out.Write(data.type);
                data.Encode(Out);
            }
        }

        /// <summary>
        /// Each payload must read exactly the bytes its Encode wrote, because nothing marks where
        /// one payload ends and the next begins; one payload of the wrong size shifts every later
        /// tag. A count of 0 leaves the list empty.
        /// </summary>
        public void Decode(BinaryReader In)
        {
            var count = In.ReadInt32();
            if (DataList.Count>0)
            {
                DataList.Clear();
            }
            for (int i = 0; i < count; i++)
            {
                // The tag is read before the object is created, because it picks which pooled
                // class reads the bytes that follow.
                var data = CreateDataByType(In.ReadInt32());
                data.Decode(In);
                DataList.Add(data);
            }
        }

        /// <summary>
        /// Returns each payload to the typed pool named by its type field, then returns the batch
        /// itself to ViewToKernalDataPool. The batch must not be used after this call, since the
        /// pool may hand it out again.
        /// </summary>
        public void Release()
        {
            KVDataPool src = null;
            if (KernalOrDisplay)
            {
                src = KernalCache.Instance.DataPool;

            }
            else
            {
                src = SimpleSingleton<VMCache>.Instance.DataPool;
            }
            for (int i = 0, imax = DataList.Count; i < imax; i++)
            {
                src.ViewToKernalData_DataPool.Put(DataList[i]);
            }
            
            // The list is cleared before the batch goes back, so the next user starts with an
            // empty list.
            DataList.Clear();
            src.ViewToKernalDataPool.Put(this);
        }


        /// <summary>
        /// Maps each tag to a pool of its payload class. Get and Put both index by tag, so
        /// data.type must equal the key its object was taken under.
        /// </summary>
        public class DataPool
        {
            private Dictionary<int, IPool> PoolList;

            public DataPool()
            {
                PoolList = new Dictionary<int, IPool>();
                // Dictionary.Add throws on a repeated key, so two constants with the same value
                // would fail here, at construction.
                PoolList.Add(VK_DataType.MoveCmd, new XPool<MoveCmdData>());
                PoolList.Add(VK_DataType.StopCmd, new XPool<StopCmdData>());
                PoolList.Add(VK_DataType.SkillCtrlCmd, new XPool<SkillCtrlCmdData>());
                PoolList.Add(VK_DataType.LevelUpCmd, new XPool<LevelUpCmdData>());
                PoolList.Add(VK_DataType.ReloadCmd, new XPool<ReloadCmdData>());
                PoolList.Add(VK_DataType.ChangeLockTypeCmd, new XPool<ChangeLockTypeCmdData>());
                PoolList.Add(VK_DataType.AddOrRemoveBuffType, new XPool<AddOrRemoveBuffData>());
                PoolList.Add(VK_DataType.AddTalentExp, new XPool<AddTalentExpData>());
                PoolList.Add(VK_DataType.ResetTalent, new XPool<ResetTalentData>());
                PoolList.Add(VK_DataType.SetOccupySpeed, new XPool<SetOccupySpeedData>());
                PoolList.Add(VK_DataType.SetTalentExpPause, new XPool<SetTalentExpPauseData>());
                PoolList.Add(VK_DataType.ForceStopTargetSkill, new XPool<ForceStopTargetSkillData>());
                PoolList.Add(VK_DataType.RemovePassiveAction, new XPool<RemovePassiveActionData>());
                PoolList.Add(VK_DataType.ResetSkillUsingState, new XPool<ResetSkillUsingStateData>());
                PoolList.Add(VK_DataType.StopTargetAI, new XPool<StopTargetAIData>());
                PoolList.Add(VK_DataType.CreateGuideEnemy, new XPool<CreateGuideEnemyData>());
                PoolList.Add(VK_DataType.SetFramePause, new XPool<SetFramePauseData>());
                PoolList.Add(VK_DataType.OpenOrCloseDynamicGate, new XPool<OpenOrCloseDynamicGateData>());
                PoolList.Add(VK_DataType.SetCarSpeed, new XPool<SetCarSpeedData>());
                PoolList.Add(VK_DataType.RotateCmd, new XPool<RotateCmdData>());
                
            }


            /// <summary>
            /// An unknown tag throws KeyNotFoundException from the dictionary indexer. The as cast
            /// yields null if the pool returns something that is not a BaseData.
            /// </summary>
            public BaseData Get(int type)
            {
                return PoolList[type].GetX() as BaseData;
            }

            /// <summary>
            /// Uses the object's own type field to route it back to the pool it came from.
            /// </summary>
            public void Put(BaseData data)
            {
                PoolList[data.type].PutX(data);
            }
        }
    }
}
