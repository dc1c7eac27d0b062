/*
 * Instant comparison of two values, A and B. ReadValue takes each one from a constant, a parent
 * action parameter, or a buff value on the skill owner. Values equal within LFixed.kEpsilon fire
 * failure, A greater than B fires success, and A less than B fires the in-progress status. Both
 * readings are kept in int and fixed form and passed on as parameters 1 to 4.
 */
namespace DRALEBEX
{
    public class KOpCheckValue : KInstantAction
    {
        public CheckValueInfo Model;
        private KernalEntity mEntityTemp;

        private int mIntA;
        private int mIntB;
        private LFixed mLFixedA;
        private LFixed mLFixedB;

        public KOpCheckValue()
        {
            Model = new CheckValueInfo();
            this.SetEditorInfo(Model);
        }
        
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckValue>(EActionType.KOpCheckvalue, "判断值大小");
        }

        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckValueInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            ReadValue(Model.AValueType, Model.AValue, Model.ALValue, ref mIntA, ref mLFixedA);
            ReadValue(Model.BValueType, Model.BValue, Model.BLValue, ref mIntB, ref mLFixedB);

            // Example: A 5 and B 3 succeed, A 3 and B 5 give in-progress, and A 5 and B 5 fail.
            if (MathX.Abs(this.mLFixedA - this.mLFixedB) < LFixed.kEpsilon)
            {
                EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
            }
            else if (this.mLFixedA.L > this.mLFixedB.L)
            {
                EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
            }
            else
            {
                EventTiming((int)E_ActionStatus.EXECUTE_ING);
            }
        }

        private void ReadValue(E_ValueReadType type, int intValue, LFixed lfixedValue, ref int intVar, ref LFixed lfixedVar)
        {
            // Every case fills both forms. Integer sources are converted to fixed, and fixed
            // sources are rounded to int, so 2.7 becomes 3.
            switch (type)
            {
                case E_ValueReadType.CONST_INT:
                    intVar = intValue;
                    lfixedVar = Fix.ToFix(intVar);
                    break;
                case E_ValueReadType.CONST_LFixed:
                    lfixedVar = lfixedValue;
                    intVar = lfixedVar.round;
                    break;
                case E_ValueReadType.PARENT_INT:
                    // In the parent cases, intValue is the parameter id requested from the parent
                    // action, not the value itself.
                    intVar = (int)(parent.GetParentActionParam(intValue));
                    lfixedVar = Fix.ToFix(intVar);
                    break;
                case E_ValueReadType.PARENT_LFIXED:
                    lfixedVar = (LFixed)(parent.GetParentActionParam(intValue));
                    intVar = lfixedVar.round;
                    break;
                case E_ValueReadType.BUFF:
                    // For BUFF, intValue is the buff ID looked up among the owner's buff values.
                    lfixedVar = this.GetSkillOwner().Model.AllBuffs.GetValueByID(intValue);
                    intVar = lfixedVar.round;
                    break;
                // An unknown type leaves both variables unchanged, so they keep their earlier
                // values, which are zero after Reset.
                default:
                    break;
            }
        }

        //获取技能的拥有者
        private KernalEntity GetSkillOwner()
        {
            KernalEntity entity = this.SkillInfo.Entity;
            // A skill-type entity is replaced by its parent entity when one exists, so buff values
            // come from the entity that owns the skill.
            if (entity.EntityType == (int)EEntityType.SKILL)
            {
                KernalEntity parent = entity.GetParentEntity();
                if (parent != null)
                {
                    entity = parent;
                }
            }
            return entity;
        }
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case 1:
                    param = mIntA;
                    break;
                case 2:
                    param = mIntB;
                    break;
                case 3:
                    param = mLFixedA;
                    break;
                case 4:
                    param = mLFixedB;
                    break;
            }
            // Any id outside 1 to 4 returns an empty parameter.
            return param;
        }
        protected override void Reset()
        {
            base.Reset();
            mIntA = 0;
            mIntB = 0;
            mLFixedA = LFixed.zero;
            mLFixedB = LFixed.zero;
        }
    }
}
