// Stand-in of the Unity engine: AudioClip, AnimationClip, RuntimeAnimatorController (blank assets holding values).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get; internal set; }
		public int samples { get; internal set; }
		public int channels { get; internal set; } = 1;
		public int frequency { get; internal set; } = 44100;
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
		public float frameRate { get; set; } = 30f;
		public bool legacy { get; set; }
		public WrapMode wrapMode { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		internal AnimationClip[] mClips = new AnimationClip[0];

		public AnimationClip[] animationClips { get { return (AnimationClip[])mClips.Clone(); } }
	}

	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}
}
