using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// An effect in two stages: stage A shows when the effect starts and gives way to stage B
    /// once delayTime seconds have passed. The skill data sets delayTime through
    /// DescInfoExt.SetA2BEffectDelayTime; the prefab names the two stages.
    /// </summary>
    public class A2BEffect : MonoBehaviour
    {
        public float delayTime;
        public GameObject effectA;
        public GameObject effectB;

        private float mElapsed;
        private bool mSwitched;

        void OnEnable()
        {
            mElapsed = 0;
            mSwitched = false;
            SetStage(false);
        }

        void Update()
        {
            if (mSwitched)
            {
                return;
            }
            mElapsed += Time.deltaTime;
            if (mElapsed >= delayTime)
            {
                mSwitched = true;
                SetStage(true);
            }
        }

        private void SetStage(bool showB)
        {
            if (effectA != null)
            {
                effectA.SetActive(!showB);
            }
            if (effectB != null)
            {
                effectB.SetActive(showB);
            }
        }
    }
}
