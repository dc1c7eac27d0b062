/*
 * Runs a charge-up timer of Model.StorageTime and records progress in SkillInfo.StoragePercent: 1
 * once it completes, or the elapsed fraction if it is reset early. Start fires Status2 and
 * completion fires Status1.
 */
namespace DRALEBEX
{
    public class KOpStorage : KBaseAction
    {
        public StorageInfo Model;

        private LFixed mTimer;
        private LFixed mStorageTime;
        
        public KOpStorage()
        {
            Model = new StorageInfo();
            this.SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStorage>(E_ActionType.A_STORAGE,"蓄力");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StorageInfo;
        }
        
        protected override void Start(KBaseAction parent)
        {
            mTimer = LFixed.zero;
            mStorageTime = Model.StorageTime;
            this.EventTiming((int)KE_EventTiming.EET_Status2);
        }
        
        protected override KActionResult UpdateSelf()
        {
            mTimer += GameConfig.FTime;
            // Completion is tested after adding the frame time, so a StorageTime of zero finishes
            // on the first update.
            if (mTimer >= mStorageTime)
            {
                this.SkillInfo.StoragePercent = LFixed.one;
                this.EventTiming((int)KE_EventTiming.EET_Status1);
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        protected override void Reset()
        {
            // Testing >= first also covers a StorageTime of zero, so 0/0 is never computed.
            // Example: StorageTime 2 reset at 0.5 gives 0.5 / 2 = 0.25.
            if (mTimer >= mStorageTime)
            {
                SkillInfo.StoragePercent = LFixed.one;
            }
            else
            {
                SkillInfo.StoragePercent = mTimer / mStorageTime;
            }
            base.Reset();
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam result = new CommonActionParam();
            switch (id)
            {
                // Id 1 returns the configured StorageTime, not the elapsed time.
                case 1: result = Model.StorageTime; break;
            }
            return result;
        }
    }
}
