/*
 * Gem-stone mode: a team wins by holding more stones than the other, with at least StoneTimeCount
 * stones, until its countdown runs out. UpdateData recounts both teams' stones from every hero's
 * gem info, and CheckEnd then checks the clock and drives the two countdowns. CheckEnd reads the
 * stored counts, so UpdateData should run first on each tick. Each CheckEnd call that continues a
 * countdown takes one GameConfig.FTime off it, which assumes one call per frame.
 */
namespace DRALEBEX
{
    public class KGemStoneFightModel : KGameSceneModel
    {
        /// <summary>
        /// A队宝石数量
        /// </summary>
        public int TeamAStoneCount;

        /// <summary>
        /// B队宝石数量
        /// </summary>
        public int TeamBStoneCount;

        /// <summary>
        /// 每队拥有宝石时间
        /// </summary>
        public int StoneTimeCount;

        /// <summary>
        /// A队的倒计时
        /// </summary>
        public LFixed TeamACountDown;

        /// <summary>
        /// B队的倒计时
        /// </summary>
        public LFixed TeamBCountDown;

        /// <summary>
        /// 倒计时
        /// </summary>
        public LFixed CountDownMax;

        /// <summary>
        /// A队是否开始胜利倒计时
        /// </summary>
        public bool IsTeamACountingDown;

        /// <summary>
        /// B队是否开始胜利倒计时
        /// </summary>
        public bool IsTeamBCountingDown;

        /// <summary>
        /// Refreshes TeamAStoneCount and TeamBStoneCount; CheckEnd depends on these values.
        /// </summary>
        public void UpdateData()
        {
            UpdateStoneCount();
        }

        /// <summary>
        /// The game clock comes first: once mGameTime reaches mGameTotalTime the game ends without
        /// looking at stones.
        /// </summary>
        public bool CheckEnd()
        {
            if (this.mGameTime >= this.mGameTotalTime)
            {
                return true;
            }

            return CheckStoneScore();
        }

        /// <summary>
        /// Counts into locals and then assigns both totals at once; heroes with a null model or gem
        /// info, or on a team other than attack or defend, add nothing.
        /// </summary>
        private void UpdateStoneCount()
        {
            int teamAStoneCount = 0;
            int teamBStoneCount = 0;
            XFragmentList<KeyValue<int, KernalEntity>> allHeroes = KernalCache.Instance.EntitiesManager.Heros.GetList();
            for (int i = 0, count = allHeroes.Count; i < count; i++)
            {
                KernalEntity entity = allHeroes[i].value;
                if (entity != null)
                {
                    KernalEntityModel model = entity.Model;
                    if (model != null)
                    {
                        KGemStoneInfo gemStoneInfo = model.GemStoneInfo;
                        if (gemStoneInfo != null)
                        {
                            switch (model.TeamID)
                            {
                                // The attack team's stones count for team A and the defend team's
                                // stones count for team B.
                                case TeamDef.ATTACK_TEAM_ID:
                                    teamAStoneCount += gemStoneInfo.StoneCount;
                                    break;
                                case TeamDef.DEFEND_TEAM_ID:
                                    teamBStoneCount += gemStoneInfo.StoneCount;
                                    break;
                            }
                        }
                    }
                }
            }

            TeamAStoneCount = teamAStoneCount;
            TeamBStoneCount = teamBStoneCount;
        }

        /// <summary>
        /// Example: A has 5 stones, B has 3 and StoneTimeCount is 4. The first call sets A's
        /// countdown to CountDownMax and returns false, and each later call subtracts FTime until
        /// it reaches zero or below, which returns true. If B takes the lead, A falls below 4
        /// stones, or the counts tie, A's countdown is cleared and must start over from
        /// CountDownMax.
        /// </summary>
        private bool CheckStoneScore()
        {
            if (TeamAStoneCount > TeamBStoneCount)
            {
                // The leading team's lead clears the trailing team's countdown, so only one
                // countdown can run at a time.
                IsTeamBCountingDown = false;
                TeamBCountDown = LFixed.zero;
                if (TeamAStoneCount >= StoneTimeCount)
                {
                    // Starting the countdown takes no time off it, so a win needs CountDownMax /
                    // FTime further calls after the one that starts it.
                    if (!IsTeamACountingDown)
                    {
                        IsTeamACountingDown = true;
                        TeamACountDown = CountDownMax;
                    }
                    else
                    {
                        TeamACountDown -= GameConfig.FTime;
                        if (TeamACountDown <= LFixed.zero)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    IsTeamACountingDown = false;
                    TeamACountDown = LFixed.zero;
                }
            }
            else if (TeamBStoneCount > TeamAStoneCount)
            {
                IsTeamACountingDown = false;
                TeamACountDown = LFixed.zero;
                if (TeamBStoneCount >= StoneTimeCount)
                {
                    if (!IsTeamBCountingDown)
                    {
                        IsTeamBCountingDown = true;
                        TeamBCountDown = CountDownMax;
                    }
                    else
                    {
                        TeamBCountDown -= GameConfig.FTime;
                        if (TeamBCountDown <= LFixed.zero)
                        {
                            return true;
                        }
                    }
                }
                else
                {
                    IsTeamBCountingDown = false;
                    TeamBCountDown = LFixed.zero;
                }
            }
            else
            {
                // A tie, including zero against zero, stops and clears both countdowns.
                IsTeamACountingDown = false;
                IsTeamBCountingDown = false;
                TeamACountDown = LFixed.zero;
                TeamBCountDown = LFixed.zero;
            }

            return false;
        }

        /// <summary>
        /// Adds nothing to the base Dispose.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();
        }
    }
}
