/*
 * Runs one child action several times. Start copies chosen parameters from the previous node into
 * actionParamDic, works out a total count, and starts the first child at once. In CONSTTIME mode
 * UpdateSelf starts another child each IntervalTime and finishes once all are started and the
 * update list is empty. In JOIN mode the IKActionEventHandle callback starts the next child when
 * the configured terminal action fires its configured event, and the action finishes when the
 * update list is empty. Children read the copied values through GetParentActionParam.
 */
using System;
using System.Collections.Generic;

namespace DRALEBEX
{

    /// <summary>
    /// 复数原子
    /// </summary>
    public class KOpCommonPluralAction : KBaseAction, IKActionEventHandle
    {

        #region Field

        public CommonPluralActionInfo Model;

        //传递给子原子的参数
        protected Dictionary<int, CommonActionParam> actionParamDic = new Dictionary<int, CommonActionParam>();
        //子原子执行总次数
        int TotalityCount;
        private int mCardEffectCount;
        //定时原子时间间隔
        LFixed IntervalTime;
        #endregion

        #region Constructor
        public KOpCommonPluralAction()
        {
            Model = new CommonPluralActionInfo();
            SetEditorInfo(Model);
        }

        #endregion

        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpCommonPluralAction>(E_KActionType.KOpCommonPluralAction, "复数原子");
        }

        #endregion

        #region Base Function
        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonPluralActionInfo;
        }

        //剩余次数
        int mChildRemaining = 0;
        //复制出去的编辑器信息
        EditorInfoNew mChildEditorInfo;
        //生成时间
        LFixed createTime;   
        
        /// <summary>
        /// Clears counters, the cached child config and the passed parameters; createTime and
        /// IntervalTime are set again in Start.
        /// </summary>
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
            // Both lists are split on '|' and paired by index up to the shorter length. Entries
            // whose target key is not an integer are skipped. For example, "A|B" with "1|2" stores
            // A's value under 1 and B's under 2.
            if (Model.InheritParamList.Filled() && Model.SpreadParamList.Filled())
            {
                KStringSplitManager m = KernalCache.Instance.SplitManager;
                string[] mSource = m.GetListString(Model.InheritParamList, '|');
                string[] targetParam = m.GetListString(Model.SpreadParamList, '|');

                for (int i = 0; i < mSource.Length && i < targetParam.Length; i++)
                {
                    int key;
                    if (int.TryParse(targetParam[i], out key))
                    {
                        actionParamDic[key] = GetThisActionParam(parent, mSource[i]);

                    }
                }
            }
            // A Count of 0 means time-driven: SumTime / IntervalTime, truncated. SumTime 3 and
            // IntervalTime 0.5 give 6. If either time is not above epsilon, the count stays 0.
            if (Model.Count == 0)
            {
                if (Model.IntervalTime > LFixed.kEpsilon && Model.SumTime > LFixed.kEpsilon)
                {
                    LFixed SumTime;
                    // SumTime can come from a card value using the first id, then be raised by the
                    // first talent's value.
                    if (Model.SumTimeCardEffect.Filled() && Model.SumTimeCardEffectIDL != null && Model.SumTimeCardEffectIDL.Count > 0)
                    {
                        int cardID = Model.SumTimeCardEffectIDL[0];
                        SumTime = KCache.CardUtil.GetCardValue(cardID, SkillInfo.Entity, Model.SumTime);

                    }
                    else
                    {
                        SumTime = Model.SumTime;

                    }
                    if (Model.SumTimeTalent.Filled() && Model.SumTimeTalentIDL != null && Model.SumTimeTalentIDL.Count > 0)
                    {
                        int ID = Model.SumTimeTalentIDL[0];
                        KTalentInfo talent = SkillInfo.Entity.Model.AllTalents.GetTalentByID(ID);
                        if (talent != null)
                        {
                            LFixed data = talent.Value;
                            SumTime += data;

                        }
                    }
                    TotalityCount = (int)(SumTime / Model.IntervalTime);
                }

            }
            else
            {
                // A non-zero Count goes through GetCardCount.
                TotalityCount = GetCardCount();
            }
            IntervalTime = Model.IntervalTime;
            // The first child is started even when the count is 0, which leaves mChildRemaining at
            // -1.
            StartFirstAction(TotalityCount);
        }

        //计算持续此时卡牌效果
        private int GetCardCount()
        {
            // Only the first card id is used, with Count as the base, and the result is truncated
            // to an int.
            if (Model.CountCardEffect.Filled() && Model.CountCEIDList != null && Model.CountCEIDList.Count > 0)
            {
                int cardID = Model.CountCEIDList[0];
                return (int)KCache.CardUtil.GetCardValue(cardID, SkillInfo.Entity, Fix.ToFix(Model.Count));
            }
            return Model.Count;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            // A direct dictionary lookup: a child asking for a key that InitParam did not store
            // gets a KeyNotFoundException.
            return actionParamDic[id];
        }

        protected virtual void StartFirstAction(int maxCount)
        {
            // The child config is fetched once and cached for every later start; the remaining
            // count includes this first child and is then decremented.
            createTime = LFixed.zero;
            mChildRemaining = maxCount;
            mChildEditorInfo = Get_EditorInfoNew_By_ActionID(Model.ChildActionID);
            StartBaseAction(mChildEditorInfo, this);
            mChildRemaining--;
        }


        protected override KActionResult UpdateSelf()
        {
            // Unknown modes finish on the first update.
            switch (Model.PluraActionType)
            {
                case PluraActionType.JOIN:
                    return JoinTypeUpdate();
                case PluraActionType.CONSTTIME:
                    return ConstTimeUpdate();
                default:
                    return KActionResult.FINISHED;
            }
        }

        private KActionResult JoinTypeUpdate()
        {
            //判断嵌套在当前原子的复数原子是否销毁
            return UpdateList.Count == 0 ? KActionResult.FINISHED : KActionResult.CONTINUE;
        }

        private KActionResult ConstTimeUpdate()
        {
            createTime += GameConfig.FTime;
            // Several children can start in one update when IntervalTime is shorter than a frame,
            // and leftover time carries over. IntervalTime 0.02 with FTime 0.05 starts two
            // children on the first update and keeps 0.01.
            while (createTime >= IntervalTime && mChildRemaining > 0)
            {
                createTime -= Fix.ToFix(IntervalTime);
                mChildRemaining--;
                StartBaseAction(mChildEditorInfo, this);
            }

            // Event 2 fires on every update once no children remain, not only once.
            if (mChildRemaining <= 0)
            {
                EventTiming(2);
            }

            // Event 1 and FINISHED need both all children started and an empty update list.
            if (UpdateList == null || UpdateList.Count == 0)
            {
                if (mChildRemaining <= 0)
                {
                    EventTiming(1);
                    return KActionResult.FINISHED;
                }
            }
            return KActionResult.CONTINUE;
        }
        /// <summary>
        /// Events the timing.
        /// </summary>
        /// <param name="actionId">Action identifier.</param>
        /// <param name="eventId">Event identifier.</param>
        public void EventTiming(KBaseAction actionNew, int actionId, int eventId)
        {
            // Ignored once no children remain. In JOIN mode, a matching action id and event id
            // start the next child from actionNew, the action that raised the event, and count it.
            if (mChildRemaining <= 0)
            {
                return;
            }
            //当模式设置为入度是时才会加载子单位
            if (Model.PluraActionType == PluraActionType.JOIN && actionId == Model.TerminalActionID && eventId == Model.TerminalActionEventID)
            {
                actionNew.StartBaseAction(mChildEditorInfo, null);
                mChildRemaining--;
            }
        }
        #endregion

    }
}
