/*
 * Repeats an execute step on an interval while the action runs, firing an ExecuteOnce event each
 * time and, if configured, advancing the combo counter on SkillInfo. Start copies selected
 * parameters from the previous node and takes the interval from Model.OnceTime or from a buff
 * value. It can also execute once straight away. UpdateSelf adds GameConfig.FTime to two timers
 * each tick: mTempTime counts toward the next execute, and mElapsedTime counts toward the UseTime
 * and TotalTime events. Every event goes through m_EventTiming, which picks the receiver. Reset
 * clears timers, buff and copied parameters so the instance can run again.
 */
using System.Collections.Generic;

namespace DRALEBEX
{
    //    持续执行原子
    /// <summary>
    /// 持续执行原子
    /// </summary>
    public class KOpContinueExecute : KBaseAction
    {
        /// <summary>
        /// Configuration read by every method; it is swapped for the editor's object in
        /// OnEditorInfoChange.
        /// </summary>
        public ContinueExecuteActionInfo Model;
        /// <summary>
        /// 临时计时器
        /// </summary>
        LFixed mTempTime;

        /// <summary>
        /// 经过的时间
        /// </summary>
        LFixed mElapsedTime;

        //每次持续时间（可被Buff值覆盖）
        LFixed mOnceTime;

        //临时存储的Buff
        KOpBuff mTempBuff;

        //临时存储的参数
        Dictionary<int, CommonActionParam> mTempParams = new Dictionary<int, CommonActionParam>();

        public KOpContinueExecute()
        {
            Model = new ContinueExecuteActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpContinueExecute>(E_ActionTag.KOp_ContinueExecute, "持续执行原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ContinueExecuteActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);

            // Cleared first so GetParentActionParam never returns values copied during an earlier
            // run.
            mTempParams.Clear();
            if (Model.ParentParamsList != null)
            {
                for (int p = 0, max = Model.ParentParamsList.Count; p < max; p++)
                {
                    int preID = Model.ParentParamsList[p];
                    // A duplicate ID in ParentParamsList keeps the first value read; without this
                    // check Add would throw on the repeat.
                    if (!mTempParams.ContainsKey(preID))
                    {
                        // Values are read from prevNode now and stored, so later lookups return
                        // what that node held at start, not its later state.
                        mTempParams.Add(preID, prevNode.GetParentActionParam(preID));
                    }
                }
            }

            mTempTime = LFixed.zero;
            mOnceTime = Model.OnceTime;
            //如果填了buffid，则不需要填或读取OnceTime
            if (Model.BuffId > 0)
            {
                // The buff is kept so UpdateSelf can reread its value before each later execute.
                mTempBuff = SkillInfo.Parent.AllBuffs.GetBuff(Model.BuffId);
                ReadTempTimeFromBuff();
            }

            if (Model.ResetCombo)
            {
                // The combo is reset before the optional immediate execute, so with ResetCombo,
                // StartExecute and AddCombo all set, the first execute makes Combo 1 and fires
                // UnEqualComboLimit.
                SkillInfo.Combo = 0;
            }

            if (Model.StartExecute)
            {
                Execute();
            }
        }

        private void ReadTempTimeFromBuff()
        {
            if (mTempBuff != null && mTempBuff.mBuffValue > 0)
            {
                // The buff value is divided by 1000, e.g. 1500 gives an interval of 1.5; a missing
                // buff or a value of zero or less leaves the current interval as it was.
                mOnceTime = Fix.ToFix(mTempBuff.mBuffValue) / 1000;
            }
        }

        protected override void Reset()
        {
            base.Reset();

            // ForceFinished on the shared SkillInfo is cleared too, along with this action's own
            // state.
            SkillInfo.ForceFinished = false;
            mTempTime = LFixed.zero;
			mElapsedTime = LFixed.zero;
            mOnceTime = LFixed.zero;
            mTempBuff = null;
            mTempParams.Clear();
        }

        protected override KActionResult UpdateSelf()
        {
            //计时器
            mTempTime += GameConfig.FTime;
            // With mOnceTime at zero or less, the interval check below passes on every tick, so
            // Execute runs once per tick.
            mElapsedTime += GameConfig.FTime;

            //时间到
            if (mTempTime >= mOnceTime)
            {
                //如果使用了BuffValue
                if (mTempBuff != null)
                {
                    // Rereading before Execute lets a change in the buff value take effect from
                    // the next interval.
                    ReadTempTimeFromBuff();
                }

                //执行
                Execute();
            }

            //当类型为消耗原子时做时间为useTime的打断
            if (Model.TotalTime != 0 && mElapsedTime >= Model.UseTime && mElapsedTime < Model.UseTime + GameConfig.FTime)
                m_EventTiming((int)E_EventPoint.OptEvent_EqualUseTime);

            //当类型为消耗原子时做时间为totalTime的打断
            if (Model.TotalTime != 0 && mElapsedTime >= Model.TotalTime)
            {
                // The UseTime event above fires only on the tick where mElapsedTime first reaches
                // UseTime, since its window is one FTime wide; e.g. FTime 0.1 and UseTime 1 match
                // only while elapsed is in [1, 1.1). With TotalTime 0 neither event fires and the
                // action does not finish on its own.
                m_EventTiming((int)E_EventPoint.OptEvent_UnEqualTotalTime);
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        void Execute()
        {
            // Zeroing here restarts the interval from each execute, whether it came from Start or
            // UpdateSelf.
            mTempTime = LFixed.zero;

            if (Model.AddCombo)
            {
                SkillInfo.Combo++;
                // Even counts fire EqualComboLimit and odd counts UnEqualComboLimit; counts 1, 2,
                // 3 fire Unequal, Equal, Unequal.
                if ((SkillInfo.Combo % 2) == 0)
                {
                    m_EventTiming((int)E_EventPoint.OptEvent_EqualComboLimit);
                }
                else
                {
                    m_EventTiming((int)E_EventPoint.OptEvent_UnEqualComboLimit);
                }
            }

            //触发次数
            m_EventTiming((int)E_EventPoint.OptEvent_ExecuteOnce);
        }

        void m_EventTiming(int id)
        {
            // With IsTransmitParent the event goes through the plain EventTiming call; otherwise
            // KCache.ActionRoot is passed as the receiver.
            if (Model.IsTransmitParent)
            {
                EventTiming(id);
            }
            else
            {
                EventTiming(id,KCache.ActionRoot);
            }
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            // PutInActionRoot places this action under the action root instead of the parent the
            // base class would choose.
            if (Model.PutInActionRoot)
            {
                return KCache.ActionRoot;
            }

            return base.CalculateParentAction(parentAction, fowardAction);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param;
            // Only IDs copied in Start are answered; any other ID gets the default value.
            if (mTempParams.TryGetValue(id, out param))
            {
                return param;
            }

            return default(CommonActionParam);
        }
    }
}
