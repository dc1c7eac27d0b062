using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/// <summary>
	/// The opening animations of screens: a screen adds its animations once and plays them each
	/// time it shows.
	/// </summary>
	public class UIPanelAnimation : SimpleSingleton<UIPanelAnimation>
	{
		private Dictionary<object, List<UIPanelAnimationPrama>> mAnimations = new Dictionary<object, List<UIPanelAnimationPrama>>();

		public void AddAnimation(object owner, UIPanelAnimationPrama prama)
		{
			if (owner == null || prama == null || prama.Obj == null)
			{
				return;
			}
			List<UIPanelAnimationPrama> list;
			if (!mAnimations.TryGetValue(owner, out list))
			{
				list = new List<UIPanelAnimationPrama>();
				mAnimations.Add(owner, list);
			}
			list.Add(prama);
		}

		/// <summary>
		/// Puts each part at its start and tweens it to its end.
		/// </summary>
		public void Play(object owner)
		{
			List<UIPanelAnimationPrama> list;
			if (owner == null || !mAnimations.TryGetValue(owner, out list))
			{
				return;
			}
			for (int i = 0; i < list.Count; i++)
			{
				UIPanelAnimationPrama p = list[i];
				if (p.Obj == null)
				{
					continue;
				}
				if (p.TRANSPOSITION)
				{
					p.Obj.DOKill();
					p.Obj.SetAnchoridPosition(p.TransStartPos);
					Vector3 delta = p.TransEndPos - p.TransStartPos;
					p.Obj.DOLocalMove(p.Obj.localPosition + delta, p.TransCostTime).SetDelay(p.TransDelayTime);
				}
				if (p.ALPHA)
				{
					Graphic[] graphics = p.Obj.GetComponentsInChildren<Graphic>();
					for (int j = 0; j < graphics.Length; j++)
					{
						Color c = graphics[j].color;
						c.a = p.StartAlpha;
						graphics[j].color = c;
						graphics[j].DOFade(p.EndAlpha, p.AlphaCostTime).SetDelay(p.AlphaDelayTime);
					}
				}
			}
		}

		/// <summary>
		/// Stops the owner's tweens and leaves each part at its end.
		/// </summary>
		public void StopAnimation(object owner)
		{
			List<UIPanelAnimationPrama> list;
			if (owner == null || !mAnimations.TryGetValue(owner, out list))
			{
				return;
			}
			for (int i = 0; i < list.Count; i++)
			{
				UIPanelAnimationPrama p = list[i];
				if (p.Obj == null)
				{
					continue;
				}
				if (p.TRANSPOSITION)
				{
					p.Obj.DOKill();
					p.Obj.SetAnchoridPosition(p.TransEndPos);
				}
				if (p.ALPHA)
				{
					Graphic[] graphics = p.Obj.GetComponentsInChildren<Graphic>();
					for (int j = 0; j < graphics.Length; j++)
					{
						graphics[j].DOKill();
						Color c = graphics[j].color;
						c.a = p.EndAlpha;
						graphics[j].color = c;
					}
				}
			}
		}
	}
}
