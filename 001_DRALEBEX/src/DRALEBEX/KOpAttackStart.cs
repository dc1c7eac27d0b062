/*
 * Runs the wind-up of an attack. Start plays the attack animation, voice lines and effect, turns
 * toward the target, may block other skills and movement, and schedules timers whose callbacks
 * raise event timings. UpdateSelf finishes once the animation has ended and the create-next timer
 * has fired, and when WaitEffectFinish is set it also waits for the effect timer. It ends early on
 * death or on control buffs. The flags mActionFinished, mIsCreateNext, mEffectComplete and
 * mIsPreActionFinish are set by the timer callbacks, read in UpdateSelf and cleared in Reset.
 * OnBeforeReset removes every pending timeout before Reset releases the effect, lifts the skill
 * block and restores movement.
 */
using UnityEngine;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// Through KOpBaseEntrance, Start first takes a new skill order unless NeedCreateOrder returns
    /// false.
    /// </summary>
    public class KOpAttackStart : KOpBaseEntrance
    {
        // 沉默/冰冻/眩晕/嗜血免疫->BUFF ID.
        public const int DISABLED_ALL_SKILL_BUFF = 9007;

        /// <summary>
        /// Replaced by the editor's object in OnEditorInfoChange, so references to the initial
        /// instance go stale after an edit.
        /// </summary>
        public AttackStartInfo Model = new AttackStartInfo();
        KernalEntity mAttacker = null;
        KernalEntity mAttackEffect = null;
        KAnimComponent mCtrl = null;
        /// <summary>
        /// Timer handles start at 0, hold the SetTimeout result while pending, and are set to -1 by
        /// their callback once it fires.
        /// </summary>
        int mActionFinshedTimeOut = 0;
        int mCreateNextTimeOut = 0;
        int mPreActionFinishTimeOut = 0;
        KernalEntity mAttackTarget = null; //目标对象
        bool mActionFinished = false;
        bool mEffectComplete = false;
        bool mIsCreateNext = false;
        bool mIsPreActionFinish = true;
        /// <summary>
        /// Delay before CreateNext fires. It is chosen in Start from either the animation length or
        /// the configured create-next time.
        /// </summary>
        LFixed playTime;

        System.Action<ITimerContext> mOnActionFinshed;//播放action参数回调
        System.Action<ITimerContext> mEffectFinish;//特效结束
        System.Action<ITimerContext> mCreateNext;//创建下一个action
        System.Action<ITimerContext> mPreActionFinish;

        /// <summary>
        /// Filled by RecordParamList under keys 1 and 2 and cleared in Reset. Reset must run before
        /// the next Start, because Dictionary.Add throws on a key that is already present.
        /// </summary>
        Dictionary<int, CommonActionParam> paramList = new Dictionary<int, CommonActionParam>();
        /// <summary>
        /// Null when no block was applied or after it has been cancelled in CreateNext or Reset.
        /// </summary>
        KOpBuff DisabledAllSkill_BUFF = null;

        /// <summary>
        /// Last target ID resolved into mAttackTarget. LockTarget looks the entity up again only
        /// when SkillInfo.CurrentTargetID differs from it.
        /// </summary>
        int mTempLockTargetID = 0;


        /// <summary>
        /// True only when Start made the attacker leave hiding. It is exposed to children as
        /// parameter 3.
        /// </summary>
        bool mExitHiding = false;

        bool mLog = false;

        /// <summary>
        /// The delegates are built once here, and the same instances are passed to every SetTimeout
        /// call.
        /// </summary>
        public KOpAttackStart()
        {
            SetEditorInfo(Model);
            mEffectFinish = this.EffectFinish;
            this.mOnActionFinshed = this.OnActionFinished;
            this.mPreActionFinish = PreActionFinish;
            mCreateNext = CreateNext;
            mDelayPlayEffect = this.DelayPlayEffect;
            mDelayPlayActionVoice = DelayPlayActionVoice;
            mDelayPlayHeroSpeakVoice = DelayPlayHeroSpeakVoice;
        }


        public static void SetUp(KActionReflector reflector)
        {
            reflector.Regist<KOpAttackStart>(1001, "攻击前摇");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as AttackStartInfo;
        }

        /// <summary>
        /// Raises the event through the default parent path when IsTransmitParent is set, otherwise
        /// against the shared ActionRoot. It does nothing if Model or the cache instance is
        /// missing.
        /// </summary>
        private void m_EventTiming(int id)
        {
            if (Model == null)
            {
                if (mLog == false)
                {
                    mLog = true;
                }
                return;
            }
            if (KernalCache.Instance == null)
            {
                if(mLog == false)
                {
                    mLog = true;
                }

                return;
            }
            if(Model.IsTransmitParent)
            {
                EventTiming(id);
            }
            else
            {
                EventTiming(id, KernalCache.Instance.ActionRoot);
            }
        }

        /// <summary>
        /// The parent is taken from the forward action only when that action's parent is a
        /// KSkillEntry. Otherwise, including when there is no forward action, the result is null.
        /// </summary>
        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
			if ( fowardAction == null )
				return null;
			if (fowardAction.ActionParent as KSkillEntry != null)
			{
				return fowardAction.ActionParent;
			}
			return null;
		}

		/// <summary>
		/// 记录参数
		/// </summary>
		private void RecordParamList()
		{
			// The same number serves as the ID passed to GetSkillParam and as the dictionary key,
			// matching cases 1 and 2 in GetParentActionParam.
			int skillLevel = 1;
			CommonActionParam skillLevelParam = GetSkillParam(skillLevel);
			paramList.Add(skillLevel, skillLevelParam);
			int skillID = 2;
			CommonActionParam skillIDParam = GetSkillParam(skillID);
			paramList.Add(skillID, skillIDParam);
		}

		/// <summary>
		/// Unknown IDs, and IDs 1 or 2 before RecordParamList has run, return a fresh default
		/// parameter.
		/// </summary>
		public override CommonActionParam GetParentActionParam(int id)
		{
			CommonActionParam param;
			param = new CommonActionParam();
			switch (id)
			{
				case 1:
				case 2:
					if (paramList.ContainsKey(id))
					{
						param = paramList[id];
					}
					break;
				case 3:
					param = mExitHiding;
					break;
				case 4:
					// The forward vector turned by the attacker's move angle. This needs
					// mAttacker, so it is only valid after Start.
					param = new Rot(mAttacker.Model.AngleInfo.MoveAngle) * Vec3.forward;
					break;
			}
			return param;
		}

        protected override bool NeedCreateOrder()
        {
            // DontCreateOrder in the model suppresses the skill order that the base Start would
            // otherwise assign.
            return !Model.DontCreateOrder;
        }

		protected override void Start(KBaseAction prevNode)
		{
			base.Start(prevNode);
			// The stop-reload step below dereferences mAttacker before the later null check, so
			// SkillInfo.Entity must be set here.
			mAttacker = SkillInfo.Entity;

            if (Model.StopReload)
            {
                KSkillStatusInfo status = mAttacker.Model.SkillStatusInfo;
                if (status != null)
                {
                    KSkillReloadLogic reloadLogic = status.mReloadLogic;
                    if (reloadLogic != null)
                    {
                        reloadLogic.StopReload();
                    }
                }
            }

            //检查眩晕和禁止动作
            mForcedEnd = false;
            // When a control buff blocks the attack, Start returns before playing anything. The
            // first UpdateSelf then sees mForcedEnd, calls ForcedEnd and finishes.
            if (this.CheakStop())
            {
                mForcedEnd = true;
                return;
            }
            
			// Recorded only when the attack actually starts. A forced end leaves paramList empty.
			RecordParamList();

            //软锁定和按下时候的人物朝向都获取当前时间下技能的targetID，可能会在执行技能过程中更改
            mTempLockTargetID = SkillInfo.CurrentTargetID;
            if (Model.IsLookAtTarget && mTempLockTargetID != 0)
            {
                mAttackTarget = KernalCache.Instance.EntitiesManager.FindEntityByID(mTempLockTargetID);
            }

			if (mAttacker != null)
			{
				// 攻击前摇有动作的时候 隐身退出
				if (Model.DontStopHiding == false)
				{
					// Hiding is exited only for entity types 20 and 5 and only when the hide list
					// is non-empty. mExitHiding records whether that happened.
					mExitHiding = false;
					switch (mAttacker.EntityType)
					{
						case 20:
						case 5:
						{
							if (mAttacker.Model != null && mAttacker.Model.HideInfo != null && mAttacker.Model.HideInfo.GetHideList().Count > 0)
							{
								mAttacker.Model.HideInfo.ExitHiding();
								mExitHiding = true;
							}
						}
						break;
					}
				}

				if (mAttacker != null)
				{
					// Event 10 is raised only while the attacker's move angle info reports
					// movement.
					if (mAttacker.KMove != null
						&& mAttacker.KMove.AngleInfo != null
						&& mAttacker.KMove.AngleInfo.Moving)
					{
						m_EventTiming(10);
					}
				}

                m_EventTiming(2);

                // 添加声效
                if (StringExt.Filled(Model.ActionAudio))
                {
                    // A delay shorter than one frame plays at once. For example, an
                    // ActionAudioDelay of 0 plays immediately, while anything of one frame or more
                    // goes through a timer.
                    if (Model.ActionAudioDelay < GameConfig.FTime)
                    {
                        this.PlayActionVoice();
                    }
                    else
                    {
                        mDelayPlayActionVoiceID = SetTimeout(mDelayPlayActionVoice, Model.ActionAudioDelay);
                    }
                }

                // 添加英雄技能语音
                if (StringExt.Filled(Model.HeroSpeakVoice))
                {
                    if (Model.HeroSpeakVoiceDelay < GameConfig.FTime)
                    {
                        this.PlayHeroSpeakVoice();
                    }
                    else
                    {
                        mDelayPlayHeroSpeakVoiceID = SetTimeout(mDelayPlayHeroSpeakVoice, Model.HeroSpeakVoiceDelay);
                    }
                }

                // PlayAction must run before LockTarget, because it assigns mCtrl, which
                // LockTarget needs in order to set the facing.
                LFixed actionTime = PlayAction();
                LockTarget(actionTime);

				

                if(Model.Delay < GameConfig.FTime)
                {
                    PlayAttackEffect();
                }
                else
                {
                    mTI_DelayPlayEffect = SetTimeout(mDelayPlayEffect, Model.Delay);
                }

                // The configured create-next time can be overridden by a named fixed-point
                // parameter read from the previous node.
                LFixed atkStartTime = Model.CreateNextTime;
                if (StringExt.Filled(Model.CreateNextTimeParam))
                {
                    this.SetParamValue_Fixed(prevNode, Model.CreateNextTimeParam, out atkStartTime);
                }

                // With IsActionConfigTime, CreateNext fires when the animation ends. Otherwise it
                // fires at the configured or parameter time.
                playTime = Model.IsActionConfigTime ? actionTime : atkStartTime;
					
				mCreateNextTimeOut = SetTimeout(mCreateNext, playTime);

                // When set, the firing direction is held for playTime. Otherwise PlayAction holds
                // it for the animation length.
                if (Model.IsFireStateUseCreateNextTime)
                {
                    KAnimAngleInfo angle = SkillInfo.Parent.AngleInfo;
                    angle.SetFiringAction<KOpAttackStart>(SkillInfo.mFireDir, this, playTime);
                }
                
				if (!Model.DontImactSkills) // 决定是否禁用技能
				{
                    if (Model.IsUseSkillGray)
                    {
                        // Gray mode always passes false for GrayMode. The other path passes true
                        // only when playTime exceeds LFixed._03.
                        DisabledAllSkill_BUFF = this.DisabledAllSkill(false, Model.IsImpactContainSelf); //灰态禁用技能不依赖动作时间
                    }
                    else
                    {
                        DisabledAllSkill_BUFF = this.DisabledAllSkill((playTime > LFixed._03), Model.IsImpactContainSelf);
					}
				}

                // A positive PreActionFinishTime blocks movement even when IsStopMove is false.
                // Until PreActionFinish fires, mIsPreActionFinish stays false, which holds off the
                // move-cancel in UpdateSelf.
                LFixed preActionFinishTime = Model.PreActionFinishTime;
                if (Model.IsStopMove || preActionFinishTime > LFixed.zero)
                {
                    //攻击过程中禁止移动
                    this.SetCanNotMove(true);
                    if (preActionFinishTime > LFixed.zero)
                    {
                        mIsPreActionFinish = false;
                        mPreActionFinishTimeOut = SetTimeout(mPreActionFinish, preActionFinishTime);
                    }
                }
            }
		}
		
		/// <summary>
		/// Adds the blocking buff to the caster and fills its ImpactSkills with each non-null skill
		/// of the parent. The current skill is left out unless includeSelf is set. For example,
		/// with skills 10 and 11 and current skill 11, the list is {10}, or {10, 11} with
		/// includeSelf. The method returns null when AddBuff yields nothing.
		/// </summary>
		public KOpBuff DisabledAllSkill(bool GrayMode, bool includeSelf = false)
		{
			KOpBuff Result = AddBuff(DISABLED_ALL_SKILL_BUFF, SkillInfo.Entity, null, null, true);
			if (Result != null)
			{
				Result.ImpactSkills.Clear();
				KSkillInfo[] skills = SkillInfo.Parent.SkillStatusInfo.mSkillInfos;
				for (int i = 0, icnt = skills.Length; i < icnt; ++i)
				{
					KSkillInfo sk = skills[i];
					if (sk == null)
					{
						continue;
					}
					if(includeSelf || sk.SkillID != SkillInfo.SkillID)
					{
						Result.ImpactSkills.Add(sk.SkillID);
					}
				}
				Result.GrayMode = GrayMode;
			}
			
			// This runs whether or not the buff was added.
			if (SkillInfo.Entity.KCmdQueue != null)
			{
				//清除腾空命令队列，让当前技能立即释放
				SkillInfo.Entity.KCmdQueue.SetSkillNow(SkillInfo.SkillID);
			}
			
			return Result;
		}

        System.Action<ITimerContext> mDelayPlayEffect = null;
        private int mTI_DelayPlayEffect = 0;
        private void DelayPlayEffect(ITimerContext ti)
        {
            this.PlayAttackEffect();
            // Marks the timer as already fired, so OnBeforeReset's removal has no pending entry to
            // cancel.
            mTI_DelayPlayEffect = -1;
        }

        int mDelayPlayActionVoiceID = 0;
        System.Action<ITimerContext> mDelayPlayActionVoice = null;
        private void DelayPlayActionVoice(ITimerContext ti)
        {
            this.mDelayPlayActionVoiceID = -1;
            this.PlayActionVoice();
        }

        private void DelayPlayHeroSpeakVoice(ITimerContext ti)
        {
            this.mDelayPlayHeroSpeakVoiceID = -1;
            this.PlayHeroSpeakVoice();
        }

        System.Action<ITimerContext> mDelayPlayHeroSpeakVoice = null;
        int mDelayPlayHeroSpeakVoiceID = 0;

        int ActionAudioId = 0;
        int audioId = 0;
        /// <summary>
        /// Plays only when ActionAudio parses as an integer and the attacker has a display
        /// component. The parsed value is also kept in ActionAudioId.
        /// </summary>
        private void PlayActionVoice()
        {
            if (Model == null || mAttacker == null) { return; }
            // 检查Id是否为有效数字
            if (int.TryParse(Model.ActionAudio, out ActionAudioId))
            {
                if (StringExt.Filled(Model.ActionAudio) && mAttacker.KDisplay != null)
                {
                    mAttacker.KDisplay.PlayAudio(int.Parse(Model.ActionAudio), (int)E_ActionSoundType.PlayStart);
                }
            }
        }
        /// <summary>
        /// Same rule as PlayActionVoice, but for the hero speech ID and the speak sound type.
        /// </summary>
        private void PlayHeroSpeakVoice()
        {
            if (Model == null || mAttacker == null) { return; }
            // 检查Id是否为有效数字
            if (int.TryParse(Model.HeroSpeakVoice, out audioId) && mAttacker.KDisplay != null)
            {
                mAttacker.KDisplay.PlayAudio(int.Parse(Model.HeroSpeakVoice), (int)E_ActionSoundType.PlaySpeak);
            }
        }

        int playFireCount = -1;
        /// <summary>
        /// Returns the animation length, or zero when no action name is set. In that case
        /// mActionFinished is set at once.
        /// </summary>
        private LFixed PlayAction()
        {
            mCtrl = mAttacker.KAnim;
            LFixed actionLength = LFixed.zero;
            playFireCount = -1;
            string actionName = Model.AttackActionName;
            if (StringExt.Filled(actionName))
            {
                // Movement-stopping modes use PlaySkill. The other path uses PlaySkillUp and bumps
                // the controller's CachedInt, storing the value in playFireCount so StopAction can
                // tell whether a later play has replaced this one.
                if (Model.IsStopMove || Model.PlayDownOnMove)
                {
                    mCtrl.Decision.StopSkill();
                    mCtrl.Decision.PlaySkill(actionName);
                }
                else
                {
                    mCtrl.CachedInt++;
                    playFireCount = mCtrl.CachedInt;
                    mCtrl.Decision.StopSkillUp();
                    mCtrl.Decision.PlaySkillUp(actionName);
                }
                actionLength = mCtrl.GetAnimTime(actionName);
                
                // An animation no longer than one frame finishes right away through
                // OnActionFinished instead of through a timer.
                if(actionLength > GameConfig.FTime)
                {
                    mActionFinshedTimeOut = SetTimeout(mOnActionFinshed, actionLength);
                }
                else
                {
                    OnActionFinished(null);
                }

                if (!Model.IsFireStateUseCreateNextTime)
                {
                    KAnimAngleInfo angle = SkillInfo.Parent.AngleInfo;
                    angle.SetFiringAction<KOpAttackStart>(SkillInfo.mFireDir, this, actionLength);
                }
            }
            else
            {
                mActionFinished = true;
            }
            return actionLength;
        }

        /// <summary>
        /// Ends the movement block that Start set for PreActionFinishTime. From this point the
        /// move-cancel in UpdateSelf may apply.
        /// </summary>
        private void PreActionFinish(ITimerContext ti)
        {
            mIsPreActionFinish = true;
            SetCanNotMove(false);
        }

        /// <summary>
        /// Marks the animation finished, then either plays ContinueActionName with LFixed.maxValue
        /// as its length or stops the attack animation. Either way it raises event 6. A continue
        /// action is stopped later in Reset.
        /// </summary>
        private void OnActionFinished(ITimerContext ti)
        {
            if (mCtrl == null)
            {
                return;
            }
            mActionFinshedTimeOut = -1;
            mActionFinished = true;
            string actionName = Model.ContinueActionName;
            if (StringExt.Filled(actionName))
            {
                if (Model.IsStopMove || Model.PlayDownOnMove)
                {
                    mCtrl.Decision.PlaySkill(actionName, LFixed.maxValue);
                }
                else
                {
                    // Bumping CachedInt again makes playFireCount follow the continue animation,
                    // so StopAction acts on it rather than on the earlier play.
                    mCtrl.CachedInt++;
                    playFireCount = mCtrl.CachedInt;
                    mCtrl.Decision.PlaySkillUp(actionName, LFixed.maxValue);
                }
            }
            else
            {
                StopAction();
            }
            EventTiming(6);
        }

        /// <summary>
        /// Spawns the attack effect at zero offset on the caster's EffectAttachPoint, using Hold
        /// mode when NeedBindHero is set and JustRotation otherwise. Its configured Duration
        /// schedules EffectFinish. With no effect name, mEffectComplete is set at once so
        /// WaitEffectFinish never stalls.
        /// </summary>
        private void PlayAttackEffect()
        {
            if (StringExt.Filled(Model.AttackEffect))
            {
                //attack 特效使用的是皮肤ID
                mAttackEffect = KCache.Factory.CreateSkillEntity(Model.AttackEffect, null, SkillInfo.GetCasterSkinID,
                    SkillInfo.Entity.Model.TeamID, SkillInfo.Entity, destoryWithSkill: true);          
                if (Model.NeedBindHero)
                {
                    mAttackEffect.AttachTo(SkillInfo.Entity, LFixed.zero, LFixed.zero, LFixed.zero, (byte)Model.EffectAttachPoint,(byte)KAttachMode.Hold);
                }
                else
                {
                    mAttackEffect.AttachTo(SkillInfo.Entity, LFixed.zero, LFixed.zero, LFixed.zero, (byte)Model.EffectAttachPoint,(byte)KAttachMode.JustRotation);
                }
                SkillEffectConfig effectConfig = Model.SkillEffectConfigDic[Model.AttackEffect];
                mEffectFinishTimeout = SetTimeout(mEffectFinish, effectConfig.Duration);
            }
            else
            {
                mEffectComplete = true;
            }
        }

        int mEffectFinishTimeout = 0;
        /// <summary>
        /// Releases the effect, marks it complete for the WaitEffectFinish check and raises event
        /// 5.
        /// </summary>
        private void EffectFinish(ITimerContext ti)
        {
            mEffectFinishTimeout = -1;
            ReleaseSkillEntity(ref mAttackEffect);
            mEffectComplete = true;
            m_EventTiming(5);
        }

        /// <summary>
        /// Lifts the skill block, raises event 1 and sets mIsCreateNext. That flag allows
        /// finishing, stops per-update aiming and changes how ForcedEnd and WhenForceStop behave.
        /// </summary>
        private void CreateNext(ITimerContext ti)
        {
            if (this.DisabledAllSkill_BUFF != null) // 取消禁用技能
            {
                this.CancelDisabledAllSkill(DisabledAllSkill_BUFF);
                DisabledAllSkill_BUFF = null;
            }
            m_EventTiming(1);
            mIsCreateNext = true;
        }

        bool mForcedEnd = false;
        /// <summary>
        /// Stops the attack animation only when there is a controller, the caster is alive, an
        /// attack action is named, IsCtrlAction is set and no later play has taken over. For
        /// example, if playFireCount is 5 and CachedInt is now 6, another play happened and nothing
        /// is stopped. A playFireCount of -1 skips that check.
        /// </summary>
        private void StopAction()
        {
            if (mCtrl == null)
            {
                return;
            }

            if (SkillInfo == null || SkillInfo.Entity == null || SkillInfo.Entity.Model == null || SkillInfo.Entity.Model.HP == null || SkillInfo.Entity.Model.HP.IsRealDead)
            {
                return;
            }

            if (!StringExt.Filled(Model.AttackActionName))
            {
                return;
            }

            if (Model.IsCtrlAction == false)
            {
                return;
            }

            if (playFireCount >= 0 && playFireCount != mCtrl.CachedInt)
                return;

            if (Model.IsStopMove || Model.PlayDownOnMove)
            {
                mCtrl.Decision.StopSkill();
            }
            else
            {
                mCtrl.Decision.StopSkillUp();
            }
        }

        /// <summary>
        /// Cleanup runs before base.Reset, in this order: stop the continue animation, release the
        /// effect, cancel the skill block, restore movement, then clear the flags and parameters.
        /// </summary>
        protected override void Reset()
        {
			if (StringExt.Filled(Model.ContinueActionName))
			{
				StopAction();
			}

            // The skill's firing flag is cleared here only when the fire-state UI flag is off.
            if (!SkillInfo.mFireStateUI)
            {
                SkillInfo.mFiring = false;
            }

			ReleaseSkillEntity(ref mAttackEffect);
            mCtrl = null;
            mEffectComplete = false;
            mActionFinished = false;
            mIsCreateNext = false;

            mExitHiding = false;

            mTempLockTargetID = 0;

            if (this.DisabledAllSkill_BUFF != null) // 取消禁用技能
            {
                this.CancelDisabledAllSkill(DisabledAllSkill_BUFF);
                DisabledAllSkill_BUFF = null;
            }

            // Mirrors the condition under which Start blocked movement, so each block set there is
            // lifted here.
            if (Model.IsStopMove || Model.PreActionFinishTime > LFixed.zero)
            {
                SetCanNotMove(false);
            }

            playFireCount = -1;
            mAttackTarget = null;
            mIsPreActionFinish = true;
            paramList.Clear();
			
			base.Reset();
        }

        /// <summary>
        /// With UseForceStopFinish, the normal finish steps run before the force-stop cleanup.
        /// </summary>
        protected override void OnForeceStop()
		{
            // 如果参数中允许被强制终止后需要结束当前技能，则强制结束;否则什么都不做
            if (Model.UseForceStopFinish)
            {
                ExecuteFinished();
            }
            this.WhenForceStop();
        }

        /// <summary>
        /// Checks run in this order: a forced end flagged in Start, real death, control buffs,
        /// move-cancel, then completion. Otherwise the skill stays marked as firing and, if
        /// configured, keeps re-aiming.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
			if (mForcedEnd)
			{
				ForcedEnd();
				return KActionResult.FINISHED;
			}

            // Death finishes the action without running ForcedEnd or ExecuteFinished.
            KHpInfo hp = SkillInfo.Parent.HP;
            if (hp != null && hp.IsRealDead)
            {
                return KActionResult.FINISHED;
            }


            if (this.CheakStop())
            {
                ForcedEnd();
                return KActionResult.FINISHED;
            }
            if(Model.MoveCancelEndAction)
            {
                if(mCtrl != null)
                {
                    // Moving cancels the attack only after the pre-action time has ended and
                    // CreateNext has fired. It marks the animation finished, so the completion
                    // check below can end the action in this same update.
                    if (mCtrl.Moving== true && mIsPreActionFinish == true)
                    {
                        if(mIsCreateNext == true)
                        {
                            mActionFinished = true;
                            StopAction();
                            mCtrl.Decision.PlayDefault();
                        }
                    }

                }
            }
            
            // Both the animation and the create-next timer must be done. WaitEffectFinish
            // additionally requires the effect timer to have fired.
            if (mActionFinished && mIsCreateNext)
            {
                if (Model.WaitEffectFinish == false)
                {
                    ExecuteFinished();
                    return KActionResult.FINISHED;
                }
                else if (mEffectComplete)
                {
                    ExecuteFinished();
                    return KActionResult.FINISHED;
                }
            }
            SkillInfo.mFiring = true;

            if (mIsCreateNext == false)
            {
                if (Model.IsAwaysLookAtTarget)
                {
                    // Re-aims every update until CreateNext. Each call holds the facing for two
                    // frames, so it is renewed before it runs out.
                    LockTarget(GameConfig.FTime * 2);
                }
            }
            SkillInfo.mFiring = true;
            return KActionResult.CONTINUE;
        }


        /// <summary>
        /// 检测是否有眩晕和禁止动作
        /// </summary>
        private bool CheakStop()
        {
            // IsIgnoreCtlBuff skips all checks. Types 22, 34 and 57 can be waived for this skill
            // by CanUseInControl, while 25, 37, 50 and 84 always block.
            bool isConrol = false;
            if (Model.IsIgnoreCtlBuff)
            {
                return false;
            }

            var buffLogic = SkillInfo.Entity.Model.AllBuffs;
            var statInfo = SkillInfo.Entity.Model.EntityStateInfo;
            int skillID = SkillInfo.SkillID;
            if (this.CheckControlBuff(22, buffLogic, statInfo, true) || 
                this.CheckControlBuff(34, buffLogic, statInfo, true) ||
                this.CheckControlBuff(57, buffLogic, statInfo, true) || 
                this.CheckControlBuff(25, buffLogic, statInfo) || 
                this.CheckControlBuff(37, buffLogic, statInfo) || 
                this.CheckControlBuff(50, buffLogic, statInfo) ||
                this.CheckControlBuff(84, buffLogic, statInfo))
            {
                isConrol = true;
            }
            if (!isConrol)
            {
				// Types 21 and 58 block only when they impact this skill and their Preposition is
				// not this action. The pooled list is cleared before each query and returned to
				// the pool afterwards.
				var pool = KernalCache.Instance.PoolManager.KOpBuffList_Pool;
				List<KOpBuff> list = pool.Get();
				list.Clear();
                buffLogic.GetBuffsByType(21, list);
                for (int i = 0, icnt = list.Count; i < icnt; ++i)
                {
                    KOpBuff buff = list[i];
                    if (buff.CheckImpactSkill(skillID) && buff.Preposition != this)
                    {
                        isConrol = true;
                        break;
                    }
                }
				list.Clear();
                buffLogic.GetBuffsByType(58, list);
                for (int i = 0, icnt = list.Count; i < icnt; ++i)
                {
                    KOpBuff node = list[i];
                    if (node.CheckImpactSkill(skillID) && node.Preposition != this)
                    {
                        isConrol = true;
                        break;
                    }
                }
				list.Clear();
				pool.Put(list);
            }
            return isConrol;
        }

        /// <summary>
        /// 被眩晕或者外部有控制时强制结束
        /// </summary>
        private void ForcedEnd()
        {
            // With IsForceStopSkill, stopping the entry depends only on IsStopSkillInBreak.
            // Without it, stopping also requires that CreateNext has not yet fired.
            if (Model.IsForceStopSkill == true)
            {
                if (Model.IsStopSkillInBreak == true)
                {
                    //调用状态机停止当前节点
                    SkillInfo.Entry.ForceStop();
                    //如果参数允许的话，也停止技能的当前状态
                    SkillInfo.ResetSkillState();
                }
            }
            else
            {
                if ((mIsCreateNext == false && Model.IsStopSkillInBreak == true))
                {
                    //调用状态机停止当前节点
                    SkillInfo.Entry.ForceStop();
                    //如果参数允许的话，也停止技能的当前状态
                    SkillInfo.ResetSkillState();
                }
            }
        }

        /// <summary>
        /// Returns true when the entity has the buff type, unless the waiver is requested and the
        /// state info allows this skill under that type. For example, type 22 with CanUseInControl
        /// true gives false.
        /// </summary>
        private bool CheckControlBuff(int buffType, KBuffData buffLogic, KEntityStateInfo stateInfo, bool checkCanUseInControl = false)
        {
            if (buffLogic.HasBuffType(buffType))
            {
                if (checkCanUseInControl && stateInfo.CanUseInControl(SkillInfo.SkillID, buffType))
                {
                    return false;
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Resets the skill's one-off data, optionally the skill state and its UI and firing flags,
        /// stops the animation and raises event 3.
        /// </summary>
        private void ExecuteFinished()
        {
            //重置技能一次性数据-冷却
            SkillInfo.ResetSkillData();

            if (Model.IsStopSkillInFinish == true)
            {
                SkillInfo.ResetSkillState();

                SkillInfo.mFireStateUI = false;
                SkillInfo.mFiring = false;
                SkillInfo.mSettingDir = false;

            }

            StopAction();

            m_EventTiming(3);
        }

        /// <summary>
        /// 强制结束
        /// </summary>
        private void WhenForceStop()
        {
            if (mAttacker != null && mAttacker.KDisplay != null)
            {
                mAttacker.KDisplay.StopSkill(SkillInfo.SkillID);
                KAnimComponent anim = mAttacker.KAnim;
                if (anim != null)
                {
                    KAnimAngleInfo angle = mAttacker.KAnim.AngleInfo;
                    if (angle != null && angle.mStatus != null)
                    {
                        angle.mStatus.SetFiringFalseWhenForeceStop();
                    }
                }
            }

            m_EventTiming(4);

            if (!mIsCreateNext)
            {
                m_EventTiming(8);
            }
            else
            {
                m_EventTiming(9);
            }

            SkillInfo.ResetSkillState();
            SkillInfo.ForceFinished = false;
            SkillInfo.mFiring = false;
            SkillInfo.mSettingDir = false;
            SkillInfo.mFireStateUI = false;

            SkillInfo.UserInfo.ShowBorder = false;
            SkillInfo.UserInfo.ShowBorderWithCD = false;
        }

        /// <summary>
        /// Does nothing unless IsLookAtTarget is set. The hold time is raised to at least two
        /// frames, so a zero length from a missing animation still holds for 2 × FTime.
        /// </summary>
        private void LockTarget(LFixed time)
        {
            if (Model.IsLookAtTarget == false)
            {
                return;
            }

            if (time < GameConfig.FTime * 2)
                time = GameConfig.FTime * 2;

            if (mCtrl != null && mCtrl.AngleInfo != null)
            {
                if (Model.IsReserveLook)
                {
                    // IsReserveLook faces the opposite way by adding 180 to the fire direction.
                    mCtrl.AngleInfo.SetFiringAction(SkillInfo.mFireDir + 180, "Attack", time);
                }
                else
                {
                    mCtrl.AngleInfo.SetFiringAction(SkillInfo.mFireDir, "Attack", time);
                }
            }
            
            int curTargetID = SkillInfo.CurrentTargetID;
            // A current target ID of 0 clears the target. A changed ID triggers a new lookup, and
            // an unchanged one reuses the cached entity.
            if (curTargetID == 0)
            {
                //自己就是目标
                mAttackTarget = null;
                mTempLockTargetID = 0;
            }
            else if (mTempLockTargetID != curTargetID)
            {
                mTempLockTargetID = curTargetID;
                mAttackTarget = KernalCache.Instance.EntitiesManager.FindEntityByID(mTempLockTargetID);
            }

            if (mAttackTarget != null)
            {
                // The direction comes from the x and z difference between target and attacker. The
                // forward vector rotated by it then gives TargetX and TargetZ, and the rotation
                // becomes the skill's rotation.
                Vec3 deltaPos = mAttackTarget.Transform.position - mAttacker.Transform.position;
                int dir = Tr.Angle(deltaPos.x, deltaPos.z);
                SkillInfo.SetFireDir((short)dir);
                Rot rot = new Rot(dir);
                deltaPos = rot * Vec3.forward;
                SkillInfo.TargetX = deltaPos.x;
                SkillInfo.TargetZ = deltaPos.z;
                SkillInfo.SkillRot = rot;

            }
        }

        protected override void OnBeforeReset()
        {
            // Raises event 7, then cancels every timer so that no callback runs on reset state.
            // Handles that are 0 or -1 are passed to RemoveTimeout as well.
            m_EventTiming(7);

            RemoveTimeout(mActionFinshedTimeOut);
            RemoveTimeout(mEffectFinishTimeout);
            RemoveTimeout(mPreActionFinishTimeOut);
            RemoveTimeout(mCreateNextTimeOut);
            RemoveTimeout(mDelayPlayActionVoiceID);//移除播放声音监听
            RemoveTimeout(mDelayPlayHeroSpeakVoiceID);//移除播放英雄声音的监听
            RemoveTimeout(mTI_DelayPlayEffect);
        }
    }
}
