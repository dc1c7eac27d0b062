/*
 * Carries the countdown and both team scores of a random-fight match, copying them from a
 * KRandomFightMode and writing them after the base scene fields in a fixed order that Decode reads
 * back.
 */
using System.IO;
namespace DRALEBEX
{
    public sealed class VMFightSceneData : VMSceneData
    {
        public int BattleBeginCD;
        public int TeamAScore;
        public int TeamBScore;

        /// <summary>
        /// Game mode id 2 marks this view model.
        /// </summary>
        public VMFightSceneData() { SetGameMode(2); }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            KRandomFightMode RandomFightMode = gamemode as KRandomFightMode;

            // For any other mode type only the base scene fields are refreshed, and the three
            // values here keep their old contents.
            if (null != RandomFightMode)
            {
                BattleBeginCD = (int)RandomFightMode.mBeginBattleCD;
                TeamAScore = RandomFightMode.mModel.mTeamAScore;
                TeamBScore = RandomFightMode.mModel.mTeamBScore;
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BattleBeginCD = In.ReadInt32();
            TeamAScore = In.ReadInt32();
            TeamBScore = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BattleBeginCD);
            Out.Write(TeamAScore);
            Out.Write(TeamBScore);
        }

        public override void Reset()
        {
            base.Reset();
            TeamAScore = 0;
            TeamBScore = 0;
        }

        public override void Release()
        {
            Reset();
        }
    }
}
