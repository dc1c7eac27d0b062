// Stand-in of the Unity engine: Animator (remembers the state played and its time; parameters held).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> mFloats = new Dictionary<int, float>();
		readonly Dictionary<int, int> mInts = new Dictionary<int, int>();
		readonly Dictionary<int, bool> mBools = new Dictionary<int, bool>();
		int mStateHash;
		float mStateTime;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		public bool isInitialized { get { return (object)runtimeAnimatorController != null; } }

		public static int StringToHash(string name)
		{
			// The engine hashes state and parameter names with CRC-32.
			uint crc = 0xFFFFFFFFu;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? 0xEDB88320u ^ (crc >> 1) : crc >> 1;
			}
			return (int)(crc ^ 0xFFFFFFFFu);
		}

		public void Play(string stateName) { Play(StringToHash(stateName), -1, 0f); }
		public void Play(string stateName, int layer) { Play(StringToHash(stateName), layer, 0f); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(StringToHash(stateName), layer, normalizedTime); }
		public void Play(int stateNameHash) { Play(stateNameHash, -1, 0f); }
		public void Play(int stateNameHash, int layer) { Play(stateNameHash, layer, 0f); }

		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			mStateHash = stateNameHash;
			mStateTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime;
		}

		public void CrossFade(string stateName, float normalizedTransitionDuration) { Play(stateName); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFade(string stateName, float normalizedTransitionDuration, int layer, float normalizedTimeOffset) { Play(stateName, layer, normalizedTimeOffset); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration) { Play(stateHashName); }
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer) { Play(stateHashName, layer); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer, float fixedTimeOffset) { Play(stateName, layer); }
		public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration) { Play(stateHashName); }

		// Advances the state's time (a state lasts one second in the stand-in: there are no clips).
		public void Update(float deltaTime) { mStateTime += deltaTime * speed; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(mStateHash, mStateTime);
		}

		public void SetFloat(string name, float value) { mFloats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { mFloats[id] = value; }
		public float GetFloat(string name) { float v; return mFloats.TryGetValue(StringToHash(name), out v) ? v : 0f; }
		public float GetFloat(int id) { float v; return mFloats.TryGetValue(id, out v) ? v : 0f; }
		public void SetInteger(string name, int value) { mInts[StringToHash(name)] = value; }
		public void SetInteger(int id, int value) { mInts[id] = value; }
		public int GetInteger(string name) { int v; return mInts.TryGetValue(StringToHash(name), out v) ? v : 0; }
		public void SetBool(string name, bool value) { mBools[StringToHash(name)] = value; }
		public void SetBool(int id, bool value) { mBools[id] = value; }
		public bool GetBool(string name) { bool v; return mBools.TryGetValue(StringToHash(name), out v) && v; }
		public void SetTrigger(string name) { mBools[StringToHash(name)] = true; }
		public void SetTrigger(int id) { mBools[id] = true; }
		public void ResetTrigger(string name) { mBools[StringToHash(name)] = false; }
		public void ResetTrigger(int id) { mBools[id] = false; }
		public void Rebind() { mStateTime = 0f; }
	}

	public struct AnimatorStateInfo
	{
		readonly int mHash;
		readonly float mTime;

		internal AnimatorStateInfo(int hash, float time)
		{
			mHash = hash;
			mTime = time;
		}

		public int fullPathHash { get { return mHash; } }
		public int shortNameHash { get { return mHash; } }
		public int nameHash { get { return mHash; } }
		public float normalizedTime { get { return mTime; } }
		public float length { get { return 1f; } }
		public bool loop { get { return false; } }
		public bool IsName(string name) { return Animator.StringToHash(name) == mHash; }
	}

	public sealed class ParticleSystem : Component
	{
		bool mPlaying;
		float mStartedAt;

		public int maxParticles { get; set; } = 1000;
		public float startLifetime { get; set; } = 5f;
		public float startSpeed { get; set; } = 5f;
		public float startSize { get; set; } = 1f;
		public Color startColor { get; set; } = Color.white;
		public float duration { get; set; } = 5f;
		public bool loop { get; set; } = true;
		public float playbackSpeed { get; set; } = 1f;
		public bool playOnAwake { get; set; } = true;
		public float time { get { return mPlaying ? Time.time - mStartedAt : 0f; } }
		public bool isPlaying { get { return mPlaying && IsAlive(); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get; private set; }
		public int particleCount { get { return 0; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			mPlaying = true;
			isPaused = false;
			mStartedAt = Time.time;
			if (withChildren) foreach (ParticleSystem ps in Children()) ps.Play(false);
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { Stop(withChildren, ParticleSystemStopBehavior.StopEmitting); }

		public void Stop(bool withChildren, ParticleSystemStopBehavior stopBehavior)
		{
			mPlaying = false;
			if (withChildren) foreach (ParticleSystem ps in Children()) ps.Stop(false, stopBehavior);
		}

		public void Pause() { isPaused = true; }
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }

		// Alive while it plays: a looping system always, else until its duration and the last particle's life have passed.
		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			bool alive = mPlaying && (loop || Time.time - mStartedAt < duration + startLifetime);
			if (!alive && withChildren)
			{
				foreach (ParticleSystem ps in Children()) if (ps.IsAlive(false)) return true;
			}
			return alive;
		}

		List<ParticleSystem> Children()
		{
			List<ParticleSystem> list = new List<ParticleSystem>(GetComponentsInChildren<ParticleSystem>(true));
			list.Remove(this);
			return list;
		}
	}

	public sealed class Light : Behaviour
	{
		public LightType type { get; set; } = LightType.Point;
		public Color color { get; set; } = Color.white;
		public float intensity { get; set; } = 1f;
		public float range { get; set; } = 10f;
		public int cullingMask { get; set; } = -1;

		public static Light[] GetLights(LightType type, int layer)
		{
			List<Light> list = new List<Light>();
			foreach (GameObject go in EngineLoop.AllGameObjects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.mComponents)
				{
					Light l = c as Light;
					if ((object)l != null && l.IsLive && l.enabled && l.type == type && (l.cullingMask & (1 << (layer & 31))) != 0) list.Add(l);
				}
			}
			return list.ToArray();
		}
	}

	public sealed class AudioSource : Behaviour
	{
		bool mPlaying;
		float mStartedAt;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public int priority { get; set; } = 128;

		public bool isPlaying
		{
			get
			{
				if (!mPlaying || (object)clip == null) return false;
				if (loop) return true;
				return Time.time - mStartedAt < clip.length;
			}
		}

		public float time
		{
			get { return mPlaying ? Time.time - mStartedAt : 0f; }
			set { mStartedAt = Time.time - value; }
		}

		public void Play() { mPlaying = true; mStartedAt = Time.time; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { mPlaying = true; mStartedAt = Time.time + delay; }
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { mPlaying = false; }
		public void Pause() { mPlaying = false; }
		public void UnPause() { mPlaying = true; }
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}
}
