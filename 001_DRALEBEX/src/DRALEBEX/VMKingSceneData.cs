/*
 * Carries the battle countdown and whether each team's king is dead for a king-fight match,
 * copying them from a KKingFightMode and moving them over a binary stream after the base scene
 * fields.
 */
using System.IO;
namespace DRALEBEX
{
    public sealed class VMKingSceneData : VMSceneData
    {
        public int BattleBeginCD;
        public bool IsTeamAKingDead;
        public bool IsTeamBKingDead;

        /// <summary>
        /// Game mode id 13 marks this view model.
        /// </summary>
        public VMKingSceneData() { SetGameMode(13); }

        public override void CopyFrom(KBaseGameMode gamemode)
        {
            base.CopyFrom(gamemode);
            // Modes of another type leave the countdown and both flags unchanged after the base
            // copy.
            KKingFightMode KingFightMode = gamemode as KKingFightMode;

            if (null != KingFightMode)
            {
                BattleBeginCD = (int)KingFightMode.mBeginBattleCD;
                IsTeamAKingDead = KingFightMode.IsTeamAKingDead;
                IsTeamBKingDead = KingFightMode.IsTeamBKingDead;
            }
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            BattleBeginCD = In.ReadInt32();
            // Each death flag is one boolean in the stream, read in the order Encode writes them:
            // team A, then team B.
            IsTeamAKingDead = In.ReadBoolean();
            IsTeamBKingDead = In.ReadBoolean();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);
            Out.Write(BattleBeginCD);
            Out.Write(IsTeamAKingDead);
            Out.Write(IsTeamBKingDead);
        }

        public override void Reset()
        {
            base.Reset();
            BattleBeginCD = 0;
            IsTeamAKingDead = false;
            IsTeamBKingDead = false;
        }

        public override void Release()
        {
            Reset();
        }
    }
}
