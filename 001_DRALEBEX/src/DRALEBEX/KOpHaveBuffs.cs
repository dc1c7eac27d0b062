/*
 * Checks the first entries of mBuffIds on the target, in order, and stops at the first buff
 * present whose source entity is the caster, or whose source is anything when no caster is given.
 * It fires event 1 when nothing matched, otherwise event 2 plus the matched index. The matched
 * buff id is exposed as parameter id 2 and an optional TempDesc entity as id 1.
 */
namespace DRALEBEX
{
    public class KOpHaveBuffs : KInstantAction
    {
        public HaveBuffsActionInfo Model;

        private KernalEntity mEntityTemp;

        private int mBuffId = 0;

        /// <summary>
        /// At most three ids are checked, so a match fires event 2, 3 or 4.
        /// </summary>
        private const int CountMax = 3;

        public KOpHaveBuffs()
        {
            Model = new HaveBuffsActionInfo();
            SetEditorInfo(Model);
        }


        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpHaveBuffs>(E_KActionType.KOpHaveBuffs, "处理buff列表信息");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as HaveBuffsActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            mBuffId = 0;

            if (Model.TempDesc.Filled())
                SetParamValue(parent, Model.TempDesc, out mEntityTemp);

            KernalEntity T;
            SetParamValue(parent, Model.Target, out T);

            KernalEntity C = null;
            if (Model.Caster.Filled())
                SetParamValue(parent, Model.Caster, out C);
            
            var BuffIds = Model.mBuffIds;
            int Id = 0;
            for (int i = 0, iMax = System.Math.Min(BuffIds.Count, CountMax); i < iMax; i++)
            {
                var tempBuffId = BuffIds[i];
                var mBuff = GetBuffById(T, tempBuffId);
                if (mBuff != null)
                {
                    if(C == null || mBuff.SkillInfo.Entity == C)
                    { 
                        Id = i;
                        mBuffId = tempBuffId;
                        break;
                    }
                }
            }

            // Zero stands for no match. With ids 11, 22 and 33 and only 33 on the target, Id is 2
            // and event 4 fires.
            if (mBuffId == 0)
                EventTiming(1);
            else
                EventTiming(Id + 2);
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            var param = new CommonActionParam();

            switch (id)
            {
                case 1:
                    param.O = mEntityTemp;
                    break;
                case 2:
                    param = mBuffId;
                    break;
                default:
                    break;
            }

            return param;
        }

        protected override void Reset()
        {
            base.Reset();
            mEntityTemp = null;
            // Both values are cleared so that a later run starts with no match and no pass-through
            // entity.
            mBuffId = 0;
        }

    }

}
