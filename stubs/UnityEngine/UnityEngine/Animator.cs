// Stand-in of the Unity engine: Animator (remembers the state played and its time; parameters held).
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		readonly Dictionary<int, float> mFloats = new Dictionary<int, float>();
		int mStateHash;
		float mStateTime;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public AnimatorCullingMode cullingMode { get; set; }
		public float speed { get; set; } = 1f;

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
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration) { Play(stateName); }
		public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer) { Play(stateName, layer); }

		// Advances the state's time (a state lasts one second in the stand-in: there are no clips).
		public void Update(float deltaTime) { mStateTime += deltaTime * speed; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo(mStateHash, mStateTime);
		}

		public void SetFloat(string name, float value) { mFloats[StringToHash(name)] = value; }
		public void SetFloat(int id, float value) { mFloats[id] = value; }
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
		public float normalizedTime { get { return mTime; } }
	}

	public sealed class ParticleSystem : Component
	{
		bool mPlaying;
		float mStartedAt;

		public int maxParticles { get; set; } = 1000;
		public float startLifetime { get; set; } = 5f;
		// A blank system (the art is not here) runs once: five seconds of emitting, then its particles' life.
		float duration = 5f;
		bool loop = false;
		bool isPlaying { get { return mPlaying && IsAlive(); } }
		public bool isStopped { get { return !isPlaying; } }

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			mPlaying = true;
			mStartedAt = Time.time;
			if (withChildren) foreach (ParticleSystem ps in Children()) ps.Play(false);
		}

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			mPlaying = false;
			if (withChildren) foreach (ParticleSystem ps in Children()) ps.Stop(false);
		}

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

		public bool loop { get; set; }
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;

		public float time
		{
			get { return mPlaying ? Time.time - mStartedAt : 0f; }
			set { mStartedAt = Time.time - value; }
		}

		public void Play() { mPlaying = true; mStartedAt = Time.time; }
		public void Stop() { mPlaying = false; }
	}

	public sealed class AudioListener : Behaviour
	{
	}
}
