
/*
 * Drops a referenced entity onto a target point over a fixed time. Start records the entity's
 * position and derives a fall acceleration. Each UpdateSelf moves the entity in a straight line
 * toward the target on x and z while lowering it along a constant-acceleration fall, and when the
 * time runs out it is snapped onto the terrain at the target.
 */
namespace DRALEBEX
{
    public class KOpOppressorMove : KBaseAction
    {
        public pressorMoveActionInfo Model;
        /***************************** 成员方法 *****************************/
        public KOpOppressorMove()
        {
            Model = new pressorMoveActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpOppressorMove>(E_KActionType.KOpOppressorMove, "凯尼沙压制陷阱移动");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as pressorMoveActionInfo;
        }

        private KernalEntity mOppressor;
        private KLogicTransform mOppressorLogicTF;
        private Vec3 mOriPos;
        private Vec3 mTargetPos;
        private LFixed mThisTime;
        private LFixed mMaxTime;
        private LFixed mOriHight;
        private LFixed g;
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            SetParamValue(parent, Model.Oppressor, out mOppressor);
            SetParamValue_Vec3(parent, Model.TargetPos, out mTargetPos);

            mOppressorLogicTF = mOppressor.Transform;
            mOriPos = mOppressorLogicTF.position;
            mThisTime = LFixed.zero;
            mMaxTime = LFixed._03;
            mOriHight = mOppressorLogicTF.position.y;
            LFixed height = mOppressorLogicTF.position.y - KGameScene.Current.mMapHypsogramInfo.GetHeight(mOppressorLogicTF.position.x, mOppressorLogicTF.position.z);
            // g = 2h / T², so g·T²/2 equals h, the start height above the terrain under the start
            // point; at half the time the drop is h/4.
            g = height*2 / (mMaxTime*mMaxTime);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            return new CommonActionParam();
        }
        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            mThisTime += GameConfig.FTime;
            // Once the end time is reached, the entity is placed at the target at terrain height
            // and the action finishes.
            if (mThisTime >= mMaxTime)
            {
                mTargetPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(mTargetPos.x, mTargetPos.z);
                mOppressorLogicTF.position = mTargetPos;
                return KActionResult.FINISHED;
            }

            LFixed current_height = g * (mThisTime * mThisTime) / 2;
            current_height = mOriHight - current_height;

            LFixed t = mThisTime / mMaxTime;
            // x and z interpolate linearly as t goes from 0 to 1; the y from this blend is
            // replaced by the fall height.
            Vec3 pos = mOriPos * (1 - t) + mTargetPos * t;
            pos.y = current_height;
            mOppressorLogicTF.position = pos;
            return KActionResult.CONTINUE;
        }
    }
}
