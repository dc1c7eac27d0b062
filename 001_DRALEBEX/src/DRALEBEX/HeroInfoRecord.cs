/*
 * Carries one hero's end-of-match statistics as a pooled event record, filled either from a kernel
 * entity through CopyFrom or from a binary stream through Decode. The nested Pool stamps each node
 * from GetNode with its Kernal flag, and Release uses that flag to send the record, once zeroed,
 * back to the matching data pool. Decode and Encode share one field order that differs from the
 * declaration order, so any new field must go into both at the same position.
 */
using System;
using System.IO;

namespace DRALEBEX
{
    public class HeroInfoRecord : EventData
    {
        /// <summary>
        /// The flag given to the constructor decides which cache the records handed out by GetNode
        /// return to on Release.
        /// </summary>
        public class Pool : XPool<HeroInfoRecord>
        {
            public bool Kernal;

            public Pool(bool kernal)
            {
                Kernal = kernal;
            }

            /// <summary>
            /// Hides the base Get behind a method that returns nothing, so calling Get through this
            /// Pool type hands out no node.
            /// </summary>
            [Obsolete("Use GetNode instead")]
            public new void Get()
            {

            }

            /// <summary>
            /// Returns a node without setting its Kernal flag, unlike GetNode.
            /// </summary>
            public HeroInfoRecord GetFromPool()
            {
                return base.Get();
            }

            public HeroInfoRecord GetNode()
            {
                HeroInfoRecord node = base.Get();
                node.SetKernalOrDisplay(Kernal);
                return node;
            }
        }
		public int HeroId;//英雄Id
		public int EntityID;//实体ID
		public int TeamID;//队伍ID
		public int SkinID;//皮肤ID
		public int TalentLevel;//英雄的天赋等级
		public int KillCount;//击杀计数
		public int DeadCount;//死亡计数
		public int MaxContinueKill;//最大连续击杀
		public int MaxMultiplyKill;//最大多重击杀
		public int CureTotal;//治疗总量
		public int HurtTotal;//伤害总量
		public int HitTotal;//命中总量
        public int HitHeroTotal;//英雄命中次数
        public int HitBastionTotal;//堡垒命中次数
        public int HitSupplyTotal; //补给点命中次数
        public bool isMVP;//是否是Mvp
        public int HeroScore;//个人成绩
        public int personalOccupyFrame;//个人占领据点时间
        public int personalCarOrBossFrame;//个人胜利车或者boss时间

        /// <summary>
        /// The base class receives 26 for every instance of this record.
        /// </summary>
        public HeroInfoRecord()
            : base(26)
        {

        }

        /// <summary>
        /// The two null checks are independent: HeroId is copied only when config data exists and
        /// the counters only when the hero record exists, so a null model leaves every field
        /// unchanged.
        /// </summary>
        public void CopyFrom(KernalEntityModel model)
        {
            if (model != null && model.ConfigData != null)
            {
                HeroId = model.ConfigData.HeroConfig.id;
            }
            if (model != null && model.HeroInfoRecord != null)
            {
                KHeroInfoRecord hero = model.HeroInfoRecord;
                EntityID = hero.EntityID;
                TeamID = hero.TeamID;
                SkinID = hero.SkinID;
                TalentLevel = hero.TalentLevel;
                KillCount = hero.KillCount;
                DeadCount = hero.DeadCount;
                MaxContinueKill = hero.MaxContinueKill;
                MaxMultiplyKill = hero.MaxMultiplyKill;
                CureTotal = hero.CureTotal;
                HurtTotal = hero.HurtTotal;
                HitTotal = hero.HitTotal;
                isMVP = hero.isMVP;
                HeroScore = hero.HeroScore;
                HitHeroTotal = hero.HitHeroTotal;
                HitBastionTotal = hero.HitBastionTotal;
                HitSupplyTotal = hero.HitSupplyTotal;
                personalOccupyFrame = hero.personalOccupyFrame;
                personalCarOrBossFrame = hero.personalCarOrBossFrame;
            }
        }

        /// <summary>
        /// After the base fields it reads 18 Int32 values and one Boolean byte, 73 bytes in all,
        /// and isMVP sits between personalCarOrBossFrame and HitHeroTotal.
        /// </summary>
        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            HeroId = In.ReadInt32();
            EntityID = In.ReadInt32();
            TeamID = In.ReadInt32();
            SkinID = In.ReadInt32();
            TalentLevel = In.ReadInt32();
            KillCount = In.ReadInt32();
            DeadCount = In.ReadInt32();
            MaxContinueKill = In.ReadInt32();
            MaxMultiplyKill = In.ReadInt32();
            CureTotal = In.ReadInt32();
            HurtTotal = In.ReadInt32();
            HitTotal = In.ReadInt32();
            HeroScore = In.ReadInt32();
            personalOccupyFrame = In.ReadInt32();
            personalCarOrBossFrame = In.ReadInt32();
            isMVP = In.ReadBoolean();
            HitHeroTotal = In.ReadInt32();
            HitBastionTotal = In.ReadInt32();
            HitSupplyTotal = In.ReadInt32();
        }

        /// <summary>
        /// Writes exactly the sequence that Decode reads back, with BinaryWriter storing isMVP as a
        /// single byte.
        /// </summary>
        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(HeroId);
            Out.Write(EntityID);
            Out.Write(TeamID);
            Out.Write(SkinID);
            Out.Write(TalentLevel);
            Out.Write(KillCount);
            Out.Write(DeadCount);
            Out.Write(MaxContinueKill);
            Out.Write(MaxMultiplyKill);
            Out.Write(CureTotal);
            Out.Write(HurtTotal);
            Out.Write(HitTotal);
            Out.Write(HeroScore);
            Out.Write(personalOccupyFrame);
            Out.Write(personalCarOrBossFrame);
            Out.Write(isMVP);
            Out.Write(HitHeroTotal);
            Out.Write(HitBastionTotal);
            Out.Write(HitSupplyTotal);
        }

        /// <summary>
        /// Reset runs before Put so a reused record never carries old counts; a true
        /// KernalOrDisplay picks the KernalCache pool and a false one picks the VMCache pool.
        /// </summary>
        public override void Release()
        {
            base.Release();
            Reset();
            KVDataPool p = (KernalOrDisplay ? KernalCache.Instance.DataPool : (SimpleSingleton<VMCache>.Instance.DataPool));
            p.HeroInfoRecordPool.Put(this);
        }

        public override void Reset()
        {
            base.Reset();
            HeroId = 0;
            EntityID = 0;
            TeamID = 0;
            SkinID = 0;
            TalentLevel = 0;
            KillCount = 0;
            DeadCount = 0;
            MaxContinueKill = 0;
            MaxMultiplyKill = 0;
            CureTotal = 0;
            HurtTotal = 0;
            HitTotal = 0;
            HeroScore = 0;
            personalOccupyFrame = 0;
            personalCarOrBossFrame = 0;
            isMVP = false;
            HitHeroTotal = 0;
            HitBastionTotal = 0;
            HitSupplyTotal = 0;
        }
    }
}
