// Part of the DOTween stand-in: the hidden object whose Update advances every tween by the frame loop's time.
using UnityEngine;

namespace DG.Tweening
{
	internal class DOTweenComponent : MonoBehaviour
	{
		static DOTweenComponent sInstance;

		/// <summary>
		/// Makes the hidden [DOTween] object (kept across scene loads) when there is none.
		/// </summary>
		internal static void Ensure()
		{
			if (sInstance != null)
				return;
			GameObject go = new GameObject("[DOTween]");
			Object.DontDestroyOnLoad(go);
			sInstance = go.AddComponent<DOTweenComponent>();
		}

		void Update()
		{
			TweenManager.Update(Time.deltaTime, Time.unscaledDeltaTime);
		}
	}
}
