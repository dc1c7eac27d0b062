// Stand-in of the Unity engine: AudioClip, AnimationClip, RuntimeAnimatorController (blank assets holding values).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
	}

	public sealed class AnimationClip : Object
	{
		public float length { get; set; }
	}

	public class RuntimeAnimatorController : Object
	{
		internal AnimationClip[] mClips = new AnimationClip[0];

		public AnimationClip[] animationClips { get { return (AnimationClip[])mClips.Clone(); } }
	}
}
