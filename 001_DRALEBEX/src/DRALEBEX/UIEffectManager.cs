using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using UnityEngine;

namespace DRALEBEX
{
	/// <summary>
	/// Puts UI effects (prefabs at the path in each eUIEffectType's Description) under UI
	/// objects and takes them away again.
	/// </summary>
	public class UIEffectManager : SimpleSingleton<UIEffectManager>
	{
		/// <summary>
		/// How long an effect made with autoDisable stays shown.
		/// </summary>
		private const float AUTO_DISABLE_SECONDS = 2f;

		private Dictionary<eUIEffectType, string> mPaths = new Dictionary<eUIEffectType, string>();
		private List<KeyValuePair<eUIEffectType, Transform>> mEffects = new List<KeyValuePair<eUIEffectType, Transform>>();

		public string GetEffectPath(eUIEffectType type)
		{
			string path;
			if (!mPaths.TryGetValue(type, out path))
			{
				FieldInfo field = typeof(eUIEffectType).GetField(type.ToString());
				DescriptionAttribute desc = field == null ? null : field.GetCustomAttribute<DescriptionAttribute>();
				path = desc == null ? null : desc.Description;
				mPaths[type] = path;
			}
			return path;
		}

		/// <summary>
		/// Makes the effect under parent at localPos (scale one when scale is zero). With
		/// isResetPark an effect of that type already under parent is reused; with autoDisable
		/// the effect hides itself after AUTO_DISABLE_SECONDS; with sortAbove its renderers draw above
		/// the parent's canvas.
		/// </summary>
		public Transform CreateEffect(eUIEffectType type, Transform parent, Vector3 localPos = default(Vector3), Vector3 scale = default(Vector3), Vector3 rotation = default(Vector3), string parentName = "", bool isResetPark = true, bool autoDisable = false, bool sortAbove = false)
		{
			if (type == eUIEffectType.None || parent == null)
			{
				return null;
			}
			if (!string.IsNullOrEmpty(parentName))
			{
				Transform named = parent.Find(parentName);
				if (named != null)
				{
					parent = named;
				}
			}
			Transform effect = isResetPark ? FindEffect(parent, type) : null;
			if (effect == null)
			{
				string path = GetEffectPath(type);
				if (path == null)
				{
					return null;
				}
				ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.ReplaceToSteamStr(path), false);
				if (loader == null || loader.mMainAsset == null)
				{
					return null;
				}
				GameObject go = Object.Instantiate(loader.mMainAsset) as GameObject;
				if (go == null)
				{
					return null;
				}
				go.name = type.ToString();
				effect = go.transform;
				effect.SetParent(parent, false);
				mEffects.Add(new KeyValuePair<eUIEffectType, Transform>(type, effect));
			}
			effect.localPosition = localPos;
			effect.localEulerAngles = rotation;
			effect.localScale = scale == Vector3.zero ? Vector3.one : scale;
			effect.gameObject.SetActive2(false);
			effect.gameObject.SetActive2(true);

			if (sortAbove)
			{
				Canvas canvas = parent.GetComponentInParent<Canvas>();
				if (canvas != null)
				{
					Renderer[] renderers = effect.GetComponentsInChildren<Renderer>();
					for (int i = 0; i < renderers.Length; i++)
					{
						renderers[i].sortingOrder = canvas.sortingOrder + 1;
					}
				}
			}
			if (autoDisable)
			{
				Transform target = effect;
				GlobalLogic.gTimer.SetTimeout((t) =>
				{
					if (target != null)
					{
						target.gameObject.SetActive2(false);
					}
				}, AUTO_DISABLE_SECONDS);
			}
			return effect;
		}

		/// <summary>
		/// Hides the effects of that type (every effect when None) under parent; a later
		/// CreateEffect with isResetPark shows them again.
		/// </summary>
		public void StopEffect(Transform parent, eUIEffectType type = eUIEffectType.None)
		{
			for (int i = mEffects.Count - 1; i >= 0; i--)
			{
				Transform effect = mEffects[i].Value;
				if (effect == null)
				{
					mEffects.RemoveAt(i);
					continue;
				}
				if ((type == eUIEffectType.None || mEffects[i].Key == type) && effect.parent == parent)
				{
					effect.gameObject.SetActive2(false);
				}
			}
		}

		/// <summary>
		/// Destroys the effects of that type (every effect when None) under parent.
		/// </summary>
		public void RemoveEffect(Transform parent, eUIEffectType type = eUIEffectType.None)
		{
			for (int i = mEffects.Count - 1; i >= 0; i--)
			{
				Transform effect = mEffects[i].Value;
				if (effect == null)
				{
					mEffects.RemoveAt(i);
					continue;
				}
				if ((type == eUIEffectType.None || mEffects[i].Key == type) && effect.parent == parent)
				{
					mEffects.RemoveAt(i);
					Object.Destroy(effect.gameObject);
				}
			}
		}

		private Transform FindEffect(Transform parent, eUIEffectType type)
		{
			for (int i = 0; i < mEffects.Count; i++)
			{
				Transform effect = mEffects[i].Value;
				if (mEffects[i].Key == type && effect != null && effect.parent == parent)
				{
					return effect;
				}
			}
			return null;
		}
	}
}
