/*
 * Gathers the state of an escort-tower match, with two bastions, a boss and occupy points, into a
 * serializable view model. CopyFrom copies the base scene fields. It then reads both bastions by
 * index from the kernel's entity manager, the boss from the kernel cache, and the occupy-point
 * state, filling each bastion or boss block only when that entity exists. Encode and Decode handle
 * the same fields in one fixed order with the nested occupy-point block last, so both must change
 * together. Reset zeroes everything, and Release does nothing beyond Reset.
 */
using System.IO;
namespace DRALEBEX
{
    public sealed class VMEscortTowerSceneData : VMSceneData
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
        public int Point_TeamA_Count;
        public int Point_TeamB_Count;
        public VMOccupyPointsData OccupyPointsData = new VMOccupyPointsData();

        /// <summary>
        /// Game mode id 5 marks this view model.
        /// </summary>
        public VMEscortTowerSceneData() { SetGameMode(5); }

        public override VMOccupyPointsData GetOccupyPointsData(){ return OccupyPointsData; }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            KEscortTowerMode mode = gamemode as KEscortTowerMode;
            KEntityManager emanager = KernalCache.Instance.EntitiesManager;
            VMEscortTowerSceneData info = this;
            // Bastion index 0 fills the A fields and index 1 the B fields; a missing bastion
            // leaves its fields at their previous values.
            KernalEntity bastionA = emanager.GetBastionEntity(0);

            if (null != bastionA)
            {
                KernalEntityModel entityA = bastionA.Model;
                info.BastionA_TeamID = entityA.TeamID;
                info.BastionA_HP_P = (float)entityA.HP.GetRatio();
            }

            KernalEntity bastionB = emanager.GetBastionEntity(1);
            if (null != bastionB)
            {
                KernalEntityModel entityB = bastionB.Model;
                info.BastionB_TeamID = entityB.TeamID;
                info.BastionB_HP_P = (float)entityB.HP.GetRatio();
            }

            // Boss data comes from the global cache, not from the mode argument; the int casts
            // drop fractional HP, e.g. 99.6 becomes 99.
            KernalEntity bossEntity = KernalCache.Instance.BossEntity;
            if (null != bossEntity)
            {
                KernalEntityModel BossMode = bossEntity.Model;

                info.Boss_TeamID = BossMode.TeamID;
                info.BossCurHP = (int)BossMode.HP.Current;
                info.BossTotalHP = (int)BossMode.HP.GetTotal();
                // Live time and its ratio come from the boss AI component, and the ratio is
                // converted with ToRoundFloat before it is stored.
                KBossAIComponent ai = bossEntity.KAI as KBossAIComponent;
                info.BossLiveTime = ai.BossLiveTime;
                info.BossLiveTimeRatio = ai.BossLiveTimeRatio.ToRoundFloat();
            }

            // Occupy-point state is refreshed last and does not depend on the bastion or boss
            // checks above.
            OccupyPointsData.CopyFromKernal();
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
            BossLiveTime = In.ReadInt32();
            BossLiveTimeRatio = In.ReadSingle();
            // These point counts are this class's own fields, separate from the counts held inside
            // OccupyPointsData.
            Point_TeamA_Count = In.ReadInt32();
            Point_TeamB_Count = In.ReadInt32();

            // The nested occupy-point block is read last, matching where Encode writes it.
            OccupyPointsData.Decode(In);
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
            Out.Write(BossLiveTime);
            Out.Write(BossLiveTimeRatio);
            Out.Write(Point_TeamA_Count);
            Out.Write(Point_TeamB_Count);
            OccupyPointsData.Encode(Out);
        }

        public override void Reset()
        {
            base.Reset();
            BastionA_TeamID = 0;
            BastionB_TeamID = 0;
            Boss_TeamID = 0;
            BastionA_HP_P = 0;
            BastionB_HP_P = 0;
            BossCurHP = 0;
            BossTotalHP = 0;
            BossLiveTime = 0;
            BossLiveTimeRatio = (float)LFixed.zero;
            Point_TeamA_Count = 0;
            Point_TeamB_Count = 0;
            OccupyPointsData.Reset();
        }

        public override void Release()
        {
            // The lists inside OccupyPointsData are cleared through its own Reset, which this
            // Reset calls.
            Reset();
        }
    }
}
