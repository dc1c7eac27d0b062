/*
 * Holds the current language code, saved in PlayerPrefs, and refreshes registered UI Text
 * components when the code changes. A registered text is either an id-based entry re-rendered from
 * the string table or a custom listener called with the Text, and both kinds are keyed by the
 * Text's hash code. Setting Language saves the code, calls X_TextLoader.Switcher, and then Change
 * refreshes every live entry. Entries leave through a TextLifecycleListener added to the text's
 * GameObject, and the Clear coroutine sweeps destroyed ones every ten seconds. All filters the
 * language table to open entries and caches them, and Value and Index read that cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Values = TBL.X_Language.Data.Values;
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
	/*
     * 多语言管理器
     * 
     * 1.图片多语言支持
     * 2.Text自动切换多语言，并支持自动格式化替换字符串(需要自行添加监听到监听器列表)
     */
	public class MultiLansMgr
	{
		private static MultiLansMgr INSTANCE;

		/// <summary>
		/// Keyed by Text.GetHashCode, so one Text has at most one entry per dictionary.
		/// </summary>
		private Dictionary<int, TextChangeRes> mTextRess;
		private Dictionary<int, TextChangeListener> mTextChangeListeners;

		private string mLanguage;
		/// <summary>
		/// Filled only by All, so All must have been read before Value or Index.
		/// </summary>
		private List<Values> mLanguageList;

		private MultiLansMgr()
		{
			mTextRess = new Dictionary<int, TextChangeRes>();
			mTextChangeListeners = new Dictionary<int, TextChangeListener>();
		}
	    /// <summary>
	    /// Scratch value written by GetLanguage, GetLanguageEnum and SetLang.
	    /// </summary>
	    private string locallanguage = string.Empty;


		public static MultiLansMgr Ins
		{
			get
			{
				if (INSTANCE == null)
				{
					INSTANCE = new MultiLansMgr();
				}
				return INSTANCE;
			}
		}

		/// <summary>
		/// 加载底层语言配置文件
		/// </summary>
		public void Init()
		{
			// mLanguage starts null, so the first Init always takes the setter's change path,
			// saving and switching even when the stored code is the same.
			Language = GetLanguage();
		}

		/// <summary>
		/// 语言
		/// </summary>
		public string Language
		{
			get { return mLanguage; }
			set
			{
				// Assigning the current code does nothing, so there is no save, switch or refresh.
				if (mLanguage != value)
				{
					mLanguage = value;
					SaveLanguage();

					//需要切换多语言资源
					X_TextLoader.Switcher();

					//文本切换
					Change();
				}
			}
		}

		/// <summary>
		/// 获取开放的语言表
		/// </summary>
		public List<Values> All
		{
			get
			{
				if (mLanguageList == null)
				{
					// Built once; later changes to Open in the table are not reflected.
					mLanguageList = new List<Values>();
					List<Values> all = TBL.X_Language.Data.list;
					for (int i = 0, count = all.Count; i < count; ++i)
					{
						if (all[i].Open == 1)
						{
							mLanguageList.Add(all[i]);
						}
					}
				}
				return mLanguageList;
			}
		}


		public string Value(int index)
		{
			if (index < 0 || index >= mLanguageList.Count)
			{
				// An out-of-range index falls back to EN.
				return "EN";
			}
			return mLanguageList[index].Language;
		}

		public int Index(string language)
		{
			// Returns the last matching position, or 0 when nothing matches, the same value as a
			// match on the first entry.
			int index = 0;
			for (int i = 0, count = mLanguageList.Count; i < count; ++i)
			{
				if (mLanguageList[i].Language == language)
				{
					index = i;
				}
			}
			return index;
		}


		/// <summary>
		/// 添加自动切换的文本
		/// </summary>
		/// <param name="text"></param>
		/// <param name="id"></param>
		/// <param name="args"></param>
		/// <param name="isOverride">是否覆盖旧数据</param>
		public void Add(Text text, int id, string[] args = null, bool isUpper = false, bool isOverride = false)
		{
			// An existing registration is left alone unless isOverride is set. Only a new
			// registration adds a lifecycle listener, so each Text gets one per dictionary.
			int hash = text.GetHashCode();
			TextChangeRes value = null;
			if (mTextRess.TryGetValue(hash, out value))
			{
				if (isOverride)
				{
					value.Text = text;
					value.Id = id;
					value.Args = args;
					value.IsUpper = isUpper;
				}
			}
			else
			{
				mTextRess.Add(hash, new TextChangeRes(text, id, args, isUpper));

				AddTextLifecycleListener(text, Remove1);
			}
		}

		/// <summary>
		/// 添加自动切换的文本
		/// </summary>
		/// <param name="text">The text.</param>
		/// <param name="listener">The listener.</param>
		public void Add(Text text, Action<Text> listener)
		{
			int hash = text.GetHashCode();
			// A second listener for the same Text is ignored; there is no override option.
			if (!mTextChangeListeners.ContainsKey(hash))
			{
				mTextChangeListeners.Add(hash, new TextChangeListener(text, listener));

				AddTextLifecycleListener(text, Remove2);
			}
		}

		/// <summary>
		/// 切换
		/// </summary>
		public void Change()
		{
			var enumerator1 = mTextRess.GetEnumerator();
			while (enumerator1.MoveNext())
			{
				var current = enumerator1.Current;
				// A destroyed Unity object compares equal to null, so such entries are skipped
				// here and not removed.
				if (current.Value.Text != null)
				{
					current.Value.Change();
				}
			}

			var enumerator2 = mTextChangeListeners.GetEnumerator();
			while (enumerator2.MoveNext())
			{
				var current = enumerator2.Current;
				if (current.Value.Text != null)
				{
					current.Value.Change();
				}
			}
		}

		/// <summary>
		/// 清理缓存
		/// </summary>
		public IEnumerator Clear()
		{
			// Runs as a never-ending coroutine. Each pass collects keys of entries whose Text is
			// destroyed and removes them after enumeration, because a Dictionary cannot be changed
			// while it is enumerated. It then waits ten seconds.
			while (true)
			{
				List<int> removes = new List<int>();


				var it1 = mTextRess.GetEnumerator();
				while (it1.MoveNext())
				{
					var current = it1.Current;
					if (current.Value.Text == null)
					{
						removes.Add(current.Key);
					}
				}

				if (removes.Count > 0)
				{
					for (int i = 0, count = removes.Count; i < count; ++i)
					{
						mTextRess.Remove(removes[i]);
					}
				}

				removes.Clear();

				var it2 = mTextChangeListeners.GetEnumerator();
				while (it2.MoveNext())
				{
					var current = it2.Current;
					if (current.Value.Text == null)
					{
						removes.Add(current.Key);
					}
				}

				if (removes.Count > 0)
				{
					for (int i = 0, count = removes.Count; i < count; ++i)
					{
						mTextChangeListeners.Remove(removes[i]);
					}
				}

				yield return new WaitForSeconds(10f);
			}
		}

		private void AddTextLifecycleListener(Text text, Action<Text> destroyListener)
		{
			// Each call adds a new component, whose OnDestroy calls back with the Text when the
			// GameObject is destroyed.
			var lifecycleListener = text.gameObject.AddComponent<TextLifecycleListener>();
			lifecycleListener.Text = text;
			lifecycleListener.DestroyListener = destroyListener;
		}

		private void Remove1(Text text)
		{
			// Remove1 serves id-based entries and Remove2 serves listener entries; both ignore a
			// hash that is not present.
			int hash = text.GetHashCode();
			if (mTextRess.ContainsKey(hash))
			{
				mTextRess.Remove(hash);
			}
		}
		private void Remove2(Text text)
		{
			int hash = text.GetHashCode();
			if (mTextChangeListeners.ContainsKey(hash))
			{
				mTextChangeListeners.Remove(hash);
			}
		}

		private void SaveLanguage()
		{
			// Written under the key that GetLanguage and GetLanguageEnum read.
			PlayerPrefs.SetString("_Language", mLanguage);
		}
		

		public string GetLanguage()
		{
			locallanguage = PlayerPrefs.GetString ("_Language", string.Empty);
			if (string.IsNullOrEmpty (locallanguage))
			{
				// With no saved code, the device language is mapped to a code, and languages
				// without a case keep the EN default. Nothing is saved here; the Language setter
				// saves it.
				locallanguage = "EN";
				switch (Application.systemLanguage)
				{
				case SystemLanguage.Chinese:                SetLang ("CNH");    break;
				case SystemLanguage.English:                SetLang ("EN");     break;
				case SystemLanguage.Turkish:                SetLang ("TR");     break;
				case SystemLanguage.Spanish:                SetLang ("ES");     break;
				case SystemLanguage.Russian:                SetLang ("RU");     break;
				case SystemLanguage.Portuguese:             SetLang ("PT");     break;
				case SystemLanguage.Polish:                 SetLang ("PL");     break;
				case SystemLanguage.Korean:                 SetLang ("KP");     break;
				case SystemLanguage.Japanese:               SetLang ("JP");     break;
				case SystemLanguage.Italian:                SetLang ("IT");     break;
				case SystemLanguage.German:                 SetLang ("DE");     break;
				case SystemLanguage.French:                 SetLang ("FR");     break;
				case SystemLanguage.ChineseSimplified:      SetLang ("CNH");    break;
				case SystemLanguage.ChineseTraditional:     SetLang ("EN");     break;
				case SystemLanguage.Unknown:                SetLang ("EN");     break;
				default:
					break;
				}
				return locallanguage;
			}
			return locallanguage;
		}
		public SystemLanguage GetLanguageEnum()
		{
			locallanguage = PlayerPrefs.GetString ("_Language", string.Empty);
			if (string.IsNullOrEmpty (locallanguage))
			{
				// With no saved code the raw system language is returned; a saved code not listed
				// below maps to English.
				return Application.systemLanguage;
			}
			switch (locallanguage) 
			{
			case "CNH": return SystemLanguage.Chinese;
			case "EN": return SystemLanguage.English;
			case "TR": return SystemLanguage.Turkish;
			case "ES": return SystemLanguage.Spanish;
			case "RU": return SystemLanguage.Russian;
			case "PT": return SystemLanguage.Portuguese;
			case "PL": return SystemLanguage.Polish;
			case "KP": return SystemLanguage.Korean;
			case "JP": return SystemLanguage.Japanese;
			case "IT": return SystemLanguage.Italian;
			case "DE": return SystemLanguage.German;
			case "FR": return SystemLanguage.French;
			}
			return SystemLanguage.English;
		}
		/// <summary>
		/// 获取现有语言对应的下标
		/// </summary>
		public int GetLanguageIndex()
		{
			// Positions come from this switch, starting at 1 for CNH; an unlisted or null code
			// gives 0. They do not depend on All.
			int index = 0;
			switch (Language) 
			{
			case "CNH": index = 1; break;
			case "EN": index = 2; break;
			case "TR": index = 3; break;
			case "ES": index = 4; break;
			case "RU": index = 5; break;
			case "PT": index = 6; break;
			case "PL": index = 7; break;
			case "KP": index = 8; break;
			case "JP": index = 9; break;
			case "IT": index = 10; break;
			case "DE": index = 11; break;
			case "FR": index = 12; break;
			}
			return index;
		}
		private void SetLang(string curentLan)
		{
			locallanguage = curentLan;
		}

		private class TextChangeRes
		{
			public TextChangeRes(Text text, int id, string[] args, bool isUpper)
			{
				Text = text;
				Id = id;
				Args = args;
				IsUpper = isUpper;
			}

			public Text Text { get; set; }
			public int Id { get; set; }
			public string[] Args { get; set; }
			public bool IsUpper { get; set; }

			public void Change()
			{
				string str = null;

				// With Args the text comes from the overload that takes them.
				if (Args != null)
				{
					str = ExtensionMethods.GetStringById(Id, Args);
				}
				else
				{
					str = ExtensionMethods.GetStringById(Id);
				}

				// IsUpper upper-cases the final string using the current culture.
				Text.SetText(IsUpper ? str.ToUpper() : str);
			}
		}


		private class TextChangeListener
		{
			public TextChangeListener(Text text, Action<Text> listener)
			{
				Text = text;
				Listener = listener;
			}

			public Text Text { get; set; }
			public Action<Text> Listener { get; set; }

			public void Change()
			{
				// The listener runs only when it is set and the Text is alive.
				if (Listener != null && Text != null)
				{
					Listener.Invoke(Text);
				}
			}
		}
	}

	public class TextLifecycleListener : MonoBehaviour
	{

		public Text Text { get; set; }
		public Action<Text> DestroyListener { get; set; }

		void OnDestroy()
		{
			// Passes back the Text it was attached to, so the manager can drop that entry.
			if (DestroyListener != null)
			{
				DestroyListener(Text);
			}
		}
	}
}
