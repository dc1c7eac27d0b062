/*
 * Plays an opening animation found under the GuideEffect object and ends the step after the summed
 * length of its animator's clips. The child named guide_target_name is activated and a
 * battle-timer timeout is set. If GuideEffect is missing, the step ends at once. EndGuide removes
 * that timeout and deactivates the effect.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary> 开头表现 </summary>
    public class PlayMovieGuideObserve : InstantGuideObserve
    {
        private GameObject mEffectObj = null;

        public PlayMovieGuideObserve()
            : base()
        { 
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
            BattleTimer.TryRemoveTimerTimeOut(OnPlayMovieEnd);
            if (mEffectObj != null)
            {
                mEffectObj.SetActive2(false);
            }
        }

        protected override void DoGuide()
        {
            GameObject targetParent = GameObject.Find("GuideEffect");
            if (targetParent != null)
            {
                mEffectObj = targetParent.transform.Find(mConfig.guide_target_name).gameObject;
                mEffectObj.SetActive2(true);
                Animator animator = mEffectObj.GetComponent<Animator>();
                float timer = 0;
                AnimationClip[] clips = animator.runtimeAnimatorController.animationClips;
                foreach (AnimationClip clip in clips)
                {
                    // Lengths are summed, e.g. clips of 2.5 s and 1.5 s give 4 s; every clip in
                    // the controller counts.
                    timer += clip.length;
                }
                // The timeout is not stored; EndGuide removes it through its callback.
                SimpleSingleton<BattleTimer>.Instance.Timer.SetTimeout(OnPlayMovieEnd, timer);
            }
            else
            {
                EndGuide();
            }
        }

        private void OnPlayMovieEnd(TimeoutInfo ti)
        {
            EndGuide();
        }
    }
}
