
/*
 * Drives an entity's upper-body and lower-body animation through two pooled layers and one
 * animation implementation. On each update it picks a move state from the angle info's moving
 * flag, the entity's special move and idle flags and its low-speed flag, then ticks each layer. A
 * layer tick that reports a change either plays the action it returned or falls back to auto idle.
 * The Play methods append a timed, prioritised action to one or both layers and play it at once
 * only if the layer accepts it. SetAngleInfo and SetImpl must be called before OnUpdate or any
 * Play method, because both fields are dereferenced without checks.
 */
namespace DRALEBEX
{
    public class KAnimDecisionBase : IUpdateItemLogic {

        private KAnimAngleInfo mAngleInfo;
        private IKAnimImpl     mImpl;
        private bool           mDisposed = false;
        private KernalEntity mDesc;

        private const string ACT_DEAD = "Death";

        private KAnimLayer mLayerUp;
        private KAnimLayer mLayerLow;

        /// <summary>
        /// Both layers come from the pool here, but they get their implementation and their upper
        /// or lower role only in SetImpl.
        /// </summary>
        public KAnimDecisionBase(KernalEntity desc)
        {
            mDesc = desc;
            mLayerUp = KernalCache.Instance.PoolManager.GetAnimLayer();
            mLayerLow = KernalCache.Instance.PoolManager.GetAnimLayer();
        }

        public void SetAngleInfo(KAnimAngleInfo angleInfo) {
            mAngleInfo = angleInfo;
        }
        /// <summary>
        /// The implementation gets the entity before auto idle starts on both halves. The layers
        /// are then bound to it, and only mLayerUp is marked as the upper one.
        /// </summary>
        public void SetImpl(IKAnimImpl impl) {
            mImpl = impl;
            impl.SetDesc(mDesc);
            impl.AutoIdleUp();
            impl.AutoIdleLow();

            mLayerUp.SetImpl(impl);
            mLayerLow.SetImpl(impl);

            mLayerUp.SetUpper(true);
            mLayerLow.SetUpper(false);
        }
        

        /// <summary>
        /// This only records the flag, once.
        /// </summary>
        public void Dispose() {
            if (!mDisposed) {
                mDisposed = true;
            }
        }

        /// <summary>
        /// Always returns false. Move state is set first, so any action played by the layer ticks
        /// below runs under this frame's state.
        /// </summary>
        public bool OnUpdate()
        {
            KernalEntityModel model = mDesc.Model;
            // For example, moving with SpecialMove set and IsLowSpeed true gives WALK_SP (4).
            // Standing still without SpecialIdle gives IDLE (1).
            bool moving = mAngleInfo.Moving;
            if (moving)
            {
                if (mDesc.KAnim.SpecialMove)
                {
                    mImpl.MoveState = model.SpeedData.IsLowSpeed ? E_KMoveState.WALK_SP : E_KMoveState.RUN_SP;
                }
                else
                {
                    mImpl.MoveState = model.SpeedData.IsLowSpeed ? E_KMoveState.WALK : E_KMoveState.RUN;
                }
            }
            else
            {
                if (mDesc.KAnim.SpecialIdle)
                {
                    mImpl.MoveState = E_KMoveState.IDLE_SP;
                }
                else
                {
                    mImpl.MoveState = E_KMoveState.IDLE;
                }
            }

            // The same variable is passed by ref to both Tick calls and is not reset between them,
            // so the lower layer's Tick gets whatever the upper one left in it. A true result with
            // a timeout plays that timeout's action. A true result with null reverts that half to
            // auto idle and clears its list.
            KAnimTimeout timeout = null;
            if (mLayerUp != null && mLayerUp.Tick(ref timeout))
            {
                if (timeout != null)
                {
                    if (mImpl != null)
                    {
                        mImpl.PlayUpAct(timeout.mAct);
                    }
                }
                else
                {
                    PlayDefaultUp();
                }
            }

            if (mLayerLow != null && mLayerLow.Tick(ref timeout))
            {
                if (timeout != null)
                {
                    if (mImpl != null)
                    {
                        mImpl.PlayLowAct(timeout.mAct);
                    }
                }
                else
                {
                    PlayDefaultLow();
                }
            }
            return false;
        }

        /// <summary>
        /// A time below kEpsilon, zero included, is replaced by the clip length from GetAnimTime.
        /// The action plays immediately only when Append accepts it; otherwise nothing is shown
        /// now.
        /// </summary>
        public void PlaySkillUp(string act, LFixed time, E_KActPriority.PriorityInfo priority){
            if (time < LFixed.kEpsilon) {
                time = mImpl.GetAnimTime(act);
            }

            if (mLayerUp.Append(time, priority, act, false))
            {
                mImpl.PlayUpAct(act);
            }
        }

        /// <summary>
        /// Uses the shared P_Skill priority. For example, PlaySkillUp("X") arrives here with time
        /// zero and so uses the full clip length.
        /// </summary>
        public void PlaySkillUp(string act, LFixed time){
            var priority = KernalCache.Instance.ActPriority.P_Skill;
            PlaySkillUp(act, time, priority);
        }

        public void PlaySkillUp(string act)
        {
            PlaySkillUp(act, LFixed.zero);
        }

        /// <summary>
        /// This mirrors PlaySkillUp for the lower layer, with the same kEpsilon fallback to the
        /// clip length.
        /// </summary>
        public void PlaySkillLow(string act, LFixed time, E_KActPriority.PriorityInfo priority){
            if (time < LFixed.kEpsilon) {
                time = mImpl.GetAnimTime(act);
            }

            if (mLayerLow.Append(time, priority, act, false))
            {
                mImpl.PlayLowAct(act);
            }
        }

        public void PlaySkillLow(string act, LFixed time){
            var priority = KernalCache.Instance.ActPriority.P_Skill;
            PlaySkillLow(act, time, priority);
        }

        public void PlaySkillLow(string act)
        {
            PlaySkillLow(act, LFixed.zero);
        }

        /// <summary>
        /// Both layers get the same time and priority but decide separately, so one half can play
        /// while the other rejects the action.
        /// </summary>
        public void PlaySkill(string act, LFixed time, E_KActPriority.PriorityInfo priority){
            PlaySkillUp(act, time, priority);
            PlaySkillLow(act, time, priority);
        }

        /// <summary>
        /// Uses P_Skill on both halves, with the same zero-time fallback to the clip length.
        /// </summary>
        public void PlaySkill(string act, LFixed time){
            PlaySkillUp(act, time);
            PlaySkillLow(act, time);
        }

        public void PlaySkill(string act)
        {
            PlaySkillUp(act, LFixed.zero);
            PlaySkillLow(act, LFixed.zero);
        }

        /// <summary>
        /// Only the upper layer is touched, because PlayReloadUp appends only there.
        /// </summary>
        public void StopReload()
        {
            mLayerUp.StopPriority(KernalCache.Instance.ActPriority.P_Reload);
        }

        /// <summary>
        /// These overloads target P_Skill only. Actions appended with another priority need the
        /// overloads that take a PriorityInfo.
        /// </summary>
        public void StopSkill()
        {
            mLayerUp.StopPriority(KernalCache.Instance.ActPriority.P_Skill);
            mLayerLow.StopPriority(KernalCache.Instance.ActPriority.P_Skill);
        }

        public void StopSkillUp()
        {
            mLayerUp.StopPriority(KernalCache.Instance.ActPriority.P_Skill);
        }

        public void StopSkillLow()
        {
            mLayerLow.StopPriority(KernalCache.Instance.ActPriority.P_Skill);
        }

        public void StopSkill(E_KActPriority.PriorityInfo p) {
            mLayerUp.StopPriority(p);
            mLayerLow.StopPriority(p);   
        }
        public void StopSkillUp(E_KActPriority.PriorityInfo p) {
            mLayerUp.StopPriority(p);
        }
        public void StopSkillLow(E_KActPriority.PriorityInfo p) {
            mLayerLow.StopPriority(p);
        }

        /// <summary>
        /// Works only when the implementation is a KAnimComponent, and returns early if that
        /// component lacks the reload action. The reload sound plays only for the exact action name
        /// "Reload" when the skin ID has a row in the X_Skin table. The sound plays before Append,
        /// so it is heard even if the layer rejects the action. The duration is always the full
        /// clip time, at P_Reload, on the upper layer only.
        /// </summary>
        public void PlayReloadUp()
        {
            var component = mImpl as KAnimComponent;
            if (component != null)
            {
                string act = component.CUR_RELOAD;
                if (!mImpl.HasAction(act))
                {
                    return;
                }
                if (act == "Reload")
                {
                    int skinID = component.mEntity.Model.SkinID;
                    TBL.X_Skin.Data.Values v = null;
                    if (TBL.X_Skin.Data.map.TryGetValue(skinID, out v))
                    {
                        component.mEntity.KDisplay.PlayAudio(v.reload_audio, AudioType.SE);
                    }
                }

                var priority = KernalCache.Instance.ActPriority.P_Reload;
                LFixed time = mImpl.GetAnimTime(act);
                if (mLayerUp.Append(time, priority, act, false))
                {
                    mImpl.PlayUpAct(act);
                }
            }


        }

        public void PlayDefault()
        {
            PlayDefaultUp();
            PlayDefaultLow();
        }

        /// <summary>
        /// Restores auto idle, then clears the layer's list, which drops queued actions of every
        /// priority.
        /// </summary>
        public void PlayDefaultUp()
        {
            mImpl.AutoIdleUp();
            mLayerUp.ClearList();
        }

        public void PlayDefaultLow()
        {
            mImpl.AutoIdleLow();
            mLayerLow.ClearList();
        }

        /// <summary>
        /// Plays "Death" at P_Dead on both halves, passing true as Append's last argument where the
        /// skill methods pass false. Unlike the skill methods, time is used as given, with no
        /// fallback to the clip length.
        /// </summary>
        public void PlayDead(LFixed time)
        {
            var priority = KernalCache.Instance.ActPriority.P_Dead;
            string act = ACT_DEAD;
            // The fly check reads the angle info's parent speed data. A null SpeedData counts as
            // not flying, and the whole death action is skipped while FlyStatus is BEGIN or ING.
            KSpeedInfo speedData = mAngleInfo.Parent.SpeedData;
            bool isFly = false;
            if (speedData != null)
            {
                isFly = speedData.FlyStatus == FlyStatus.BEGIN || speedData.FlyStatus == FlyStatus.ING;
            }
            //自由飞行技能生效中不播放死亡动作
            if (!isFly)
            {
                if (mLayerUp.Append(time, priority, act, true))
                {
                    mImpl.PlayUpAct(act);
                }
                if (mLayerLow.Append(time, priority, act, true))
                {
                    mImpl.PlayLowAct(act);
                }
            }
        }
    }
}
