/*
 * Shows a skill's active phase as fill rings for the fraction of time left plus a text count of
 * uses left. Init stores the skill id and registers UpdateData with the battle timer. Each tick
 * then reads the player's skill info and either shows the UI or hides it together with its parent
 * object. Dispose also runs from OnDestroy; it acts only once, clearing the UI references and
 * removing the handler if a timer instance still exists.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class SkillActiveCountShower : MonoBehaviour, System.IDisposable
    {
        private float mAllTime;
        public GameObject mCountObj;
        public Image mProcess;
        public Text mLeftCount;
        public GameObject mBg;
        public Image mTimerRecorderRing;
        private bool mDisposed;
        private ViewEntity mPlayer;
        /// <summary>
        /// Cached after the first non-null lookup; a null result is looked up again on the next
        /// access.
        /// </summary>
        private ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    mPlayer = VMCache.Instance.GetPlayer();
                }

                return mPlayer;
            }
        }
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            mCountObj = mCountObj.TryDispose();
            mProcess = mProcess.TryDispose();
            mLeftCount = mLeftCount.TryDispose();
            mBg = mBg.TryDispose();
            mTimerRecorderRing = mTimerRecorderRing.TryDispose();
            if (BattleTimer.HasInstance())
            {
                BattleTimer.TryRemoveTimerHandler(UpdateData);
            }
        }

        private int mSkillId;
        public void Init(int aSkillId)
        {
            mSkillId = aSkillId;
            BattleTimer.Instance.Timer.AddUpdateHandler(UpdateData);
        }

        /// <summary>
        /// Returns false on every path; when the skill is missing the UI is left as it was.
        /// </summary>
        private bool UpdateData(float t)
        {
            var skill = Player.Model.UiInfo.GetVSKillInfo(mSkillId);
            if (skill == null)
            {
                return false;
            }
            float phaseRemainTime = skill.PhaseRemainTime;
            int phaseRemainCount = skill.PhaseRemainCount;
            // Active only while both time and count are positive; for example, 3 seconds left with
            // a count of 0 hides the UI.
            if (phaseRemainTime > 0
                && phaseRemainCount > 0)
            {
                // 激活状态
                if (!transform.parent.gameObject.activeSelf)
                {
                    transform.parent.gameObject.SetActive2(true);
                }

                mCountObj.SetActive2(true);
                mProcess.gameObject.SetActive2(true);
                mBg.SetActive2(true);

                // Guards the division; 1.5 left of a total of 6 fills both rings to 0.25.
                if (skill.PhaseTotalTime > 0)
                {
                    float value = skill.PhaseRemainTime / skill.PhaseTotalTime;
                    mTimerRecorderRing.fillAmount = value;
                    mProcess.fillAmount = value;
                }
                else
                {
                    mTimerRecorderRing.fillAmount = 0;
                    mProcess.fillAmount = 0;
                }
                mLeftCount.SetText(phaseRemainCount.ToString());
            }
            else
            {
                Hide();
            }
            return false;
        }
        /// <summary>
        /// Resets the fills to full and the count text to "0". UpdateData calls this on every tick
        /// while the phase is inactive.
        /// </summary>
        public void Hide()
        {
            transform.parent.gameObject.SetActive2(false);
            mCountObj.SetActive2(false);
            mProcess.gameObject.SetActive2(false);
            mBg.SetActive2(false);
            mProcess.fillAmount = 1;
            mTimerRecorderRing.fillAmount = 1;
            mLeftCount.SetText("0");
        }

        void OnDestroy()
        {
            Dispose();
        }
    }
}
