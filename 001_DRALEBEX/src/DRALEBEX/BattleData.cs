/*
 * Plain data holders for one player's end-of-battle record. BattleResutRankData collects identity,
 * team, outcome and per-mode counters, and BattleData pairs an integer value with an integer type
 * code so that extra stats can be carried in a list.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class BattleResutRankData
    {
        public int Index;

	    public int Sid;

	    public int heroId;

	    public int teamId;

	    public int Game_Result;//0-失败，1，胜利，2，投降，3，平局

	    public bool IsSlack;//偷塔

	    public int skinId;

	    public bool isMvp;

	    public int CardId;

	    public int TalentLev;

        public List<uint> Talent_Id = new List<uint>();
        public int MoveCarSuccess = 0;      // 成功送车次数
        public int DestroySupply = 0;     // 摧毁物资站
        public int CureTeamMate = 0;      // 治疗队友
        public int TrdtDamageToTower = 0; // 砸塔伤害

        public int SumData;

        public ulong UserId;

        public string Name;

        public bool IsReject;

        public bool IsKing;

        public int KillHeroOn50;

        public int MaxKillNum;

        public int DestroyBastion;

        public int OccupyPointCount;

        /// <summary>
        /// Unlike Talent_Id, this list is not created here, so it stays null until a caller assigns
        /// it.
        /// </summary>
        public List<BattleData> ListBattleData;

        public int BossSummoned = 0;
    }

    public class BattleData
    {
        public int Data;
        public int DataType;

        public BattleData(int data, int type)
        {
            Data = data;
            DataType = type;
        }
    }
}
