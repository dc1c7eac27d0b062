/*
 * Guides the player to press a configured skill button on the SkillSender, and can switch off
 * basic-attack dragging meanwhile. DoGuide records is_lock, subscribes to skill-use and force-stop
 * events, and calls FindGuideTarget. FindGuideTarget shows the button, stops the AI and basic
 * attack, and highlights the button. With is_lock 1 it also turns pointer-down on the button into
 * a full press. A matching player skill event hides the highlight, unsubscribes and schedules the
 * end after delay_time. EndGuide restores dragging and the AI, drops the subscriptions, cancels
 * the timer and detaches the press handler.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
namespace DRALEBEX
{
    public class SkillGuideDIsableDragObserve : InstantGuideObserve
    {
        /// <summary>
        /// The guided button, kept so EndGuide can detach the pointer handler that is added while
        /// locked.
        /// </summary>
        private SkillBtnLogic mSkillBtn;
        private TimeoutInfo mDelayEndTimeout;//延迟结束
        /// <summary>
        /// Copied from is_lock in DoGuide so EndGuide knows whether a pointer handler was attached.
        /// </summary>
        private int islock;//是否传入了锁定位置参数
        public SkillGuideDIsableDragObserve() { }
        public override void EndGuide(bool playNext = true)
        {
            // Dragging is re-enabled every time, even when DoGuide never turned it off.
            SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong = true;
            VMConfig.GmAIStop = false;
            E_BattleEvent.sNotifier.Remove("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Remove("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            if (mDelayEndTimeout != null)
            {
                mDelayEndTimeout.Cancel();
                mDelayEndTimeout = null;
            }
            if (islock == 1 && mSkillBtn != null)
            {
                var panel = UGUIUpDownHandler.Get(mSkillBtn.gameObject);
                panel.enabled = false;
                panel.onPointerDown -= OnSkillDown;
            }
            base.EndGuide(playNext);
        }
        protected override void DoGuide()
        {
            // A positive delay_time turns off dragging of the basic attack until EndGuide.
            if (mConfig.delay_time > 0)
            {
                SimpleSingleton<GuideManager>.Instance.IsCanDragPuGong = false;
            }
            islock = mConfig.is_lock;
            E_BattleEvent.sNotifier.Regist("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Regist("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            this.FindGuideTarget();
        }

        protected override void FindGuideTarget()
        {
            int skillPosition = mConfig.skill_pos;	//取得策划表的位置  相当于位置
            // Only the SkillSender type counts here; any other sender, or a slot of 0 or below,
            // ends the guide at once.
            if (skillPosition > 0 && SkillSenderBase.Current != null && SkillSenderBase.Current is SkillSender)
            {
                List<SkillBtnLogic> btnList = SkillSenderBase.Current.CtrlBtns;//从SkillSender中  取得文字的集合
                // skill_pos is 1-based: slot 3 with 5 buttons selects btnList[2], while slot 6
                // ends the guide.
                if (skillPosition <= btnList.Count)
                {
                    mSkillBtn = btnList[skillPosition - 1];//这里的btnList是按编辑器里面摆放的顺序排序的，按照策划表的位置与索引对应
                    mSkillBtn.gameObject.SetActive2(true);
                    GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
                    VMConfig.GmAIStop = true;
                    this.StopSimpleAttack();//暂停普攻
                    NewGuideTopView.Instance.ShowGuide(mConfig, mSkillBtn.gameObject);

                    if (mConfig.is_lock == 1)
                    {
                        // While locked, a pointer-down on the button goes through OnSkillDown and
                        // becomes a complete press on the sender.
                        var panel = UGUIUpDownHandler.Get(mSkillBtn.gameObject);
                        panel.enabled = true;
                        panel.onPointerDown += OnSkillDown;
                    }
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
        void StopSimpleAttack()
        {
            GameViewData gameViewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (gameViewData != null && gameViewData.Player != null)
            {
                VExtUtils.ForceStopTargetSkill(gameViewData.Player.Model.Uid, 1);
            }
        }
        void OnSkillDown(GameObject go, PointerEventData point)
        {
            if (SkillSenderBase.Current != null && SkillSenderBase.Current is SkillSender)
            {
                // Calling down and then up back to back makes one pointer-down act as a full tap.
                SkillSenderBase.Current.OnPointDown(point, mSkillBtn);
                SkillSenderBase.Current.OnPointUp(point, mSkillBtn);
            }
        }
        void OnExecuteSkill(ref EventArguments e)
        {
            EventData ed = e.param as EventData;
            if (ed != null)
            {
                GameViewData gameviewData = SimpleSingleton<VMCache>.Instance.ViewData;
                // Only the local player's skill events can complete the guide.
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
                        // The table's input_key for the used skill is matched against skill_pos to
                        // tell whether the guided slot fired.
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
            NewGuideTopView.Instance.HideGuide();
            E_BattleEvent.sNotifier.Remove("BATTLE_USE_SKILL", OnExecuteSkill);
            E_BattleEvent.sNotifier.Remove("BATTLE_FORCE_STOP_SKILL", OnExecuteSkill);
            // The guide ends delay_time after the skill is used; the handle is kept so EndGuide
            // can cancel it.
            this.mDelayEndTimeout = SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout(OnDelayEnd, Fix.ToFix(this.mConfig.delay_time));
        }
        void OnDelayEnd(TimeoutInfo t)
        {
            // Cleared first so EndGuide does not cancel the timer that is firing.
            this.mDelayEndTimeout = null;
            this.EndGuide(true);
        }
    }
}
