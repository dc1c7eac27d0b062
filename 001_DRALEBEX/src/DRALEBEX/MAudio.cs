using System;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// One sound that MAudioManager plays: its config row, its clip, its volume, and the object
    /// holding its AudioSource under the transform it follows. It ends by Stop or DoDestroy.
    /// </summary>
    public class MAudio : IDisposable
    {
        public TBL.X_AudioResConfig.Data.Values Config;
        public int BigType;
        /// <summary>
        /// Starts Sleeping and returns to Sleeping on Stop.
        /// </summary>
        public int State = E_AudioPlayState.Sleeping;

        private GameObject mObject;
        private AudioSource mSource;
        private AudioClip mClip;
        public float Volume;

        public void Start(TBL.X_AudioResConfig.Data.Values config, int bigType, Transform parent, float volume)
        {
            Config = config;
            BigType = bigType;
            State = E_AudioPlayState.Loading;
            mObject = new GameObject("MAudio_" + config.ID);
            if (parent != null)
            {
                // With worldPositionStays false the new object sits at the parent's origin and
                // follows it.
                mObject.transform.SetParent(parent, false);
            }
            mSource = mObject.AddComponent<AudioSource>();
            mClip = Resources.Load<AudioClip>(config.audio);
            mSource.loop = config.loop != 0;
            // A non-positive distance in the config keeps the AudioSource default.
            mSource.minDistance = config.MinDistance > 0f ? config.MinDistance : mSource.minDistance;
            mSource.maxDistance = config.MaxDistance > 0f ? config.MaxDistance : mSource.maxDistance;
            Volume = volume;
            // State passes through Loading and Ready within this call; callers only ever see
            // Playing afterwards.
            State = E_AudioPlayState.Ready;
            mSource.Play();
            State = E_AudioPlayState.Playing;
        }

        public void SetVolume(float volume)
        {
            Volume = volume;
        }

        public void Stop()
        {
            if (mSource != null)
            {
                mSource.Stop();
            }
            State = E_AudioPlayState.Sleeping;
        }

        public void DoDestroy()
        {
            Stop();
            if (mObject != null)
            {
                UnityEngine.Object.Destroy(mObject);
            }
            // Fields are cleared even if the object was already gone, so a second DoDestroy only
            // stops nothing.
            mObject = null;
            mSource = null;
            mClip = null;
            Config = null;
        }

        public void Dispose()
        {
            // Disposing is the same as DoDestroy.
            DoDestroy();
        }
    }
}
