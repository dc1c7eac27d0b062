
/*
 * Spawns a skill effect entity when the action starts, places or attaches it, then adds frame time
 * on each update until a computed duration ends, a stop is requested, or the followed target of a
 * self-only effect dies. Start resolves targets, position and rotation from the previous node
 * through InitParam, then creates the entity. It sizes the entity from the circle-size and scale
 * settings, chooses attached or world placement, and works out mDuration from resource config, a
 * card value or talents. UpdateSelf keeps an unbound effect on its follow target and grows a
 * diffusion scale, and FinishedHandle fires event 1 and releases the entity. Reset clears cached
 * state and empties the user-status slot only if it still holds this action.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 显示特效.
    /// </summary>
    public class KOpCommonEffect : KBaseAction, IAction
    {
        #region  Field
        /// <summary>
        /// Replaced by OnEditorInfoChange whenever the editor info changes; the `as` cast leaves it
        /// null if the new info is of another type.
        /// </summary>
        public CommonEffectActionInfo Model;
        #endregion

        #region Cache Field

        /// <summary>
        /// When set, Start attaches the effect with AttachTo instead of placing it in world space.
        /// UpdateSelf then re-places it on this entity each frame unless BindPointIndex is 0 or
        /// more.
        /// </summary>
        private KernalEntity followTarget;
        /// <summary>
        /// Used as the viewer entity when OnlySelfSee is on, and as the trace target of the created
        /// effect.
        /// </summary>
        private KernalEntity followShowTarget;
        
        /// <summary>
        /// Current uniform scale of the effect. With diffusion it starts at 0 and grows by
        /// mScaleSpeed on each update.
        /// </summary>
        private LFixed ScaleSize = LFixed.one;
        /// <summary>
        /// Scale added per update during diffusion: one over the number of frames in
        /// DiffusionDuration.
        /// </summary>
        private LFixed mScaleSpeed = LFixed.zero;
        
        /// <summary>
        /// Base world position before the rotated DeltaPosition is added; returned for parameter id
        /// 7.
        /// </summary>
        private Vec3 startPos;
        private Rot startRot;

        /// <summary>
        /// Compared with sumTime in UpdateSelf; stays zero if Start finds no duration source, which
        /// ends the action on the first update.
        /// </summary>
        private LFixed mDuration = LFixed.zero;
        private KernalEntity mEffect;

        /// <summary>
        /// Frame time added up since Start, reset to zero there.
        /// </summary>
        private LFixed sumTime;

        #endregion



        #region Constructor
        public KOpCommonEffect()
        {
            Model = new CommonEffectActionInfo();
            SetEditorInfo(Model);
        }
        #endregion

        #region Static Function
        public static void SetUp(KActionReflector R)
        {
            // Maps E_KActionType.KOpCommonEffect to this class in the reflector, with a display
            // label.
            R.Regist<KOpCommonEffect>(E_KActionType.KOpCommonEffect, "显示特效");
        }
        #endregion

        #region Base Function

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as CommonEffectActionInfo;
        }

        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            InitParam(prevNode);
            // A filled key stores this action in the caster's user status under that key. Reset
            // clears the slot only if it still holds this instance, so a later action that reused
            // the key keeps its entry.
            if (Model.SaveToVO_Key.Filled())
            {
                KUserStatus userstatus = this.SkillInfo.GetUserStatus();
                userstatus[Model.SaveToVO_Key] = this;
            }

            // Falls back to a placeholder resource id when no effect name is set, so an entity is
            // still created.
            string RESID = string.IsNullOrEmpty(Model.Effect) ? "Empty_Skill_Res" : Model.Effect;


            string Enemy_Effect = Model.Enemy_Effect.Filled()? Model.Enemy_Effect:null;
            // The viewer argument is the show target only when OnlySelfSee is on and a show target
            // was resolved; otherwise it is the skill's own entity.
            mEffect = KCache.Factory.CreateSkillEntity(RESID,
                Enemy_Effect,
                SkillInfo.GetCasterSkinID,
                SkillInfo.Entity.Model.TeamID,
                (Model.OnlySelfSee && followShowTarget != null)? followShowTarget : SkillInfo.Entity,
                Model.TeamCantSee,
                Model.SelfCantSee,
                Model.EnemyCantSee,
                Model.OnlySelfSee,
                false);
            if (followShowTarget != null)
            {
                mEffect.SetTraceTarget(followShowTarget.Transform);
            }

            if (Model.A2BEffectDelayTime != LFixed.zero)
            {
                mEffect.KDisplay.SetA2BEffectDelayTime(Model.A2BEffectDelayTime);
            }
            // Only the first talent id is used, and its value is divided by 100 before being
            // added. For example, CircleSize 2 with talent value 50 gives 2.5.
            LFixed circleSize = Model.CircleSize;
            if (Model.CircleSizeTalentIDList != null && Model.CircleSizeTalentIDList.Count > 0)
            {
                int CircleSizeID = Model.CircleSizeTalentIDList[0];
                KTalentInfo talent = this.SkillInfo.Entity.Model.AllTalents.GetTalentByID(CircleSizeID);
                if (talent != null)
                {
                    LFixed delta = talent.Value / LFixed._100;
                    if (delta != LFixed.zero)
                    {
                        circleSize += delta;
                    }
                }
            }


            // The blue and red circles share circleSize and RectWidth, and both can be shown at
            // once.
            if (Model.showBlueCircle)
            {
                mEffect.KDisplay.SetBlueCircleRange(circleSize);
                mEffect.KDisplay.SetRectWidth(Model.RectWidth);
            }

            if (Model.showRedCircle)
            {
                mEffect.KDisplay.SetRedCircleRange(circleSize);
                mEffect.KDisplay.SetRectWidth(Model.RectWidth);
            }
            // Scale source, first match wins: diffusion, then an EffectScale parameter read from
            // the previous node, then a positive ShowScale, otherwise 1.
            if (Model.NeedDiffuseEffect)
            {
                // Speed is 1 / (DiffusionDuration / FTime), so scale reaches 1 after
                // DiffusionDuration. For example, duration 0.5 with FTime 0.05 is 10 frames at 0.1
                // per frame.
                mScaleSpeed = LFixed.one / (Fix.ToFix(Model.DiffusionDuration) / GameConfig.FTime);
                // Only a positive speed starts the effect at zero size to grow; otherwise it
                // starts at full size.
                if (mScaleSpeed > 0)
                {
                    ScaleSize = LFixed.zero; 
                }
                else
                {
                    ScaleSize = LFixed.one;
                }
            }
            else if (Model.EffectScale.Filled())
            {
                SetParamValue_Fixed(prevNode,  Model.EffectScale, out ScaleSize);
            }
            else if (Model.ShowScale.L > 0)
            {
                ScaleSize = Model.ShowScale;
            }
            else
            {
                ScaleSize = LFixed.one;
            }
            mEffect.Transform.localScale = Vec3.one*ScaleSize;
            // IgnoreY pins the y scale to 1, so only x and z follow ScaleSize.
            if (Model.IgnoreY)
            {
                mEffect.Transform.localScale.y = LFixed.one;
            }

            // updatePos stays true only when there is no follow target; the effect is then
            // positioned in world space below.
            bool updatePos = true;
            if (followTarget != null)
            {
                updatePos = false;
                KLogicTransform targetLoomgoose = followTarget.Transform;

                byte attachType;
                // The first matching branch decides the attach point. MIDDLE, FIRE and
                // ATTACH_POINT are checked before BindPointIndex, so an index of 0 or more
                // overrides BODY_6, BODY_2 and HEAD. ATTACH_POINT uses the raw index; other types
                // offset it by 100, so index 3 gives 103.
                if (Model.HightType == EffectHightType.MIDDLE) attachType = E_AttachPoint.BODY_2.ToInt();
                else if (Model.HightType == EffectHightType.FIRE) attachType = E_AttachPoint.FIRE.ToInt();
                else if (Model.HightType == EffectHightType.ATTACH_POINT) attachType = (byte)Model.BindPointIndex;
                else if (Model.BindPointIndex >= 0) attachType = (byte)(Model.BindPointIndex + 100);
                else if(Model.HightType == EffectHightType.BODY_6) attachType = E_AttachPoint.BODY_6.ToInt();
                else if(Model.HightType == EffectHightType.BODY_2) attachType = E_AttachPoint.BODY_2.ToInt();
                else if(Model.HightType==EffectHightType.HEAD) attachType = E_AttachPoint.HEAD.ToInt();
                else attachType = E_AttachPoint.NULL.ToInt();

                Vec3 delta = Model.DeltaPosition;
                // Mode 0 is the default. NotAttachToTarget (2) wins over NotFollowRot (3), which
                // wins over AttachToTarget (4).
                byte mode = 0;
                if (Model.NotAttachToTarget)
                {
                    mode = 2;
                }
                else if (Model.NotFollowRot)
                {
                    mode = 3;
                }
                else if (Model.AttachToTarget)
                {
                    mode = 4;
                }
                mEffect.AttachTo(followTarget, delta.x, delta.y, delta.z, attachType, mode, true);
                // A zero angle is treated as no rotation, leaving whatever rotation the entity
                // already has.
                if (startRot.Angle != 0)
                {
                    mEffect.Transform.rotation = startRot;
                }
            }
            else if (startRot.Angle != 0)
            {
                mEffect.Transform.rotation = startRot;
            }

            if (updatePos)
            {
                // CONST puts the effect at height 0 and FLOOR at the terrain height under x,z;
                // other types keep the y of the start position.
                switch (Model.HightType)
                {
                    case EffectHightType.CONST:
                        startPos.y = LFixed.zero;
                        break;
                    case EffectHightType.FLOOR:
                        startPos.y = KCache.Scene.mMapHypsogramInfo.GetHeight(startPos.x, startPos.z);
                        break;
                    default:
                        break;
                }
                // DeltaPosition is rotated by startRot, so the offset is relative to the start
                // facing.
                startPos += (startRot * Model.DeltaPosition);

                mEffect.Transform.position = startPos;

                if (startRot.Angle != 0)
                {
                    mEffect.Transform.rotation = startRot;
                }
            }

            sumTime = LFixed.zero;
            // Effect takes precedence over Enemy_Effect as the config key. If both are empty,
            // mDuration keeps its current value.
            if (Model.UseConfigTime)//使用资源配置的持续时间
            {
                string effectName = string.Empty;
                if (Model.Effect.Filled())
                {
                    effectName = Model.Effect;
                }
                else if (Model.Enemy_Effect.Filled())
                {
                    effectName = Model.Enemy_Effect;
                }
                if (effectName != string.Empty)
                {
                    mDuration = Model.SkillEffectConfigDic[effectName].Duration;

                }

            }
            else//使用配置的持续时间
            {
                if (Model.TimeCardCIDList!=null&&Model.TimeCardCIDList.Count>0)
                {
                    int CardID = Model.TimeCardCIDList[0];
                    // Only the first card id is used, with Model.time passed as the base value.
                    mDuration = KCache.CardUtil.GetCardValue(CardID, SkillInfo.Entity, Model.time);
                }else
                {
                    mDuration = TalentChangeTime();
                }
                // Only the first talent id is used, and its value is added directly in time units,
                // unlike the circle size, which is divided by 100.
                if (Model.TimeTalentIDList!=null&&Model.TimeTalentIDList.Count>0)
                {
                    int CircleSizeID = Model.TimeTalentIDList[0];
                    KTalentInfo talent = this.SkillInfo.Entity.Model.AllTalents.GetTalentByID(CircleSizeID);
                    if (talent != null)
                    {
                        LFixed delta = talent.Value;
                        if (delta != LFixed.zero)
                        {
                            mDuration += delta;
                        }
                    }
                }
            }

            // Event 2 fires at the end of Start; with UseSelfAsParent this action is also passed
            // as an argument.
            if (Model.UseSelfAsParent)
            {
                this.EventTiming(2, this);
            }
            else
            {
                this.EventTiming(2);

            }

        }

        #region 天赋增加持续时间
        /// <summary>
        /// Starts from Model.time. When TalentID is set, the owner has that talent, and its talents
        /// include type 36, time grows by the talent value as a percent: time 4 with value 25 gives
        /// 5.
        /// </summary>
        private LFixed TalentChangeTime()
        {//施法者拥有天赋的时候检查是否需要改变持续时间
            LFixed mDes = LFixed.zero;
            KernalEntity ParentModel = this.SkillInfo.Entity;
            //子弹特效属于子弹Entity，需取技能拥有者的Entity才能获取天赋
            if (ParentModel.EntityType == 5)
            {
                //得到这个技能的拥有者
                ParentModel = ParentModel.GetParentEntity(); //如果找不到直接返回自己.
            }

            if (Model.TalentID != 0)
            {
                KTalentInfo talent = ParentModel.Model.AllTalents.GetTalentByID(Model.TalentID);
                if (talent != null && ParentModel.Model.AllTalents.HasTalentType(36))
                {
                    mDes = Model.time + (Model.time * talent.Value / LFixed._100);
                }
                else
                {
                    mDes = Model.time;
                }
            }
            else
            {
                mDes = Model.time;
            }
            return mDes;
        }
        #endregion
        /// <summary>
        /// Each field is read from the previous node only when its key is filled, so unfilled
        /// follow targets stay null after Reset. Position defaults to the origin and rotation to
        /// identity, and mDeltaAngle is then added to the angle.
        /// </summary>
        private void InitParam(KBaseAction parent)
        {
            if (Model.FollowTarget.Filled())
            {
                SetParamValue(parent, Model.FollowTarget, out followTarget);
            }

            if (Model.FollowShowTarget.Filled())
            {
                SetParamValue(parent, Model.FollowShowTarget, out followShowTarget);
            }

            if (Model.StartPos.Filled())
            {
                SetParamValue_Vec3(parent,  Model.StartPos, out startPos);
            }
            else
            {
                startPos = Vec3.zero;
            }
            if (Model.StartRot.Filled())
            {
                SetParamValue_Rot(parent,  Model.StartRot, out startRot);
            }
            else
            {
                startRot = Rot.identity;
            }

            if (Model.mDeltaAngle != 0)
            {
                startRot = new Rot(startRot.Angle+Model.mDeltaAngle);
            }
        }

        /// <summary>
        /// Values exposed to other actions by id: 1 effect position, 2 follow target position, 3
        /// follow target, 4 DeltaPosition, 5 this action, 6 start rotation, 7 start position. Other
        /// ids give an empty param. Ids 1 to 3 read live objects, so mEffect or followTarget must
        /// be set.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam RESULT = new CommonActionParam();
            switch (id)
            {
                case 1:
                    RESULT = mEffect.Transform.position;
                    break;
                case 2:
                    RESULT = followTarget.Transform.position;
                    break;
                case 3:
                    RESULT.O = followTarget;
                    break;
                case 4:
                    RESULT = Model.DeltaPosition;
                    break;
                case 5:
                    RESULT.O = this;
                    break;
                case 6:
                    RESULT = startRot;
                    break;
                case 7:
                    RESULT = startPos;
                    break;
                default:
                    break;

            }
            return RESULT;
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            // PutInActionRoot places this action under the global action root instead of the
            // computed parent.
            if (Model.PutInActionRoot)
            {
                return KCache.ActionRoot;
            }
            return base.CalculateParentAction(parentAction,fowardAction);
        }


        /// <summary>
        /// Empties the user-status slot only when it still refers to this action, releases the
        /// effect immediately, and restores the cached defaults. startRot and sumTime are not
        /// touched here; Start sets them again.
        /// </summary>
        protected override void Reset()
        {
            base.Reset();
            mDuration = LFixed.zero;

            if (Model.SaveToVO_Key.Filled())
            {
                KUserStatus userstatus = this.SkillInfo.GetUserStatus();
                object obj = userstatus[Model.SaveToVO_Key];
                if(obj  == this )
                {
                    userstatus[Model.SaveToVO_Key] = null;
                }
            }
            ReleaseSkillEntity(ref mEffect, true);

            followTarget = null;
            followShowTarget = null;
            mForceStop = false;
            ScaleSize = LFixed.one;
            mScaleSpeed = LFixed.zero;
            startPos = Vec3.zero;
        }

        /// <summary>
        /// Fires event 3; with ImmediatelyRelease the effect is already released here, before
        /// Reset.
        /// </summary>
        protected override void OnBeforeReset()
        {
            EventTiming(3, null);

            if (Model.ImmediatelyRelease)
            {
                ReleaseSkillEntity(ref mEffect, true);
            }
        }
        #region Stop
        /// <summary>
        /// Set by either stop path and checked first on the next UpdateSelf, which then finishes;
        /// cleared by Reset.
        /// </summary>
        bool mForceStop;
        public override void ForceStop()
        {
            base.ForceStop();
            mForceStop = true;
        }
        void IAction.InvokeStopAction()
        {
            mForceStop = true;
        }
        #endregion
        /// <summary>
        /// Steps run in this order: stop check, time accumulation, follow, diffusion, duration
        /// check, death check. Time is added before the comparison, so a duration of one FTime ends
        /// on the first update.
        /// </summary>
        protected override KActionResult UpdateSelf()
        {
            if (mForceStop)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            sumTime += GameConfig.FTime;


            // A bind index of 0 or more leaves placement to AttachTo. Otherwise the effect is put
            // at the target position plus DeltaPosition rotated by the target's rotation.
            if (followTarget != null && Model.BindPointIndex < 0)
            {
                KLogicTransform targetGEMTransform = followTarget.Transform;
                mEffect.Transform.position = targetGEMTransform.position + (targetGEMTransform.rotation*Model.DeltaPosition);
            }
            if (Model.NeedDiffuseEffect && mEffect != null)
            {
                
                // Scale grows by mScaleSpeed per update and is clamped at RangeEffectMaxSzie.
                ScaleSize += mScaleSpeed;
                if (ScaleSize >= Model.RangeEffectMaxSzie)
                {
                    ScaleSize = Model.RangeEffectMaxSzie;
                }
                mEffect.Transform.localScale = Vec3.one * ScaleSize;
                if (Model.IgnoreY)
                {
                    mEffect.Transform.localScale.y = LFixed.one;
                }
            }

            if (sumTime >= mDuration)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }

            // Self-only effects end as soon as the followed target is dead.
            if (Model.OnlySelfSee && followTarget != null && followTarget.Model.HP.IsDead)
            {
                FinishedHandle();
                return KActionResult.FINISHED;
            }
            return KActionResult.CONTINUE;
        }

        /// <summary>
        /// Fires event 1, then releases the effect, immediately only when ImmediatelyRelease is
        /// set.
        /// </summary>
        private void FinishedHandle()
        {
            EventTiming(1, null);
            ReleaseSkillEntity(ref mEffect, Model.ImmediatelyRelease);
        }
        #endregion
    }
}
