/*
 * Keeps a buff's value in step with an entity's attack rate. Start resolves the entity, defaulting
 * to the skill's own entity, and when BuffID is nonzero it adds that buff and keeps a reference to
 * it through the callback. Every UpdateFrame updates, UpdateSelf asks the entity's Dps for CalCD
 * of BaseValue and writes the result, times 1000, into the buff.
 */
namespace DRALEBEX
{
    public class KOpCalculateDPSToBuff : KInstantAction
    {
        public CalculateDPSToBuffActionInfo Model;

        public KOpCalculateDPSToBuff()
        {
            Model = new CalculateDPSToBuffActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCalculateDPSToBuff>(ActionType.O_CALCULATE_DPS_TO_BUFF, "计算攻击频率");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CalculateDPSToBuffActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.DescTarget))
            {
                SetParamValue(parent, Model.DescTarget, out mDesc);
            }
            mTempFrame = 0;
            mUpdateFrame = Model.UpdateFrame;
            mBaseValue = Model.BaseValue;

            if (mDesc == null)
            {
                mDesc = SkillInfo.Entity;
            }
            if (mDesc != null)
            {
                mEntityModel = mDesc.Model;
                if (Model.BuffID != 0)
                {
                    AddBuff(Model.BuffID, mDesc, OnExecuteBuff);
                }
            }

            
        }
        private void OnExecuteBuff(KOpBuff buff)
        {
            // Stored for CalculateDPS to write into; nothing is updated until this callback has
            // run.
            mBuff = buff;
            mBuff.RemoveByDead = false;
        }
        #region parameter
        private KernalEntity mDesc;
        private KernalEntityModel mEntityModel;
        private KOpBuff mBuff;
        private int mTempFrame;
        private int mUpdateFrame;
        private LFixed mBaseValue;
        #endregion
        #region life cycle
        protected override void Reset()
        {
            base.Reset();
            mDesc = null;
            mEntityModel = null;
            mBuff = null;
            mTempFrame = 0;
            mUpdateFrame = 0;
            mBaseValue = 0;
        }
        #endregion

        protected override KActionResult UpdateSelf()
        {
            // With UpdateFrame 3, CalculateDPS runs on every third update; with 0 or 1 it runs on
            // every update.
            mTempFrame++;
            if (mTempFrame >= mUpdateFrame)
            {
                mTempFrame = 0;
                CalculateDPS();
            }
            return KActionResult.CONTINUE;
        }

        private void CalculateDPS()
        {
            if (mEntityModel != null && mBuff != null)
            {
                LFixed result = mEntityModel.Dps.CalCD(mBaseValue);
                // Scaled by 1000 before writing; for example, a CalCD result of 0.8 becomes 800.
                mBuff.SetBuffValue((result * 1000), true);
            }
        }
    }
}
