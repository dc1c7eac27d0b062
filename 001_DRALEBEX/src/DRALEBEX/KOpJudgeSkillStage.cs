/*
 * Reads Model.TriggerList as buff-ID and event-ID pairs and checks which of those buffs the target
 * has; the target defaults to the skill's entity. It fires the paired event for each buff found,
 * or SSubProcedure6 when none is found. All the work happens in Start, and UpdateSelf finishes on
 * the first tick.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    public class KOpJudgeSkillStage : KBaseAction
    {
        public JudgeSkillStageActionInfo Model;
        KernalEntity mTargetEntity;

        public KOpJudgeSkillStage() : base()
        {
            Model = new JudgeSkillStageActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpJudgeSkillStage>(E_KActionType.KOpJudgeSkillStage, "判断状态原子");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as JudgeSkillStageActionInfo;
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam rParam = new CommonActionParam();

            return rParam;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            if (Model.TargetEntity.Filled())
            {
                SetParamValue(parent, Model.TargetEntity, out mTargetEntity);
            }
            else
            {
                mTargetEntity = SkillInfo.Entity;
            }

            CheckTriggers();

        }

        /// <summary>
        /// 检查触发事件
        /// </summary>
        private void CheckTriggers()
        {
            // The split list is read as pairs: a list 101,5,102,7 means buff 101 fires event 5 and
            // buff 102 fires event 7. Every pair is checked, so several events can fire, and an
            // odd trailing entry is dropped by the integer division.
            if (Model.TriggerList.Filled())
            {
                List<int> mList = Split(Model.TriggerList);
                Assert(mList.Count % 2 == 0, "TriggerList必须是双数");
                int pairCount = mList.Count / 2;
                KBuffData allBuffs = mTargetEntity.Model.AllBuffs;
                bool check = false;
                // The buff data is updated before any lookup, so the checks run against its
                // refreshed state.
                allBuffs.Update();
                for (int i = 0; i < pairCount; i++)
                {
                    
                    int buffID = mList[i * 2];
                   
                    int impactID = mList[i * 2 + 1];
                    if (allBuffs.GetBuff(buffID) != null)
                    {
                        check = true;
                        EventTiming(impactID);
                     
                    }
                  
                }
                if (!check)
                {
                    EventTiming((int)E_Execute.SSubProcedure6);
                 
                }
             
            }
          
        }
     

        private void Assert(bool v, string msg)
        {
        }

        protected override void Reset()
        {
            base.Reset(); //always called last
        }

        protected override void OnBeforeReset()
        {


        }

        /// <summary>
        /// Finishes on the first update, because Start has already done everything.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {

            return KActionResult.FINISHED;
        }


    }
}
