/*
 * Defines the sound atom's editor settings and the parsing of a per-skin audio table.
 * AudioOpSkinInfo parses one "skinId:audioId" pair. AudioOpSkinInfoList splits a '|'-separated
 * string into such pairs and looks an entry up by skin id. AudioActionInfo.OnSave rebuilds that
 * list from Skin2AudioList on each save and adds each audio id, as a string, to ActionVoiceRes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
	[Serializable]
	public class AudioOpSkinInfo
	{
		public int SkinId = 0;
		public int AudioId = 0;

		public AudioOpSkinInfo()
		{

		}

		/// <summary>
		/// Splits on ':' and parses the first two parts as integers; for example "3:1200" gives
		/// SkinId 3 and AudioId 1200. Fewer than two parts throws IndexOutOfRangeException,
		/// non-numeric parts throw FormatException, and extra parts are ignored. Returns this so
		/// the call can follow new.
		/// </summary>
		public AudioOpSkinInfo Parse(string str)
		{
			string[] strArr = str.Split(new char[] { ':'});
			if (null != strArr && strArr.Length != 2)
			{
			}

			this.SkinId = int.Parse(strArr[0]);
			this.AudioId = int.Parse(strArr[1]);
			return this;
		}
	}

	[Serializable]
	public class AudioOpSkinInfoList : List<AudioOpSkinInfo>
	{
		public AudioOpSkinInfoList()
		{

		}

		/// <summary>
		/// Scans linearly and returns the first entry whose SkinId matches, or null if none does;
		/// when skin ids repeat, the earliest entry wins.
		/// </summary>
		public AudioOpSkinInfo Find(int skinId)
		{
			AudioOpSkinInfo retInfo = null;
			for (int i = 0, max = this.Count; i < max; i++)
			{
				AudioOpSkinInfo item = this[i];
				if (item.SkinId == skinId)
				{
					retInfo = item;
					break;
				}
			}

			return retInfo;
		}

		/// <summary>
		/// Appends to the list instead of replacing it, splitting on '|', so "1:10|2:20" adds two
		/// entries. A malformed entry throws from AudioOpSkinInfo.Parse, and the entries before it
		/// stay added.
		/// </summary>
		public AudioOpSkinInfoList Parse(string str)
		{
			if (str.Filled())
			{
				string[] strArr = str.Split(new char[] { '|' });
				if (strArr.Length > 0)
				{
					foreach (var item in strArr)
					{
						AudioOpSkinInfo info = new AudioOpSkinInfo().Parse(item);
						this.Add(info);
					}
				}
			}

			return this;
		}
	}

	/// <summary>
	/// 音效原子
	/// </summary>
	/// 
	[Serializable]
    public class AudioActionInfo : EditorInfoNew
    {
        public AudioActionInfo()
            : base()
        {
            mId = 1050;
			explain = "音效原子";
            AudioType = E_AudioType.Skill;
            randomInt = 100;
            IsAutoStop = false;
            IsSummon = false;
        }

		public override string[] opportunityExplain
		{
			get
			{
                string[] result = new string[]
					{
						"注释使用情况说明:",
                        "   1、技能释放 技能持续选择skill ",
                        "   2、技能命中 选择hit ，找到弹道阶段的原子作为父原子，并将设置时机为1"
					};
				return result;
			}
		}

        [Action("是否随技能结束而停止", "designer", "IsAutoStop", E_EditType.INPUT)]
        public bool IsAutoStop { get; set; }

		[Action("延迟播放时间", "designer", "DelayTime", E_EditType.INPUT)]
		public LFixed DelayTime { get; set; }
        
		/// <summary>
		/// Read by AudioOpSkinInfoList.Parse as '|'-separated skinId:audioId pairs.
		/// </summary>
		[Action("皮肤id对应AudioID 序列(以逗号隔开)", "designer", "Skin2AudioList", E_EditType.INPUT)]
		public string Skin2AudioList { get; set; }

		[Action("音效类型", "designer", "AudioType", E_EditType.ENUM)]
		public E_AudioType AudioType { get; set; }

		/// <summary>
		/// Starts at 100; the label gives the range 0 to 100.
		/// </summary>
		[Action("播放音效的概率(0到100，默认为100)", "designer", "randomInt", E_EditType.INPUT)]
		public int randomInt { get; set; }

        [Action("技能主体是召唤物", "designer", "IsSummon", E_EditType.INPUT)]
        public bool IsSummon { get; set; }

		

		/// <summary>
		/// Built by OnSave, and null whenever Skin2AudioList is not Filled().
		/// </summary>
		public AudioOpSkinInfoList mAudioOpSkinInfoList { get; set; }


		/// <summary>
		/// A fresh list is built on every save, so repeated saves do not pile up entries. An audio
		/// id already in ActionVoiceRes is skipped, so the same id shared by two skins is added
		/// once.
		/// </summary>
		public override void OnSave()
		{
			base.OnSave();

			if (Skin2AudioList.Filled())
			{
				mAudioOpSkinInfoList = new AudioOpSkinInfoList().Parse(Skin2AudioList);
				for (int i = 0, max = mAudioOpSkinInfoList.Count; i < max; i++)
				{
					string value = mAudioOpSkinInfoList[i].AudioId.ToString();
					if (!this.ActionVoiceRes.Contains(value))
					{
						this.ActionVoiceRes.Add(value);
					}
				}
			}
			else
			{
				mAudioOpSkinInfoList = null;
			}
		}
    }
}
