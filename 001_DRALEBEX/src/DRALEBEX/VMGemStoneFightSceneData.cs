/*
 * Carries the gem-stone match state: the battle countdown, each team's stone count and countdown,
 * and the shared countdown maximum. CopyFrom fills these from a KGemStoneFightMode and its model,
 * converting the timers to float. Encode and Decode move them after the base scene fields in one
 * matching order.
 */
using System.IO;
namespace DRALEBEX
{
    public class VMGemStoneFightSceneData : VMSceneData
    {
        public int BattleBeginCD;
        public int TeamAStoneCount;
        public int TeamBStoneCount;
        public float TeamACountDown;
        public float TeamBCountDown;
        public float CountDownMax;

        /// <summary>
        /// Game mode id 10 marks this view model.
        /// </summary>
        public VMGemStoneFightSceneData() { SetGameMode(10); }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);

            KGemStoneFightMode GemStoneFightMode = gamemode as KGemStoneFightMode;
            // Modes of another type leave every gem-stone field unchanged after the base copy.
            if (null != GemStoneFightMode)
            {
                BattleBeginCD = (int)GemStoneFightMode.mBeginBattleCD;
                // Precondition: the mModel of a KGemStoneFightMode is a KGemStoneFightModel, since
                // the counts and timers below are read from it without another check.
                KGemStoneFightModel model = GemStoneFightMode.mModel as KGemStoneFightModel;

                TeamAStoneCount = model.TeamAStoneCount;
                TeamBStoneCount = model.TeamBStoneCount;
                // Team timers are converted to float and copied as they are, with no clamp against
                // CountDownMax.
                TeamACountDown = (float)model.TeamACountDown;
                TeamBCountDown = (float)model.TeamBCountDown;
                CountDownMax = (float)model.CountDownMax;
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BattleBeginCD = In.ReadInt32();
            TeamAStoneCount = In.ReadInt32();
            TeamBStoneCount = In.ReadInt32();
            TeamACountDown = In.ReadSingle();
            TeamBCountDown = In.ReadSingle();
            CountDownMax = In.ReadSingle();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BattleBeginCD);
            Out.Write(TeamAStoneCount);
            Out.Write(TeamBStoneCount);
            Out.Write(TeamACountDown);
            Out.Write(TeamBCountDown);
            Out.Write(CountDownMax);
        }

        public override void Reset()
        {
            base.Reset();
            TeamAStoneCount = 0;
            TeamBStoneCount = 0;
            TeamACountDown = 0;
            TeamBCountDown = 0;
            CountDownMax = 0;
        }

        public override void Release()
        {
            Reset();
        }
    }
}
