/*
 * Base battle scene state: the managers, scores, game clock and battle flags that mode models
 * share. Init subscribes the model to the battle notifier under key "1", and OnMessage routes that
 * key to HandleEntityDead, which adds a point to the opposing team when an entity of type 20 dies.
 * The hero id list is built from VMConfig on first request and cached. Dispose runs once and
 * releases each manager.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KGameSceneModel : FastNotifier, IDisposable, IObserver
    {
        public KEntityManager mEntityManager;
        public KBattleConfigManager mConfigManager;
        public KActionRoot mDriver;
        public KBattleUnit mTestInfo;

        public bool mIsBattleBegin = true;
        private List<int> mHeroIdList;
        public int mTeamAScore = 0;
        public int mTeamBScore = 0;
        public LFixed mGameTime;
        public LFixed mGameTotalTime;
        public bool mIsBattleEnd = false;
        public bool mIsShowPathLine = false;

        /// <summary>
        /// Built on the first call from VMConfig.HeroInfo.VecRecord, in record order; later calls
        /// return the same cached list, so later changes to that config are not seen.
        /// </summary>
        public IList<int> GetHeroRecordList()
        {
            if (mHeroIdList != null)
            {
                return mHeroIdList;
            }

            List<MatchHeroInfo.Record> list = VMConfig.HeroInfo.VecRecord;
            List<int> ret = new List<int>(list.Count);
            for (int i = 0, count = list.Count; i < count; ++i)
            {
                ret.Add((int)list[i].BattleInfo.hero_id);
            }
            mHeroIdList = ret;
            return mHeroIdList;
        }

        public void Init()
        {
            // Must run before any death events are expected, because OnMessage only receives
            // messages once the model is registered under "1".
            KernalCache.Instance.BattleNotifier.Regist("1", this);
        }
        public virtual void ResetData()
        {

        }

        bool mDisposed = false;
        /// <summary>
        /// The flag is set before releasing anything, so a second call returns at once; each
        /// TryDispose result is written back into its field.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            else
            {
                mDisposed = true;
            }
            mEntityManager = mEntityManager.TryDispose();
            mConfigManager = mConfigManager.TryDispose();
            mDriver = mDriver.TryDispose();
            mTestInfo = mTestInfo.TryDispose();
        }

        public void OnMessage(ref EventArgumentsF e)
        {
            // Only type "1" is handled and its param is cast with as, so a param that is not a
            // KernalEntity reaches HandleEntityDead as null and is ignored.
            switch (e.type)
            {
                case "1":
                    {
                        HandleEntityDead(e.param as KernalEntity);
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 处理对于游戏场景的LogicEvent,只有LogicEvent在意进阶模式的比分
        /// </summary>
        /// <param name="entity"></param>
        private void HandleEntityDead(KernalEntity entity)
        {
            // Only entities of type 20 score; a dead attack-team entity gives team B a point, and
            // an entity of any other team gives team A a point.
            if (entity != null && entity.EntityType == 20)
            {
                if (entity.Model.TeamID == TeamDef.ATTACK_TEAM_ID)
                {
                    mTeamBScore += 1;
                }
                else
                {
                    mTeamAScore += 1;
                }
            }
        }

        /// <summary>
        /// 战斗开始时间，服务器统一战斗开始时间并不从1秒开始；
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual LFixed GetBattleBeginTime(TBL.X_Mode.Data.Values data)
        {
            // Returns the mode's ReadyTime only when a mode row is given and either network mode
            // or guide time is on; otherwise the battle starts at zero.
            if (data != null)
            {
                if (VMConfig.NetworkMode || VMConfig.GuideTime)
                {
                    return Fix.ToFix(data.ReadyTime);
                }
            }

            return LFixed.zero;
        }

        public class Event
        {
            public const string HERO_LIST_READY = "HERO_LIST_READY";
        }
    }
}
