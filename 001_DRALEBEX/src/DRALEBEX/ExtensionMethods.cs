using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace DRALEBEX
{
	/// <summary>
	/// The project's own extension members on engine types: text by id, child lookup, positions
	/// and colours.
	/// </summary>
	public static class ExtensionMethods
	{
		/// <summary>
		/// Language codes in the order of MultiLansMgr.GetLanguageIndex.
		/// </summary>
		public enum E_LAN
		{
			NONE = 0,
			CNH = 1,
			EN = 2,
			TR = 3,
			ES = 4,
			RU = 5,
			PT = 6,
			PL = 7,
			KP = 8,
			JP = 9,
			IT = 10,
			DE = 11,
			FR = 12,
		}

		/// <summary>
		/// The current language, read from MultiLansMgr on each access.
		/// </summary>
		public static E_LAN sLan
		{
			get
			{
				// The index is cast as it is, so its order must match E_LAN. An index outside
				// 0..12 gives an unnamed value.
				return (E_LAN)MultiLansMgr.Ins.GetLanguageIndex();
			}
		}

		#region text
		/// <summary>
		/// Text for id, with args filled into its {0}, {1} slots. A missing id gives an empty
		/// string.
		/// </summary>
		public static string GetStringById(this int id, params string[] args)
		{
			string str = X_TextLoader.GetText(id);
			if (str == null)
			{
				return string.Empty;
			}
			if (args != null && args.Length > 0)
			{
				try
				{
					// If the text's slots don't fit args, FormatException is swallowed and the
					// text comes back unformatted.
					str = string.Format(str, args);
				}
				catch (FormatException)
				{
				}
			}
			return str;
		}

		/// <summary>
		/// Error notes are kept in the text table under the error code as id.
		/// </summary>
		public static string GetErrorNoteStringById(this int ret)
		{
			return GetStringById(ret);
		}

		public static string GetErrorNoteStringById(this uint ret)
		{
			// In the default unchecked context, codes above int.MaxValue become negative ids.
			return GetStringById((int)ret);
		}

		public static string GetErrorNoteStringById(this proto.Ret ret)
		{
			// A null Ret gives empty text without a lookup.
			return ret == null ? string.Empty : GetStringById(ret.ret);
		}

		public static bool IsNullOrEmpty(string str)
		{
			return string.IsNullOrEmpty(str);
		}

		public static void SetText(this Text text, string str)
		{
			if (text != null)
			{
				text.text = str;
			}
		}

		public static void SetText<T>(this Text text, T value)
		{
			// A null text is fine, since the string overload checks it. ToString is called only on
			// a non-null value.
			text.SetText(value == null ? string.Empty : value.ToString());
		}

		public static void SetText(this InputField input, string str)
		{
			if (input != null)
			{
				input.text = str;
			}
		}

		/// <summary>
		/// Sets the text of id and registers it with MultiLansMgr so it follows a language change.
		/// </summary>
		public static void SetTextById(this Text text, int id, params string[] args)
		{
			if (text == null)
			{
				return;
			}
			// Empty args are registered as null.
			MultiLansMgr.Ins.Add(text, id, args != null && args.Length > 0 ? args : null);
			text.SetText(id.GetStringById(args));
		}

		public static void SetTextByIdOverride(this Text text, int id, params string[] args)
		{
			if (text == null)
			{
				return;
			}
			// Empty args are registered as null, as in SetTextById.
			MultiLansMgr.Ins.Add(text, id, args != null && args.Length > 0 ? args : null, false, true);
			text.SetText(id.GetStringById(args));
		}

		public static void SetTextByUpperChar(this Text text, int id, bool register = true)
		{
			if (text == null)
			{
				return;
			}
			if (register)
			{
				// With register false, the text is set once and is not tracked for language
				// changes.
				MultiLansMgr.Ins.Add(text, id, null, true);
			}
			// ToUpper follows the current culture, so the result can differ with the device
			// locale.
			text.SetText(id.GetStringById().ToUpper());
		}

		public static void SetTextByUpperChar(this Text text, string str)
		{
			text.SetText(str == null ? string.Empty : str.ToUpper());
		}

		/// <summary>
		/// Runs listener now and again on every language change.
		/// </summary>
		public static void AddLansChangeListenerAndInvoke(this Text text, Action<Text> listener)
		{
			if (text == null || listener == null)
			{
				return;
			}
			MultiLansMgr.Ins.Add(text, listener);
			listener(text);
		}
		#endregion

		#region objects
		public static void SetActive2(this GameObject go, bool active)
		{
			// Compares activeSelf, not activeInHierarchy, so an object under an inactive parent is
			// still set. A null go is ignored.
			if (go != null && go.activeSelf != active)
			{
				go.SetActive(active);
			}
		}

		public static GameObject FindChildObj(this GameObject go, string path)
		{
			if (go == null)
			{
				return null;
			}
			// Find takes a slash-separated path relative to go; no match gives null.
			Transform t = go.transform.Find(path);
			return t == null ? null : t.gameObject;
		}

		public static T GetChildUIScript<T>(this GameObject go, string path) where T : Component
		{
			// A null go or a missing child gives null instead of throwing.
			GameObject child = go.FindChildObj(path);
			return child == null ? null : child.GetComponent<T>();
		}

		public static RectTransform GetRectTransform(this GameObject go)
		{
			return go == null ? null : go.GetComponent<RectTransform>();
		}

		public static T AddOrGetComponent<T>(this GameObject go) where T : Component
		{
			// go must not be null.
			T c = go.GetComponent<T>();
			if (c == null)
			{
				c = go.AddComponent<T>();
			}
			return c;
		}

		public static T AddMissingComponent<T>(GameObject go) where T : Component
		{
			return go.AddOrGetComponent<T>();
		}

		public static void DestroyComponent<T>(this GameObject go) where T : Component
		{
			T c = go.GetComponent<T>();
			if (c != null)
			{
				// Destroy is deferred to the end of the frame, so GetComponent<T> can still return
				// c until then.
				UnityEngine.Object.Destroy(c);
			}
		}

		public static void DestroyObject(this GameObject go, UnityEngine.Object obj)
		{
			if (obj != null)
			{
				// A null obj is ignored; destruction happens at the end of the frame.
				UnityEngine.Object.Destroy(obj);
			}
		}

		/// <summary>
		/// Shows or hides an effect object; a shown effect replays its particles when restart is set.
		/// </summary>
		public static void SetEffect(this GameObject go, bool show, bool restart = false, bool withChildren = true)
		{
			if (go == null)
			{
				return;
			}
			// The object is activated before Play, because systems on an inactive object do not
			// play.
			go.SetActive2(show);
			if (show && restart)
			{
				// GetComponentsInChildren includes go itself but skips inactive children.
				ParticleSystem[] ps = withChildren ? go.GetComponentsInChildren<ParticleSystem>() : go.GetComponents<ParticleSystem>();
				for (int i = 0; i < ps.Length; i++)
				{
					ps[i].Play();
				}
			}
		}

		/// <summary>
		/// Find that also searches the whole subtree by name when the path misses.
		/// </summary>
		public static Transform Find2(this Transform t, string name, bool deep = true)
		{
			Transform ret = t.Find(name);
			if (ret != null || !deep)
			{
				return ret;
			}
			// Depth-first over children in index order, retrying Find at each level, so the first
			// match in that order wins.
			for (int i = 0; i < t.childCount; i++)
			{
				ret = t.GetChild(i).Find2(name, true);
				if (ret != null)
				{
					return ret;
				}
			}
			return null;
		}
		#endregion

		#region positions
		public static void SetLocation(this Transform t, Transform parent, float x = 0f, float y = 0f, float z = 0f)
		{
			// worldPositionStays is false, so the values set below are taken in the parent's
			// space.
			t.SetParent(parent, false);
			t.localPosition = new Vector3(x, y, z);
			t.localRotation = Quaternion.identity;
			t.localScale = Vector3.one;
		}

		public static void SetUILocation(this RectTransform t, Transform parent, float x, float y)
		{
			t.SetParent(parent, false);
			t.anchoredPosition = new Vector2(x, y);
			t.localScale = Vector3.one;
		}

		public static void SetLocalPositionX(this Transform t, float x)
		{
			Vector3 p = t.localPosition;
			p.x = x;
			t.localPosition = p;
		}

		public static void SetLocalPositionY(this Transform t, float y)
		{
			Vector3 p = t.localPosition;
			p.y = y;
			t.localPosition = p;
		}

		public static void SetLocalSizeDeltaX(this Transform t, float x)
		{
			// Only a RectTransform has a size; other transforms are left unchanged.
			RectTransform rt = t as RectTransform;
			if (rt != null)
			{
				rt.sizeDelta = new Vector2(x, rt.sizeDelta.y);
			}
		}

		public static Vector3 GetAnchoridPosition(this Transform t)
		{
			RectTransform rt = t as RectTransform;
			// Non-UI transforms fall back to localPosition, so the X/Y setters below work on both
			// kinds.
			return rt != null ? rt.anchoredPosition3D : t.localPosition;
		}

		public static void SetAnchoridPosition(this Transform t, Vector3 pos)
		{
			RectTransform rt = t as RectTransform;
			if (rt != null)
			{
				rt.anchoredPosition3D = pos;
			}
			else
			{
				t.localPosition = pos;
			}
		}

		public static void SetAnchoridPositionX(this Transform t, float x)
		{
			Vector3 p = t.GetAnchoridPosition();
			p.x = x;
			t.SetAnchoridPosition(p);
		}

		public static void SetAnchoridPositionY(this Transform t, float y)
		{
			Vector3 p = t.GetAnchoridPosition();
			p.y = y;
			t.SetAnchoridPosition(p);
		}

		public static void SetAnchoredPos(this RectTransform t, Vector2 pos)
		{
			t.anchoredPosition = pos;
		}

		public static void SetAnchoredPosX(this RectTransform t, float x)
		{
			t.anchoredPosition = new Vector2(x, t.anchoredPosition.y);
		}

		public static void SetAnchoredPosY(this RectTransform t, float y)
		{
			t.anchoredPosition = new Vector2(t.anchoredPosition.x, y);
		}

		/// <summary>
		/// Tweens the anchored x to x: the local position moves by the same amount, as anchors
		/// and pivot stay put.
		/// </summary>
		public static Tweener DoMoveAnchoridPosX(this Transform t, float x, float duration)
		{
			// Example: anchored x 10, local x 40, target 25 gives delta 15, so local x tweens to
			// 55.
			float delta = x - t.GetAnchoridPosition().x;
			return t.DOLocalMoveX(t.localPosition.x + delta, duration);
		}

		public static Tweener DoMoveAnchoridPosY(this Transform t, float y, float duration)
		{
			float delta = y - t.GetAnchoridPosition().y;
			return t.DOLocalMoveY(t.localPosition.y + delta, duration);
		}

		public static Tweener DoMoveAnchoridPos(this RectTransform t, Vector2 from, Vector2 to, float duration)
		{
			// It jumps to from first, so localPosition is read at the start point before the delta
			// is added.
			t.anchoredPosition = from;
			Vector3 delta = new Vector3(to.x - from.x, to.y - from.y, 0f);
			return t.DOLocalMove(t.localPosition + delta, duration);
		}

		public static Tweener DoMovePos(this Transform t, Vector3 from, Vector3 to, float duration)
		{
			// Works in world space and snaps to from before tweening.
			t.position = from;
			return t.DOMove(to, duration);
		}

		public static Tweener DoMovePosX(this Transform t, float from, float to, float duration)
		{
			// Only x moves; y and z keep their current world values for the whole tween.
			Vector3 p = t.position;
			p.x = from;
			t.position = p;
			p.x = to;
			return t.DOMove(p, duration);
		}

		public static Tweener DoMovePosY(this Transform t, float from, float to, float duration)
		{
			Vector3 p = t.position;
			p.y = from;
			t.position = p;
			p.y = to;
			return t.DOMove(p, duration);
		}
		#endregion

		#region colours
		/// <summary>
		/// rgba is 0xRRGGBBAA.
		/// </summary>
		public static Color ToColor(uint rgba)
		{
			// Example: 0xFF800040 gives r 1, g 128/255, b 0, a 64/255.
			return new Color(((rgba >> 24) & 0xff) / 255f, ((rgba >> 16) & 0xff) / 255f, ((rgba >> 8) & 0xff) / 255f, (rgba & 0xff) / 255f);
		}

		public static void SetColor(this Graphic g, Color color)
		{
			if (g != null)
			{
				g.color = color;
			}
		}

		public static void SetColor(this Graphic g, uint rgba)
		{
			g.SetColor(ToColor(rgba));
		}

		public static void SetAlpha(this Image img, float alpha)
		{
			// img must not be null.
			Color c = img.color;
			c.a = alpha;
			img.color = c;
		}

		public static void SetFillAmount(this Image img, float amount)
		{
			if (img != null)
			{
				img.fillAmount = amount;
			}
		}
		#endregion

		#region animation
		public static void PlayAni(this Animator animator, bool play)
		{
			if (animator != null)
			{
				// Playing here means enabling the Animator component.
				animator.enabled = play;
			}
		}

		public static void PlayPS(this ParticleSystem ps, bool play)
		{
			if (ps == null)
			{
				return;
			}
			if (play)
			{
				ps.Play();
			}
			else
			{
				// Stop with default arguments also stops child systems and lets live particles
				// finish.
				ps.Stop();
			}
		}
		#endregion

		/// <summary>
		/// The asset of that name among a LoadAll result.
		/// </summary>
		public static T GetResFromVec<T>(this UnityEngine.Object[] objs, string name) where T : UnityEngine.Object
		{
			if (objs == null)
			{
				return null;
			}
			for (int i = 0; i < objs.Length; i++)
			{
				// Both the type and the exact, case-sensitive name must match; the first such
				// entry wins.
				T t = objs[i] as T;
				if (t != null && t.name == name)
				{
					return t;
				}
			}
			return null;
		}
	}
}
