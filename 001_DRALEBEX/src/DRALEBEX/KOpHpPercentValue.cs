/*
 * Computes an integer share of a target's current or total HP when it starts. It exposes that
 * value, together with the target, to child actions; UpdateSelf always returns CONTINUE, so the
 * action never finishes on its own.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class KOpHpPercentValue : KBaseAction
    {
        public HpPercentValueActionInfo Model;

        KernalEntity Target;
        private int PercentValue = 0;

        public KOpHpPercentValue() : base()
        {
            Model = new HpPercentValueActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpHpPercentValue>(E_KActionType.KOpHpPercentValue, "通过血量百分比计算数值");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as HpPercentValueActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.Target, out this.Target);

            // hp stays zero if HpPercentType matches neither case, which makes the result zero.
            LFixed hp = 0;
            //先计算血量
            switch (Model.HpPercentType)
            {
                case E_HpPercentType.HP_NOW:
                    hp = Target.Model.HP.Current;
                    break;
                case E_HpPercentType.HP_TOTAL:
                    hp = Target.Model.HP.GetTotal();
                    break;
            }
            // HP is capped at 6000 before the percentage is taken, so at Percent 50 the result
            // tops out at 3000. Example: 4000 HP at 25 percent gives 1000, and the int cast drops
            // any fraction.
            if (hp > 6000)
            {
                hp = Fix.ToFix(6000);
            }
            PercentValue = (int)(hp * Model.Percent / Fix.ToFix(100));

            EventTiming((int)E_Execute.Start);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();

            switch ((E_Execute)id)
            {
                case E_Execute.Start:
                    rParam.O = Target;
                    break;

                // PercentReturn hands the computed integer itself to the child.
                case E_Execute.PercentReturn:
                    rParam = PercentValue;
                    break;
            }

            return rParam;
        }

        protected override void Reset()
        {
            base.Reset(); //always called last
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.CONTINUE;
        }

    }
}
