/*
 * Finds one of the caster's buffs by BuffId and sets its value to an int read from the parent's
 * ParentValue param, then finishes on its first update.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpChangeBuffValue : KBaseAction
    {
        public ChangeBuffActionInfo Model;

        private KOpBuff mTempBuff;

        public KOpChangeBuffValue()
        {
            Model = new ChangeBuffActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangeBuffValue>(E_KActionType.KOpChangeBuffValue, "改变buff值");
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // Only the caster's own buffs are searched; if none matches BuffId, nothing is
            // changed.
            mTempBuff = SkillInfo.Entity.Model.AllBuffs.GetBuff(Model.BuffId);
            if (mTempBuff != null)
            {
                int value = 0;
                SetParamValue_Int(parent, Model.ParentValue, out value);
                mTempBuff.SetBuffValue(value, true);
            }
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
            // Dropped on reset so the buff is not held between runs.
            mTempBuff = null;
        }

        protected override KActionResult UpdateSelf()
        {
            // Everything happens in Start, so the action ends on its first update.
            return KActionResult.FINISHED;
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangeBuffActionInfo;
        }
    }
}
