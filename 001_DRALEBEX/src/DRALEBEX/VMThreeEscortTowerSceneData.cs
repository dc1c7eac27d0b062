/*
 * Gathers the state of a three-way escort-tower match into a serializable view model: both
 * bastions, the boss and its spawn timers, the occupy points, supply entities and the battle
 * countdown. CopyFrom fills the base scene fields. It then reads bastions 0 and 1 and supply
 * entities by fixed ids from the kernel's entity manager, and the boss from the kernel cache,
 * skipping any block whose entity is missing. Encode and Decode share one fixed order: base
 * fields, bastions, boss, nested occupy-point block, a byte-counted supply map, and the countdown
 * last. Reset clears all of it, and Release does nothing beyond Reset.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
namespace DRALEBEX
{
    public sealed class VMThreeEscortTowerSceneData : VMSceneData
    {
        public int BastionA_TeamID;
        public int BastionB_TeamID;
        public float BastionA_HP_P;
        public float BastionB_HP_P;
        public int Boss_TeamID;
        public int BossCurHP;
        public int BossTotalHP;
        public int BossLiveTime;
        public float BossLiveTimeRatio;
        /// <summary>
        /// Holds the boss status enum as an int.
        /// </summary>
        public int BossCurStatus;
        public bool mBoosBorn;
        public int mBeginBattleCD;
        public int mBossBornRemainTime;
        public int mOccupyPointResetTime;
        public VMOccupyPointsData OccupyPointsData = new VMOccupyPointsData();
        /// <summary>
        /// Maps a supply entity id to a packed vector: x is 1 when its AI is active and 0
        /// otherwise, y is its elapsed time and z is its reset time.
        /// </summary>
        public XDictionary<int, Vector3> SupplyDataList = new XDictionary<int, Vector3>();

        /// <summary>
        /// Game mode id 6 marks this view model.
        /// </summary>
        public VMThreeEscortTowerSceneData() { SetGameMode(6); }

        public override VMOccupyPointsData GetOccupyPointsData(){ return OccupyPointsData; }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            KThreeEscortTowerMode mode = gamemode as KThreeEscortTowerMode;
            KEntityManager emanager = KernalCache.Instance.EntitiesManager;

            // Bastion index 0 fills the A fields and index 1 the B fields; a missing bastion keeps
            // its last values.
            KernalEntity bastionA = emanager.GetBastionEntity(0);

            if (null != bastionA)
            {
                KernalEntityModel entityA = bastionA.Model;
                BastionA_TeamID = entityA.TeamID;
                BastionA_HP_P = (float)entityA.HP.GetRatio();
            }

            KernalEntity bastionB = emanager.GetBastionEntity(1);
            if (null != bastionB)
            {
                KernalEntityModel entityB = bastionB.Model;
                BastionB_TeamID = entityB.TeamID;
                BastionB_HP_P = (float)entityB.HP.GetRatio();
            }

            // The boss spawn timer, occupy-point reset timer and spawn flag come from the mode but
            // are read only inside this boss check, so while no boss entity exists they keep their
            // last values.
            KernalEntity bossEntity = KernalCache.Instance.BossEntity;
            if (null != bossEntity)
            {
                KernalEntityModel BossMode = bossEntity.Model;

                Boss_TeamID = BossMode.TeamID;
                // The int casts drop fractional HP, e.g. 120.9 becomes 120.
                BossCurHP = (int)BossMode.HP.Current;
                BossTotalHP = (int)BossMode.HP.GetTotal();
                BossCurStatus = (int)BossMode.BossInfo.BossCurStatus;
                mBossBornRemainTime = (int)mode.mBossBornRemainTime;
                mOccupyPointResetTime = (int)mode.mOccupyPointResetTime;
                mBoosBorn = mode.mBossBorn;
                KBossAIComponent ai = bossEntity.KAI as KBossAIComponent;
                BossLiveTime = ai.BossLiveTime;
                BossLiveTimeRatio = ai.BossLiveTimeRatio.ToRoundFloat();
            }

            // The nested occupy-point block is refreshed whether or not the boss exists.
            OccupyPointsData.CopyFromKernal();

            // The supply map is rebuilt from scratch on every copy.
            SupplyDataList.Clear();

            int supplyCount = 2;
            // Each pass looks up two ids, 20 + i and 22 + i, so the passes visit 20, 22, 21 and 23
            // in that order; a missing entity is skipped, leaving from zero to four entries.
            for (int i = 0; i < supplyCount; ++i)
            {
                int supplyID = 20 + i;
                KernalEntity supplyEntity = emanager.FindEntityByID(supplyID);
                KSupplyAIComponent ai = null;
                // vec is reused for both lookups in a pass; since Vector3 is a struct, each Add
                // stores its own copy.
                Vector3 vec = Vector3.zero;
                if (null != supplyEntity)
                {
                    ai = supplyEntity.KAI as KSupplyAIComponent;
                    vec.x = (ai.mIsActive ? 1 : 0);
                    vec.y = (float)ai.mElaspeTime;
                    vec.z = (float)ai.mResetTime;
                    SupplyDataList.Add(supplyID, vec);
                }

                supplyID = 22 + i;
                supplyEntity = emanager.FindEntityByID(supplyID);
                if (null != supplyEntity)
                {
                    ai = supplyEntity.KAI as KSupplyAIComponent;
                    vec.x = (ai.mIsActive ? 1 : 0);
                    vec.y = (float)ai.mElaspeTime;
                    vec.z = (float)ai.mResetTime;
                    SupplyDataList.Add(supplyID, vec);
                }
            }

            // The countdown is copied last and truncated by the int cast, e.g. 4.5 becomes 4.
            mBeginBattleCD = (int)mode.mBeginBattleCD;
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BastionA_TeamID = In.ReadInt32();
            BastionB_TeamID = In.ReadInt32();
            BastionA_HP_P = In.ReadSingle();
            BastionB_HP_P = In.ReadSingle();
            Boss_TeamID = In.ReadInt32();
            BossCurHP = In.ReadInt32();
            BossTotalHP = In.ReadInt32();
            BossCurStatus = In.ReadInt32();
            mBossBornRemainTime = In.ReadInt32();
            mOccupyPointResetTime = In.ReadInt32();
            mBoosBorn = In.ReadBoolean();
            BossLiveTime = In.ReadInt32();
            BossLiveTimeRatio = In.ReadSingle();
            // The occupy-point block sits between the boss fields and the supply map; moving it
            // would shift every later read.
            OccupyPointsData.Decode(In);

            SupplyDataList.Clear();
            // The supply count is one byte, followed by an id and a vector for each entry.
            byte byCount = In.ReadByte();
            for(byte i = 0;i<byCount;++i)
            {
                int point = In.ReadInt32();
                Vector3 vec = Vector3.zero;
                // ReadVector3 must stay paired with WriteVector3 in Encode so both sides use the
                // same vector layout.
                StreamExt.ReadVector3(In, ref vec);
                SupplyDataList.Add(point, vec);
            }

            // The countdown is the last field, matching Encode.
            mBeginBattleCD = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BastionA_TeamID);
            Out.Write(BastionB_TeamID);
            Out.Write(BastionA_HP_P);
            Out.Write(BastionB_HP_P);
            Out.Write(Boss_TeamID);
            Out.Write(BossCurHP);
            Out.Write(BossTotalHP);
            Out.Write(BossCurStatus);
            Out.Write(mBossBornRemainTime);
            Out.Write(mOccupyPointResetTime);
            Out.Write(mBoosBorn);
            Out.Write(BossLiveTime);
            Out.Write(BossLiveTimeRatio);
            OccupyPointsData.Encode(Out);

            XList<System.Collections.Generic.KeyValuePair<int, Vector3>> dataDic = SupplyDataList.GetList();
            // The byte cast limits the stream to 255 supply entries, well above the four CopyFrom
            // can produce.
            byte byCount = (byte)dataDic.Count;
            Out.Write(byCount);

            for(byte i = 0;i< byCount;++i)
            {
                KeyValuePair<int, Vector3> kvp = dataDic[i];
                Out.Write(kvp.Key);
                Vector3 vec = kvp.Value;
                StreamExt.WriteVector3(Out, ref vec);
            }

            Out.Write(mBeginBattleCD);
        }

        public override void Reset()
        {
            base.Reset();
            BastionA_TeamID = 0;
            BastionB_TeamID = 0;
            BastionA_HP_P = 0;
            BastionB_HP_P = 0;
            Boss_TeamID = 0;
            BossCurHP = 0;
            BossTotalHP = 0;
            BossCurStatus = 0;
            mBossBornRemainTime = 0;
            mOccupyPointResetTime = 0;
            mBoosBorn = false;
            BossLiveTime = 0;
            BossLiveTimeRatio = 0;
            OccupyPointsData.Reset();
            // Clearing the supply map keeps a reused object from carrying stale supply ids.
            SupplyDataList.Clear();
            mBeginBattleCD = 0;
        }

        public override void Release()
        {
            Reset();
        }
    }
}
