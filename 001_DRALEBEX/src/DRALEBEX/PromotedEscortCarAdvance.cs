/*
 * Gives exp to attacking heroes as the escort car moves forward. OnStart registers for the car
 * start, success and fail messages and reads the distance step and exp amount through
 * GetEscortCarDistance. A start message captures the car's AI and turns checking on; success or
 * fail turns it off. Each Update, once the car's total moved distance has grown by at least one
 * step since the last award, every living attacking hero within the car's exp range gets the exp.
 */
namespace DRALEBEX
{
    public class PromotedEscortCarAdvance : BasePromoteHandler
    {
        KCarAIComponent mCarAI;
        bool mCheckIng =false;
        /// <summary>
        /// Total distance at the last award; it is not reset when checking stops.
        /// </summary>
        LFixed mMaxMoveDistance =LFixed.zero;
        LFixed mIntervalDistance = LFixed.zero;
        public PromotedEscortCarAdvance(int curGameMode)
        {
            mCurGameMode = curGameMode;
        }

        protected override void OnStart()
        {
            KernalCache.Instance.BattleNotifier.Regist("GAME_OCCUPY_ESCORT_CAR_START_MOVE", this);
            KernalCache.Instance.BattleNotifier.Regist("GAME_CARMODE_BATTLE_SUCCESS", this);
            KernalCache.Instance.BattleNotifier.Regist("GAME_CARMODE_BATTLE_FAIL", this);
            GetEscortCarDistance(4, out mIntervalDistance, out mExp);
        }

        public override void OnMessage(ref EventArgumentsF e)
        {
            switch (e.type)
            {
                case "GAME_OCCUPY_ESCORT_CAR_START_MOVE":
                    OnCarStartMove(ref e);
                    break;
                case "GAME_CARMODE_BATTLE_SUCCESS":
                case "GAME_CARMODE_BATTLE_FAIL":
                    OnCarStopMove(ref e);
                    break;
                default:
                    break;
            }
        }

        void OnCarStartMove(ref EventArgumentsF e)
        {
            KernalEntity carEntity = KernalCache.Instance.CarEntity;
            if (carEntity != null)
            {
                mCarAI = carEntity.KAI as KCarAIComponent;
                mCheckIng = true;
            }
        }
        void OnCarStopMove(ref EventArgumentsF e)
        {
            mCheckIng = false;
            mCarAI = null;
        }

        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                mCheckIng = false;
                mCarAI = null;
            }
        }
        public override void Update()
        {
            // Example: step 10, last award at 0, car total 23. One award fires and the baseline
            // becomes 23, so the next award needs 33. A large jump still gives only one award per
            // frame.
            if (mCheckIng && mCarAI!=null && mCarAI.mTrackUtil !=null && (mCarAI.mTrackUtil.MoveTotalDis - mMaxMoveDistance )>= mIntervalDistance)
            {
                mMaxMoveDistance = mCarAI.mTrackUtil.MoveTotalDis;
                var heroInfos = KernalCache.Instance.EntitiesManager.Heros.GetList();
                for(int i = 0, heroItemCount = heroInfos.Count; i < heroItemCount; ++i)
                {
                    KernalEntity entity = heroInfos[i].value;
                    if (entity == null || entity.Model == null)
                        continue;
                    if (entity.EntityType != E_KernalEntityType.HERO)
                        continue;
                    if (entity.Model.ExpInfo == null)
                        continue;
                    // Dead heroes are skipped through the resurgence info, which reads the same hp
                    // state.
                    if (entity.Model.ResurgenceInfo.IsDead)
                        continue;
                    if (entity.Model.TeamID != mCarAI.AttackerTeamID)
                        continue;
                    if (mCarAI.CheckEntityInCarExpRange(entity.Transform.position))
                    {
                        // mExp is cast to int, dropping any fraction.
                        entity.Model.ExpInfo.AddExp((int)mExp, E_Promotion_Game_Exp_Mode.ESCORT_CAR_F_DISTANCE);
                    }
                }
            }
        }
    }
}
