using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Plays the game's sounds by their X_AudioResConfig id: background music (one at a time) and
    /// effects, each with its own volume and switch from the settings. X_Audio rows pick one of
    /// several configs (in order or at random) for PlayAudioFilterId.
    /// </summary>
    public class MAudioManager : SimpleSingleton<MAudioManager>
    {
        public bool isLoading = false;

        private readonly List<MAudio> mPlaying = new List<MAudio>();
        private readonly Dictionary<int, int> mNextInOrder = new Dictionary<int, int>();
        private GameObject mRoot;
        private MAudio mBGM;
        private float mBGMVolume = 1f;
        private float mEffectVolume = 1f;
        private bool mBGMEnabled = true;
        private bool mEffectEnabled = true;

        public float BGMVolume
        {
            get { return mBGMVolume; }
            set
            {
                mBGMVolume = value;
                ApplyVolume(E_MAudioBigType.BGM, value);
            }
        }

        public float EffectVolume
        {
            get { return mEffectVolume; }
            set
            {
                mEffectVolume = value;
                ApplyVolume(E_MAudioBigType.EFFECT, value);
            }
        }

        /// <summary>
        /// Turning music off stops it; turning it on again leaves it to the next Play.
        /// </summary>
        public bool BGMEnabled
        {
            get { return mBGMEnabled; }
            set
            {
                mBGMEnabled = value;
                if (!value && mBGM != null)
                {
                    Remove(mBGM);
                    mBGM = null;
                }
            }
        }

        public bool EffectEnabled
        {
            get { return mEffectEnabled; }
            set
            {
                mEffectEnabled = value;
                if (!value)
                {
                    DestroyEffect();
                }
            }
        }

        /// <summary>
        /// Makes the object the sounds without a transform of their own hang under; it outlives the
        /// scene loads.
        /// </summary>
        public void Initialize()
        {
            if (mRoot == null)
            {
                mRoot = new GameObject("MAudioManager");
                Object.DontDestroyOnLoad(mRoot);
            }
        }

        public void MakeReserve(int count)
        {
            if (mPlaying.Capacity < count)
            {
                mPlaying.Capacity = count;
            }
        }

        /// <summary>
        /// Plays the config of that id under the transform; null when there is no such config or
        /// its kind of sound is switched off.
        /// </summary>
        public MAudio Play(int audioId, Transform tf, ViewEntity entity = null)
        {
            TBL.X_AudioResConfig.Data.Values config;
            if (!TBL.X_AudioResConfig.Data.map.TryGetValue(audioId, out config))
            {
                return null;
            }
            int bigType = config.audio_type == E_MAudioType.BGM ? E_MAudioBigType.BGM : E_MAudioBigType.EFFECT;
            if (bigType == E_MAudioBigType.BGM)
            {
                if (!mBGMEnabled)
                {
                    return null;
                }
                if (mBGM != null)
                {
                    Remove(mBGM);
                }
            }
            else if (!mEffectEnabled)
            {
                return null;
            }
            Initialize();
            MAudio audio = new MAudio();
            audio.Start(config, bigType, tf != null ? tf : mRoot.transform, bigType == E_MAudioBigType.BGM ? mBGMVolume : mEffectVolume);
            mPlaying.Add(audio);
            if (bigType == E_MAudioBigType.BGM)
            {
                mBGM = audio;
            }
            return audio;
        }

        /// <summary>
        /// Plays one of the configs the X_Audio row of that id lists, chosen by its mode (in order
        /// or at random); an id with no row is played as a config id itself.
        /// </summary>
        public MAudio PlayAudioFilterId(int filterId, Transform tf, ViewEntity entity = null)
        {
            TBL.X_Audio.Data.Values filter;
            if (!TBL.X_Audio.Data.map.TryGetValue(filterId, out filter))
            {
                return Play(filterId, tf, entity);
            }
            int count = Mathf.Min(filter.Audio_Count, filter.Path.Length);
            if (count <= 0)
            {
                return null;
            }
            int index;
            if (filter.Audio_mode == E_AudioSelectMode.Order)
            {
                mNextInOrder.TryGetValue(filterId, out index);
                mNextInOrder[filterId] = (index + 1) % count;
            }
            else
            {
                index = Random.Range(0, count);
            }
            int audioId;
            if (!int.TryParse(filter.Path[index], out audioId))
            {
                return null;
            }
            return Play(audioId, tf, entity);
        }

        /// <summary>
        /// Stops every sound whose config is of that kind.
        /// </summary>
        public void StopVoidceByType(int audioType)
        {
            for (int i = mPlaying.Count - 1; i >= 0; i--)
            {
                MAudio audio = mPlaying[i];
                if (audio.Config != null && audio.Config.audio_type == audioType)
                {
                    Remove(audio);
                }
            }
        }

        /// <summary>
        /// Stops every effect; the music goes on.
        /// </summary>
        public void DestroyEffect()
        {
            for (int i = mPlaying.Count - 1; i >= 0; i--)
            {
                if (mPlaying[i].BigType == E_MAudioBigType.EFFECT)
                {
                    Remove(mPlaying[i]);
                }
            }
        }

        /// <summary>
        /// Stops every sound, the music too.
        /// </summary>
        public void DoDestroy()
        {
            for (int i = mPlaying.Count - 1; i >= 0; i--)
            {
                Remove(mPlaying[i]);
            }
            mBGM = null;
        }

        private void Remove(MAudio audio)
        {
            mPlaying.Remove(audio);
            if (audio == mBGM)
            {
                mBGM = null;
            }
            audio.DoDestroy();
        }

        private void ApplyVolume(int bigType, float volume)
        {
            for (int i = 0; i < mPlaying.Count; i++)
            {
                if (mPlaying[i].BigType == bigType)
                {
                    mPlaying[i].SetVolume(volume);
                }
            }
        }
    }
}
