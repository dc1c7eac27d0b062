/*
 * Event data that carries a skill stop or change request: two flags plus the id of the target
 * skill and the id of the skill whose flags replace it. Setters fill the fields one at a time,
 * Encode and Decode move them through a binary stream in declaration order, and Release clears the
 * fields itself before returning the object to the pool of its stamped side.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class KVSkillSender : EventData
    {
        public bool StopSkill; //bool值用于判断是否终止技能
        public bool ChangeSkill; //bool值用于判断是否替换技能
        public int TargetSkillId; //指定Id的技能将包含的bool值赋予
        public int ReplaceSkillId; //用哪个技能的bool值来替换目标

        public KVSkillSender() : base((byte)EventId.SkillSender)
        {
            
        }

        public void SetStopSkill(bool stopSkill)
        {
            StopSkill = stopSkill;
        }
        
        public void SetChangeSkill(bool changeSkill)
        {
            ChangeSkill = changeSkill;
        }

        public void SetTargetSkillId(int targetSkillId)
        {
            TargetSkillId = targetSkillId;
        }
        
        public void SetReplaceSkillId(int replaceSkillId)
        {
            ReplaceSkillId = replaceSkillId;
        }

        /// <summary>
        /// Reads two bools and then two Int32 ids after the base header, in the same order Encode
        /// writes them.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            StopSkill = In.ReadBoolean();
            ChangeSkill = In.ReadBoolean();
            TargetSkillId = In.ReadInt32();
            ReplaceSkillId = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(StopSkill);
            Out.Write(ChangeSkill);
            Out.Write(TargetSkillId);
            Out.Write(ReplaceSkillId);
        }

        public override void Release()
        {
            // Release clears the fields itself because Reset does not.
            base.Release();
            
            TargetSkillId = 0;
            ReplaceSkillId = 0;
            StopSkill = false;
            ChangeSkill = false;

            Pool pool = KernalOrDisplay ? KernalCache.Instance.DataPool.SkillSenderPool : SimpleSingleton<VMCache>.Instance.DataPool.SkillSenderPool;

            pool.Put(this);
        }

        /// <summary>
        /// Only the base state is reset here. A pooled node's fields are cleared by Release, not by
        /// this method.
        /// </summary>
        public override void Reset()
        {
            base.Reset();
        }

        public class Pool : XPool<KVSkillSender>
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

            /// <summary>
            /// Skips the side stamp, unlike GetNode, so callers of this method must make sure
            /// KernalOrDisplay is right before calling Release.
            /// </summary>
            public KVSkillSender GetFromPool()
            {
                return base.Get();
            }

            public KVSkillSender GetNode()
            {
                KVSkillSender node = base.Get();
                node.SetKernalOrDisplay(Kernal);
                return node;
            }
        }
    }
}
