/*
 * Supplies localized strings by integer id from two sources. The static API forwards to a private
 * LansLoader that caches one Lan per language string. A Lan loads its strings once, in its
 * constructor, from an encoded file under the persistent path. GetStaticText instead reads a table
 * that is loaded on its first call, then picks the column for the device's system language. Either
 * path yields an empty string for an unknown id. GetText loads an uncached language on demand, so
 * InitTextConfig only preloads the current one.
 */
using DRALEBEX;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;

namespace DRALEBEX
{
    public class X_TextLoader
    {
        /// <summary>
        /// Shared by every static method. Its cache persists across calls until Reinit or Switcher
        /// changes it.
        /// </summary>
        static LansLoader mLansLoader = new LansLoader();
        public X_TextLoader()
        {
        }

        public static void InitTextConfig()
        {
            mLansLoader.Init(MultiLansMgr.Ins.GetLanguage());
        }
        /// <summary>
        /// Discards the cached strings for the current language and reads its file again, so
        /// changes to that file on disk become visible.
        /// </summary>
        public static void ReinitTextConfig()
        {
            mLansLoader.Reinit(MultiLansMgr.Ins.GetLanguage());
        }
        public static string GetText(int id)
        {
            return mLansLoader.Current(MultiLansMgr.Ins.Language, id);
        }
        /// <summary>
        /// Any language can be requested here. An uncached one is loaded from disk and stays
        /// cached.
        /// </summary>
        public static string GetText(string language, int id)
        {
            return mLansLoader.Current(language, id);
        }
        /// <summary>
        /// Afterwards the cache holds only the current language, and every other loaded language is
        /// dropped.
        /// </summary>
        public static void Switcher()
        {
            mLansLoader.Switcher(MultiLansMgr.Ins.Language);
        }
        private class LansLoader
        {
            Dictionary<string, Lan> mLans;
            public LansLoader()
            {
                mLans = new Dictionary<string, Lan>();
            }
            public void Init(string language)
            {
                Try(language);
            }
            /// <summary>
            /// Constructing the new Lan reads the file synchronously, so the replacement is fully
            /// loaded before Reinit returns.
            /// </summary>
            public void Reinit(string language)
            {
                if (mLans.ContainsKey(language))
                {
                    mLans.Remove(language);
                }
                mLans.Add(language, new Lan(language));
            }
            /// <summary>
            /// If loading failed, the Lan stays empty and every id yields string.Empty.
            /// </summary>
            public string Current(string language, int id)
            {
                var element = Try(language).Element(id);
                if (element != null)
                {
                    return element.Content;
                }
                return string.Empty;
            }
            /// <summary>
            /// Try makes sure the language is loaded. The same Lan instance is re-added after
            /// Clear, so its file is not read again.
            /// </summary>
            public void Switcher(string language)
            {
                var lan = Try(language);
                if (lan != null)
                {
                    mLans.Clear();
                    mLans.Add(lan.Language, lan);
                }
            }
            /// <summary>
            /// Get-or-create. The cache key is the language string as given, and Lan.Language holds
            /// that same string.
            /// </summary>
            Lan Try(string language)
            {
                Lan lan = null;
                if (!mLans.TryGetValue(language, out lan))
                {
                    lan = new Lan(language);
                    mLans.Add(lan.Language, lan);
                }
                return lan;
            }
        }
        private class Element
        {
            public Element(int id, string content)
            {
                Id = id; Content = content;
            }
            public int Id { get; private set; }
            public string Content { get; private set; }
        }
        private class Lan
        {
            Dictionary<int, Element> mElements;
            public Lan(string language)
            {
                Language = language;
                mElements = new Dictionary<int, Element>();
                Load();
            }
            public string Language { get; private set; }
            public Element Element(int id)
            {
                Element element = null;
                mElements.TryGetValue(id, out element);
                return element;
            }
            void Load()
            {
                // Any exception, such as a missing file, a non-numeric id or a line without a
                // separator, ends the load silently. Elements added before the failure are kept.
                try
                {
                    // The file name is the language plus .bytes under DirTool.PersistantPath. For
                    // example, a language X gives PersistantPath/X.bytes.
                    string filePath = string.Format("{0}/{1}.bytes", DirTool.PersistantPath, Language.ToString());
                    byte[] fileBytes = Encryption.DecodeFile(filePath);
                    string strFileContents = Encoding.UTF8.GetString(fileBytes);
                    using (StringReader sr = new StringReader(strFileContents))
                    {
                        string Line = sr.ReadLine();
                        while (Line != null)
                        {
                            // Each line is an id, the separator x0=0x, then the content, and x0n0x
                            // marks a newline inside the content. For example, "12x0=0xAx0n0xB"
                            // gives id 12 with content "A", a newline, "B". Any text after a
                            // second separator is dropped.
                            Line = Line.Replace("x0n0x", "\n");
                            string[] strTemp = Regex.Split(Line, "x0=0x", RegexOptions.IgnoreCase);
                            int id = int.Parse(strTemp[0]);
                            string content = strTemp[1];
                            Add(new Element(id, content));
                            Line = sr.ReadLine();
                        }
                    }
                }
                catch (System.Exception)
                {
                }
            }
            /// <summary>
            /// The first occurrence of an id wins, and later duplicates are ignored.
            /// </summary>
            void Add(Element element)
            {
                if (!mElements.ContainsKey(element.Id))
                {
                    mElements.Add(element.Id, element);
                }
            }
        }

        /// <summary>
        /// The flag is set before loading, so LoadStaticText is attempted only once even if it
        /// throws.
        /// </summary>
        static bool mIsLoadStaticText = false;
        public static String GetStaticText(Int32 id)
        {
            if (!mIsLoadStaticText)
            {
                mIsLoadStaticText = true;
                TableManager.Instance.LoadStaticText();
            }

            String text = String.Empty;

            // An id missing from the table returns String.Empty.
            if (TBL.X_StaticText.Data.map.ContainsKey(id))
            {
                TBL.X_StaticText.Data.Values data = TBL.X_StaticText.Data.map[id];

                // Chinese, ChineseSimplified and ChineseTraditional all read the CN column, and
                // Korean reads KP. Any language not listed falls back to EN.
                switch (Application.systemLanguage)
                {
                    case SystemLanguage.Chinese:                        
                        text = data.CN;
                        break;
                    case SystemLanguage.English:
                        text = data.EN;
                        break;
                    case SystemLanguage.Turkish:
                        text = data.TR;
                        break;
                    case SystemLanguage.Spanish:
                        text = data.ES;
                        break;
                    case SystemLanguage.Russian:
                        text = data.RU;
                        break;
                    case SystemLanguage.Portuguese:
                        text = data.PT;
                        break;
                    case SystemLanguage.Polish:
                        text = data.PL;
                        break;
                    case SystemLanguage.Korean:
                        text = data.KP;
                        break;
                    case SystemLanguage.Japanese:
                        text = data.JP;
                        break;
                    case SystemLanguage.Italian:
                        text = data.IT;
                        break;
                    case SystemLanguage.German:
                        text = data.DE;
                        break;
                    case SystemLanguage.French:
                        text = data.FR;
                        break;
                    case SystemLanguage.ChineseSimplified:
                        text = data.CN;
                        break;
                    case SystemLanguage.ChineseTraditional:
                        text = data.CN;
                        break;
                    default:
                        text = data.EN;
                        break;
                }
            }
            return text;
        }
    }
}
