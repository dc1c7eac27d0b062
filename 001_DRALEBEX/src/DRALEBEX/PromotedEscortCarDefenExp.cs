/*
 * Gives exp on a timer to defending heroes near the escort car while its status is NEUTRALITY.
 * OnStart registers for the car start, success and fail messages and reads the interval and exp
 * amount through GetIntervalTime. A start message captures the car's AI and data and creates the
 * cooldown timer on first use. Success or fail stops checking and drops the car references. Update
 * calls AddExp whenever all conditions hold and the timer reports it is due.
 */
namespace DRALEBEX
{
    public class PromotedEscortCarDefenExp : BasePromoteHandler
    {
        KCarData mCarData;
        KCarAIComponent mCarAI;
        bool mCheckIng = false;
        KCD mCDTool;
        LFixed mIntervalTime = LFixed.zero;
        public PromotedEscortCarDefenExp(int curGameMode)
        {
            mCurGameMode = curGameMode;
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

        protected override void OnStart()
        {
            KernalCache.Instance.BattleNotifier.Regist("GAME_OCCUPY_ESCORT_CAR_START_MOVE", this);
            KernalCache.Instance.BattleNotifier.Regist("GAME_CARMODE_BATTLE_SUCCESS", this);
            KernalCache.Instance.BattleNotifier.Regist("GAME_CARMODE_BATTLE_FAIL", this);
            GetIntervalTime(5, out mIntervalTime, out mExp);
        }

        void OnCarStartMove(ref EventArgumentsF e)
        {
            KernalEntity carEntity = KernalCache.Instance.CarEntity;
            if (carEntity != null)
            {
                mCarAI = carEntity.KAI as KCarAIComponent;
                mCarData = carEntity.Model.CarData;
                mCheckIng = true;
                if (mCDTool == null)
                {
                    // Created only once; later starts reuse it with the interval read at OnStart.
                    mCDTool = KernalCache.Instance.CDTool.CreateCD(mIntervalTime, true);
                }
            }
        }
        void OnCarStopMove(ref EventArgumentsF e)
        {
            mCheckIng = false;
            mCarAI = null;
            mCarData = null;
        }

        public override void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;
                mCheckIng = false;
                mCarAI = null;
                mCarData = null;
                mIntervalTime = LFixed.zero;
                if (mCDTool != null)
                {
                    mCDTool = null;
                }
            }
        }
        public override void Update()
        {
            // CheckAndReset comes last, so the short-circuit evaluates it only while the car is
            // tracked and neutral. mCDTool cannot be null here because checking is switched on
            // only after the timer exists.
            if (mCheckIng && mCarAI != null && mCarData != null && mCarData.CarCurStatus == K_E_CAR_STATUS.NEUTRALITY && mCDTool.CheckAndReset())
            {
                AddExp();
            }
        }

        /// <summary>
        /// Skips missing entities or models, entities without exp info, heroes not on the defender
        /// team, dead ones and non-hero entities, then rewards those within the car's exp range.
        /// </summary>
        void AddExp()
        {
            var heroInfos = KernalCache.Instance.EntitiesManager.Heros.GetList();
            for (int i = 0, heroItemCount = heroInfos.Count; i < heroItemCount; ++i)
            {
                KernalEntity entity = heroInfos[i].value;
                if (entity == null || entity.Model == null || entity.Model.ExpInfo == null)
                    continue;
                if (entity.Model.TeamID != mCarAI.DefenderTeamID)
                    continue;
                if (entity.Model.HP.IsDead)
                    continue;
                if (entity.EntityType != E_KernalEntityType.HERO)
                    continue;
                if (mCarAI.CheckEntityInCarExpRange(entity.Transform.position))
                {
                    // mExp is cast to int, dropping any fraction, and the award is tagged
                    // ESCORT_CAR_B_DISTANCE.
                    entity.Model.ExpInfo.AddExp((int)mExp, E_Promotion_Game_Exp_Mode.ESCORT_CAR_B_DISTANCE);
                }
            }
        }
    }

}
