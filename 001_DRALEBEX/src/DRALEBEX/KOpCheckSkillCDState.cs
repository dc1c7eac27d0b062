
/*
 * Polls the cooldown of a skill that belongs to a target entity. It reports success when CD.Check
 * is true and failure when it is false. Start resolves the target and an optional position from
 * the parent, finds the skill by SkillID in the target's skill status, and reports once straight
 * away. UpdateSelf repeats the check every IntervalTime. The target (1) and its last known
 * position (2) are passed on. A SkillID of 0, or a skill that cannot be found, leads to the
 * in-progress status, and UpdateSelf then finishes.
 */
namespace DRALEBEX
{
    public class KOpCheckSkillCDState : KBaseAction
    {
        public CheckSkillCDStateActionInfo Model;
        //目标
        private KernalEntity mTarget;
        //传入的位置参数
        private Vec3 mPosParam;
        //是否是自身
        private bool mOwnSkill;
        //要检查的技能
        private KSkillInfo mCheckSkillInfo;
        //累计的时间
        private LFixed mElapsedTime = LFixed.zero;
        //检查时间间隔
        private LFixed mIntervalTime = LFixed.zero;

        public KOpCheckSkillCDState()
        {
            this.Model = new CheckSkillCDStateActionInfo();
            this.SetEditorInfo(this.Model);
        }
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCheckSkillCDState>(EActionType.KOpCheckSkillCDState, "检测技能CD状态");
        }
        protected override void OnEditorInfoChange()
        {
            this.Model = this.EditorInfo as CheckSkillCDStateActionInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            this.mOwnSkill = false;
            this.mTarget = null;
            this.mCheckSkillInfo = null;
            this.mElapsedTime = LFixed.zero;
            this.mIntervalTime = LFixed.zero;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            // After Reset the interval is zero. The first UpdateSelf therefore reaches the
            // missing-skill branch and finishes the action.
            if (this.Model.SkillID == 0)
            {
                this.mOwnSkill = false;
                this.mCheckSkillInfo = null;
                this.EventTiming((int)E_ActionStatus.EXECUTE_ING);
                return;
            }
            
            if (StringExt.Filled(this.Model.Target))
            {
                //获取传入的目标实体
                this.SetParamValue(parent, this.Model.Target, out this.mTarget);
            }

            if (StringExt.Filled(this.Model.TargetPos))
            {
                //获取传入的目标位置
                this.SetParamValue_Vec3(parent, this.Model.TargetPos, out this.mPosParam);
            }
            //间隔时间
            if (this.Model.IntervalTime > LFixed.zero)
            {
                // A zero or negative IntervalTime leaves the interval at zero, so the check runs
                // on every update.
                this.mIntervalTime = this.Model.IntervalTime;
            }
            else
            {
                //每帧都去执行
                this.mIntervalTime = LFixed.zero;
            }
            //从0累计
            this.mElapsedTime = LFixed.zero;

            if (this.mTarget != null)
            {
                KernalEntityModel model = null;
                // Only act-bullet targets are searched. For any other type the skill stays null,
                // no event fires at Start, and the first check ends the action.
                if (this.mTarget.EntityType == (int)EEntityType.ACT_BULLET)
                {
                    model = this.mTarget.Model;
                }

                //如果实体合法,根据技能ID获取到对应技能
                if (model != null)
                {
                    this.mCheckSkillInfo = model.SkillStatusInfo.GetSkillInfoBySkillID(this.Model.SkillID);
                    if (this.mCheckSkillInfo != null && this.mCheckSkillInfo.CD != null)
                    {
                        //检查技能是否是CD中
                        if (this.mCheckSkillInfo.CD.Check())
                        {
                            this.EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
                        }
                        else
                        {
                            this.EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
                        }
                    }
                }
            }
        }

        protected override KActionResult UpdateSelf()
        {
            //每次UpdateSelf累计一次时间
            this.mElapsedTime += GameConfig.FTime;

            //检测时间到了指定查找时间
            if (this.mElapsedTime < this.mIntervalTime)
            {
                // Example: if FTime were 0.033 with an interval of 0.1, the elapsed time would be
                // 0.033, 0.066 and 0.099, and then 0.132 triggers a check. The counter restarts
                // from zero and drops the 0.032 surplus.
                return KActionResult.CONTINUE;
            }
            //每次检测后都复位时间
            this.mElapsedTime = LFixed.zero;

            //如果存在技能且技能Info合法
            if (this.mCheckSkillInfo != null && this.mCheckSkillInfo.CD != null)
            {
                // The position is refreshed only on check frames, so parameter 2 can lag by up to
                // one interval.
                if (this.mTarget != null)
                {
                    //每次检测都更新位置
                    this.mPosParam = this.mTarget.Transform.position;
                }

                //技能是否被CD
                if (this.mCheckSkillInfo.CD.Check())
                {
                    this.EventTiming((int)E_ActionStatus.EXECUTE_SUCCESS);
                }
                else
                {
                    this.EventTiming((int)E_ActionStatus.EXECUTE_FAILL);
                }
            }
            else
            {
                //走到这里表示查询的技能根本不存在
                this.EventTiming((int)E_ActionStatus.EXECUTE_ING);
                // Returning FINISHED stops the polling once the skill is known to be missing.
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam paramRet = new CommonActionParam();
            switch (id)
            {
                case 1:
                    paramRet.O = this.mTarget;
                    break;
                case 2:
                    // Parameter 2 holds the position passed in at Start until the first check with
                    // a target overwrites it.
                    paramRet = this.mPosParam;
                    break;
            }
            return paramRet;
        }
    }
}
