/*
 * Carries battle-report totals for two teams and the game time. CopyFrom fills them from a game
 * mode's scene report, and Encode and Decode move the five integers after the base fields in one
 * fixed order. Reset sets all five to zero.
 */
using System.IO;
namespace DRALEBEX
{
    public class VMBattleReportData : EventData
    {
        public int TeamOccupyTotalFrame;
        public int TeamCarOrBossTotalTime;
        public int TeamADeadCount;
        public int TeamBDeadCount;
        public int GameTime;
        public VMBattleReportData()
            : base(E_EventDataType.VMBattleReport)
        {
        }

        public override void Decode(BinaryReader In)
        {
            base.Decode(In);
            // Must match Encode's order, field for field.
            TeamOccupyTotalFrame = In.ReadInt32();
            TeamCarOrBossTotalTime = In.ReadInt32();
            TeamADeadCount = In.ReadInt32();
            TeamBDeadCount = In.ReadInt32();
            GameTime = In.ReadInt32();
        }

        public override void Encode(BinaryWriter Out)
        {
            base.Encode(Out);

            Out.Write(TeamOccupyTotalFrame);
            Out.Write(TeamCarOrBossTotalTime);
            Out.Write(TeamADeadCount);
            Out.Write(TeamBDeadCount);
            Out.Write(GameTime);

        }

        public override void Release()
        {
            base.Release();
            Reset();
        }
        public override void Reset()
        {
            base.Reset();

            TeamOccupyTotalFrame = 0;
            TeamCarOrBossTotalTime = 0;
            TeamADeadCount = 0;
            TeamBDeadCount = 0;
            GameTime = 0;
        }

        public void CopyFrom(KBaseGameMode gamemode)
        {
            // With no mode or no scene, the fields keep their previous values; the same holds when
            // the scene has no report.
            if (gamemode == null || gamemode.Scene == null)
            {
                return;
            }
            KBattleReport br = gamemode.Scene.mBattleReport;
            if (br != null)
            {
                TeamOccupyTotalFrame = br.TeamOccupyTotalFrame;
                TeamCarOrBossTotalTime = br.TeamCarOrBossTotalTime;
                TeamADeadCount = br.TeamADeadCount;
                TeamBDeadCount = br.TeamBDeadCount;
                // Only the round member of the report's GameTime is kept.
                GameTime = br.GameTime.round;
            }
        }
    }
}
