/*
 * Moves an entity, read from ParamA or else the skill's entity, straight up or down at a constant
 * speed for ContinueTime. Upward moves start from the ground height and keep rising; downward
 * moves start from the current height and stop at the ground. KMove.PosY_Offvalue tracks the
 * height above the ground sampled at Start. Event 1 fires when time is up, and a downward move
 * fires event 2 and lands on the ground in OnBeforeReset.
 */
namespace DRALEBEX
{
    public class KOpHeroMoveVertical : KBaseAction
    {
        public HeroMoveVerticalInfo twoHeroMoveInfo;

        //移动对象
        private KernalEntity A;

		private LFixed mStartHightA;
		private LFixed mStartHightB;
        /// <summary>
        /// Ground height under the entity at Start. It serves as the floor and as the zero for
        /// PosY_Offvalue, and is not sampled again while moving.
        /// </summary>
        private LFixed mMapHightA;
        private LFixed mMapHightB;
        private LFixed moveSpeed;

        private LFixed mTempTime;

        public KOpHeroMoveVertical()
        {
            twoHeroMoveInfo = new HeroMoveVerticalInfo();
            SetEditorInfo(twoHeroMoveInfo);
        }

        static public void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpHeroMoveVertical>(1051, "竖直位移移动");
        }

        protected override void OnEditorInfoChange()
        {
            base.OnEditorInfoChange();
            twoHeroMoveInfo = EditorInfo as HeroMoveVerticalInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            if (twoHeroMoveInfo.ParamA.Filled())
            {
                SetParamValue(prevNode, twoHeroMoveInfo.ParamA, out A);
            }
            else
            {
                A = this.SkillInfo.Entity;
            }
            if(A != null)
            {
                var posA = A.Transform.position;
                mMapHightA = KernalCache.Instance.Scene.mMapHypsogramInfo.GetHeight(posA.x, posA.z);
                // An upward move starts from the ground even if the entity is already higher.
                if(twoHeroMoveInfo.IsUp)
                {
                    mStartHightA = mMapHightA;
                }
                else
                {
                    mStartHightA = posA.y;
                }
                // The offset starts at zero and is rewritten every frame below.
                A.KMove.PosY_Offvalue = LFixed.zero;
            }

            moveSpeed = Fix.ToFix(twoHeroMoveInfo.MoveSpeed);
        }


        protected override KActionResult UpdateSelf()
        {
            if (mTempTime < twoHeroMoveInfo.ContinueTime)
            {
                // Time advances first. With speed 4 and a frame time of 0.25, the entity is
                // already 1 unit from its start after the first call.
                mTempTime += GameConfig.FTime;
                if (A != null)
                {
                    var posA = A.Transform.position;
                    if (twoHeroMoveInfo.IsUp)
                    {
                        posA.y = mStartHightA + moveSpeed * mTempTime;
                        A.Transform.position = posA;
                    }
                    else
                    {
                        posA.y = mStartHightA - moveSpeed * mTempTime;
                        // Clamped so a downward move never goes below the ground height, and the
                        // remaining frames keep it there.
                        if (posA.y <= mMapHightA)
                        {
                            posA.y = mMapHightA;
                        }
                        A.Transform.position = posA;
                    }
                    A.KMove.PosY_Offvalue = posA.y - mMapHightA;
                }

            }
            else
            {
                EventTiming(OpTimeEvent.Event1);
                return KActionResult.FINISHED;
            }

            return base.UpdateSelf();
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            var ret = new CommonActionParam();
            switch (id)
            {
                case 1:
                    ret.O = A;
                    break;
                default:
                    break;
            }

            return ret;
        }

        protected override void OnForeceStop()
        {
            base.OnForeceStop();
        }

        protected override void Reset()
        {
            base.Reset();
            // Only the timer is reset; A is left as it was.
            mTempTime = LFixed.zero;
        }
        protected override void OnBeforeReset()
        {
            // Upward moves keep their final height. Downward ones are put on the ground even if
            // time ran out above it, and their offset returns to zero.
            if(!twoHeroMoveInfo.IsUp)
            {
                if (A != null)
                {
                    EventTiming(OpTimeEvent.Event2);
                    var posA = A.Transform.position;
                    posA.y = mMapHightA;
                    A.Transform.position = posA;
                    A.KMove.PosY_Offvalue = LFixed.zero;
                }
            }
        }
    }
}
