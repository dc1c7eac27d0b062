/*
 * Scene state for occupy mode, which alternates between an occupy-point link and an escort-car
 * link. NewRound flips the link and clears both progress ratios, CalScore gives the round's winner
 * its points for the current link, and IsGameFinished reports when either score reaches WIN_SCORE.
 * SetSrcTeam sorts the current heroes into the TeamA and TeamB lists.
 */
using System.Collections.Generic;

/// <summary>
/// 占点对局游戏场景逻辑数据
/// </summary>
namespace DRALEBEX
{
    public class KOccupyGameSceneModel : KGameSceneModel
    {
        public const int WIN_SCORE = 2;
        public const int OCCUPY_POINT_SCORE = 1;
        public const int ESCORT_CAR_SCORE = 1;
        /// <summary>
        /// Three seconds, kept as a fixed-point value.
        /// </summary>
        public readonly static LFixed RESET_POS_TIME = Fix.ToFix(3);

        /// <summary>
        /// 当前环节
        /// </summary>
        public E_OCCUPY_LINK_TYPE CurLinkType = E_OCCUPY_LINK_TYPE.OCCUPY_POINT;

        /// <summary>
        /// A队的进度
        /// </summary>
        public LFixed TeamARatio = LFixed.zero;

        /// <summary>
        /// B队的进度
        /// </summary>
        public LFixed TeamBRatio = LFixed.zero;

        /// <summary>
        /// Not written by the code in this class.
        /// </summary>
        public int WinTeamId { get; set; }

        public bool mIsExtraTime;

        public bool mIsCarModeEnd;

        //下一局倒计时
        public LFixed mNextRoundRemain;

        /// <summary>
        /// A队英雄列表
        /// </summary>
        public List<KernalEntity> TeamA = new List<KernalEntity>();

        /// <summary>
        /// B队英雄列表
        /// </summary>
        public List<KernalEntity> TeamB = new List<KernalEntity>();

        /// <summary>
        /// Toggles between the two links, so the first call moves from the default OCCUPY_POINT to
        /// ESCORT_CAR. Ratios reset because each link tracks its own progress.
        /// </summary>
        public void NewRound()
        {
            if (CurLinkType == E_OCCUPY_LINK_TYPE.OCCUPY_POINT)
            {
                CurLinkType = E_OCCUPY_LINK_TYPE.ESCORT_CAR;
            }
            else
            {
                CurLinkType = E_OCCUPY_LINK_TYPE.OCCUPY_POINT;
            }
            TeamARatio = LFixed.zero;
            TeamBRatio = LFixed.zero;
        }

        /// <summary>
        /// 是不是休息局
        /// </summary>
        /// <returns></returns>
        public bool IsRestRound()
        {
            // Any link other than OCCUPY_POINT, the escort-car link included, counts as a rest
            // round.
            if (CurLinkType == E_OCCUPY_LINK_TYPE.OCCUPY_POINT)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Both links are worth 1; a link value outside the switch leaves score at 0, so the call
        /// changes nothing.
        /// </summary>
        public void CalScore(bool isTeamAWin)
        {
            int score = 0;
            switch (CurLinkType)
            {
                case E_OCCUPY_LINK_TYPE.OCCUPY_POINT:
                    score = OCCUPY_POINT_SCORE;
                    break;
                case E_OCCUPY_LINK_TYPE.ESCORT_CAR:
                    score = ESCORT_CAR_SCORE;
                    break;
            }
            // The loser's score is left as it is.
            this.mTeamAScore += isTeamAWin ? score : 0;
            this.mTeamBScore += isTeamAWin ? 0 : score;
        }

        public bool IsGameFinished
        {
            get
            {
                // Compares with == against WIN_SCORE (2); with every round worth 1, this is true
                // after a team's second round win.
                return (mTeamAScore == WIN_SCORE || mTeamBScore == WIN_SCORE);
            }
        }

        public void SetSrcTeam()
        {
            // Appends to TeamA and TeamB without clearing them, so a second call adds the same
            // heroes again.
            XFragmentList<KeyValue<int, KernalEntity>> allHeroes = KEntityManager.Current.Heros.GetList();
            for (int i = 0; i < allHeroes.Count; i++)
            {
                KeyValue<int, KernalEntity> kv = allHeroes[i];
                if (kv == null)
                {
                    continue;
                }

                KernalEntity entity = kv.value;
                KernalEntityModel model = entity.Model;
                // Entities of type 2 are left out; every other team id than the attack team goes
                // into TeamB.
                if (model != null && model.Entity.EntityType != 2)
                {
                    if (model.TeamID == TeamDef.ATTACK_TEAM_ID)
                    {
                        this.TeamA.Add(entity);
                    }
                    else
                    {
                        this.TeamB.Add(entity);
                    }
                }
            }
        }

        /// <summary>
        /// Unlike ResetData, this also zeroes both match scores.
        /// </summary>
        public virtual void ResetDate()
        {
            TeamARatio = LFixed.zero;
            TeamBRatio = LFixed.zero;
            mTeamAScore = 0;
            mTeamBScore = 0;
        }

        bool mDisposed = false;
        /// <summary>
        /// Uses its own once-only flag, separate from the base class's, and releases both team
        /// lists.
        /// </summary>
        public override void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            TeamA = TeamA.TryDispose();
            TeamB = TeamB.TryDispose();
        }

    }
}
