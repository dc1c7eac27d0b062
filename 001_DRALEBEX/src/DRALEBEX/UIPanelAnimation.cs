using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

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
					RectTransform rt = p.Obj as RectTransform;
					if (rt != null)
					{
						rt.DOKill();
						rt.anchoredPosition = p.TransStartPos;
						rt.DOAnchorPos(p.TransEndPos, p.TransCostTime).SetDelay(p.TransDelayTime);
					}
					else
					{
						p.Obj.DOKill();
						p.Obj.localPosition = p.TransStartPos;
						p.Obj.DOLocalMove(p.TransEndPos, p.TransCostTime).SetDelay(p.TransDelayTime);
					}
				}
				if (p.ALPHA)
				{
					CanvasGroup group = p.Obj.GetComponent<CanvasGroup>();
					if (group == null)
					{
						group = p.Obj.gameObject.AddComponent<CanvasGroup>();
					}
					group.DOKill();
					group.alpha = p.StartAlpha;
					group.DOFade(p.EndAlpha, p.AlphaCostTime).SetDelay(p.AlphaDelayTime);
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
					CanvasGroup group = p.Obj.GetComponent<CanvasGroup>();
					if (group != null)
					{
						group.DOKill();
						group.alpha = p.EndAlpha;
					}
				}
			}
		}
	}
}
