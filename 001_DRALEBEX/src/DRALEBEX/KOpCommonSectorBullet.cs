/*
 * Fires a fan of child actions across an angle range, one at a time on a fixed interval. Start
 * calls InitParam, which builds the values handed to children and works out how many children to
 * fire and the angle step between them, then launches the first child at once. Each UpdateSelf
 * adds one frame of time, launches further children as intervals pass and advances the shared
 * angle before each launch. Children read that angle and the inherited values back through
 * GetParentActionParam.
 */
namespace DRALEBEX
{
    using System.Collections.Generic;

    public class KOpCommonSectorBullet : KBaseAction
    {
        public CommonSectorBulletInfo Model;

        private int TotalityCount;
        private int mCardEffectCount;
        private LFixed IntervalTime;
        private int mChildRemaining;
        private EditorInfoNew mChildEditorInfo = null;
        private LFixed createTime;
        private LFixed mDuration = LFixed.zero;
        private LFixed mShootAngle;
        private LFixed mIntervalAngle;
        /// <summary>
        /// Maps each id from SpreadParamList to the value read from the parent under the matching
        /// InheritParamList entry; a duplicate id keeps the later entry.
        /// </summary>
        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();

        public KOpCommonSectorBullet()
        {
            Model = new CommonSectorBulletInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonSectorBullet>(E_KActionType.KOpCommonSectorBullet, "扇形弹道");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as CommonSectorBulletInfo;
        }

        protected override void Reset()
        {
            base.Reset();
            mChildRemaining = 0;
            mChildEditorInfo = null;
            actionParamDic.Clear();
            TotalityCount = 0;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
        }

        private void InitParam(KBaseAction parent)
        {
            if (StringExt.Filled(Model.InheritParamList) && StringExt.Filled(Model.SpreadParamList))
            {
                var split = KernalCache.Instance.SplitManager;
                var inheritStrArray = split.GetListString(Model.InheritParamList, '|');
                var spreadStrArray = split.GetListString(Model.SpreadParamList, '|');
                if (inheritStrArray.Length != spreadStrArray.Length)
                {
                    UnityEngine.Debug.LogError("InheritParamList和SpreadParamList长度不一致");
                }
                // Entries are paired by index up to the shorter list, so a length mismatch is
                // logged but not fatal; spread entries that are not integers are skipped.
                for (var i = 0; i < inheritStrArray.Length && i < spreadStrArray.Length; i++)
                {
                    int id;
                    if (int.TryParse(spreadStrArray[i], out id))
                    {
                        actionParamDic[id] = GetThisActionParam(parent, inheritStrArray[i]);
                    }
                }
            }
            // A Count of zero derives the total from SumTime / IntervalTime, truncated: SumTime
            // 1.0 and IntervalTime 0.3 give 3. If either value is at or below kEpsilon, the total
            // stays 0.
            if (Model.Count == 0)
            {
                if (Model.IntervalTime > LFixed.kEpsilon && Model.SumTime > LFixed.kEpsilon)
                {
                    TotalityCount = (int)(Model.SumTime / Model.IntervalTime);
                }
            }
            else
            {
                TotalityCount = Model.Count;
            }
            IntervalTime = Model.IntervalTime;
            // The fan is centred on zero: SectorRange 60 with 5 children starts at -30 and steps
            // by 60 / 4 = 15, giving -30, -15, 0, 15 and 30.
            mShootAngle = -(Model.SectorRange / 2);
            if (TotalityCount > 1)
            {
                mIntervalAngle = Model.SectorRange / (TotalityCount - 1);
            }
            
            StartFirstAction(TotalityCount);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param;
            // Id 99 returns the angle of the child now being launched; any other id must be in
            // actionParamDic, or the indexer throws.
            if (id == 99)
            {
                param = CommonActionParam.INIT_F(mShootAngle);
            }
            else
            {
                param = actionParamDic[id];//传递参数
            }

            return param;
        }

        /// <summary>
        /// The first child starts immediately and counts against maxCount; with maxCount 0 one
        /// child still starts and the remaining count drops to -1.
        /// </summary>
        protected virtual void StartFirstAction(int maxCount)
        {
            createTime = LFixed.zero;
            mChildRemaining = maxCount;
            mChildEditorInfo = Get_EditorInfoNew_By_ActionID(Model.ChildActionID);
            StartBaseAction(mChildEditorInfo, this);
            mChildRemaining--;
        }

        protected override KActionResult UpdateSelf()
        {
            return ConstTimeUpdate();
        }

        KActionResult ConstTimeUpdate()
        {
            createTime += GameConfig.FTime;
            // The loop catches up several intervals in one frame: IntervalTime 0.1 with a frame
            // time of 0.25 launches two children and carries 0.05 to the next frame.
            while (createTime >= IntervalTime && mChildRemaining > 0)
            {
                createTime -= Fix.ToFix(IntervalTime);
                mChildRemaining--;
                mShootAngle += mIntervalAngle;
                StartBaseAction(mChildEditorInfo, this);
            }
            // FiringComplete fires on every update once all children are launched, while Completed
            // and FINISHED also wait for UpdateList to be null or empty.
            if (mChildRemaining <= 0)
            {
                EventTiming((int)KBaseAction.TriggerEvent.FiringComplete, null);
            }
            if (UpdateList == null || UpdateList.Count == 0)
            {
                if (mChildRemaining <= 0)
                {
                    EventTiming((int)KBaseAction.TriggerEvent.Completed, null);
                    return KActionResult.FINISHED;
                }
            }
            return KActionResult.CONTINUE;
        }
        
    }
}
