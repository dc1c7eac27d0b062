// Part of the DOTween stand-in: the list of playing tweens, advanced once a frame by the frame loop's time.
using System;
using System.Collections.Generic;

namespace DG.Tweening
{
	internal static class TweenManager
	{
		static readonly List<Tween> sActive = new List<Tween>();

		internal static void Add(Tween t)
		{
			sActive.Add(t);
			DOTweenComponent.Ensure();
		}

		internal static void Remove(Tween t)
		{
			sActive.Remove(t);
		}

		/// <summary>
		/// Kills every playing tween whose target is target; returns how many.
		/// </summary>
		internal static int KillTarget(object target, bool complete)
		{
			int count = 0;
			Tween[] tweens = sActive.ToArray();
			for (int i = 0; i < tweens.Length; i++)
			{
				if (tweens[i].mTarget != null && tweens[i].mTarget.Equals(target))
				{
					tweens[i].Kill(complete);
					count++;
				}
			}
			return count;
		}

		/// <summary>
		/// Advances each playing tween by the frame's time (the unscaled time for those set to independent update).
		/// A tween that reaches its end calls OnComplete and goes; one whose target fails (destroyed) goes silently.
		/// </summary>
		internal static void Update(float deltaTime, float unscaledDeltaTime)
		{
			Tween[] tweens = sActive.ToArray();
			for (int i = 0; i < tweens.Length; i++)
			{
				Tween t = tweens[i];
				if (t.mKilled || t.mOwner != null)
					continue;
				if (t.mTarget is UnityEngine.Object && (UnityEngine.Object)t.mTarget == null)
				{
					// The object it moves was destroyed.
					t.Kill(false);
					continue;
				}
				bool done;
				try
				{
					done = t.Goto(t.mPosition + (t.mIndependentUpdate ? unscaledDeltaTime : deltaTime));
				}
				catch (Exception e)
				{
					Console.WriteLine("[DOTween] tween stopped: " + e.Message);
					t.Kill(false);
					continue;
				}
				if (done)
				{
					t.Complete();
					t.Kill(false);
				}
			}
		}
	}
}
