/*
 * Reports whether the target entity carries the buff BuffID. Event 1 fires when it does and either
 * no caster is given or the buff's skill entity is that caster; event 2 fires otherwise. When
 * BuffType is positive and the target is not null, it then fires event 3 or event 4 depending on
 * whether any buff of that type is present. An optional entity read from TempDesc is passed
 * through as parameter id 1.
 */
namespace DRALEBEX
{
    public class KOpHaveBuff : KInstantAction
    {
        public HaveBuffActionInfo Model;

        private KernalEntity mEntityTemp;


        public KOpHaveBuff()
        {
            Model = new HaveBuffActionInfo();
            SetEditorInfo(Model);
        }


        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpHaveBuff>(E_KActionType.KOpHaveBuff, "判断buff是否存在");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as HaveBuffActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.TempDesc.Filled())
                SetParamValue(parent, Model.TempDesc, out mEntityTemp);

            KernalEntity T;
            SetParamValue(parent, Model.Target, out T);

            KernalEntity C = null;
            if (Model.Caster.Filled())
                SetParamValue(parent, Model.Caster, out C);

            var mBuff = GetBuffById(T, Model.BuffID);
            
            if(mBuff != null)
            {
                // When a caster is given, a buff with that id from another source counts as
                // missing.
                if (C != null && mBuff.SkillInfo.Entity != C)
                    EventTiming(2);
                else
                    EventTiming(1);
            }
            else
            {
                EventTiming(2);
            }
            
            if(Model.BuffType > 0 && T != null)
            {
                if (T.Model.AllBuffs.HasBuffType(Model.BuffType))
                    EventTiming(3);
                else
                    EventTiming(4);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            var param = new CommonActionParam();

            switch (id)
            {
                case 1:
                    param.O = mEntityTemp;
                    break;
                default:
                    break;
            }

            return param;
        }

        protected override void Reset()
        {
            base.Reset();
            // Cleared so that a later run with TempDesc unfilled hands out null for id 1.
            mEntityTemp = null;
        }

    }

}
