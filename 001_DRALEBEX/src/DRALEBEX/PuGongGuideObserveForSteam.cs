/*
 * Steam version of the basic-attack guide: it waits for the player to use the configured skill
 * slot, then ends after a delay. DoGuide subscribes OnExecuteSkill to skill-use and force-stop
 * battle events, then calls FindGuideTarget. On a PCSkillSender with a valid slot, FindGuideTarget
 * stops the AI and the player's basic attack and shows the Steam guide view and head tip. A
 * matching player skill event makes ExecuteUseSkill hide the tips, unsubscribe and schedule
 * OnDelayEnd after delay_time. EndGuide clears the AI stop, the subscriptions and any pending
 * timeout.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class PuGongGuideObserveForSteam : InstantGuideObserve
    {
        /// <summary>
        /// The pending end timer from ExecuteUseSkill; EndGuide cancels it so that OnDelayEnd
        /// cannot end the guide again later.
        /// </summary>
        private TimeoutInfo mDelayEndTimeout;
        public PuGongGuideObserveForSteam()
        {

        }
        /// <summary>
        /// All cleanup lives here so that it covers every exit, including FindGuideTarget ending
        /// the guide before any skill is used.
        /// </summary>
        public override void EndGuide(bool playNext = true)
        {
            VMConfig.GmAIStop = false;
            E_BattleEvent.sNotifier.Remove("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Remove("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            if (mDelayEndTimeout != null)
            {
                mDelayEndTimeout.Cancel();
                mDelayEndTimeout = null;
            }
            base.EndGuide(playNext);
        }
        protected override void DoGuide()
        {
            E_BattleEvent.sNotifier.Regist("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Regist("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            FindGuideTarget();
        }

        protected override void FindGuideTarget()
        {
            int skillPosition = mConfig.skill_pos;	 //取得策划表的位置  相当于位置
            // Only a PCSkillSender qualifies. A slot of 0 or below, no sender, or another sender
            // type ends the guide at once.
            if (skillPosition > 0 && SkillSenderBase.Current != null && SkillSenderBase.Current is PCSkillSender)
            {
                List<SkillBtnLogic> btnList = SkillSenderBase.Current.CtrlBtns;//从SkillSender中  取得文字的集合
                // skill_pos is 1-based, so with 4 buttons only slots 1 to 4 pass this check.
                if (skillPosition <= btnList.Count)
                {
                    VMConfig.GmAIStop = true;
                    this.StopSimpleAttack();//暂停普攻
                    int steam_id = mConfig.Steam_desc_id;
                    // A positive delay_time shows the first button right away. Otherwise the
                    // button is hidden, and SetDelay shows it again after 2 on the global timer.
                    if (mConfig.delay_time > 0)
                    {
                        btnList[0].gameObject.SetActive2(true);
                    }
                    else
                    {
                        btnList[0].gameObject.SetActive2(false);
                        GlobalLogic.gTimer.SetTimeout(SetDelay, 2);
                    }
                    GuideTopViewForSteam.Instance.ShowGuide(mConfig, null);
                    NewGuideHeadTips.ShowTips(steam_id);
                }
                else
                {
                    this.EndGuide(true);
                }
            }
            else
            {
                this.EndGuide(true);
            }
        }
        void SetDelay(TimeoutInfo t)
        {
            SkillSenderBase.Current.CtrlBtns[0].gameObject.SetActive2(true);
        }
        void StopSimpleAttack()
        {
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            // Guarded so that a missing view data or player only skips the stop.
            if (gameViewData != null && gameViewData.Player != null)
            {
                VExtUtils.ForceStopTargetSkill(gameViewData.Player.Model.Uid, 1);
            }
        }

        void OnExecuteSkill(ref EventArguments e)
        {
            EventData ed = e.param as EventData;
            if (ed != null)
            {
                GameViewData gameviewData = SimpleSingleton<VMCache>.Instance.ViewData;
                // Events from other entities are ignored; only the local player's own skills
                // count.
                if (gameviewData != null && gameviewData.Player != null && ed.EntityId == gameviewData.Player.Model.Uid)
                {
                    int skillID = 0;
                    if (ed is KVSkillUse)
                    {
                        skillID = (ed as KVSkillUse).SkillID;
                    }
                    else if (ed is KVSkillForceStop)
                    {
                        skillID = (ed as KVSkillForceStop).SkillID;
                    }
                    if (skillID != 0)
                    {
                        // The skill table's input_key tells which slot fired. With skill_pos 2,
                        // only a skill whose input_key is 2 completes the guide.
                        var dataValue = TBL.X_Skill.Data.map[skillID];
                        if (ed is KVSkillForceStop && mConfig.skill_pos == 1) { return; }//如果是ex键而且普攻不能使用，就不需要执行
                        if (mConfig.skill_pos == dataValue.input_key)
                        {
                            this.ExecuteUseSkill();
                        }
                    }
                }
            }
        }

        void ExecuteUseSkill()
        {
            //用过之后赶紧隐藏
            NewGuideHeadTips.Hide();
            GuideTopViewForSteam.Instance.HideGuide();
            E_BattleEvent.sNotifier.Remove("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Remove("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            // delay_time is converted with Fix.ToFix before it is handed to the LateTimer; the
            // handle is kept so EndGuide can cancel it.
            this.mDelayEndTimeout = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnDelayEnd, Fix.ToFix(this.mConfig.delay_time));
        }
        void OnDelayEnd(TimeoutInfo t)
        {
            // Cleared before EndGuide so that EndGuide does not cancel the timeout that is
            // currently firing.
            this.mDelayEndTimeout = null;
            this.EndGuide(true);
        }
    }
}
