/*
 * Serves as the game's shared UI helper, reached through the static Instance, which is swapped for
 * a fresh GlobalFunction object when Dispose runs. Most sprite getters build a resource path and a
 * sprite name, then end in GetSpriteByName, which loads the asset through ResManager and picks the
 * named sprite; GetAtlasName supplies the atlas part of the path for icons spread across several
 * atlases. Other methods read the generated config tables (runes, ranks, items, skins, mall,
 * skills) to compute values, labels and filtered lists. Three GameObject-keyed dictionaries hold
 * press-to-show tip data that the pointer handlers read back. Timer-driven handlers keep the
 * network icon and the battle start countdown updated from state set by UpdateNetState and
 * ShowBattelBeginCd, and UnLoadAllPanel tears the tips, panels and this instance down in order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using proto;

using UnityEngine.EventSystems;
using TBL;
using dataconfig;
using static DRALEBEX.StateEnum;
using X_Activity = TBL.X_Activity;
using X_Buff = TBL.X_Buff;
using X_Card = TBL.X_Card;
using X_ConstantValue = TBL.X_ConstantValue;
using X_FunctionBlock = TBL.X_FunctionBlock;
using X_FunctionOpen = TBL.X_FunctionOpen;
using X_GameMode = TBL.X_GameMode;
using X_Hero = TBL.X_Hero;
using X_Item = TBL.X_Item;
using X_Mode = TBL.X_Mode;
using X_MysteryBox = TBL.X_MysteryBox;
using X_Package = TBL.X_Package;
using X_Rank = TBL.X_Rank;
using X_Recharge = TBL.X_Recharge;
using X_RoleName = TBL.X_RoleName;
using X_Rune = TBL.X_Rune;
using X_RuneSlot = TBL.X_RuneSlot;
using X_RuneV3LevelUp = TBL.X_RuneV3LevelUp;
using X_RuneV3_Hero = TBL.X_RuneV3_Hero;
using X_RuneV3_Occupation = TBL.X_RuneV3_Occupation;
using X_Skill = TBL.X_Skill;
using X_SkillDescription = TBL.X_SkillDescription;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
	/// <summary>
	/// 与表现相关的UI基础工具类
	/// 一些与表现逻辑提供工具类方法的方法，包括<c>SetPanelReceiveClickEvent()</c>设置此Panel能否接收点击事件，
	/// <c>UnloadUnusedAssets()</c>卸载UI Assets……等静态方法
	/// @see ObjectPool
	/// @see PanelLoadBattleView
	/// @see PanelCreatePlayer
	/// @see UIGlobalFunction
	/// @see SceneChangeLogic
	/// </summary>
	public class UIGlobalFunction
	{
		/// <summary>
		/// Icon that SetCurNetState repaints; set by UpdateNetState and cleared by
		/// RemoveUpdateNetState, and a null value makes each timer tick return at once.
		/// </summary>
		private Image mCurNeticon;
		/// <summary>
		/// Reset to 0 by RemoveUpdateNetState together with the other network fields.
		/// </summary>
		private float mUpdateNetTipsTimer;
		/// <summary>
		/// Reset to NotReachable whenever the network updater is removed.
		/// </summary>
		private UnityEngine.NetworkReachability mNetworkType;

		/// <summary>
		/// Guards InitSignalConst so the two ping thresholds are read from the constant table only
		/// once per instance.
		/// </summary>
		private bool mInitSignalConst;
		/// <summary>
		/// Upper ping bound for the WELL signal level; read lazily through the PingSimple property.
		/// </summary>
		private int mPingSimple;
		/// <summary>
		/// Upper ping bound for the SIMPLE signal level; anything above it is BAD.
		/// </summary>
		private int mPingBad;

		/// <summary>
		/// Holds a click-effect object.
		/// </summary>
		private GameObject clickScreenEffect;
		/// <summary>
		/// Player data captured when this instance is built; the rune, item-use and mall methods
		/// read it, and Dispose sets it to null.
		/// </summary>
		private DataPlayerInfo mPlayerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
		/// <summary>
		/// Per-GameObject string-to-int data kept by AddObj2IdData and searched linearly by
		/// GetDataByObj and GetItemObjByData; cleared by ClearItem2IdData.
		/// </summary>
		private List<ItemObjToId> listObj2Id = new List<ItemObjToId>();
		
		/// <summary>
		/// 存储点击道具弹出小信息框的GameObejct对象和对应的信息内容
		/// </summary>
		private XDictionary<GameObject,SmallTipsPanelParam> mListSmallTipPrams = new XDictionary<GameObject, StateEnum.SmallTipsPanelParam>();

		/// <summary>
		/// 存储天赋天赋图标和对应的信息内容
		/// </summary>
		private XDictionary<GameObject, TalentDescInfoTipPanelParam> mListTalentDescTipPrams = new XDictionary<GameObject, TalentDescInfoTipPanelParam>(); 
		/// <summary>
		/// Chest tip data keyed by the pressed GameObject; RegistShowChestDescInfoTipHandler fills
		/// each entry's reward list before it is stored.
		/// </summary>
		private XDictionary<GameObject, ChestTipsParam> mListChestDescTipPrams = new XDictionary<GameObject, ChestTipsParam>(); 

		/// <summary>
		/// Last 3G signal level drawn; Show3GIcon skips redrawing while the level is unchanged, and
		/// RemoveUpdateNetState puts it back to INIT so the next 3G update always redraws.
		/// </summary>
		private E_NetDelayState tempStrength = E_NetDelayState.INIT;

		// 当前网络状态
		private float mUpdateNetTimer = GameConfig.UPDATE_NET_STATE_INTERVAL_TIME;

		/// <summary>
		/// The shared instance; it is built as a GlobalFunction and Dispose replaces it with a new
		/// one, so references taken before a Dispose keep pointing at the disposed object.
		/// </summary>
		private static UIGlobalFunction _Instance = new GlobalFunction();

		/// <summary>
		/// Starts at -10, a value BatteryLogic's percentage cannot equal, so the first
		/// UpdateBattery call always paints the icon.
		/// </summary>
		public float lastBatteryPercent = -10f;
		/// <summary>
		/// Fixed-point constant 9.
		/// </summary>
		public static readonly LFixed _9 = Fix.ToFix(9);
		/// <summary>
		/// Fixed-point constant 5; BeginBattleReadyCD switches to the large countdown image once
		/// the remaining time is at or below it.
		/// </summary>
		public static readonly LFixed _5 = Fix.ToFix(5);

		/// <summary>
		/// Texture names used by the battle-loading and progress panels, collected the first time
		/// IsUsedInLoadBattleView finds the list empty.
		/// </summary>
		private List<string> textruesInLoadView = new List<string>();

		public UIGlobalFunction()
		{
		}

		/// <summary>
		/// Global access point for the helper; the setter body is empty, so assigning to Instance
		/// has no effect and only Dispose changes the stored object.
		/// </summary>
		public static UIGlobalFunction Instance
		{
			get
			{
				return _Instance;
			}
			set
			{
			}
		}

		/// <summary>
		/// 频道背景
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public Sprite GetChatItemBgSpriteByMsgType(uint type)
		{
			// Chooses a chat background sprite name from the channel type; MUTUAL and CROSS share
			// one sprite, and any unlisted type falls back to the ALL channel's "normal" sprite.
			Sprite resSprite = null;
			string spriteName = string.Empty;
			switch (type)
			{
				case (uint)ColorConfigExt.CHANNEL_TYPE.SELF:
					spriteName = "youerSelf";
					break;
				case (uint)ColorConfigExt.CHANNEL_TYPE.ALL:
					spriteName = "normal";
					break;
				case (uint)ColorConfigExt.CHANNEL_TYPE.FRIEND:
					spriteName = "friend";
					break;
				case (uint)ColorConfigExt.CHANNEL_TYPE.MUTUAL:
					spriteName = "smallSpeaker";
					break;
				case (uint)ColorConfigExt.CHANNEL_TYPE.CROSS:
					spriteName = "smallSpeaker";
					break;
				default:
					spriteName = "normal";
					break;
			}
			resSprite = UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_CHAT_ITEM_BG, spriteName);
			return resSprite;
		}

		/// <summary>
		/// Appends the atlas that holds the icon to the daily-event path; if no atlas lists the
		/// icon, the base path is used unchanged.
		/// </summary>
		public Sprite GetDailyEventIcon(string icon)
		{
			string atlasName = GetAtlasName(icon);
			string spritePath = UIPanelPrefabPathConfig.UI_DAILY_EVENT_ICON + atlasName;
			Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
			return resSprite;
		}

		/// <summary>
		/// Daily experience award icons all sit in one fixed resource, so only the sprite name
		/// varies.
		/// </summary>
		public Sprite GetDailyAwardIconById(string icon)
		{
			string spritePath = UIPanelPrefabPathConfig.UI_DAILY_EXP_AWARD_ICON;
			Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
			return resSprite;
		}

		/// <summary>
		/// Frame sprites are named by level, for example level 3 gives "Level3", and are taken from
		/// the daily-event icon resource.
		/// </summary>
		public Sprite GetAchievementEventIconFrame(int level)
		{
            string icon = "Level" + level;
            string spritePath = UIPanelPrefabPathConfig.UI_DAILY_EVENT_ICON ;
			Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
			return resSprite;
		}

        /// <summary>
        /// 获取战斗胜利动画
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        public GameObject ShowBattleOverAnimation(int result)
		{
			// Only a result equal to TEAM_A counts as a win and only -1 as a loss; every other
			// value, including other team ids, loads the "Draw" animation. The loaded main asset
			// is returned without being instantiated.
			string resName = string.Empty;
			if (result == (int)GameConfig.BattleResultType.TEAM_A)
			{
				resName = "Victory";
			}
			else if (result == -1)
			{
				resName = "Defeat";
			}
			else
			{
				resName = "Draw";
			}

			string resPath = UIPanelPrefabPathConfig.UI_BATTLE_OVER_ANIMATION_PATH + resName;
			var assets = SimpleSingleton<ResManager>.Instance.Load(resPath, false);
			if (assets != null)
			{
				var go = assets.mMainAsset as GameObject;

				if (null != go)
				{
					return go;
				}
			}

			return null;
		}

		/// <summary>
		/// 显示或隐藏技能鼠标灰色遮罩层
		/// </summary>
		/// <param name="alpha">灰色遮罩的层次</param>
		/// <param name="deltaTime">渐变的时间</param>
		public void ShowGrayMaskForSkill(float alpha, float deltaTime)
		{
			// Does nothing when the battle panel or its view is not created, so callers outside
			// battle can call it freely.
			PanelBattleLogic panel = GameLogic.Instance.mUILogic.mBattle;
			if (panel == null || panel.mView == null)
			{
				return;
			}

			PanelBattleView tmpView = panel.mView as PanelBattleView;
			tmpView.ShowGrayMaskForSkill(alpha, deltaTime);
		}

		/// <summary>
		/// Same guard as ShowGrayMaskForSkill: no battle panel or view means no call.
		/// </summary>
		public void HideGrayMaskForSkill()
		{
			PanelBattleLogic panel = GameLogic.Instance.mUILogic.mBattle;
			if (panel == null || panel.mView == null)
			{
				return;
			}

			PanelBattleView tmpView = panel.mView as PanelBattleView;
			tmpView.HideGrayMaskForSkill();
		}

		/// <summary>
		/// 返回符文插槽列表数据
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public List<X_RuneSlot.Data.Values> GetRuneSlotListByType(int type)
		{
			// Scans the whole slot table and keeps every row of the given type in table order; an
			// unknown type returns an empty list, never null.
			List<X_RuneSlot.Data.Values> list=new List<X_RuneSlot.Data.Values>();
			List<X_RuneSlot.Data.Values> AllList = X_RuneSlot.Data.list;
			for (int i=0,length=AllList.Count;i<length;i++)
			{
				X_RuneSlot.Data.Values item = AllList[i];
				if (item.type==(int)type)
				{
					list.Add(item);
				}
			}
			return list;
		}
		/// <summary>
        /// 获取当前主属性符文描述
		/// </summary>
		/// <param name="occupationType"> 英雄类型</param>
		/// <param name="Color">符文颜色类型</param>
		/// <param name="Level">当前等级</param>
		/// <returns></returns>
		public string GetCurRuneStr(StateEnum.EHeroStype occupationType, int Color, int Level)
		{
			// Looks up the occupation's attribute for this color and level; when that row is
			// missing it reads the next level's row only to get the attribute and add types, and
			// the value shown stays 0.
			float addValue = 0;
			X_RuneV3_Occupation.Data.Values item = RuneConfigExt.GetRuneOccupationConfig(occupationType, Color, Level);
			if (item!=null)
			{
				addValue += item.attr_value;
			}
			else
			{
				// The value was left at 0 above, so this fallback row supplies formatting only.
				item = RuneConfigExt.GetRuneOccupationConfig(occupationType, Color, Level+1);
			}
			return GetAttributeValueNote(item.attr_type, item.attr_add_type, addValue.ToString());
		}

		/// <summary>
		/// Attribute types in this set are shown with a minus sign by GetAttributeValueNote instead
		/// of a plus.
		/// </summary>
		private bool IsReduceValue(int type)
		{
			return type == 11 || type == 16 || type == 17 || type == 25;
		}

		/// <summary>
		///  获取符文各个颜色等级列表
		/// </summary>
		/// <param name="TotalLev">总等级</param>
		/// <param name="isAddSuper">是否增加超级等级</param>
		public List<int> GetRuneLevelList(uint TotalLev,bool isAddSuper=false)
		{
			// Splits a total level across five colors as evenly as possible, giving the remainder
			// to the first colors. Example: 12 gives count 2 and remainder 2, so the list becomes
			// [3,3,2,2,2].
			int i = (int)TotalLev;
			List<int> list=new List<int>();
			int count = i/5;
			list.Add(count);
			list.Add(count);
			list.Add(count);
			list.Add(count);
			list.Add(count);
			// Remainder 0 to 4 adds one level to that many leading entries; a total below 5 leaves
			// the trailing entries at 0.
			int sum = i%5;
			for (int k = 0; k < sum; k++)
			{
				list[k]++;
			}
			// The optional sixth entry is the plain quotient, for example 2 for a total of 12, not
			// a remainder-adjusted value.
			if (isAddSuper)
			{
				list.Add(count);
			}
			return list;
		}
		/// <summary>
		///  获取符文单个项描述 
		/// </summary>
		/// <param name="runeType">符文类型</param>
		/// <param name="valueType">枚举，区分数值、百分比</param>
		/// <param name="value">数值</param>
		/// <returns></returns>
		public string GetRuneAttruibuteStr(int runeType, int valueType, float value)
		{
			 // Rounds to two decimals before the sign and percent formatting are applied.
			 string note = System.Math.Round(value,2).ToString();
			 return GetAttributeValueNote(valueType, runeType,note);
		}

		/// <summary>
		///  通过id获取符文插槽
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public X_RuneSlot.Data.Values GetRuneSlotById(int id)
		{
			// Starts from an empty row, so an id missing from the table returns a default-valued
			// object instead of null.
			X_RuneSlot.Data.Values slot = new X_RuneSlot.Data.Values();
			List<X_RuneSlot.Data.Values> AllList = X_RuneSlot.Data.list;
			for (int i=0,length=AllList.Count;i<length;i++)
			{
				X_RuneSlot.Data.Values item = AllList[i];
				if (id==item.id)
				{
					slot = item;
					break;
				}
			}
			return slot;
		}

		/// <summary>
		/// 通过id获取符文
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public X_Rune.Data.Values GetRuneById(int id)
		{
			// Like GetRuneSlotById, a missing id yields a new default row, never null.
			X_Rune.Data.Values rune=new X_Rune.Data.Values ();
			List<X_Rune.Data.Values> AllList = X_Rune.Data.list;
			for (int i = 0, length = AllList.Count; i < length; i++)
			{
				X_Rune.Data.Values item = AllList[i];
				if (id == item.id)
				{
					rune = item;
					break;
				}
			}
			return rune;
		}
		/// <summary>
		/// Sorts the shared rune table list in place and returns that same list, so the table's
		/// order changes for every later reader.
		/// </summary>
		public  List<X_Rune.Data.Values> GetAllRunes()
		{
			 List<X_Rune.Data.Values> runs = X_Rune.Data.list;
			 // Owned runes come first (status 1 before 0); within each group runes are ordered by
			 // ascending id.
			 runs.Sort(delegate(X_Rune.Data.Values item1, X_Rune.Data.Values item2)
			 {
				 int item1Status = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsRuneOwner((uint)item1.id) == true ? 1 : 0;
				 int item2Status = SimpleSingleton<DataManager>.Instance.PlayerInfo.IsRuneOwner((uint)item2.id) == true ? 1 : 0;
				 if (item1Status != item2Status)
				 {
					 // Returns negative when item1 is owned and item2 is not, putting item1 first.
					 return item2Status - item1Status;
				 }
				
				 return item1.id - item2.id;

			 });
 			return runs;
		}

		/// <summary>
		/// 刷新符文界面下属性说明
		/// </summary>
		/// <param name="label">要刷新的文本</param>
		/// <param name="runeName">符文名字</param>
		/// <param name="runeId">符文id</param>
		public void SetAddValueForRefreshStage(Text label,Text runeName =null,int runeId = 0)
		{
			// With no hero rune config for the id, both labels are blanked and nothing else is
			// done.
			var heroData = RuneConfigExt.GetRuneHeroConfig(runeId);
			if (heroData == null)
			{
				label.SetText(string.Empty);
				if (null != runeName)
				{
					runeName.SetText(string.Empty);
				}
				return;
			}
			bool isPercentValue = heroData.attr_add_type == (int)EServerRuneValueType.ERVT_PERCENT;
			// The value is rounded to one decimal before being formatted with a sign and, for
			// percent types, the percent template.
			var value = System.Math.Round(heroData.attr_value,1).ToString();

			// The text is rebuilt inside the callback from string ids, so it can be produced again
			// when AddLansChangeListenerAndInvoke calls it, not only at registration.
			label.AddLansChangeListenerAndInvoke((text) =>
			{
				text.SetText(string.Format("{0}{1}<color=#ffae00> {2}</color>", heroData.desc.GetStringById(), 64.GetStringById(), GetAttributeValueNote(heroData.attr_type, heroData.attr_add_type, value)));
			});
			if (null != runeName)
			{
				// The name gets the rune level as a Roman numeral; levels outside 1 to 10 add only
				// a trailing space.
				string name = heroData.name.GetStringById() + " " + Instance.Arabic2LatinNumbers(heroData.level);
				runeName.SetText(name);
			}
		}

		/// <summary>
		/// 根据属性类型和加成类型获取属性加成值前缀+-% 11:， 16:，25:，17:
		/// </summary>
		/// <param name="attr_type">属性类型</param>
		/// <param name="attr_add_type">属性值/属性百分比</param>
		/// <param name="value"></param>
		/// <returns></returns>
		public string GetAttributeValueNote(int attr_type, int attr_add_type, string value)
		{
			// Percent values are passed into localized string 7010 as a format argument; other
			// values are used as they are. Example: a non-percent value "12.5" for a normal
			// attribute becomes "+12.5".
			string valueNote = value;
			if (attr_add_type == (int)EServerRuneValueType.ERVT_PERCENT)
			{
				valueNote = 7010.GetStringById(new string[] { value });;
			}
			// The sign depends only on the attribute type, not on whether the value is negative.
			string flagNote = "+";
			if (IsReduceValue(attr_type))
			{
				flagNote = "-";
			}
			return flagNote + valueNote ;
		}

		/// <summary>
		/// 符文强化界面下属性描述
		/// </summary>
		/// <param name="label">要刷新的文本</param>
		/// <param name="occupationType">英雄类型</param>
		/// <param name="Level">符文等级</param>
		/// <param name="colorType">符文颜色</param>
		public void SetAddValueForLevelUpStage(Text label,StateEnum.EHeroStype occupationType,uint Level,int colorType)
		{
			// Total level is split into five per-color levels, for example Level 12 gives
			// [3,3,2,2,2], and each level's attribute value is summed.
			List<int> levelList = Instance.GetRuneLevelList(Level);
			//计算总属性值
            float totalValue = 0; 
            for (int i = 0, length = levelList.Count; i < length; i++)
			{
				X_RuneV3_Occupation.Data.Values runeItem = RuneConfigExt.GetRuneOccupationConfig(occupationType,colorType,levelList[i]);
				if (runeItem != null)
				{
					totalValue +=runeItem .attr_value;
				}
			}
			//计算超级属性值
			uint superLevel = Level/5;
			// One super bonus is added for every full five levels, looked up at level Level/5;
			// Level 12 uses level 2's super value. Below 5 no super value is added.
			if (superLevel >0)
			{
				X_RuneV3_Occupation.Data.Values runeItem2 = RuneConfigExt.GetRuneOccupationConfig(occupationType,colorType,(int)superLevel);
				if (runeItem2 != null)
				{
					totalValue += runeItem2.super_attr_value;
				}
			}

			// Attribute and add type come from the level 1 row; without that row the label is left
			// unchanged.
			X_RuneV3_Occupation.Data.Values ritem = RuneConfigExt.GetRuneOccupationConfig(occupationType, colorType, 1);
			if (ritem == null)
			{
				return;
			}
			// Rounded to one decimal, then signed and percent-formatted once, before the language
			// callback is set.
			string value = System.Math.Round(totalValue,1).ToString();
		    value = GetAttributeValueNote(ritem.attr_type, ritem.attr_add_type, value);

		    label.AddLansChangeListenerAndInvoke((text) =>
		    {
		        text.SetText(string.Format("{0}{1}<color=#ffae00>{2}</color>", ritem.desc.GetStringById(), 64.GetStringById(), value));
		    });
		}

		/// <summary>
		/// 显示符文升级红点    1、等级提升没到700级，且当前等级小于当前最高等级 2、材料够  3、符文碎片够
		/// </summary>
		/// <param name="occupationType"></param>
		/// <param name="ColorType"></param>
		/// <returns></returns>
		public bool ShowLevelUpRedPointer(StateEnum.EHeroStype occupationType,int ColorType)
		{
			// Starts from level 0 when the player has no rune list for this occupation.
			bool result = false;
			uint Level = 0;
			List<PbRuneV3ColorInfo> list = mPlayerInfo.GetRuneListByOccupationType(occupationType);

			if (list != null && list.Count > 0)
			{
				// ColorType is 1-based here: color 1 reads list entry 0.
				Level = list[ColorType - 1].level;
			}
			// Each check below is ANDed in, so all must hold: under the global level cap from
			// constant 133, under the player's current max level, enough tokens, enough currency,
			// and not every rune of the occupation at max.
			result = Level < E_ConstantValue.GetIntValue(133);
			int MaxLevel = mPlayerInfo.GetCurRuneMaxLevel((int)occupationType, ColorType);
			result &= Level < MaxLevel;

			//计算最终可以强化到的等级
			int token = mPlayerInfo.GerRuneTokenByOccupationType(occupationType, ColorType);
			int HaveToken = token;
			// With FinalLevel = Level+1, GetLevelUpCostByFainalLevel sums exactly one row, the one
			// at index Level.
			uint FinalLevel = Level + 1;
			int TokenNeed = GetLevelUpCostByFainalLevel((int)FinalLevel, (int)Level);
			result &= HaveToken >= TokenNeed;

			//计算强化过程中消耗的货币满足不满足
			List<X_RuneV3LevelUp.Data.Values> LevelUpList = X_RuneV3LevelUp.Data.list;
			// The currency item id is read from row 0 and used for every level.
			int ItemID = LevelUpList[0].level_up_cost_item_id;
			int HaveCurrency = mPlayerInfo.GetNowMoney(ItemID);
			// TokenNeed is reused for the currency amount of the same one-level step.
			TokenNeed = GetLevelUpCurrencyCostByFinallyLevel((int)Level, FinalLevel);
			result &= HaveCurrency >= TokenNeed;
			// Even when every other check passes, the point is hidden once all of the occupation's
			// runes are at max level.
			result &= !mPlayerInfo.IsAllRuneInMaxLevel(occupationType);
			return result;
		}

		//按数量
		public int GetLevelUpCostByFainalLevel(int finalLevel, int CurLev)
		{
			// Sums level_up_cost for rows CurLev up to finalLevel-1, stopping at the end of the
			// table. Example: CurLev 2 and finalLevel 5 add rows 2, 3 and 4; finalLevel not above
			// CurLev gives 0.
			List<X_RuneV3LevelUp.Data.Values> list = X_RuneV3LevelUp.Data.list;

			int cost = 0;

			// Row index equals the starting level, so row i holds the cost of going from level i
			// to i+1.
			for (int i = CurLev, length = list.Count; i < length; i++)
			{
				if (i >= finalLevel)
				{
					break;
				}
				X_RuneV3LevelUp.Data.Values item = list[i];
				cost += item.level_up_cost;
			}
			return cost;
        }

		/// <summary>
		/// 符文强化消耗的货币数量
		/// </summary>
		/// <param name="CurLev"></param>
		/// <param name="finalLevel"></param>
		/// <returns></returns>
		private int GetLevelUpCurrencyCostByFinallyLevel(int CurLev, uint finalLevel)
		{
			// Same range rule as GetLevelUpCostByFainalLevel but sums the currency count column;
			// levels past the table end add nothing.
			List<X_RuneV3LevelUp.Data.Values> list = X_RuneV3LevelUp.Data.list;

			int cost = 0;

			for (int i = CurLev, length = list.Count; i < length; i++)
			{
				if (i >= finalLevel)
				{
					break;
				}
				X_RuneV3LevelUp.Data.Values item = list[i];
				cost += item.level_up_cost_item_count;
			}
			return cost;
		}

		/// <summary>
		/// 判断是否能强化符文 在符文等级小于成长等级225级
		/// </summary>
		/// <param name="occupationType"></param>
		/// <returns></returns>
		public bool CanLevelUpByOccupationType(StateEnum.EHeroStype occupationType)
		{
			// True when any of the three colors passes ShowLevelUpRedPointer; evaluation stops at
			// the first true.
			return ShowLevelUpRedPointer(occupationType, StateEnum.RuneColorType.RUNE_RED_TYPE) || ShowLevelUpRedPointer(occupationType, StateEnum.RuneColorType.RUNE_BLUE_TYPE) || ShowLevelUpRedPointer(occupationType, StateEnum.RuneColorType.RUNE_GREEN_TYPE);
		}

		public bool CanLevelUpRune()
		{
			// Checks the four occupations in order and stops at the first one that can level up.
			return CanLevelUpByOccupationType(StateEnum.EHeroStype.ATTACK)
			    || CanLevelUpByOccupationType(StateEnum.EHeroStype.HELP)
			    || CanLevelUpByOccupationType(StateEnum.EHeroStype.RADICAL)
			    || CanLevelUpByOccupationType(StateEnum.EHeroStype.TANK);
		}

		/// <summary>
		/// 个人战绩界面 玩家头像
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public Sprite GetPerSonalRankSpriteById(string id)
		{
			 // Both the resource path suffix and the sprite name are the given id.
			 string spritePath = UIPanelPrefabPathConfig.UI_PERSONAL_ICON + id;
			return UIGlobalFunction.Instance.GetSpriteByName(spritePath, id); 
		}
		public Sprite GetDivitionIcon(string icon)
		{
			// The path config is a format string; the icon name fills its placeholder and is also
			// used as the sprite name.
			string spritePath = UIPanelPrefabPathConfig.UI_DIVITION_ICON;
			spritePath = string.Format(spritePath, icon);
			
			return UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon); 
		}
		/// <summary>
		/// Integer overload; the level's decimal text is used as the icon name.
		/// </summary>
		public Sprite GetDivitionIcon(int level)
		{
			return GetDivitionIcon(level.ToString());
		}
		public Sprite GetDivitionShareIcon(string icon)
		{
			// Same pattern as GetDivitionIcon, using the share-result path template.
			string spritePath = UIPanelPrefabPathConfig.UI_PERSON_RESULT_ICON;
			spritePath = string.Format(spritePath, icon);
			return UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
		}
		public Sprite GetDivitionRankIndexIcon(int level)
		{
			// All rank index icons share the "RankLevel" resource; the sprite is picked as
			// "Level_" plus the level, for example "Level_3".
			string spritePath = UIPanelPrefabPathConfig.UI_DIVITION_ICON;
			string icon = "Level_" + level;
			spritePath = string.Format(spritePath, "RankLevel");
			return UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
		}
		/// <summary>
		/// 检查指定英雄是否可以开始配置与服务器Rank
		/// </summary>
		/// <param name="note">等级要求限制、达到条件</param>
		/// <returns>返回检查结果：1，没达到玩家等级要求；2：没达到需要英雄数量的条件；0：满足条件</returns>
		public int CanStartRankGame(int level,ref float note)
		{
			// Reads function-open row 26; when that row is absent no requirement applies and 0 is
			// returned.
			X_FunctionOpen.Data.Values values;
			if (X_FunctionOpen.Data.map.TryGetValue(26, out values))
			{
				// note first carries the required player level; on code 1 the caller gets that
				// level.
				note = values.level;
				if (level < note)
				{
					return 1;
				}
				List<PbHero> list = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPermanentHeros();
				// note is then overwritten with the required permanent hero count from
				// condition[0], which is what code 2 reports.
				note = values.condition[0];
				if (list.Count < note)
				{
					return 2;
				}
			}
			return 0;
		}

		/// <summary>
		/// 提示开始排位赛的不满足提示
		/// </summary>
		/// <param name="uid"></param>
		/// <param name="checkResultCode"></param>
		/// <param name="note"></param>
		public void ShowCannotBeginRankGameNote(ulong uid,int checkResultCode,float note)
		{
			// Code 1 and 2 pick different messages for the local player (with the requirement
			// filled in) and for another player (without a value); any other code keeps id 0.
			int id = 0;
			float value = 0;
			// Comparing uid with GameConfig.uid decides whether the message is about the local
			// player.
			if (checkResultCode == 1)
			{
				if (uid == GameConfig.uid)
				{
					id = 63085;
					value = note;
				}
				else
				{
					id = 408;
				}
			}
			else if (checkResultCode == 2)
			{
				if (uid == GameConfig.uid)
				{
					id = 63086;
					value = note;
				}
				else
				{
					id = 409;
				}
			}
			// The string is formatted with value, which stays 0 for other players.
			string text = id.GetStringById();
			text = string.Format(text, value);
			UIPanelManager.ShowTipsWithText(text);
		}

		/// <summary>
		/// 获取排位赛数据
		/// </summary>
		/// <param name="rankLevelid"></param>
		/// <returns></returns>
		public X_Rank.Data.Values GetRankData(int rankLevelid)
		{
			// Returns null when the rank id is not in the table.
			X_Rank.Data.Values patternValues = null;
			X_Rank.Data.map.TryGetValue(rankLevelid, out patternValues);
			return patternValues;
		}

		/// <summary>
		/// 获取排位赛最高
		/// </summary>
		/// <returns></returns>
		public int GetRankMaxRank()
		{
			// Takes the dan of the last row of the rank table, so it needs a non-empty table and
			// relies on the table being in ascending order.
			int max = 0;
			var count = X_Rank.Data.list.Count;
			max = X_Rank.Data.list[count - 1].dan;
			return max;
		}

		/// <summary>
		/// 获取排名前几
		/// </summary>
		/// <returns></returns>
		public int GetWorldRankingsTheFirstFew(int theFirstFewId)
		{
			// Scans the whole constant list without stopping, so if the id appears more than once
			// the last row's value wins; 0 is returned when it is absent.
			int wordRankinga = 0;
			for (int i = 0, maxCount = X_ConstantValue.Data.list.Count; i < maxCount; i++)
			{
				if (X_ConstantValue.Data.list[i].id == theFirstFewId)
				{
					// int.Parse throws if the configured text is not an integer.
					wordRankinga = int.Parse(X_ConstantValue.Data.list[i].val);
				}
			}
			return wordRankinga;
		}

		/// <summary>
		/// 获取排位等级名称
		/// </summary>
		/// <param name="divitionLevel"></param>
		/// <returns></returns>
		public string GetDivitionLevelName(int divitionLevel)
		{
			// Returns the localized rank name, or an empty string for an unknown level.
			string note = string.Empty;
			X_Rank.Data.Values value;
			if (X_Rank.Data.map.TryGetValue(divitionLevel, out value))
			{
				note = value.name_id.GetStringById();
			}
			return note;
		}

		/// <summary>
		/// 获取排位赛等级名称
		/// </summary>
		/// <param name="divitionLevel"></param>
		/// <returns></returns>
		public string GetDivitionName(int divitionLevel)
		{
			// Builds a name plus a Roman sub-level, for example a row with level 2 gives "name
			// II"; rows with level 0 show the name alone.
			string note = string.Empty;

			X_Rank.Data.Values item = GetRankData(divitionLevel);
			if (item != null)
			{
				note = item.name_id.GetStringById();
				// Levels outside 1 to 10 would add only a trailing space, since
				// Arabic2LatinNumbers returns empty for them.
				if (item.level > 0)
				{
					note = note + " " + Arabic2LatinNumbers(item.level);
				}
			}
			return note;
		}

		/// <summary>
		/// Maps 1 to 10 to Roman numerals; any other number, including 0 and negatives, gives an
		/// empty string.
		/// </summary>
		public string Arabic2LatinNumbers(int num)
		{
			string roman = string.Empty;
			switch (num)
			{
				case 1:
					roman = "I";
					break;
				case 2:
					roman = "II";
					break;
				case 3:
					roman = "III";
					break;
				case 4:
					roman = "IV";
					break;
				case 5:
					roman = "V";
					break;
				case 6:
					roman = "VI";
					break;
				case 7:
					roman = "VII";
					break;
				case 8:
					roman = "VIII";
					break;
				case 9:
					roman = "IX";
					break;
				case 10:
					roman = "X";
					break;
			}
			return roman;
        }
        /// <summary>
        /// Drops every object-to-data entry; UnLoadAllPanel calls this during teardown.
        /// </summary>
        public void ClearItem2IdData()
        {
            listObj2Id.Clear();
        }
        /// <summary>
        /// Stores one named int on a GameObject, creating the object's entry on first use and
        /// overwriting an existing name.
        /// </summary>
        public void AddObj2IdData(GameObject obj,string dataName,int data)
        {
            // Linear search by object reference; entries are never removed one by one, only all at
            // once.
            bool isInList = false;
            ItemObjToId item =null;
            for(int i =0;i<listObj2Id.Count;i++)
            {
                var node = listObj2Id[i];
                if(node!=null &&node.Obj == obj)
                {
                    item = node;
                    isInList = true;
                    break;
                }
            }
            // A new entry starts with its own dictionary holding just this pair.
            if(!isInList)
            {
                item = new ItemObjToId();
                item.Obj = obj;
                item.DicData = new XDictionary<string, int>();
                item.DicData.Add(dataName,data);
                listObj2Id.Add(item);
            }else
            {
                // An existing name is overwritten, so each object keeps at most one value per
                // name.
                var tpmDic = item.DicData;
                if(tpmDic.ContainsKey(dataName))
                {
                    tpmDic[dataName] = data;
                }
                else
                {
                    tpmDic.Add(dataName,data);
                }
            }
           
        }
        /// <summary>
        /// Returns the value stored under dataName for obj, or 0 when either is missing, so a
        /// stored 0 cannot be told apart from no entry.
        /// </summary>
        public int GetDataByObj(GameObject obj,string dataName)
        {
            // Default result for a missing object or name.
            int id = 0;;
            for(int i =0;i<listObj2Id.Count;i++)
            {
                var node = listObj2Id[i];
                if(node!=null && node.Obj ==obj && node.DicData!=null)
                {
                    if(node.DicData.ContainsKey(dataName))
                    {
                         id = node.DicData[dataName];
                         break;
                    }
                }
            }
            return id;
        }
        /// <summary>
        /// Reverse lookup: the first object, in insertion order, whose entry holds dataName equal
        /// to data; null if none.
        /// </summary>
        public GameObject GetItemObjByData(string dataName,int data)
        {
            GameObject obj = null;
            for(int i =0;i<listObj2Id.Count;i++)
            {
                var node = listObj2Id[i];
                if(node!=null &&node.DicData!=null)
                {
                    
                    if(node.DicData.ContainsKey(dataName) && node.DicData[dataName] == data)
                    {
                        obj = node.Obj;
                        break;
                    }
                }
            }
            return obj;

        }

        /// <summary>
        /// 判断英雄试用卡是否在背包里 0代表没在背包里 有道具id
        /// </summary>
        /// <param name="HeroId"></param>
        /// <returns></returns>
        public int IsHeroTrialInBag(int HeroId)
        {
            // Returns the first bag item whose config's first feature value equals HeroId, or 0;
            // the item's type is not checked here.
            int bagId = 0;
            List<PbItem> itemList = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.inventory_info.item_list;
            for (int i = 0; i < itemList.Count; i++)
            {
                var item = itemList[i];
                X_Item.Data.Values HeroItemInfo = GetItemInfoById((int)item.id);
                // features_cnt must have at least one element for every item in the bag.
                if (HeroItemInfo != null && HeroItemInfo.features_cnt[0] == HeroId)
                {
                    bagId = (int)item.id;
                    return bagId;
                }
            }
            return bagId;
        }

		/// <summary>
		/// 获取数字%
		/// </summary>
		/// <param name="num"></param>
		/// <returns></returns>
		public Sprite GetCriticalNumber(string num)
        {
		    // Sprite name is the given string, taken from the second number atlas.
		    return UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_NUMBER_2_ICON, num);
		}

		/// <summary>
		/// 获取未开放数据
		/// </summary>
		public List<int> GetUnOpenModetionList()
		{
			// Runs IsModeOpened for every function-open row and collects the mode ids that are not
			// open, in table order.
			List<int> list = new List<int>();
			List<X_FunctionOpen.Data.Values> pbModelList = X_FunctionOpen.Data.list;
			for (int i = 0; i < pbModelList.Count; i++)
			{
				X_FunctionOpen.Data.Values item = pbModelList[i];

				CheckResult result = IsModeOpened(item.mode_id);
				if (!result.isOpen)
				{
					list.Add(item.mode_id);
				}
			}
			return list;
		}

		/// <summary>
		/// 判断模式是否开放
		/// </summary>
		/// <param name="modeId"></param>
		/// <returns></returns>
		public CheckResult IsModeOpened(int modeId)
		{
			// A mode without a config row counts as open with no reason set.
			CheckResult result = new CheckResult();
			bool isCanOpenMode = true;
			result.isOpen = isCanOpenMode;
			X_FunctionOpen.Data.Values xMode;
			// Level is checked first; the hero count is only checked once the level requirement is
			// met.
			if (X_FunctionOpen.Data.map.TryGetValue(modeId, out xMode))
			{
				// Player level below the row's level closes the mode with NEED_LEVEL and the
				// required level.
				int playerCleverCurLevel = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
				if (playerCleverCurLevel < xMode.level)
				{
					result.isOpen = false;
					result.reasonType = (int)AttentionConfig.NEED_LEVEL;
					result.reasonValue = xMode.level;
				}
				else
				{
					// Only permanent heroes count toward the requirement.
					List<PbHero> heroAttentionList = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPermanentHeros();
					int heroNumber = heroAttentionList.Count;

					// condition[0] equal to 0 means no hero count requirement; otherwise the
					// player needs at least that many. Example: requirement 3 with 2 heroes is
					// closed, with 3 open.
					isCanOpenMode = xMode.condition[0] == 0 || !(heroNumber < xMode.condition[0]);
					result.isOpen = isCanOpenMode;
					// reasonType and reasonValue are set in this branch even when the mode turns
					// out open, so callers should read isOpen first.
					result.reasonType = (int)AttentionConfig.NEED_NUMBER;
					result.reasonValue = xMode.condition[0];
				}
			}
			return result;
		}

		///获取过滤的字符串
		public string GetActiveContent(string text, int maxLength)
		{
			// Null or empty input is returned as it is.
			if (string.IsNullOrEmpty(text))
			{
				return text;
			}

			// Counts UTF-8 bytes one UTF-16 char at a time and cuts before the char that would
			// pass maxLength. Example: "ab中" with maxLength 4 totals 1, 2, then 5 bytes, so "ab"
			// is returned.
			int len = 0;
			for (int i = 0; i < text.Length; i++)
			{
				// Each char is encoded on its own, so a multi-byte char is never split.
				byte[] bytes = Encoding.UTF8.GetBytes(text.Substring(i, 1));
				len += bytes.Length;
				if (len > maxLength)
				{
					return text.Substring(0, i);
				}
			}
			return text;
		}

		///获取字符计数
		public int GetCharCount(string str)
		{
			// Empty or null text counts as 0 bytes.
			if (string.IsNullOrEmpty(str))
			{
				return 0;
			}
			byte[] bytes = Encoding.UTF8.GetBytes(str);
			return bytes.Length;
		}

		///获取多语言字符数
		public int GetLocalCharCount(int maxCharCount)
		{
			// Under the CNH language the limit is halved with integer division, for example 21
			// becomes 10; other languages keep it unchanged.
			return (int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH ? maxCharCount / 2: maxCharCount ;
		}

		/// <summary>
		/// 或者聊天最大的汉字数量
		/// </summary>
		/// <returns></returns>
		public int GetMaxChatMsgCharCount()
		{
			// The limit is cached in GameConfig; 0 means not yet read, so it is loaded from
			// constant 82 on first use.
			if (GameConfig.MAX_CHAT_MSG_CHAR_COUNT == 0)
			{
				GameConfig.MAX_CHAT_MSG_CHAR_COUNT = E_ConstantValue.GetIntValue(82);
			}
			return GameConfig.MAX_CHAT_MSG_CHAR_COUNT;
		}

		#region 点击道具显示文本框的方法
		
		/// <summary>
		/// 注册长按时弹出小窗口的方法
		/// </summary>
		/// <param name="tipsParam"></param>
		public void RegistShowSamllTipHandler(StateEnum.SmallTipsPanelParam tipsParam)
		{
			// The dictionary may have been replaced through TryDispose, so it is recreated before
			// use.
			if (mListSmallTipPrams == null)
			{
				mListSmallTipPrams=new XDictionary<GameObject, StateEnum.SmallTipsPanelParam>();
			}
			// Requests without a parameter object or target GameObject are ignored.
			if (tipsParam != null && null != tipsParam.obj)
			{
				// The stored parameter is a new object built from the request, not the caller's
				// instance.
				SmallTipsPanelParam param = GetItemTipsParam(tipsParam);
				if (null == param.obj)
				{
					return;
				}

				// A non-empty literal content string wins: ContentId is cleared so the id text is
				// not used instead.
				if (!string.IsNullOrEmpty(param.ContentStr))
				{
					param.ContentId = 0;
				}

				if (null != param.obj)
				{
					// Add for a new key followed by indexer assignment, so the latest parameter
					// always replaces an earlier registration for the same object.
					if (!mListSmallTipPrams.ContainsKey(param.obj))
					{
						mListSmallTipPrams.Add(param.obj, param);	
					}

					mListSmallTipPrams[param.obj] = param;

					// Existing handlers on the object are cleared first so only the show-on-press
					// and hide-on-release pair stays attached.
					var upDownHandler = UGUIUpDownHandler.Get(param.obj);
					if (null != upDownHandler)
					{
						// RemoveAllHandler drops every pointer handler on this object, including
						// ones added elsewhere.
						upDownHandler.RemoveAllHandler();
						upDownHandler.onPointerDown += ShowItemTipsView;
						upDownHandler.onPointerUp += HideSmallTips;
					}
				}
			}
		}

		/// <summary>
		/// Unhooks every registered tip object, then empties the dictionary; used during teardown
		/// by UnLoadAllPanel.
		/// </summary>
		public void RemoveAllShowSmallTipHandler()
		{
			if (mListSmallTipPrams == null)
			{
				return;
			}
			// Iterates the dictionary's entry list; nothing is removed until the loop is done, and
			// the dictionary is cleared afterward.
			var list = mListSmallTipPrams.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				var value = list[i];
				var key = value.Key;
				if (null != key)
				{
					var upDownHandler = key.GetComponent<UGUIUpDownHandler>();
					if (null != upDownHandler)
					{
						upDownHandler.onPointerDown -= ShowItemTipsView;
						upDownHandler.onPointerUp -= HideSmallTips;
						upDownHandler.RemoveAllHandler(true);
					}

					// TryDispose is applied to each key object; the result only replaces the loop
					// variable.
					key = key.TryDispose();
				}
			}
			// The dictionary object is kept and emptied, unlike the talent and chest registries,
			// which are disposed.
			mListSmallTipPrams.Clear();
		}

		/// <summary>
		/// 移除长按是弹出小窗口的方法
		/// </summary>
		/// <param name="obj"></param>
		public void RemoveShowSamllTipHandler(GameObject obj)
		{
			// The handler is unhooked even when the object was never registered in the dictionary.
			if (null != obj && mListSmallTipPrams!=null)
			{
				if (mListSmallTipPrams.ContainsKey(obj))
				{
					mListSmallTipPrams.Remove(obj);
				}

				// GetComponent, not UGUIUpDownHandler.Get, is used here, so the object's
				// components are only looked up.
				var upDownHandler = obj.GetComponent<UGUIUpDownHandler>();
				if (null != upDownHandler)
				{
					upDownHandler.onPointerDown -= ShowItemTipsView;
					upDownHandler.onPointerUp -= HideSmallTips;
					upDownHandler.RemoveAllHandler(true);
				}
			}
		}

		/// <summary>
		/// Builds the tip data shown on press. When the id is in the item table, title and
		/// description come from the item row; otherwise the caller's text fields are copied.
		/// </summary>
		private SmallTipsPanelParam GetItemTipsParam(SmallTipsPanelParam tipsParam)
		{
			// Fields not copied in the branch taken keep their defaults; icon, frame and ShowMask
			// are copied only for known items.
			SmallTipsPanelParam param = new SmallTipsPanelParam();
			X_Item.Data.Values item;

			int id = tipsParam.ItemId;
			// Cards are items too; a card id also in the card table gets its formatted effect text
			// as ContentStr.
			if (X_Item.Data.map.TryGetValue(id, out item))
			{
				param.ContentStr = tipsParam.ContentStr;
				X_Card.Data.Values card;
				// A card's formatted text becomes ContentStr, which RegistShowSamllTipHandler then
				// prefers over the ContentId set below.
				if (item.features_type == (int)EItemType.E_ITEM_TYPE_CARD
				    && X_Card.Data.map.TryGetValue(id, out card))
				{
					param.ContentStr = Instance.GetCardDescBuyCardData(card);
				}
				param.obj = tipsParam.obj;
				param.IconSprite = tipsParam.IconSprite;
				param.FrameSprite = tipsParam.FrameSprite;
				param.TitleId = item.name;
				param.ContentId = item.description;
                param.ShowMask = tipsParam.ShowMask;
            }
			else
			{
				// Unknown item ids keep the caller's own title and content, by id or by string.
				param.obj = tipsParam.obj;
				param.ContentId = tipsParam.ContentId;
				param.ContentStr = tipsParam.ContentStr;
				param.Title = tipsParam.Title;
				param.TitleId = tipsParam.TitleId;
			}
			return param;
		}
		/// <summary>
		/// 点击弹出道具的具体信息
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		private void ShowItemTipsView(GameObject obj,PointerEventData data)
		{
			// Only registered objects show a tip; the press position is stored on the shared
			// parameter before the panel opens.
			if (mListSmallTipPrams != null && mListSmallTipPrams.ContainsKey(obj))
			{
				var param = mListSmallTipPrams[obj];
				param.ScreenPos = data.position;
				UIPanelManager.ShowSmallTipsView(param);
			}
		}

		/// <summary>
		/// 隐藏小信息提示框
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		public void HideSmallTips(GameObject obj, PointerEventData data)
		{
			// Closes the small tip panel if it is open, whichever object was released.
			BasePanel panel = UIPanelManager.GetPanel("PanelSmallTip");
			if (panel != null && panel.IsOpen())
			{
				panel.HidePanel();
			}
		}

		//天赋说明提示相关方法
		/// <summary>
		/// 注册长按时天赋说明提示相关信息
		/// </summary>
		/// <param name="tipsParam"></param>
		public void RegistShowTalentDescInfoTipHandler(TalentDescInfoTipPanelParam tipsParam)
		{
			// Recreated when null, since RemoveAllTalentDescInfoTipsHandler and Dispose replace
			// this field through TryDispose.
			if (mListTalentDescTipPrams == null)
			{
				mListTalentDescTipPrams=new XDictionary<GameObject, TalentDescInfoTipPanelParam>();
			}
			if (tipsParam != null && null != tipsParam.Obj)
			{
				// Add followed by assignment so re-registering an object replaces its earlier
				// parameter.
				if (!mListTalentDescTipPrams.ContainsKey(tipsParam.Obj))
				{
					mListTalentDescTipPrams.Add(tipsParam.Obj, tipsParam);
				}
				mListTalentDescTipPrams[tipsParam.Obj] = tipsParam;
				// Clears existing pointer handlers before attaching the talent show and hide pair.
				var upDownHandler = UGUIUpDownHandler.Get(tipsParam.Obj);
				if (null != upDownHandler)
				{
					upDownHandler.RemoveAllHandler();
					upDownHandler.onPointerDown += ShowTalentDescInfoTipsView;
					upDownHandler.onPointerUp += HideTalentDescInfoTips;
				}
			}
		}
		
		/// <summary>
		/// 点击是天赋说明提示的具体信息
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		private void ShowTalentDescInfoTipsView(GameObject obj,PointerEventData data)
		{
			// The optional CallBack runs after the press position is stored and before the talent
			// panel opens.
			if (mListTalentDescTipPrams != null && mListTalentDescTipPrams.ContainsKey(obj))
			{
				var param = mListTalentDescTipPrams[obj];
				if (param != null)
				{
					param.ScreenPos = data.position;
					// CallBack may prepare data the panel reads, since the panel is shown after
					// it.
					if (param.CallBack != null)
					{
						param.CallBack();
					}
				}
				// The panel is opened for every registered object, whatever its parameter holds.
				UIPanelManager.ShowTalentTipsView(param);
			}
		}

		/// <summary>
		/// 隐藏天赋说明提示框
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		private void HideTalentDescInfoTips(GameObject obj,PointerEventData data)
		{
			// Release closes the talent panel if it is open.
			BasePanel panel = UIPanelManager.GetPanel("PanelTalentDescInfo");
			if (panel != null && panel.IsOpen())
			{
				panel.HidePanel();
			}
		}

		/// <summary>
		/// 移除长按是弹出天赋说明信息提示框
		/// </summary>
		/// <param name="obj"></param>
		public void RemoveShowTalentDescInfo(GameObject obj)
		{
			// Null object or missing dictionary: nothing to remove.
			if (null == obj || mListTalentDescTipPrams==null)
			{
				return;
			}
			if (mListTalentDescTipPrams.ContainsKey(obj))
			{
				mListTalentDescTipPrams.Remove(obj);
			}
			// Unsubscribes only this class's two handlers, leaving any others on the object in
			// place.
			var upDownHandler = UGUIUpDownHandler.Get(obj);
			if (null != upDownHandler)
			{
				upDownHandler.onPointerDown -= ShowTalentDescInfoTipsView;
				upDownHandler.onPointerUp -= HideTalentDescInfoTips;
			}
		}

		/// <summary>
		/// Unhooks every registered talent object, then disposes the dictionary itself; a later
		/// registration recreates it.
		/// </summary>
		public void RemoveAllTalentDescInfoTipsHandler()
		{
			if (mListTalentDescTipPrams == null)
			{
				return;
			}
			var list = mListTalentDescTipPrams.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				var value = list[i];
				var key = value.Key;
				if (null != key)
				{
					var upDownHandler = UGUIUpDownHandler.Get(key);
					if (null != upDownHandler)
					{
						upDownHandler.onPointerDown -= ShowTalentDescInfoTipsView;
						upDownHandler.onPointerUp -= HideTalentDescInfoTips;
						upDownHandler.RemoveAllHandler(true);
					}
				}
			}
			// The field is replaced with TryDispose's result, which is why registration checks for
			// null.
			mListTalentDescTipPrams = mListTalentDescTipPrams.TryDispose();
		}

		/// <summary>
		/// 点击显示宝箱内部信息方法
		/// </summary>
		/// <param name="tipsParam"></param>
		public void RegistShowChestDescInfoTipHandler(ChestTipsParam tipsParam)
		{
			// Recreated on demand for the same reason as the talent registry.
			if (mListChestDescTipPrams == null)
			{
				mListChestDescTipPrams=new XDictionary<GameObject, ChestTipsParam>();
			}
			if (tipsParam != null && null != tipsParam.Obj)
			{
				// Fills the reward list from the activity row; when the chest id is not an
				// activity the parameter is stored as it is.
				X_Activity.Data.Values xActivity;
				if (X_Activity.Data.map.TryGetValue(tipsParam.ChestId, out xActivity))
				{
					tipsParam.ChestNameId = xActivity.name;
					X_Item.Data.Values itemValuse;
					for (int i = 0; i < xActivity.reward_id.Length; i++)
					{
						// reward_id and reward_number are parallel arrays; a non-positive id is
						// skipped, so its count is not used.
						int rewardId = xActivity.reward_id[i];
						if (rewardId > 0)
						{
							ChestContentItems newItem = new ChestContentItems();
							newItem.ItemId = rewardId;
							// Icon, chest flag and description are left at defaults when the
							// reward id is not in the item table.
							newItem.ItemCount = xActivity.reward_number[i];
							if (X_Item.Data.map.TryGetValue(rewardId, out itemValuse))
							{
								newItem.ItemIcon = itemValuse.icon;
								newItem.isChest = itemValuse.type == (int)EItemType.E_ITEM_TYPE_CHEST ? true : false;
								newItem.DescNoteId = itemValuse.description;
							}
							// Items are appended, never replaced, so registering the same
							// parameter object again adds the rewards a second time.
							if (null == tipsParam.Items)
							{
								tipsParam.Items = new List<ChestContentItems>();
							}
							tipsParam.Items.Add(newItem);
						}
					}
				}
				// Add then assignment keeps the latest parameter for the object.
				if (!mListChestDescTipPrams.ContainsKey(tipsParam.Obj))
				{
					mListChestDescTipPrams.Add(tipsParam.Obj, tipsParam);
				}
				mListChestDescTipPrams[tipsParam.Obj] = tipsParam;
				
				// Uses a press handler rather than the up/down handler the other registries use.
				var pressHandler = UGUIPressHandler.Get(tipsParam.Obj);
				if (null != pressHandler)
				{
					pressHandler.EffectiveTime = 0;
					pressHandler.onPress += ShowChestDescInfoTipsView;
					pressHandler.onPressUp += HideChestDescInfoTipsView;
				}
			}
		}

		/// <summary>
		/// 弹出显示宝箱具体内容的方法
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		private void ShowChestDescInfoTipsView(GameObject obj, PointerEventData data)
		{
			// Stores the press position on the shared parameter and opens the chest panel for
			// registered objects only.
			if (mListChestDescTipPrams != null && mListChestDescTipPrams.ContainsKey(obj))
			{
				ChestTipsParam param = mListChestDescTipPrams[obj];
				param.ScreenPos = data.position;
				UIPanelManager.ShowChestTipsView(param);
			}
		}
		
		/// <summary>
		/// 隐藏显示宝箱内容的方法
		/// </summary>
		/// <param name="obj"></param>
		/// <param name="data"></param>
		private void HideChestDescInfoTipsView(GameObject obj,PointerEventData data)
		{
			// Release closes the chest panel if it is open.
			BasePanel panel = UIPanelManager.GetPanel("PanelChestTips");
			if (panel != null && panel.IsOpen())
			{
				panel.HidePanel();
			}
		}

		/// <summary>
		/// 移除注册显示宝箱具体内容的方法
		/// </summary>
		/// <param name="obj"></param>
		public void RemoveShowChestDescInfoTipHandler(GameObject obj)
		{
			// Nothing to do when the registry has been disposed.
			if (mListChestDescTipPrams == null)
			{
				return;
			}
			if (null != obj && mListChestDescTipPrams.ContainsKey(obj))
			{
				// The up/down handler on the object then has all of its handlers removed.
				mListChestDescTipPrams.Remove(obj);
				var clickHandler = UGUIUpDownHandler.Get(obj);
				clickHandler.RemoveAllHandler(true);
			}
		}

		/// <summary>
		/// Clears handlers on every registered object through their click handler, then disposes
		/// the dictionary.
		/// </summary>
		public void RemoveAllRegistedShowChestDescInfoHandler()
		{
			if (mListChestDescTipPrams == null)
			{
				return;
			}
			var list = mListChestDescTipPrams.GetList();
			for (int i = 0; i < list.Count; i++)
			{
				var value = list[i];
				var key = value.Key;
				if (null != key)
				{
					// UGUIClickHandler.Get is used for each key here.
					var clickHandler = UGUIClickHandler.Get(key);
					if (null != clickHandler)
					{
						clickHandler.RemoveAllHandler(true);
					}
				}
			}
			// Replaced by TryDispose's result; RegistShowChestDescInfoTipHandler recreates it when
			// null.
			mListChestDescTipPrams = mListChestDescTipPrams.TryDispose();
		}

		#endregion

		#region 角色展示界面相关

		/// <summary>
		/// 获取角色展示界面的照相机信息
		/// </summary>
		/// <param name="heroName"></param>
		/// <param name="pointName"></param>
		/// <returns></returns>
		public CameraForShowModePosInfo GetShowModeCameraPos(string heroName, string pointName)
		{
			// Null when either name is empty, global data is missing, or no camera entry exists.
			DataGlobal dataGlobal = SimpleSingleton<DataManager>.Instance.GlobalData;
			if (!string.IsNullOrEmpty(heroName) && !string.IsNullOrEmpty(pointName) && dataGlobal != null)
			{
				// Camera positions are grouped under "ModelShowCameraPos_" plus the hero name,
				// then looked up by point name.
				string key = "ModelShowCameraPos_" + heroName;
				if (dataGlobal.DicHeroShowModeCamerPos.ContainsKey(key))
				{
					Dictionary<string, StateEnum.CameraForShowModePosInfo> valueDic = dataGlobal.DicHeroShowModeCamerPos[key];
					if (valueDic != null && valueDic.ContainsKey(pointName))
					{
						CameraForShowModePosInfo item = valueDic[pointName];
						return item;
					}
				}
			}
			
			return null;
		}

		#endregion
		
        /// <summary>
        /// 战斗荣耀界面 内容小图标
        /// </summary>
        /// <param name="rank"></param>
        /// <param name="type"></param>
        /// <returns></returns>
       
        public Sprite GetBattleHonorSpriteByRank(int rank,int type)
        {
            // Holds the instance in a local.
            UIGlobalFunction ss = Instance;
            string spriteName = string.Empty; 
            // Maps the stat type to a sprite base name; an unlisted type leaves it empty.
            switch(type)
            {
                case PanelBattleResultRankLogic.DataType.KILL_NUM:
                spriteName = "kills";
                break;
                case PanelBattleResultRankLogic.DataType.DIED_NUM:
                spriteName = "death";
                break;
                case PanelBattleResultRankLogic.DataType.HEALING_COEFF:
                spriteName = "healing";
                break;
                case PanelBattleResultRankLogic.DataType.BEAR_HIT:
                spriteName = "abs";
                break;
                case PanelBattleResultRankLogic.DataType.HIT_COEFF:
                spriteName = "damage";
                break;
            }
            // With an empty name no suffix is added and the lookup below returns null.
            if(!ExtensionMethods.IsNullOrEmpty (spriteName))
            {
                // Ranks 0 to 2 get suffixes 1 to 3 and every lower rank shares suffix 4. Example:
                // kills at rank 0 gives "kills1", at rank 7 "kills4".
                if(rank<3)
                {
                    spriteName = spriteName + (rank + 1);
                }
                else
                {
                    spriteName = spriteName + 4;
                }
            }
            return GetIconByPathAndName(UIPanelPrefabPathConfig.UI_PERSONALRESULT_ICON, spriteName);
        }
        /// <summary>
        /// Resizes the image so it fills the space between its edge and the title, leaving offsetX
        /// of gap.
        /// </summary>
        public void SetTitleIconSize(Text title,Transform img,float offsetX = 40)
        {
            if(null == title || null == img)
            {
                return;
            }
            RectTransform recImg =img as RectTransform;
            RectTransform recTitle = title.transform as RectTransform;
            Vector3 imgPos = recImg.anchoredPosition;
            Vector3 titlePos = recTitle.anchoredPosition;
            // Width is the title's distance from the anchor minus the title's preferred width and
            // the offset. Example: x = -300, preferred 200, offset 40 gives 60. Height is kept.
            float width = (Mathf.Abs(titlePos.x) -title.preferredWidth-offsetX);
            float height = recImg.sizeDelta.y;
            recImg.sizeDelta = new Vector2(width, height);
        }

		/// <summary>
		/// 使用一次物品
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="cnt"></param>
		/// <param name="callBack"></param>
		public bool UseItem(int itemId,int cnt,Action<int,int> callBack = null)
		{
			// A count of 0 is rejected before any lookup.
			if (cnt == 0)
			{
				return false;
			}
			X_Item.Data.Values value;
			// An id missing from the item table does nothing but still returns true.
			if (X_Item.Data.map.TryGetValue(itemId, out value))
			{
				//检测玩家等级
				int lvl = mPlayerInfo.GetPlayerCurLevel();
				// Below the item's level limit only a warning is shown; the method still returns
				// true.
				if (value.limit_lv > lvl)
				{
					string txt = 30218.GetStringById(new[] { value.limit_lv.ToString() });
					ShowWarningNote(txt);
				}
				else if (itemId == (int)ESpecialItemID.ITEM_ID_SMALL_SPEAKER)
				{
					// The small speaker item opens chat on channel 2 instead of sending a use
					// request.
					PanelEvents.notifier.DispatchCmdInt("PANEL_OPEN_MAIN_CHAT", 2);
				}
				else if (itemId == (int)ESpecialItemID.ITEM_ID_BIG_SPEAKER)
				{
					// The big speaker item opens chat on the ALL channel.
					PanelEvents.notifier.DispatchCmdInt("PANEL_OPEN_MAIN_CHAT", (int)ColorConfigExt.CHANNEL_TYPE.ALL);
				}
				else
				{
					// Hero, skin and their trial variants go through UseHeroOrSkin, which may ask
					// for confirmation first.
					if (X_Item.Data.map.TryGetValue(itemId, out value))
					{
						//如果是英雄卡或者是皮肤卡
						if (value.features_type == (int)EItemType.E_ITEM_TYPE_HERO
						    || value.features_type == (int)EItemType.E_ITEM_TYPE_SKIN
						    || value.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_HERO
						    || value.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_SKIN)
						{
							return UseHeroOrSkin(itemId, value, cnt);
						}
					}

                    //值兑换情景
                    if (cnt > 1 && X_Item.Data.map.TryGetValue(itemId, out value) && value.features_type != (int)EItemType.EIT_TYPE_SCORE_EXCHANGE_ITEM && callBack != null)
                    {
                        // Using more than one of a normal item with a callback hands the choice
                        // back to the caller, passing 1 and the item id, instead of sending a
                        // request here.
                        callBack(1, itemId);
                    }
                    else if (X_Item.Data.map.TryGetValue(itemId, out value) && value.features_type == (int)EItemType.EIT_TYPE_SCORE_EXCHANGE_ITEM)
                    {
                        // Score exchange items are sent straight away with the full count.
                        SendUseItemReq(itemId, cnt);
                    }
                    else
                    {
                        SendUseItemReq(itemId, cnt);
                    }
                }
			}
			// True means the item was handled here or passed on, not that the server accepted it.
			return true;
		}
		/// <summary>
		/// 发送使用物品请求
		/// </summary>
		/// <param name="item_id"></param>
		/// <param name="cnt"></param>
		public void SendUseItemReq(int item_id, int cnt)
		{
			// Builds the inventory-use request and sends it with its expected response command;
			// the answer is handled elsewhere.
			InventoryUseReq request = new InventoryUseReq();
			request.item_id = (uint)item_id;
			request.item_count = cnt;
			NetworkManagerSend.Instance.SendCmd(E_NetZoneCmd.INVENTORY_USE_REQ, E_NetZoneCmd.INVENTORY_USE_RSP, request);
		}

		/// <summary>
		/// 警示窗口
		/// </summary>
		/// <param name="note"></param>
		/// <param name="callBack"></param>
		public void ShowWarningNote(string note,Action callBack=null)
		{
			// Shows a text-only tip panel; the optional callback is attached after the panel is
			// created.
			var panel=UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams
			{
				PanelType=PanelTipsWithBtn.TipWithBtnPanelType.TEXT_NOTE_TYPE,
				NoteContent = note,
			});
			// Assigning null clears any callback left from an earlier use of the panel.
			panel.BtnCallback=callBack;
		}

		/// <summary>
		/// 具体的使用物品需求判断
		/// </summary>
		/// <param name="itemId"></param>
		/// <param name="ItemData"></param>
		/// <param name="cnt"></param>
		/// <returns></returns>
		private bool UseHeroOrSkin(int itemId, X_Item.Data.Values ItemData, int cnt)
		{
			// Resolves the hero behind the card: hero cards and skin cards use the first feature
			// value, trial cards use their own id.
			int HeroId = 0;
			if (ItemData.features_type == (int)EItemType.E_ITEM_TYPE_HERO)
			{//使用英雄卡
				HeroId = ItemData.features_cnt[0];
			}
			else if (ItemData.features_type == (int)EItemType.E_ITEM_TYPE_SKIN)
			{//使用皮肤卡
				int skinId = ItemData.features_cnt[0];
				X_Skin.Data.Values item;
				if (X_Skin.Data.map.TryGetValue(skinId, out item))
				{
					HeroId = item.heroId;
				}
			}
			else if (ItemData.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_SKIN)
			{
				X_Skin.Data.Values item;
				// Trial skins are looked up in the skin table by the item id itself, and the skin
				// row gives the hero.
				if (X_Skin.Data.map.TryGetValue(ItemData.id, out item))
				{
					HeroId = item.heroId;
				}
			}
			else if(ItemData.features_type== (int)EItemType.E_ITEM_TYPE_TRAIL_HERO)
            {
				// A trial hero card's item id is used as the hero id.
				HeroId = ItemData.id;
			}

			// Fails with a tip when the hero or card is not open in the current period; see
			// IsTrialCardEffective.
			if (!IsTrialCardEffective(itemId,HeroId))
			{
				return false;
			}
			if (ItemData.features_type == (int)EItemType.E_ITEM_TYPE_HERO)
            {
				// An already owned hero warns first, showing price times count, and only sends the
				// request from the confirm button.
				if (mPlayerInfo.IsHeroGet((uint)HeroId))
				{
					string note = 30207.GetStringById();
					// The localized text is formatted with price times count.
					note = string.Format(note, ItemData.price * cnt);
					Instance.ShowWarningNote(note,()=> {
						SendUseItemReq(itemId, cnt);
					});
				}
				else if (mPlayerInfo.IsTrailHero((uint)HeroId))
				{
					// A hero held only on trial gets a different confirmation, also sending on
					// confirm.
					string note = 30221.GetStringById();
					Instance.ShowWarningNote(note, () =>
					{
						SendUseItemReq(itemId, cnt);
					});
				}
				else
				{
					// A hero not held at all shows the trial tip, whose button sends a use request
					// for one item.
					ShowTrailHeroTip(HeroId, itemId);
				}
			}
			else if (ItemData.features_type == (int)EItemType.E_ITEM_TYPE_SKIN)
			{
				// A skin card needs the hero owned or on trial; otherwise only a warning appears.
				if (!CanUseTrialSkinCard((uint)HeroId))
				{
					string str = 30215.GetStringById();
					Instance.ShowWarningNote(str);
				}
				else
				{
					int skinId = ItemData.features_cnt[0];
					// An owned skin warns with price times count before sending; a trial skin gets
					// its own confirmation.
					if (mPlayerInfo.IsSkinGet((uint)HeroId, (uint)skinId))
					{
						string str = 30222.GetStringById();
						str = string.Format(str, ItemData.price * cnt);
						Instance.ShowWarningNote(str, () =>
						{
							SendUseItemReq(itemId, cnt);
						});
					}
					else if (mPlayerInfo.IsTrailSkin((uint)HeroId, skinId))
					{
						string str = 30223.GetStringById();
						Instance.ShowWarningNote(str, () =>
						{
							SendUseItemReq(itemId, cnt);
						});
					}
					else
					{
						// Neither owned nor on trial: shows the trial skin tip for the skin id in
						// features_cnt[0].
						ShowTrailSkinTip(ItemData.features_cnt[0], itemId);
					}
				}
            }
			// Returns true for every path after the open-period check, including the ones waiting
			// for confirmation.
			return true;
		}

		/// <summary>
		/// 能否使用试用皮肤卡
		/// </summary>
		/// <returns></returns>
		private bool CanUseTrialSkinCard(uint heroId)
		{
			// Allowed only when the hero is owned or on trial; a null player info refuses.
			if (mPlayerInfo != null)
			{
				if (mPlayerInfo.IsHeroGet((uint)heroId) || mPlayerInfo.IsTrialHero((uint)heroId))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 试用英雄提示
		/// </summary>
		/// <param name="heroId"></param>
		/// <param name="itemID"></param>
		private void ShowTrailHeroTip(int heroId, int itemID)
		{
			// Fills the hero's localized name into localized template 6536 and shows the use
			// panel.
			string note = 6536.GetStringById();
			X_Hero.Data.Values pValues = Instance.GetHeroConfigurationDataById(heroId);
			note = string.Format(note, ((int)pValues.hero_name_e).GetStringById());
			ShowTipsPanel(note, itemID);
		}

		/// <summary>
		/// 显示使用试用道具提示
		/// </summary>
		/// <param name="content"></param>
		/// <param name="itemID"></param>
		private void ShowTipsPanel(string content, int itemID)
		{
			// The panel's button text is localized string 43.
			PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams
			{
				PanelType = PanelTipsWithBtn.TipWithBtnPanelType.TEXT_NOTE_TYPE,
				BtnTips = 43.GetStringById(),
				NoteContent = content,
			});
			// The confirm button always sends a use request for exactly one item.
			panel.BtnCallback = () =>
			{
				SendUseItemReq(itemID, 1);
			};
		}

		/// <summary>
		/// 当前时间，试用道具、目标、对应商城物品在配置时间内有效
		/// </summary>
		/// <returns></returns>
		private bool IsTrialCardEffective(int itemId, int heroId)
		{
			// Three checks in order: hero opened for the player, hero open as a target, card open
			// in the mall period; each failure shows the same localized text and stops.
			if (!mPlayerInfo.IsHeroOpened((uint)heroId))
			{
				string str = 100001.GetStringById();
				UIPanelManager.ShowTipsWithText(str);
				return false;
			}

			// Open checks take a type and id pair, here the hero item type with the hero id.
			IntXY targetData = new IntXY((int)EItemType.E_ITEM_TYPE_HERO, heroId);
			if (!FuncOpenUtils.IsOpen(targetData))
			{
				string str = 100001.GetStringById();
				UIPanelManager.ShowTipsWithText(str);
				return false;
			}

			// The card item itself is checked under the card-time type.
			IntXY mallData = new IntXY((int)EItemType.EIT_TYPE_CARD_TIME,itemId);
			if (!FuncOpenUtils.IsOpen(mallData))
			{
				string str = 100001.GetStringById();
				UIPanelManager.ShowTipsWithText(str);
				return false;
			}

			return true;
		}
		/// <summary>
		/// 显示皮肤试用的提示
		/// </summary>
		/// <param name="skinId"></param>
		/// <param name="itemID"></param>
		private void ShowTrailSkinTip(int skinId, int itemID)
		{
			// Shares template 6536 with the hero tip, filled with the skin's localized name.
			string note = 6536.GetStringById();
			X_Skin.Data.Values SkinValue = Instance.GetSkinInfoById(skinId);
			string skinName = ((int)SkinValue.name).GetStringById();
			note = string.Format(note, skinName);
			ShowTipsPanel(note, itemID);
		}

		/// <summary>
		/// 打开指定功能面板，一个工具 判断条件和开启
		/// </summary>
		/// <param name="modelId"></param>
		/// <param name="callBackForOpened"></param>
		/// <param name="param"></param>
		/// <param name="intParam"></param>
		/// <returns></returns>
		public bool OpenModelByCheckCondition(int modelId, Action callBackForOpened = null,
			object param = null, int intParam = int.MinValue)
		{
			// The optional callback runs before the panel opens, and only when the function is
			// open.
			bool isOpen = FuncOpenUtils.IsFunctionOpen(modelId);
			if (isOpen)
			{
				if (callBackForOpened != null)
				{
					callBackForOpened();
				}
				// int.MinValue means no int parameter, so the object parameter overload is used
				// instead.
				if (intParam != int.MinValue)
				{
					UIPanelManager.OpenPanelByID(modelId, intParam);
				}
				else
				{
					UIPanelManager.OpenPanelByID(modelId, param, (Func<bool>)null);
				}
				
			}
			return isOpen;
		}

		/// <summary>
		/// 设置UI的点击事件，当界面显示动画时禁用点击事件
		/// </summary>
		/// <param name="panelName"></param>
		/// <param name="receive"></param>
		public void SetPanelReceiveClickEvent(string panelName, bool receive = true)
		{
			// Enables or disables the panel's GraphicRaycaster; a panel without one, or not
			// created, is left alone.
			BasePanel panel = UIPanelManager.GetPanel(panelName);
			if (panel != null)
			{
				GameObject go = panel.GetGameObject();
				GraphicRaycaster rayCast = go.GetComponent<GraphicRaycaster>();
				if(null != rayCast)
				{
					// A disabled raycaster stops the panel's graphics from receiving pointer hits.
					rayCast.enabled = receive;
				}
			}
		}

		/// <summary>
		/// 主界面展示图
		/// </summary>
		public Sprite GetMainViewModelSprite()
		{
			// Fixed resource and sprite name.
			string spritePath = "UI/MainView/main_screen_image";
		    return UIGlobalFunction.Instance.GetSpriteByName(spritePath, "main_screen_image"); 

        }

		/// <summary>
		/// 从热更新目录下加载贴图
		/// </summary>
		/// <param name="img"></param>
		/// <param name="path"></param>
		public void LoadHotterTexture(RawImage img, string path)
		{
			// Null image or empty path leaves the image unchanged.
			if (null == img || string.IsNullOrEmpty(path))
			{
				return; 
			}

			var assets = SimpleSingleton<ResManager>.Instance.Load(path, false);
			if (assets != null && assets.mMainAsset != null)
			{
				// Instantiate produces a new texture object on each call, which the image then
				// holds.
				var texture = UnityEngine.Object.Instantiate(assets.mMainAsset) as Texture;

				img.texture = texture;
			}
		}

        /// <summary>
        /// 战卡battlecard
        /// </summary>
        /// <param name="icon">评级</param>
        /// <returns></returns>
        public Sprite BattleCardIcon(string icon)
        {
            // Path template formatted with the rating; the rating is also the sprite name.
            string spritePath = UIPanelPrefabPathConfig.UI_BATTLECARD_ICON;
            spritePath = string.Format(spritePath,icon) ;
            return UIGlobalFunction.Instance.GetSpriteByName(spritePath, icon);
        }

		/// <summary>
		/// 获取好友和平台好友信息
		/// </summary>
		public void ReqFriendDetailData(bool IncludePlatFrineds=false)
		{
			// Sends up to two requests: one for in-game friends with is_account_friend true, and
			// one for platform friends with it false when asked.
			InfoRoleIconInfoMGetReq req = new InfoRoleIconInfoMGetReq();
			var socialInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleSocialInfo;
			//获取好友信息

			if (null != socialInfo && null != socialInfo.friend_list && socialInfo.friend_list.Count > 0)
			{
				var friends = socialInfo.friend_list;

				for (int i = 0; i < friends.Count; i++)
				{
					PbSocialFriend friend = friends[i];
					if (null != friend)
					{
						// Null friend entries are skipped; with no ids left no request is sent.
						req.uid_list.Add(friend.uid);
					}
				}

				if (req.uid_list.Count > 0)
				{
					// Set to true for the in-game friend request.
					req.is_account_friend = true;
					SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req);
				}
			}

			//获取平台好友信息
			if (IncludePlatFrineds)
			{
				// A separate request object, so the two uid lists never mix.
				var req2 = new InfoRoleIconInfoMGetReq();
				req2.is_account_friend = false;
				var platFreinds = SimpleSingleton<DataManager>.Instance.PlayerInfo.RolePlatInfo;
				for (int i = 0, count =platFreinds.Count; i < count; i++)
				{
					AccountFriendInfo info= platFreinds[i];
					if (null != info)
					{
						req2.uid_list.Add(info.uid);
					}
				}

				if (req2.uid_list.Count > 0)
				{
					req2.is_account_friend = false;
					SimpleSingleton<NetworkManager>.Instance.SendCmd(E_NetZoneCmd.INFO_ROLE_ICON_INFO_MGET_REQ, req2);
				}
			}
		}

		/// <summary>
		/// 获取当前地图名称
		/// </summary>
		/// <returns></returns>
		public string GetCurMapName(int gameModeId)
		{
			// Scans every mode row without stopping, so when several rows share the game mode the
			// last row's map name is used.
			var modeValues = X_Mode.Data.list;
			var mapName = string.Empty;
			for (int i = 0,listCnt=modeValues.Count; i < listCnt; i++)
			{
				var value = modeValues[i];
				if (value.Mode == gameModeId)
				{
					mapName = value.map_name.GetStringById();
				}
			}
			return mapName;
		}

		/// <summary>
		/// 根据道具丢掉充值配置表中的数据
		/// </summary>
		/// <param name="itemId"></param>
		/// <returns></returns>
		public X_Recharge.Data.Values GetRechargeDataByItem(int itemId)
		{
			// Returns the first recharge row of type 2 whose param equals the item id, or null.
			var list = X_Recharge.Data.list;
			for (int i = 0; i < list.Count; i++)
			{
				var item = list[i];
				if (item.type == 2 && item.param == itemId)
				{
					return item;
				}
			}

			return null;
		}

		public X_Recharge.Data.Values GetRechargeDataByID(int id)
		{
			X_Recharge.Data.Values values;
			X_Recharge.Data.map.TryGetValue(id, out values);
			return values;
		}

		public X_Recharge.Data.Values GetRechargeDataByProductID(string productId)
		{
			// Returns the first recharge row whose product id field equals productId, or null.
			var list = X_Recharge.Data.list;
			for (int i = 0, count = list.Count; i < count; i++)
			{
				var item = list[i];
				string itemId = string.Empty;
				itemId =  item.google_product_id;
				if (itemId == productId)
				{
					return item;
				}
			}
			return null;
		}

		#region 技能相关
		/// <summary>
		/// 根据技能id获取技能icon
		/// </summary>
		/// <param name="HeroId"></param>
		/// <param name="id"></param>
		/// <returns></returns>
		public Sprite GetSkillSpriteByID(int HeroId,int id)
		{
			// Looks up the skill row for its icon name, then loads it from the hero's skill icon
			// resource.
			return GetSkillSprite(HeroId,id);
		}
		/// <summary>
		/// 根据技能名获取技能icon
		/// </summary>
		/// <param name="skillName"></param>
		/// <returns></returns>
		public Sprite GetSkillSpriteByName(int HeroId,string skillName)
		{
			return GetSkillSprite(HeroId, skillName);
		}
		/// <summary>
		/// The skill icon path template is filled with the hero id; the sprite is picked by name.
		/// </summary>
		private Sprite GetSkillSprite(int HeroId,string name)
		{
			string resPath = string.Format(UIPanelPrefabPathConfig.UI_SKILL_ICON_RES,HeroId);
			Sprite iconSprit = UIGlobalFunction.Instance.GetSpriteByName(resPath, name);
			return iconSprit;
		}
		/// <summary>
		/// Unknown skill ids return null without loading anything.
		/// </summary>
		private Sprite GetSkillSprite(int heroId,int id)
		{
			X_Skill.Data.Values value;
			if (X_Skill.Data.map.TryGetValue(id, out value))
			{
				return GetSkillSprite(heroId,value.icon);
			}
			return null;
		}

        #endregion

		#region 英雄相关

		/// <summary>
		/// 根据id获取英雄数据
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public X_Hero.Data.Values GetHeroConfigurationDataById(int id)
		{
			// Null for an unknown hero id.
			X_Hero.Data.Values value = null;
			if (X_Hero.Data.map.TryGetValue(id, out value))
			{
				return value;
			}

			return null;
		}

		/// <summary>
		/// 根据iconId返回卡片图标
		/// </summary>
		/// <param name="iconName"></param>
		/// <returns></returns>
		public Sprite GetCardIconByName(string iconName, int index = 0)
		{
			// Path from the icon name; the sprite is "{icon}_{index}", for example "card_0" for
			// index 0.
			string resPath = string.Format(UIPanelPrefabPathConfig.UI_CARD_ICON_PATH,iconName);
			string indexVal = string.Format("{0}_{1}", iconName, index.ToString());
			Sprite iconSprit = UIGlobalFunction.Instance.GetSpriteByName(resPath, indexVal);
			return iconSprit;
		}
        
		/// <summary>
		/// 设置大厅战卡描述信息
		/// </summary>
		/// <param name="data"></param>
		/// <param name="DescInfoText"></param>
		public void SetCardDescriptionNote(X_Card.Data.Values data,Text DescInfoText,float objScale = 1)
		{
			// Null data or text leaves the label unchanged.
			if (data == null || null == DescInfoText)
			{
				return;
			}
			
			string desc = GetCardDescBuyCardData(data);
			int len = desc.Length;
			// Descriptions shorter than 90 chars use size 27, longer ones 25; the size is then
			// divided by objScale. Example: 50 chars at scale 0.5 gives 54.
			int defaultFontSize = 25;
			//全部英文小于90
			//全部中文大于30 < 90
			//混合 < 70
			if (len < 90)
			{
				defaultFontSize = 27;
			}

			// The cast truncates, so 25 / 0.6 = 41.67 becomes 41.
			defaultFontSize = (int)(defaultFontSize / objScale);
			DescInfoText.fontSize = defaultFontSize;
            DescInfoText.SetText(desc);
		}

		/// <summary>
		/// 通过战卡id获取名字
		/// </summary>
		/// <param name="cardId"></param>
		/// <returns></returns>
		public int GetCardTitleByItem(int cardId)
		{
			// Returns the item's name string id, or 0 when the card is not an item.
			X_Item.Data.Values item;
			if (X_Item.Data.map.TryGetValue(cardId, out item))
			{
                return item.name;
			}
			return 0;
		}

		/// <summary>
		/// 通过战卡id获取描述
		/// </summary>
		/// <param name="cardId"></param>
		/// <returns></returns>
		public int GetCardDescByItem(int cardId)
		{
			// Returns the description string id, or 0.
			X_Item.Data.Values item;
			if (X_Item.Data.map.TryGetValue(cardId, out item))
			{
                return item.description;
            }
			return 0;
		}

		/// <summary>
		/// 根据战卡配置表信息格式化战卡文本
		/// </summary>
		/// <param name="card"></param>
		public string GetCardDescBuyCardData(X_Card.Data.Values card)
		{
			// Fills the card's description template with its four effect values from the ORIGIN,
			// RUNE, ADD and LEVEL effect slots.
			if (card == null)
			{
				return string.Empty;
			}

			// Localized text for the card's item description, used as the format string.
			string desc = GetCardDescByItem(card.id).GetStringById();
			// Times 100 and then divided by 100 gives the same value, which is rounded to a whole
			// number with Mathf.Round; for example 12.6 becomes 13.
			var f1 = CardUtil.GetCardEffect(card.card_effect_id[(int)ECardValueIndex.ORIGIN], 1);
			f1 *= 100;
			f1 = Fix.ToFix(Mathf.Round((float)(f1 / 100)));

			var f2 = CardUtil.GetCardEffect(card.card_effect_id[(int)ECardValueIndex.RUNE], 1);
			f2 *= 100;
			f2 = Fix.ToFix(Mathf.Round((float)(f2 / 100)));

			var f3 = CardUtil.GetCardEffect(card.card_effect_id[(int)ECardValueIndex.ADD], 1);
			f3 *= 100;
			f3 = Fix.ToFix(Mathf.Round((float)(f3 / 100)));

			var f4 = CardUtil.GetCardEffect(card.card_effect_id[(int)ECardValueIndex.LEVEL], 1);
			f4 *= 100;
			f4 = Fix.ToFix(Mathf.Round((float)(f4 / 100)));

			// Placeholders {0} to {3} in the text receive the four rounded values.
			desc = string.Format(desc, (float)f1, (float)f2, (float)f3, (float)f4);

			return desc;

		}

		/// <summary>
		/// 获取单局游戏（PVP）的卡描述文本， seat是自己
		/// </summary>
		/// <param name="sid">战卡id</param>
		public string GetCardDiscriptionContent(long sid)
		{
			// Only a positive seat id is looked up; otherwise an empty string.
			string note=string.Empty;
			if (sid>0)
			{
				// Only the first card the seat has equipped is described.
				List<uint> cardIdList = SimpleSingleton<DataManager>.Instance.mFightListInfo.GetCurGettedOnCards((uint)sid);
				if (cardIdList.Count<1)
				{
					return note;
				}

				X_Card.Data.Values values;
				// An id not in the card table leaves the text empty.
				if (X_Card.Data.map.TryGetValue((int)cardIdList[0], out values))
				{
					note=GetCardDescBuyCardData(values);
				}
			}
			return note;
		}

		/// <summary>
		/// 根据英雄id获取头像版图
		/// </summary>
		/// <param name="heroId"></param>
		/// <param name="skinId"></param>
		/// <returns></returns>
		public Sprite GetHeroHeadIconByID(uint heroId,int skinId = 0)
		{
			// A non-zero skin id found in the item table uses that item's icon, falling back to
			// the hero's default icon when it loads nothing.
			Sprite resSprite = null;
			//弃用皮肤卡
			if ( skinId!=0 && X_Item.Data.map.ContainsKey(skinId))
			{
				// GetIconByItemId picks the icon loader from the item's type.
				resSprite =Instance.GetIconByItemId(skinId);
				if (null == resSprite)
				{
					resSprite = GetDefalutSkinSprite((int)heroId);
				}
			}
			else
			{
				resSprite = GetDefalutSkinSprite((int)heroId);
			}
			return resSprite;

		}
		/// <summary>
		/// 获取默认皮肤
		/// </summary>
		/// <param name="heroId"></param>
		/// <returns></returns>
		private Sprite GetDefalutSkinSprite(int heroId)
		{
			// Uses the icon name in the hero's config row; unknown heroes give null.
			Sprite resSprite=null;
			X_Hero.Data.Values heroValues;
			if (X_Hero.Data.map.TryGetValue(heroId, out heroValues))
			{
				resSprite = GetHeroHeadIconByHeadIconName(heroValues.icon);
			}
			return resSprite;
		}

		/// <summary>
		/// 通过英雄头像名称获取英雄头像,该方法应弃用
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Sprite GetHeroHeadIconByHeadIconName(string name)
		{
			// Passes through to GetHeroHeadIcon.
			return GetHeroHeadIcon(name);
		}
		/// <summary>
		/// Empty string when the hero id is not in the table.
		/// </summary>
		public string GetHeroName(int heroID)
		{
			string  heroName = string.Empty;
			X_Hero.Data.Values value;
			if (X_Hero.Data.map.TryGetValue(heroID, out value))
			{
				heroName = value.hero_name_e.GetStringById();
			}
			return heroName;
        }
        /// <summary>
        /// The uint overload casts to int and uses the same lookup.
        /// </summary>
        public string GetHeroName(uint heroID)
        {
            return GetHeroName((int)heroID);
        }

		/// <summary>
		/// Needs a non-null config row.
		/// </summary>
		public string GetHeroName(X_Hero.Data.Values config)
		{
			return config.hero_name_e.GetStringById();
		}

		/// <summary>
		/// 0 when the hero has no default skin row.
		/// </summary>
		public int GetHeroDefaultSkinId(int heroId)
		{
			var data = GetHeroDefaultSkinData(heroId);
			if (data != null)
			{
				return data.id;
			}
			return 0;
		}

		/// <summary>
		/// First skin of the hero whose auto_get equals the default skin type; null if none or if
		/// the hero has no skin list.
		/// </summary>
		public X_Skin.Data.Values GetHeroDefaultSkinData(int heroId)
		{
			var skins = SkinConfigExt.GetSkinConfigListByHeroId(heroId);
			if (skins != null)
			{
				// List order decides which default wins if several match.
				for (int index = 0; index < skins.Count; index++)
				{
					X_Skin.Data.Values skin = skins[index];
					if (skin.auto_get == (int)ESkinType.ESKIN_TYPE_DEFAULT)
					{
						return skin;
					}
				}
			}
			return null;
		}

		/// <summary>
		/// 获取英雄展示大图
		/// </summary>
		/// <param name="heroId"></param>
		/// <param name="skinId"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public Sprite GetHeroSpriteById(int heroId, int skinId, int index = 0)
		{
			// A skin id of 0 or less means "the skin the player has equipped for this hero".
			string skinSpri = skinId.ToString();
			if (skinId <= 0)
			{
				//没传skinId取英雄穿戴的皮肤
				DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
				skinSpri = playerInfo.GetHeroGettedOnSkinIdByHeroId(heroId).ToString();
			}
			// The path template takes hero id and skin id; the sprite inside is named skin plus
			// "_" plus index, for example "1201_0".
			string path = string.Format(UIPanelPrefabPathConfig.UI_SKIN_ICON_PATH,heroId, skinSpri);
			
			// Appended after the path is built, so the path keeps the bare skin id.
			skinSpri = skinSpri + "_" + index;
			Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(path, skinSpri, isLog:true);
			return resSprite;
		}


		/// <summary>
		/// Uses the hero's default skin, but only when CheckIsHeroSkin accepts its id; otherwise
		/// the skin part stays empty and the sprite name is just "_" plus index.
		/// </summary>
		public Sprite GetHeroNormalSpriteById(int heroId, int index = 0)
		{
			string skinSpri = string.Empty;
			DataPlayerInfo playerInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
			// A hero without a default skin row also leaves the skin part empty.
			var defSkin = this.GetHeroDefaultSkinData(heroId);
			if (null != defSkin)
			{
				if (CheckIsHeroSkin(defSkin.id))
				{
					skinSpri = defSkin.id.ToString();
				}
			}
			// Same path template as GetHeroSpriteById.
			string path = string.Format(UIPanelPrefabPathConfig.UI_SKIN_ICON_PATH, heroId, skinSpri);
			

			// Example: default skin 1101 and index 0 give sprite "1101_0".
			skinSpri = skinSpri + "_" + index;
			Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(path, skinSpri);
			return resSprite;
		}

		/// <summary>
		/// 根据皮肤Id验证指定是皮肤Id还是英雄Id
		/// </summary>
		/// <param name="skinId"></param>
		/// <returns></returns>
		public bool CheckIsHeroSkin(int skinId)
		{
			// True when the hundreds digit of the id is odd: 1101 gives 11 % 2 = 1, true; 1201
			// gives 12 % 2 = 0, false.
			return skinId / 100 % 2 > 0;
		}

		/// <summary>
		/// 提示信息
		/// </summary>
		/// <param name="message">消息内容</param>
		/// <param name="num">相同信息拼接的个数</param>
		/// <param name="type">提示信息类型</param>
		/// <param name="priority">优先级</param>
		public void ShowWorldMessage(string message, int num = 1, uint type =0u, int priority = 0, int itmeId=0, string secondMessage="")
		{
		    // Forwards every argument to the WorldMessage queue unchanged.
		    SimpleSingleton<WorldMessage>.Instance.AddWorldMessage(message, num, type, priority, itmeId, secondMessage);
		}
        #endregion
        #region 网络状态
        /// <summary>
        /// 更新网络状态
        /// </summary>
        /// <param name="netIcon"></param>
        public void UpdateNetState(Image netIcon)
		{
			// A null icon leaves any running update in place.
			if (null == netIcon)
			{
				return; 
			}

			// Clears the previous icon and timer handler first so only one SetCurNetState
			// registration exists.
			RemoveUpdateNetState();
			mCurNeticon = netIcon;
			// From now on SetCurNetState runs on each global timer update.
			GlobalLogic.gTimer.AddUpdateHandler(SetCurNetState);
		}

		/// <summary>
		/// Resets all network display state, including tempStrength, so the next 3G update redraws,
		/// and unregisters the timer handler.
		/// </summary>
		public void RemoveUpdateNetState()
		{
			mCurNeticon = null;
			tempStrength = E_NetDelayState.INIT;
			mUpdateNetTimer = GameConfig.UPDATE_NET_STATE_INTERVAL_TIME;
			mUpdateNetTipsTimer = 0;
			mNetworkType = UnityEngine.NetworkReachability.NotReachable;

			GlobalLogic.gTimer.RemoveUpdateHandler(SetCurNetState);
		}

		/// <summary>
		/// Timer callback: returns true when there is no icon, false after a normal tick.
		/// </summary>
		private bool SetCurNetState(float t)
		{
			// A missing icon stops the work here.
			if (null == mCurNeticon)
			{
                
				return true; 
			}
            #region 更新网络状态
            // The timer starts at the full interval, so the first tick after registration
            // refreshes at once.
            mUpdateNetTimer += t;

			// After refreshing, the timer restarts at 0 and counts up to the interval again.
			if (mUpdateNetTimer >= GameConfig.UPDATE_NET_STATE_INTERVAL_TIME)
			{
				// 重置时间
				mUpdateNetTimer = 0;
				// The reachability mode is stored in DataManager as a NetStateType and the
				// matching icon is drawn.
				switch (Application.internetReachability)
				{
					case NetworkReachability.NotReachable:
						SimpleSingleton<DataManager>.Instance.CurNetType = (uint)NetStateType.NoNet;
                        ShowNoNetIcon(mCurNeticon);
						break;
                    case NetworkReachability.ReachableViaCarrierDataNetwork:
                        SimpleSingleton<DataManager>.Instance.CurNetType = (uint)NetStateType.ThreeGNet;
                        Show3GIcon(mCurNeticon);
                        break;
					case NetworkReachability.ReachableViaLocalAreaNetwork:
						SimpleSingleton<DataManager>.Instance.CurNetType = (uint)NetStateType.WifiNet;
                        ShowWifiIcon(mCurNeticon);
                        break;
				}
			}
			#endregion
			return false;
		}

		/// <summary>
		/// Shows the no-network sprite with a rotating controller at 0.6 scale; a missing sprite
		/// leaves the icon unchanged.
		/// </summary>
		private void ShowNoNetIcon(Image icon)
		{
			string resPath = UIPanelPrefabPathConfig.BATTERY_NET_ICONS_PATH;
			Sprite resSprite = GetSpriteByName(resPath, "NoNet");
			if (resSprite == null)
			{
				return;
			}
			icon.sprite = resSprite;
            // The rotator is added on first use and reused afterward.
            RotateController rotate = icon.gameObject.GetComponent<RotateController>();
            if(null == rotate)
            {
                rotate = icon.gameObject.AddComponent<RotateController>();
            }
            rotate.enabled = true;

            // The other icon methods reset scale and rotation, undoing this state when the network
            // returns.
            icon.transform.localScale = 0.6F * Vector3.one;
			icon.gameObject.SetActive2(true);
		}

        /// <summary>
        /// Draws "3G_" plus the numeric signal level, skipping when the level equals the last one
        /// drawn or is NONE.
        /// </summary>
        private void Show3GIcon(Image icon)
        {
            E_NetDelayState level = GetSignalLevel();
            // Comparing with tempStrength avoids reloading the sprite every interval on mobile
            // data.
            if(level == tempStrength || level == E_NetDelayState.NONE)
            {
                return;
            }
            // Stored before the sprite loads, so a failed load is not retried until the level
            // changes.
            tempStrength = level;
            string resIcon = "3G_" + (int)level;

            string resPath = UIPanelPrefabPathConfig.BATTERY_NET_ICONS_PATH;
            Sprite resSprite = GetSpriteByName(resPath, resIcon);
            if(resSprite == null)
            {
                return;
            }
            RotateController rotate = icon.gameObject.GetComponent<RotateController>();
            if(null != rotate)
            {
                rotate.enabled = false;
            }
            icon.transform.localScale = Vector3.one;
            icon.transform.rotation = Quaternion.Euler(Vector3.zero);
            icon.sprite = resSprite;
            icon.gameObject.SetActive2( true);
        }
        /// <summary>
        /// Same as the 3G icon with the "Wifi_" prefix, but without the last-level check, so it
        /// reloads every interval.
        /// </summary>
        private void ShowWifiIcon(Image icon)
        {
            E_NetDelayState level = GetSignalLevel();
            // NONE means no network, so the icon is left as it is.
            if(level == E_NetDelayState.NONE)
            {
                return;
            }
            string resIcon = "Wifi_" + (int)level;

            string resPath = UIPanelPrefabPathConfig.BATTERY_NET_ICONS_PATH;
            Sprite resSprite = GetSpriteByName(resPath, resIcon);
            if(resSprite == null)
            {
                return;
            }

            RotateController rotate = icon.gameObject.GetComponent<RotateController>();
            if(null != rotate)
            {
                rotate.enabled = false;
            }
            icon.transform.localScale = Vector3.one;
            icon.transform.rotation = Quaternion.Euler(Vector3.zero);
            icon.sprite = resSprite;
            icon.gameObject.SetActive2(true);
        }
        /// <summary>
        /// Lazily reads the threshold on first access.
        /// </summary>
        public int PingSimple
        {
            get
            {
                InitSignalConst();
                return mPingSimple;
            }
        }
        public int PingBad
        {
            get
            {
                InitSignalConst();
                return mPingBad;
            }
        }
        /// <summary>
        /// Reads constants 135 and 136 once; later changes to the table are not picked up.
        /// </summary>
        private void InitSignalConst()
        {
            if (!mInitSignalConst)
            {
                mPingSimple = E_ConstantValue.GetIntValue(135);
                mPingBad = E_ConstantValue.GetIntValue(136);
                mInitSignalConst = true;
            }
        }

	    /// <summary>
	    /// Maps the current delay to a signal level, or NONE without any network, in which case
	    /// DataManager's delay is set to -1.
	    /// </summary>
	    public E_NetDelayState GetSignalLevel()
	    {
            // Reachability is checked first; no network gives NONE regardless of the ping.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                SimpleSingleton<DataManager>.Instance.mNetDelay = -1;
                return E_NetDelayState.NONE;
            }
            // Default for the game state branch when no value is found.
            float ping = 1000;

	        // In game state 1 the delay comes from server status under network mode, otherwise 0,
	        // which rates WELL.
	        if (SimpleSingleton<DataManager>.Instance.GlobalData.CurGameState == 1u)
	        {
                if(VMConfig.NetworkMode && VMConfig.ServerStatus != null)
                {
                    ping = VMConfig.ServerStatus.DelayMS;
                }
                else
                {
                    ping = 0;
                }
	        }
	        else
	        {
	            ping = SimpleSingleton<DataManager>.Instance.GlobalData.CurSelectedMatchServerPing;
	        }

            // A negative ping from the matching server data counts as BAD.
            if (ping < 0) return E_NetDelayState.BAD;

            // Example: with thresholds 100 and 200, ping 80 is WELL, 150 SIMPLE, 250 BAD.
            if (ping <= PingSimple) return E_NetDelayState.WELL;
            if (ping <= PingBad) return E_NetDelayState.SIMPLE;
            return E_NetDelayState.BAD;
        }

	    #endregion
        #region 电池状态
        /// <summary>
        /// A null image is ignored.
        /// </summary>
        public void UpdateBattery(Image batteryImg)
        {
            if(null == batteryImg)
            {
                return;
            }
            // fillAmount is clamped by Unity to 0 to 1, so the value is used as a fraction.
            float cur = SimpleSingleton<BatteryLogic>.Instance.BatteryPercent;

            // Work is done only when the value changed since the last paint.
            if (lastBatteryPercent != cur)
            {
                lastBatteryPercent = cur;
                batteryImg.fillAmount = cur;
                string resName = string.Empty;
                // Above 0.5 green, above 0.2 yellow, otherwise red. Example: 0.35 is yellow and
                // exactly 0.2 is red.
                if (cur > 0.5f)
                {
                    resName = "Power_Green";
                }
                else if (cur > 0.2f)
                {
                    resName = "Power_Yellow";
                }
                else
                {
                    resName = "Power_Red";
                }
                Sprite resSprite = GetBatteryIcon(resName);
                batteryImg.sprite = resSprite;
            }
        }
        /// <summary>
        /// Battery sprites share the network icon resource.
        /// </summary>
        private Sprite GetBatteryIcon(string name)
        {
            string resPath = UIPanelPrefabPathConfig.BATTERY_NET_ICONS_PATH;
            return GetSpriteByName(resPath, name);
        }
        #endregion
        /// <summary>
        ///  根据性别返回男女Sprite
        /// </summary>
        /// <param name="sex"></param>
        /// <returns></returns>
        public Sprite GetSpriteByGender(int sex)
        {
            // Any value other than MALE gets the "WoMan" sprite.
            string resName = sex == (int)EGenderType.MALE ? "Man" : "WoMan";
             return GetResourceCommonSpriteByName(resName); 

        }

        /// <summary>
        /// Any value other than MALE gets "PlayerHead2"; resource and sprite share the name.
        /// </summary>
        public Sprite GetGenderHeadIconByGender(uint sex)
        {
            string resName = sex == (int)EGenderType.MALE ? "PlayerHead1" : "PlayerHead2";
            string resPath = UIPanelPrefabPathConfig.ICON_SEX + resName;
            return UIGlobalFunction.Instance.GetSpriteByName(resPath, resName); 
        }

        /// <summary>
        /// Store icons come from the "Store/Store" resource with the numeric id as the sprite name.
        /// </summary>
        public Sprite GetWealthSpriteById(int icon)
        {
            string resPath = UIPanelPrefabPathConfig.UI_ITEM_ICON + "Store/Store";
            return LoadItemSpriteBtPath(resPath, icon.ToString());
        }

        /// <summary>
        /// Empty string for an id not in the item table.
        /// </summary>
        public string GetMoneyNameById(int moneyId)
        {
            string name = String.Empty;
            X_Item.Data.Values values;
            if (X_Item.Data.map.TryGetValue(moneyId, out values))
            {
                name= values.name.GetStringById();
            }
            return name;
        }

        /// <summary>
        /// 根据id和路径生成精灵图
        /// </summary>
        /// <param name="path">路径</param>
        /// <param name="name">名字</param>
        /// <returns></returns>
        public Sprite GetSpriteByName(string path, string name, bool isLog= true)
        {
            // Empty path or name returns null without loading.
            if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(name))
            {
                return null;
            }

            Sprite resSprite = null;
            // Loads the resource at path, then searches all its sub-assets for a sprite with this
            // name.
            var assets = SimpleSingleton<ResManager>.Instance.Load(path, false);
            if (assets != null)
            {
                // Every sub-asset is loaded and scanned on each call.
                resSprite = assets.LoadAll().GetResFromVec<Sprite>(name);
                if (resSprite == null && isLog)
                {
                    return null;
                }
            }
            return resSprite;
        }

        /// <summary>
        /// Passes through to GetSpriteByName.
        /// </summary>
        public Sprite GetIconByPathAndName(string path, string name)
        {
            return GetSpriteByName(path, name);
        }

        public Sprite LoadSPriteFromFolder(string path, string name)
        {
            return GetSpriteByName(path, name);
        }
        /// <summary>
        /// 加载图标
        /// </summary>
        /// <param name="icon">图标Id</param>
        /// <returns></returns>
        public Sprite GetItemSpriteByIconName(string icon)
        {
            // Icons listed in an atlas load from "Store/" plus that atlas; unlisted icons fall
            // back to "Store/Store".
            string resPath = string.Empty;
            Sprite resSprite = null;

            // Empty when no atlas list contains the icon.
            string atlasName = GetAtlasName(icon);
            if (atlasName.IsNullOrEmpty())
            {
                // Default store atlas for icons with no atlas entry.
                resPath = UIPanelPrefabPathConfig.UI_ITEM_ICON + "Store/Store";

                resSprite = LoadItemSpriteBtPath(resPath, icon, false);

                return resSprite;
            }
            else
            {
                resPath = UIPanelPrefabPathConfig.UI_ITEM_ICON + "Store/" + atlasName;
            }
            resSprite = GetSpriteByName(resPath, icon);
            return resSprite;
        }
        /// <summary>
        /// Days 1 to 7 map to localized weekday strings; any other value gives an empty string.
        /// </summary>
        public string GetWeekString(int day)
        {
            int id = 0;
            switch (day)
            {
                case 1:
                    id = 30383;
                    break;
                case 2:
                    id = 30384;
                    break;
                case 3:
                    id = 30385;
                    break;
                case 4:
                    id = 30386;
                    break;
                case 5:
                    id = 30387;
                    break;
                case 6:
                    id = 30388;
                    break;
                case 7:
                    id = 30389;
                    break;
            }
            // Only a matched day is looked up, so out-of-range days never fetch a string.
            string key = id != 0 ? id.GetStringById() : string.Empty;

            return key;

        }

        /// <summary>
        /// 根据时间戳计算周几 true:是   false:不是
        /// </summary>
        /// <param name="week"></param>
        /// <returns></returns>
        public bool CalculateWeekDayByTimeStamp(int week)
        {
            // 0 is a wildcard that matches every day.
            if (week == 0)
            {//  表示周几都可以
                return true;
            }
            // Uses server time converted to a UTC date, not device time.
            uint time = SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
            DateTime dt = TimeUtil.GetUtcDate(time);
            // The date is printed as yyyy-MM-dd and split into century, two-digit year, month and
            // day.
            string sm = dt.ToString("yyyy-MM-dd");
            string[] sArray = sm.Split('-');

            // Example: 2024 gives century 20 and year 24.
            int Century = Convert.ToInt32(sArray[0].Substring(0, 2));
            int Year = Convert.ToInt32(sArray[0].Substring(2, 2));
            int Month = Convert.ToInt32(sArray[1]);
            int Day = Convert.ToInt32(sArray[2]);

            //蔡勒公式（Zeller公式）

            if (Month < 3 && Month > 0)
            {
                // Zeller's congruence treats January and February as months 13 and 14 of the
                // previous year.
                Year--;
                Month += 12;
            }

            // Zeller's formula with -1 so the result lands on 0 for Sunday and 1 for Monday after
            // the modulo.
            int TheWeek = Year + Year / 4 + Century / 4 - 2 * Century + 26 * (Month + 1) / 10 + Day - 1;
            // C# % keeps the sign of negative numbers, so a negative total is brought into 0 to 6
            // by adding 7 and taking % again. Example: -3 gives 4.
            if (TheWeek < 0)
            {
                TheWeek = ((TheWeek % 7) + 7) % 7;
            }
            else
            {
                TheWeek = (TheWeek % 7);
            }
            // Sunday (0) becomes 7, so week uses 1 for Monday through 7 for Sunday.
            TheWeek = TheWeek == 0 ? 7 : TheWeek;
            return TheWeek == week;
        }

        /// <summary>
        /// 根据英雄名称读取头像Sprite
        /// </summary>
        /// <param name="icon"></param>
        /// <returns></returns>
        public Sprite GetHeroHeadIcon(string icon)
        {
            // The atlas name is appended to the hero icon path, then the icon is loaded from it.
            Sprite resSprite = null;

            string atlasName = GetAtlasName(icon);
            string resPath = UIPanelPrefabPathConfig.UI_HERO_ICON_RES + atlasName;

            resSprite = LoadItemSpriteBtPath(resPath, icon);

            return resSprite;
        }

        /// <summary>
        /// Finds the atlas whose sprite list contains the atlas name followed by the icon name.
        /// Example: atlas "A1" listing "A1sword" matches icon "sword". The first match wins; none
        /// gives an empty string.
        /// </summary>
        private string GetAtlasName(string iconName)
        {
            XDictionary<string, List<string>> dic = SimpleSingleton<DataManager>.Instance.GlobalData.DicAltas2SpriteNames;
            var list = dic.GetList();
            string atlasName = string.Empty;
            for (int i = 0, length = list.Count; i < length; i++)
            {
                KeyValuePair<string, List<string>> item = list[i];
                // List entries are stored with their atlas name as a prefix.
                if (item.Value.Contains(item.Key + iconName))
                {
                    atlasName = item.Key;
                    break;
                }
            }
            return atlasName;
        }

		/// <summary>
		/// Rune icons are split across atlases; the atlas name picks the resource.
		/// </summary>
		public Sprite GetRuneSpriteByIconId(string icon)
		{
			string atlasName = GetAtlasName(icon);
			string resPath = UIPanelPrefabPathConfig.UI_RUNE_ICON + atlasName;
			return LoadItemSpriteBtPath(resPath, icon);
		}

		/// <summary>
		/// Rune level is the key into the rune hero table; an unknown level gives null.
		/// </summary>
		public Sprite GetRuneRefreshBigIcon(int runeLevel)
		{
			Sprite resSprite = null;
			X_RuneV3_Hero.Data.Values runeData = null;
			if (X_RuneV3_Hero.Data.map.TryGetValue(runeLevel, out runeData))
			{
				string atlasName = GetAtlasName(runeData.rune_icon);
				string resPath = UIPanelPrefabPathConfig.UI_RUNE_REFRESH_BIG_ICON + atlasName;

				resSprite = LoadItemSpriteBtPath(resPath, runeData.rune_icon);
			}

			return resSprite;
        }
		/// <summary>
		/// -1 marks "not computed yet" for GetRuneBestLevel.
		/// </summary>
		private int RuneBsetLevel = -1;
		/// <summary>
		/// Returns the highest rune level in the table, cached after the first call.
		/// </summary>
		public int GetRuneBestLevel()
		{
			if (RuneBsetLevel != -1)
				return RuneBsetLevel;
			// Sorts the shared table list in place by descending level so that row 0 holds the
			// maximum; the table's order stays changed afterward.
			X_RuneV3_Hero.Data.list.Sort(delegate(X_RuneV3_Hero.Data.Values item1, X_RuneV3_Hero.Data.Values item2) { return item2.level - item1.level; });
			RuneBsetLevel = X_RuneV3_Hero.Data.list[0].level;
			return RuneBsetLevel;
		}

		/// <summary>
		/// 通过英雄职业类型和符文颜色类型获取符文碎片名字
		/// </summary>
		/// <param name="occupationType">英雄类型</param>
		/// <param name="color">符文颜色</param>
		/// <returns></returns>
		public int GetRuneTokenNameByOccupationAndColor(int occupationType, int color)
		{
			// Returns the name string id of the first chip item matching occupation (first
			// feature) and color (second feature), or 0.
			List<X_Item.Data.Values> itemList = X_Item.Data.list;
			for (int i = 0,length= itemList.Count; i < length; i++)
			{
				X_Item.Data.Values item = itemList[i];
				if (item.features_type == (int)EItemType.E_ITEM_TYPE_CHIP && item.features_cnt[0] == occupationType && item.features_cnt[1] == color)
				{
				    return item.name;
				}
			}
            return 0;
		}

        /// <summary>
        /// 通过英雄职业类型和符文颜色类型获取符文碎片id
        /// </summary>
        /// <param name="occupationType"></param>
        /// <param name="color"></param>
        /// <returns></returns>
        public int GetRuneTokenIdByOccupationTypeAndColor(EHeroStype occupationType, int color)
        {
            // Same match as the name lookup but returns the item id, or 0.
            List<X_Item.Data.Values> itemList = X_Item.Data.list;
            for (int i = 0, length = itemList.Count; i < length; i++)
            {
                X_Item.Data.Values item = itemList[i];
                if (item.features_type == (int)EItemType.E_ITEM_TYPE_CHIP && item.features_cnt[0] == (int)occupationType && item.features_cnt[1] == color)
                {
                    return item.id;
                }
            }
            return 0;
        }


        /// <summary>
        /// isLog is ignored; false is always passed on.
        /// </summary>
        private Sprite LoadItemSpriteBtPath(string path, string itemName, bool isLog = true)
        {
            return GetSpriteByName(path, itemName, false);
        }

        /// <summary>
        /// 根据道具Id获取道具icon
        /// </summary>
        /// <param name="itemId">道具Item Id</param>
        /// <returns></returns>

        public Sprite GetIconByItemId(int itemId)
        {
            // Chooses the icon loader from the item's type; unknown ids return null.
            if (X_Item.Data.map.ContainsKey(itemId))
            {
                X_Item.Data.Values item = X_Item.Data.map[itemId];
                string icon = item.icon;
                // Only runes and images differ from the item atlas search; heroes and skins use
                // hero head icons, cards the card icon.
                switch ((EItemType)item.features_type)
                {
                    case EItemType.E_ITEM_TYPE_RUNE:
                        X_Rune.Data.Values rune = null;
                        if (X_Rune.Data.map.TryGetValue(itemId, out rune))
                        {
                            // Runes take the icon from the rune table, not the item table; a
                            // missing rune row gives null.
                            return Instance.GetRuneSpriteByIconId(rune.icon+"");
                        }
                        return null;
                    case EItemType.E_ITEM_TYPE_HERO:
                    case EItemType.E_ITEM_TYPE_SKIN:
                    case EItemType.E_ITEM_TYPE_TRAIL_SKIN:
                    case EItemType.E_ITEM_TYPE_TRAIL_HERO:
                        return Instance.GetHeroHeadIcon(item.icon);
                    case EItemType.E_ITEM_TYPE_CARD:
                        return Instance.GetCardIconByName(item.icon);
                    case EItemType.E_ITEM_TYPE_IMAGE:
                        return Instance.GetPlayerHeadIcon(item.icon);
                    case EItemType.EIT_TYPE_SCORE:
                    case EItemType.E_ITEM_TYPE_CHEST:
                    case EItemType.E_ITEM_TYPE_GOLD: //铜币
                    case EItemType.E_ITEM_TYPE_DIAMOND: //钻石
                    case EItemType.EIT_TYPE_ENERGY: //体力
                    case EItemType.EIT_TYPE_HONOR: //荣誉
                    case EItemType.EIT_TYPE_SCORE_EXCHANGE_ITEM: //可兑换道具
                    case EItemType.EIT_TYPE_GPOD_TOKEN:
                        return Instance.GetItemSpriteByIconName(item.icon);
                    default:
                        return Instance.GetItemSpriteByIconName(item.icon);
                }
            }
            return null;
        }

        /// <summary>
        /// 获取饰品相框/背包饰品image
        /// </summary>
        /// <param name="iconId"></param>
        /// <returns></returns>
        public Sprite GetSpriteBackPack(string iconId)
        {
            // Path template filled with the icon id, which is also the sprite name.
            string resPath = string.Format(UIPanelPrefabPathConfig.UI_ITEM_FRAME, iconId);
            Sprite resSprite = GetSpriteByName(resPath, iconId); ;
            return resSprite;
        }

        /// <summary>
        /// 获取饰品品质相框
        /// </summary>
        /// <param name="quality"></param>
        /// <returns></returns>
        public Sprite GetSpriteByItemQuality(int quality)
        {
            // Frame sprites are named by quality number from the item frame resource.
            return UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_ITEM_FRAME, quality.ToString());
        }

        /// <summary>
        /// 在点击位置显示点击屏幕特效
        /// </summary>
        /// <param name="position"></param>
        public void ShowClickScreenEffect(Vector3 position)
        {
            // Without a top canvas or its camera no effect is created.
            GameObject topCanvas = UICanvasManager.Instance.TopCanvas;
            if (null == topCanvas)
            {
                return;
            }

            Vector3 worldPos = Vector3.zero;
            // Screen point becomes a world point on the canvas plane, then the canvas's local
            // space, so the effect sits under the touch.
            Camera camera = UICanvasManager.Instance.CameraTopCanvas;
            if (null != camera)
            {
                var rectTransform = topCanvas.GetComponent<RectTransform>();
                // Fails, and draws nothing, when the ray from the camera misses the canvas plane.
                if (RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, position, camera, out worldPos))
                {
                    // Local position under the top canvas transform, which is also the effect's
                    // parent.
                    Vector3 localPos = topCanvas.transform.InverseTransformPoint(worldPos);
                    SimpleSingleton<UIEffectManager>.Instance.CreateEffect(eUIEffectType.ClickScreenEffect, topCanvas.transform, localPos, default(Vector3), default(Vector3), string.Empty);
                }
            }
        }

        /// <summary>
        /// Turns on the first Image in the main canvas hierarchy; GetComponentInChildren checks the
        /// canvas object itself first.
        /// </summary>
        public void EnableClickScreenEffect()
        {
            GameObject signCanvas = UICanvasManager.Instance.Canvas;
            if (null == signCanvas)
            {
                return;
            }

            // GetComponentInChildren skips inactive objects by default.
            var image = signCanvas.GetComponentInChildren<Image>();
            if (null != image)
            {
                image.enabled = true;
            }
        }

        /// <summary>
        /// Turns off the same Image that EnableClickScreenEffect turns on.
        /// </summary>
        public void DisableClickScreenEffect()
        {
            GameObject signCanvas = UICanvasManager.Instance.Canvas;
            if (null == signCanvas)
            {
                return;
            }
            var image = signCanvas.GetComponentInChildren<Image>();
            if (null != image)
            {
                image.enabled = false;
            }
        }

        #region 获取玩家头像图标&平台icon
        /// <summary>
        /// 根据图集名字获取精灵图片
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Sprite GetPlayerHeadIcon(string name)
        {
            // Head icon atlases are found by icon name and appended to the player head path.
            string atlasName = GetAtlasName(name);
            string resPath = UIPanelPrefabPathConfig.UI_PLAYERHEAD_ICON + atlasName;
            Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(resPath, name); 
            return resSprite;
        }
        /// <summary>
        /// Same lookup driven by the item's icon field; null for an unknown item.
        /// </summary>
        public Sprite GetPlayerHeadIconByItemId(int id)
        {
            X_Item.Data.Values value;
            Sprite sprite = null;
            string resPath = string.Empty;
            if (X_Item.Data.map.TryGetValue(id, out value))
            {
                string atlasName = GetAtlasName(value.icon);
                resPath = UIPanelPrefabPathConfig.UI_PLAYERHEAD_ICON + atlasName;
                sprite = GetSpriteByName(resPath, value.icon);
            }
            return sprite;
        }


        /// <summary>
        /// 根据平台类型id返回图标
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Sprite GetPlatformIcon(int id)
        {
            // Only the one account type handled in the switch has an icon; undefined and every
            // other type return null.
            Sprite resSprite = null;
            string resPath = string.Empty;
            switch (id)
            {
                // Undefined accounts have no icon.
                case (int)EAccountType.AT_UNDEFINED:
                    break;
                case (int)EAccountType.AT_STEAM:
                    resPath = UIPanelPrefabPathConfig.UI_PLATFORM_ICON + "Login";
                    resSprite = GetSpriteByName(resPath, "login_icon_Steam");
                    break;
                default:
                    break;
            }
            return resSprite;
        }

        #endregion
        /// <summary>
        /// 获取名字的最大长度限制
        /// </summary>
        /// <returns></returns>
        public int GetNameMaxLengthLimit()
        {
            // CNH uses the configured length; other languages allow twice that.
            int maxLengthLimit = 0;
            if ((int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH)
            {//汉字最大长度是4个字
                maxLengthLimit = GameConfig.MAX_LENGTH_CHAR_NAME;
            }
            else
            {// note 英语名字长度没定，先设置为汉字的2倍
                maxLengthLimit = 2 * GameConfig.MAX_LENGTH_CHAR_NAME;
            }
            return maxLengthLimit;
        }

        /// <summary>
        /// Null name returns null; otherwise the string is shortened with "..." to fit the text's
        /// width.
        /// </summary>
        public string GetEffectiveStr(Text nameText, string name)
        {
            if (name == null)
            {
                return null;
            }
            return GetTextByComponentWidth(nameText, name);
        }

        /// <summary>
        /// 根据id查找职业图标头像
        /// </summary>
        /// <returns></returns>
        public Sprite GetCareerSpriteById(int id)
        {
            // Career sprites are named by their numeric id.
            return UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_CAREER_ICON, id.ToString());
        }
        /// <summary>
        /// 获取游戏模式
        /// </summary>
        /// <param name="gameMode"></param>
        /// <returns></returns>
        public string GetBattleModeName(uint gameMode)
        {
            // Empty string for an unknown mode.
            string gameModeName = string.Empty;
            X_Mode.Data.Values mode;
            if (X_Mode.Data.map.TryGetValue((int)gameMode, out mode))
            {
                gameModeName = mode.name.GetStringById();
            }
            return gameModeName;
        }

        /// <summary>
        /// 根据服务器下发的游戏模式值，查找模式对应的地图名
        /// </summary>
        /// <param name="gameMode"></param>
        /// <returns></returns>
        public string GetMapNameByGameModeId(int gameMode)
        {
            // Goes through two tables: game mode row to mode id, then mode row to its localized
            // name.
            string gameName = string.Empty;
            X_GameMode.Data.Values game;
            if (X_GameMode.Data.map.TryGetValue(gameMode, out game))
            {
                X_Mode.Data.Values mode;
                // A missing mode row also gives an empty string.
                if (X_Mode.Data.map.TryGetValue(game.mode, out mode))
                {
                    gameName = mode.name.GetStringById();
                }
            }
            return gameName;
        }

		/// <summary>
		/// 获取为了显示模式展示界面的模式选择信息
		/// </summary>
		/// <returns></returns>
		public int GetCurModeSelectType()
		{
			// Maps the current game mode's mode type to a view tab: the listed training and bot
			// modes give TRAIN_MODE, ranking modes FIGHT_MODE, anything else 0.
			X_GameMode.Data.Values selneRoMode;
			int gameMode = (int)SimpleSingleton<DataManager>.Instance.GlobalData.GameMode;
			if (X_GameMode.Data.map.TryGetValue(gameMode, out selneRoMode))
			{
				// An unknown game mode id also gives 0.
				switch (selneRoMode.mode)
				{
					case (int)GameConfig.ModeType.PVP_SP_NOTRANING:
					case (int)GameConfig.ModeType.PVP_MP_NOTRANING:
				    case (int)GameConfig.ModeType.BOT_1V1_INIT_TRAIN:
				    case (int)GameConfig.ModeType.PVE_TEACH:
				    case (int)GameConfig.ModeType.BOT_1V1:
						return PanelModeSelectView.ModeViewType.TRAIN_MODE;
					case (int)GameConfig.ModeType.PVP_SP_RANING:
					case (int)GameConfig.ModeType.PVP_MP_RANING:
						return PanelModeSelectView.ModeViewType.FIGHT_MODE;
					default:
						return 0;
				}
			}
			return 0;

		}
		#region 加载/释放资源
		/// <summary>
		/// 卸载未用到的资源
		/// </summary>
		public void UnloadUnusedAssets()
		{
			// Starts unloading unreferenced assets.
			Resources.UnloadUnusedAssets();
			// The first collection frees managed objects.
			GC.Collect();
			// Waits for finalizers, so objects freed by them are gathered by the second
			// collection.
			GC.WaitForPendingFinalizers();
			GC.Collect();
		}
        /// <summary>
        /// 移除所有面板
        /// </summary>
        public void UnLoadAllPanel()
        {
			// Teardown order: battle scene, the three tip registries, object data, panels hidden
			// then disposed, this instance disposed, then the resource cache purged.
			GameLogic.Instance.SceneChangeLogic.DestroyFightScene();
            //游戏退出时在销毁要显示的UI
            RemoveAllShowSmallTipHandler();
            //销毁天赋说明显示信息句柄
            RemoveAllTalentDescInfoTipsHandler();
            //销毁点击弹出宝箱信息列表代码
            RemoveAllRegistedShowChestDescInfoHandler();
            //清空数据
            Instance.ClearItem2IdData();
            //隐藏所有的界面
            UIPanelManager.HideAllPanel(true);
            //销毁贴图和材质球资源
            UIPanelManager.DisposePanels();
            // After Dispose, Instance returns a new object, so later calls do not see this one.
            Dispose();
            ResManager.Purge();
        }
        /// <summary>
        /// 销毁所有面板展示
        /// </summary>
        private void DestoryAllPanelsInCanvasUnLoadPanel()
        {
            // Purges the resource cache before unloading unused assets.
            ResManager.Purge();
            UnloadUnusedAssets();
        }
        /// <summary>
        /// Names of textures kept across unloads; any other name returns false.
        /// </summary>
        public bool IsUnNeedUnLoad(string name)
        {
            switch (name)
            {
                case "Loading":
                case "Message":
                case "UnityWhite":
                case "Font Texture":
                case "Common":
                case "login_img_bg":
                case "round_loading":
                    return true;
            }
            return false;
        }

	    /// <summary>
	    /// True when the name is used by the battle-loading or progress panel, by exact match.
	    /// </summary>
	    public bool IsUsedInLoadBattleView(string name)
	    {
	        // The cache is filled only while empty, from panels that are open at that moment; once
	        // filled it is not refreshed.
	        if (textruesInLoadView.Count == 0)
	        {
	            BasePanel panelLoadBattle = UIPanelManager.GetPanel("PanelLoadBattleView");
	            if (panelLoadBattle != null && panelLoadBattle.IsOpen())
	            {
	                textruesInLoadView.AddRangeNoAlloc(panelLoadBattle.GetAllTexturesUsedInPanel());
	            }
	            BasePanel panelProgress = UIPanelManager.GetPanel("PanelProgressView");
	            if (panelProgress != null && panelProgress.IsOpen())
	            {
	                textruesInLoadView.AddRangeNoAlloc(panelProgress.GetAllTexturesUsedInPanel());
	            }
	        }
	        // The loop keeps scanning after a match, but the result is only set to true, never
	        // reset.
	        bool isLoadView = false;
            for (int i = 0; i < textruesInLoadView.Count; i++)
	        {
	            string textrueName = textruesInLoadView[i];
	            if (name == textrueName)
	            {
	                isLoadView = true;
	            }
	        }
	        return isLoadView;
	    }
	    /// <summary>
	    /// 播放背景音乐
	    /// </summary>
	    public void PlayBattleSceneBackMusic()
	    {
	        // Finds the first mode whose map id equals the current map name and uses its
	        // background music id.
	        int audioId = 0;
	        string mapName = SimpleSingleton<DataManager>.Instance.GlobalData.MapName;

	        List<X_Mode.Data.Values> pVaules = X_Mode.Data.list;
	        for (int i = 0, listCnt = pVaules.Count; i < listCnt; i++)
	        {
	            X_Mode.Data.Values modeItem = pVaules[i];
	            // String comparison by Equals on the mode's map id.
	            if (modeItem.map_id.Equals(mapName))
	            {
	                audioId = modeItem.BackMusicId;
	                break;
	            }
	        }
	        if (audioId > 0)
	        {
	            // Stops effect-type sounds before starting the music; ids of 0 or below play
	            // nothing and stop nothing.
	            SimpleSingleton<MAudioManager>.Instance.StopVoidceByType((int)GameConfig.SoundType.EFFECT);
	            SimpleSingleton<MAudioManager>.Instance.Play(audioId, GameLogic.Instance.transform);
			}
		}

		/// <summary>
		/// 停止战斗背景音乐
		/// </summary>
		public void StopBattleSceneBackMusic()
		{
			// Stops every sound of the effect type.
			SimpleSingleton<MAudioManager>.Instance.StopVoidceByType((int)GameConfig.SoundType.EFFECT);
		}

		/// <summary>
		/// 根据道具id返回一条道具信息
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public X_Item.Data.Values GetItemInfoById(int id)
		{
			// Null for an id not in the item table.
			if (X_Item.Data.map.ContainsKey(id))
			{
				return X_Item.Data.map[id];
			}

			return null;
		}

        #endregion

        /// <summary>
        /// 显示转场界面
        /// </summary>
        public void ShowSwitMask()
        {
            // Turns on the black camera before showing the mask panel on the black canvas.
            UICanvasManager.Instance.EnableBlackCamera(true);
            UIPanelManager.ShowPanelByBlackCanvas("PanelSwitMask");
        }
        /// <summary>
        /// 隐藏转场界面
        /// </summary>
        public void HideSwitMask()
        {
            // Hides the panel only if it is open, but always turns the black camera off.
            BasePanel panel = UIPanelManager.GetPanel("PanelSwitMask");
            if (panel != null && panel.IsOpen())
            {
                UIPanelManager.HidePanelByNameFromStack("PanelSwitMask");
            }
            // Runs even when no mask panel exists.
            UICanvasManager.Instance.EnableBlackCamera(false);
        }
		#region 商城相关
		/// <summary>
		/// 根据商城Id获取商品
		/// </summary>
		/// <param name="Id"></param>
		/// <returns></returns>
		public x_mall_conf GetMallItemById(int Id)
		{
			// Null for a store id with no mall entry.
			if (MallConfigExt.MallStoreIdItemList.ContainsKey(Id))
			{
				return MallConfigExt.MallStoreIdItemList[Id];
			}
			return null;
		}
		/// <summary>
		/// 根据hero的id获取在可以展示范围内皮肤
		/// </summary>
		/// <param name="heroId"></param>
		/// <param name="checkAutoGet">是否过滤初始皮肤</param>
		/// <param name="isSwichSpecial">无相关意图添加参数 兼容之前逻辑</param>
		public List<int> GetHeroSkinIdsOnSelect(int heroId, bool checkAutoGet=false, bool isSwichSpecial = false, bool CheckDisplay =false)
		{
			// Empty list when the hero has no skins.
			List<int> result = new List<int>();
			List<X_Skin.Data.Values> heroSkins = SkinConfigExt.GetSkinConfigListByHeroId(heroId);

			if (heroSkins != null)
			{
				// The default skin is always included in the normal path.
				int defaultSkinId = GetHeroDefaultSkinId(heroId);
				for (int i = 0; i < heroSkins.Count; i++)
				{
					X_Skin.Data.Values value = heroSkins[i];
					int skinId = value.id;

					// With checkAutoGet only skins whose auto_get is 1 are returned, with no mall
					// or ownership checks.
					if (checkAutoGet)
					{
						if (value.auto_get ==1)
						{
							result.Add(skinId);
						}
						continue;
					}

					x_mall_conf mallItem = GetMallInfoByItemId(skinId);
					DataPlayerInfo pInfo = SimpleSingleton<DataManager>.Instance.PlayerInfo;
					bool isHaveSkin = pInfo.GetIsHaveSkin(heroId, skinId);
					bool isSkinOpend = pInfo.isSkinOpend(skinId);
					// isOnlyDisplayOnce is false unless isSwichSpecial is set, in which case it is
					// true for special mall entries.
					bool isOnlyDisplayOnce = isSwichSpecial ? IsMallDataSpecialGet(mallItem) : isSwichSpecial;

					// Included when default, owned, or on sale: a mall entry exists, it is not
					// outside its sale window, it is not special under isSwichSpecial, and the
					// skin is opened.
					if (skinId == defaultSkinId || isHaveSkin || (mallItem != null && !IsMallDataInLimiteTime(mallItem, CheckDisplay) && !isOnlyDisplayOnce && isSkinOpend))
					{
						result.Add(skinId);
					}
				}
			}
			return result;
		}

		public List<x_mall_conf> GetCommendLittleListByType(int bigType, int smallType)
		{
			// Entries of the big type whose small type matches, in config order; empty when the
			// big type has none.
			List<x_mall_conf> result = new List<x_mall_conf>();

			List<x_mall_conf> configList = MallConfigExt.GetMallConfigListByBigType(bigType);
			if (configList != null)
			{
				for (int i = 0; i < configList.Count; i++)
				{
					x_mall_conf xValue = configList[i];
					if (xValue.storesmalltype == smallType)
					{
						result.Add(xValue);
					}
				}
			}
			return result;
		}
		/// <summary>
		/// 根据类型获取列表数据
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public List<x_mall_conf> GetItemListByType(int type)
		{
			// Hero and skin types are filtered through GetHeros and GetSkins; every other type
			// takes all entries.
			List<x_mall_conf> targetList = new List<x_mall_conf>();
			List<x_mall_conf> originalList = MallConfigExt.GetMallConfigListByBigType(type);
			if (originalList != null)
			{
				for (int i = 0; i < originalList.Count; i++)
				{
					// The switch is on the requested type, so every entry gets the same handling.
					switch (type)
					{
						case (int)DataConfig.ShopBigType.Hero:
							GetHeros(targetList, originalList[i]);
							break;
						case (int)DataConfig.ShopBigType.Skin:
							GetSkins(targetList, originalList[i]);
							break;
						default:
							targetList.Add(originalList[i]);
							break;
					}
				}
			}
			// Heroes and skins use ownership-based sorting; other types sort by ascending order.
			if (type == (int)DataConfig.ShopBigType.Hero)
			{
				SortHerosData(targetList);
			}
			else if (type == (int)DataConfig.ShopBigType.Skin)
			{
				SortSkinsData(targetList);
			}
			else
			{
				targetList.Sort(delegate(x_mall_conf item1, x_mall_conf item2) { return item1.order - item2.order; });
			}
			return targetList;
		}

		/// <summary>
		/// 商城独家限购的配置检测 判断是否是独家
		/// </summary>
		/// <param name="mallData"></param>
		/// <returns></returns>
		public bool IsMallDataSpecialGet(x_mall_conf mallData)
		{
			// True when any buy type of the entry is ESBT_SPECIAL; null data gives false.
			bool result = false;
			if (mallData != null)
			{
				var buyType = mallData.initialbuy_type;
				for (int i = 0, length = buyType.Count; i < length; i++)
				{
					int type = buyType[i];
					if (type == (int)EShopBuyType.ESBT_SPECIAL)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 商城独家限购的配置检测 判断是否是独家
		/// </summary>
		/// <param name="ItemId"></param>
		/// <returns></returns>
		public bool IsMallDataSpecialGet(int ItemId)
		{
			// Item id overload: looks up the first mall entry for the item, then applies the same
			// special buy type check.
			bool result = false;
			x_mall_conf mallData = GetMallInfoByItemId(ItemId);
			if (mallData != null)
			{
				var buyType = mallData.initialbuy_type;
				for (int i = 0, length = buyType.Count; i < length; i++)
				{
					int type = buyType[i];
					if (type == (int)EShopBuyType.ESBT_SPECIAL)
					{
						result = true;
						break;
					}
				}
			}
			return result;
		}

		/// <summary>
		/// 见配置表
		/// </summary>
		/// <param name="mallData"></param>
		/// <param name="IsDisPlayType">0是首页 1是次页</param>
		/// <returns></returns>
		public bool IsMallDataInLimiteTime(x_mall_conf mallData, bool IsDisPlayType = false)
		{
			// Only active entries with a non-zero day limit can report true; every other entry
			// gives false.
			if (mallData != null && mallData.active == 1)
			{
				var limitedTime = mallData.time_limit;
				// time_limit is in days from sell_time_dt.
				if (limitedTime != 0)
				{
					var serverTime = (int)SimpleSingleton<DataManager>.Instance.GlobalData.CurServerTime;
					var startTime = (int)mallData.sell_time_dt;
					// Example: a start S and time_limit 3 end at S + 259200 seconds.
					var endTime = startTime + (limitedTime * 24 * 60 * 60);//+（天数*24小时*60分钟*60秒）
					// True means server time is before the start or after the end.
					if (serverTime < startTime || serverTime > endTime)//未在售卖时间内
					{
						//次页显示状态 且 到期  重置 为首页加载
						if (IsDisPlayType && mallData.displaytype == 0 && serverTime > endTime)
						{
							// For a second-page check, an expired entry with display type 0
							// reports false, so it stays listed.
							return false;
						}
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// 判断是否有数据显示
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public bool GetIsHaveItemByType(int type)
		{
			// True when the big type has any config entry, or for the mystery mall when that shop
			// is open.
			var configlist = MallConfigExt.GetMallConfigListByBigType(type);

			// The mystery shop's tab also counts as having items when the shop is open, even
			// with an empty config list (its goods are X_MysteryMall's).
			bool BestShopIsOpen = type == (int)Logic.EStoreType.MysteryMall && FuncOpenUtils.IsOpen(E_BlockFuncion.MYSTERY_SHOP);
			// The config list check runs first.
			if (configlist != null && configlist.Count > 0)
			{
				return true;
			}
			if (BestShopIsOpen == true)
			{
				return true;
			}
			return false;
		}
		/// <summary>
		/// 根据商城数值获取道具商城商品的价格
		/// </summary>
		/// <returns></returns>
		public int GetPriceByItemIdAndBuyType(int id, int type, int malltype)
		{
			// Reads the mall entry's buy types and returns the count at the same index as the
			// matching type; 0 when no entry or no match.
			x_mall_conf config = GetMallInfoByItemId(id);
			if (config != null)
			{
				for (int i = 0; i < config.initialbuy_type.Count; i++)
				{
					if (config.initialbuy_type[i] == type)
					{
						return config.initialbuy_cnt[i];
					}
				}
			}
			return 0;
		}
		/// <summary>
		/// 获取礼包的价格
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		public IntXY GetGiftPriceWithoutOwner(x_mall_conf data)
		{
			// x is the price still to pay after subtracting owned contents, or 0 when the gift
			// holds only owned trial items; y is the original price minus owned items' full
			// prices.
			IntXY result;
			result = new IntXY();
			//获取商品原价
			var originPrice = data.initialbuy_cnt[0];
			//获取商品折扣价
			var discountPrice = data.discountbuy_cnt[0];
			//钻石或黄金
			var buyType = data.initialbuy_type[0];

			// Package row gives the gift's item ids; a gift id not in the package table skips the
			// item loop.
			X_Package.Data.Values package;
			//代币占比
			float ratio = 1f;
			//生成成本
			float cost = 0;
			//生成的真实成本
			float costReal = 0;
			//最终价格
			int finalPrice = 0;
			//默认有具体价格皮肤就算
			bool haveTargetHero = true;

			//开启折扣
			if (discountPrice != 0)
			{
				// Discount ratio. Example: original 1000 and discount 800 give 0.8, and the final
				// price 800.
				ratio = (float)discountPrice / originPrice;
				finalPrice = discountPrice;
			}
			else
			{
				finalPrice = originPrice;
			}

			// Each owned trial skin or hero subtracts its discounted price from the cost; any
			// unowned or other item clears haveTargetHero.
			if (X_Package.Data.map.TryGetValue(data.itemid, out package))
			{
				for (int i = 0; i < package.item_id.Length; i++)
				{
					X_Item.Data.Values itemConfig;
					if (X_Item.Data.map.TryGetValue(package.item_id[i], out itemConfig))
					{
						// Trial skin items are checked against the skin's hero and skin id.
						if (itemConfig.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_SKIN)
						{
							X_Skin.Data.Values skinConfig = Instance.GetSkinInfoById(itemConfig.id);
							uint heroId = skinConfig != null ? (uint)skinConfig.heroId : 0;
							if (mPlayerInfo.IsSkinGet(heroId, (uint)itemConfig.id))
							{
								var itemPrice = Instance.GetPriceByItemIdAndBuyType(itemConfig.id, (int)buyType, (int)DataConfig.ShopBigType.Skin);
								// Example: an owned skin priced 300 at ratio 0.8 adds 240 to cost
								// and 300 to costReal.
								float RealPrice = itemPrice * ratio;
								cost += (int)RealPrice;
								costReal += itemPrice;
							}
							else
							{
								// One unowned item means the price must be paid, so x is not
								// forced to 0.
								haveTargetHero = false;
							}
						}
						else if (itemConfig.features_type == (int)EItemType.E_ITEM_TYPE_TRAIL_HERO)
						{
							// Trial hero items use the item id as the hero id.
							if (mPlayerInfo.IsHeroGet((uint)itemConfig.id))
							{
								var itemPrice = Instance.GetPriceByItemIdAndBuyType(itemConfig.id, (int)buyType, (int)DataConfig.ShopBigType.Hero);
								float RealPrice = itemPrice * ratio;
								cost += (int)RealPrice;
								costReal += itemPrice;
							}
							else
							{
								haveTargetHero = false;
							}
						}
                        else
                        {
                            // Items that are neither trial skin nor trial hero also clear the
                            // flag.
                            haveTargetHero = false;
                        }
					}
				}
			}

			// Example: 800 - 240 = 560 for x, 1000 - 300 = 700 for y.
			var ResultPrice = finalPrice - (int)cost;
			var disCount = originPrice - (int)costReal;

			// When every package item was an owned trial skin or hero, or no package row existed,
			// x becomes 0.
			ResultPrice = haveTargetHero ? 0 : ResultPrice;

			result.x = ResultPrice;
			result.y = disCount;
			return result;
		}

		/// <summary>
		/// 获取物品的商城信息（目前采用两个条件）
		/// </summary>
		/// <param name="id"></param>
		/// <param name="type">-1默认不做过滤</param>
		/// <returns></returns>
		public x_mall_conf GetMallInfoByItemId(int id, int type = -1)
		{
			// First entry for the item; type -1 accepts any big type, other values need a matching
			// storebigtype.
			List<x_mall_conf> configList = MallConfigExt.GetMallConfigListByItemId(id);
			if (configList != null)
			{
				for (int i = 0; i < configList.Count; i++)
				{
					var xValue = configList[i];
					if (type == -1 || xValue.storebigtype == type)
					{
						return xValue;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// 获取符合类型的宝箱列表
		/// </summary>
		/// <returns></returns>
		public List<X_MysteryBox.Data.Values> GetMysterBoxListByGroupId(int GroupId)
		{
			// Every box row of the group, in table order.
			List<X_MysteryBox.Data.Values> Boxist = X_MysteryBox.Data.list;
			List<X_MysteryBox.Data.Values> BaseList = new List<X_MysteryBox.Data.Values>();

			for (int i = 0, length = Boxist.Count; i < length; i++)
			{
				X_MysteryBox.Data.Values item = Boxist[i];
				if (item.group_id == GroupId)
				{
					BaseList.Add(item);
				}
			}

			return BaseList;
		}
		/// <summary>
		/// 值需要一个ID 就可以知道开的宝箱是哪个
		/// </summary>
		/// <param name="ItemID"></param>
		/// <returns></returns>
		public X_MysteryBox.Data.Values GetBoxDataByItemId(int ItemID)
		{
			// First box whose first or second item id matches; null otherwise.
			List<X_MysteryBox.Data.Values> BoxData = X_MysteryBox.Data.list;
			for (int i = 0, length = BoxData.Count; i < length; i++)
			{
				X_MysteryBox.Data.Values pValues = BoxData[i];
				if (pValues.item_id1 == ItemID || pValues.item_id2 == ItemID)
				{
					return pValues;
				}
			}
			return null;
		}
		/// <summary>
		/// 根据皮肤id寻找一条皮肤信息
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public X_Skin.Data.Values GetSkinInfoById(int id)
		{
			// Null for an unknown skin id.
			if (X_Skin.Data.map.ContainsKey(id))
			{
				return X_Skin.Data.map[id];
			}

			return null;
		}
		#endregion

		/// <summary>
		/// Controller behind ShowHeroMode and DetoryHeroShowMode; Dispose replaces it with
		/// TryDispose's result.
		/// </summary>
		private ModeShowController mModeShowController = new ModeShowController();

        /// <summary>
        /// 显示英雄模型
        /// </summary>
        /// <param name="param"></param>
        public void ShowHeroMode(ModeShowController.ShowHeroParam param)
		{
			// A null parameter or controller skips the call.
			if (param != null && mModeShowController != null)
			{
				mModeShowController.ShowHeroMode(param);
			}
		}

		/// <summary>
		/// 销毁将模型显示出来
		/// </summary>
		public void DetoryHeroShowMode()
		{
			// Skipped once the controller has been replaced by a null value.
			if (mModeShowController != null)
			{
				mModeShowController.DetoryHeroShowMode();
			}
		}

		/// <summary>
		/// 判断英雄或皮肤功能是否锁定。默认锁定
		/// </summary>
		/// <param name="Id">英雄或皮肤ID</param>
		/// <returns></returns>
		public bool IsHeroOrSkinBeenLock(int Id)
		{
			// True only when the block table has a row with this id; ids not in the table count as
			// unlocked.
			List<X_FunctionBlock.Data.Values> datas = X_FunctionBlock.Data.list;
			for (int i = 0, length = datas.Count; i < length; i++)
			{
				X_FunctionBlock.Data.Values item = datas[i];
				// Linear scan; the first match returns.
				if (item.block_id == Id)
				{
                    return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 获取英雄数据
		/// </summary>
		/// <param name="list"></param>
		private void GetHeros(List<x_mall_conf> list, x_mall_conf data)
		{
			// Adds the hero entry when the player has the hero opened and the entry is not outside
			// its sale window.
			if (list == null || data == null || mPlayerInfo == null)
			{
				return;
			}
			int id = data.itemid;
			// Passing true keeps expired entries with display type 0, through
			// IsMallDataInLimiteTime.
			if (mPlayerInfo.IsHeroOpened((uint)id) && !IsMallDataInLimiteTime(data, true))
			{
				list.Add(data);
			}
		}

		/// <summary>
		/// 排序英雄列表数据，已拥挤的排在前面
		/// </summary>
		/// <param name="list"></param>
		private void SortHerosData(List<x_mall_conf> list)
		{
			// Does nothing without a list or player info.
			if (list == null || mPlayerInfo == null)
			{
				return;
			}
			// Unowned heroes (1) sort before owned heroes (0); ties go by ascending order.
			list.Sort(delegate (x_mall_conf item1, x_mall_conf item2)
			{
				// Owned maps to 0 and unowned to 1.
				var item1_Ison = mPlayerInfo.IsHeroGet((uint)item1.itemid) ? 0 : 1;
				var item2_Ison = mPlayerInfo.IsHeroGet((uint)item2.itemid) ? 0 : 1;
				if (item1_Ison != item2_Ison)
				{
					// Higher value first, so unowned heroes lead.
					return item2_Ison - item1_Ison;
				}
				return item1.order - item2.order;
			});

		}

		/// <summary>
		/// 获取皮肤数据
		/// </summary>
		/// <param name="list"></param>
		private void GetSkins(List<x_mall_conf> list, x_mall_conf data)
		{
			// Adds the skin entry when the skin is opened and not outside its sale window.
			if (list == null || mPlayerInfo == null)
			{
				return;
			}

			int id = data.itemid;

			// Same sale-window rule as GetHeros.
			bool isOpened = mPlayerInfo.isSkinOpend(id);
			if (isOpened && !IsMallDataInLimiteTime(data, true))
			{
				list.Add(data);
			}
		}

		/// <summary>
		/// 排序皮肤列表数据，已拥有的排在前面
		/// </summary>
		/// <param name="list"></param>
		private void SortSkinsData(List<x_mall_conf> list)
		{
			// Unowned skins sort before owned ones. Among unowned skins, those whose hero is owned
			// come first; ties go by ascending order.
			if (list == null)
			{
				return;
			}
			list.Sort(delegate (x_mall_conf item1, x_mall_conf item2)
			{
				// Skin rows give the hero id; an unknown skin uses hero 0.
				X_Skin.Data.Values skinConfig = Instance.GetSkinInfoById(item1.itemid);
				int heroId = skinConfig != null ? skinConfig.heroId : 0;

				var item1_Ison = mPlayerInfo.GetIsHaveSkin(heroId, item1.itemid) ? 0 : 1;
				 
				 skinConfig = Instance.GetSkinInfoById(item2.itemid);
				 int heroId2 = skinConfig != null? skinConfig.heroId:0;

				var item2_Ison = mPlayerInfo.GetIsHaveSkin(heroId2,item2.itemid)? 0: 1;
				// Only when both skins are unowned are the keys replaced with hero ownership:
				// owned hero 1, else 0.
				if (item1_Ison == 1 && item2_Ison == 1)
				{
					item1_Ison = mPlayerInfo.IsHeroGet((uint)heroId) ? 1 : 0;
					item2_Ison = mPlayerInfo.IsHeroGet((uint)heroId2) ? 1 : 0;
				}
				// Higher key first; equal keys fall back to mall order.
				if (item1_Ison != item2_Ison)
				{
					return item2_Ison - item1_Ison;
				}
				return item1.order - item2.order;
			});
		}

		/// <summary>
		/// Picks the share or normal introduction string id from the hero row; empty for unknown
		/// heroes.
		/// </summary>
		public string GetIntruductionByHeroId(int id, bool isShare = false)
		{
			string note = string.Empty;
			X_Hero.Data.Values value;
			if (X_Hero.Data.map.TryGetValue(id, out value))
			{
				// isShare chooses share_introduction over hero_introduction.
				int typeId = isShare == true ? value.share_introduction : value.hero_introduction;
				note = typeId.GetStringById();
			}
			return note;
		}

		/// <summary>
		/// 设置英雄状态说明
		/// </summary>
		/// <param name="param"></param>
		/// <param name="noteImage"></param>
		/// <param name="note"></param>
		public void SetHeroStateNote(StateEnum.ItemValidPeriodParam param, Image noteImage, Text note)
		{
			// Type 0 hides the image and returns, leaving the note text unchanged.
			int spriteType = GetHeroStateSprite(param);

			// 0 covers a null parameter or no flag set.
			if (spriteType == 0)
			{
				noteImage.gameObject.SetActive2(false);
				return;
			}

			noteImage.gameObject.SetActive2(true);
			noteImage.sprite = GetHeroStateSpriteByType(spriteType);

			// Text is set through SetTextByUpperChar.
			note.SetTextByUpperChar(GetHeroStateNote(param));
		}

		/// <summary>
		/// Priority: limited time, then trial, then new; the first set flag decides.
		/// </summary>
		private int GetHeroStateSprite(StateEnum.ItemValidPeriodParam param)
		{
			if (param == null)
			{
				return 0;
			}

			// Limited time wins even if trial or new are also set.
			if (param.IsLimitedTime)
			{
				return (int)StateEnum.HeroStateType.HOT;
			}

			if (param.IsTrial)
			{
				return (int)StateEnum.HeroStateType.TRAIL;
			}

			if (param.IsNew)
			{
				return (int)StateEnum.HeroStateType.NEW;
			}

			return 0;
		}

		/// <summary>
		/// Same priority as GetHeroStateSprite, returning localized text or null.
		/// </summary>
		private string GetHeroStateNote(StateEnum.ItemValidPeriodParam param)
		{
			if (param == null)
			{
				return null;
			}
			if (param.IsLimitedTime)
			{
				return 89.GetStringById();
			}

			if (param.IsTrial)
			{
				return 111.GetStringById();
			}

			if (param.IsNew)
			{
				return 109.GetStringById();
			}

			return null;


		}

		/// <summary>
		/// Counts every skin row for the hero across the whole table.
		/// </summary>
		public int GetHeroSkinCount(int heroId)
		{
			int skinCount = 0;
			var skinValues = X_Skin.Data.list;
			for (int i = 0, length = skinValues.Count; i < length; i++)
			{
				var value = skinValues[i];
				if (value.heroId == heroId)
				{
					skinCount++;
				}
			}
			return skinCount;
		}

        /// <summary>
        /// 获取技能配置描述
        /// </summary>
        /// <returns></returns>
        public string GetSkillDescInfo(int skillId)
        {
            // Empty string when the skill has no description row or its text is empty.
            X_SkillDescription.Data.Values value;
            if (X_SkillDescription.Data.map.TryGetValue(skillId, out value))
            {
                string note = value.description.GetStringById();
                if (!string.IsNullOrEmpty(note))
                {
                    // Placeholders in the text are replaced with buff values.
                    return GetActiveSkillNote(note);
                }
            }
            return string.Empty;
        }

		/// <summary>
		///  替换buffid替换对应的值
		/// </summary>
		/// <param name="note"></param>
		/// <returns></returns>
		private string GetActiveSkillNote(string note)
		{
			// Null or empty note returns empty.
			if (string.IsNullOrEmpty(note))
			{
				return string.Empty;
			}

			// First pass matches two-number tokens like [1001,2]; a three-number token like
			// [1001,3,5] does not match, because a "]" must follow the second number.
			string regPatternMutiNumber = "\\[\\d+,\\d+\\]";
			var matchMutiNumbers = Regex.Matches(note, regPatternMutiNumber);
			for (int i = 0; i < matchMutiNumbers.Count; i++)
			{
				Match match = matchMutiNumbers[i];
				float value = 0;
				int splitIndex = match.Value.IndexOf(',');
				// Every match has a digit before the comma, so splitIndex is at least 2 here.
				if (splitIndex > 1)
				{
					value = GetActiveNumber(match, splitIndex);
				}
				var key = match.Value;
				// Replace swaps every copy of the token at once; unknown buffs or types become
				// "0".
				note = note.Replace(key, value.ToString());
			}

			// Second pass handles three-number tokens whose middle number is 3.
			string regPatternInstant = "\\[\\d+,3,\\d+\\]";
			var matchInstant = Regex.Matches(note, regPatternInstant);
			for (int i = 0; i < matchInstant.Count; i++)
			{
				Match match = matchInstant[i];
				// The helper produces the value for the whole token text.
				var value = BuffInstantValueHelper.EscapeSkillInfoFormat(match.Value);
				note = note.Replace(match.Value, value.ToString());
			}

			return note;
		}

		/// <summary>
		/// 解析技能buffid类型
		/// </summary>
		/// <param name="match"></param>
		/// <param name="splitIndex"></param>
		/// <returns></returns>
		private float GetActiveNumber(Match match, int splitIndex)
		{
			// Splits a "[buff,type]" token and reads the buff row. Example: "[1001,2]" has length
			// 8 and comma at 5, giving "1001" and a 1-char second part "2".
			float result = 0;
			string value = match.Value;
			if (string.IsNullOrEmpty(value) || splitIndex <= 0)
			{
				return result;
			}

			// First number: from after "[" up to the comma.
			string first = value.Substring(1, splitIndex - 1);
			// Second number: after the comma, minus the closing "]".
			string second = value.Substring(splitIndex + 1, match.Length - splitIndex - 2);
			int buffId = 0;
			int type = 0;
			X_Buff.Data.Values buffInfo;
			if (int.TryParse(first, out buffId)
			    && X_Buff.Data.map.TryGetValue(buffId, out buffInfo)
			    && int.TryParse(second, out type))
			{
				// The interval type returns the buff's duration divided by 1000; the instant type
				// its absolute value. Other types give 0.
				if (type == (int)BuffInfoType.EBT_INTERVAL_VALUE)
				{
					result = buffInfo.during / 1000f;
				}
				else if (type == (int)BuffInfoType.EBT_INSTANT_VALUE)
				{
					// Absolute value, so negative instant values show without a sign.
					result = Math.Abs(buffInfo.instant_value);
				}
			}

			return result;
		}

		/// <summary>
		/// 获取技能配置名字
		/// </summary>
		/// <returns></returns>
		public string GetSkillNameById(int skillId)
		{
			// Empty string for an unknown skill.
			X_SkillDescription.Data.Values vlaue;
			if (X_SkillDescription.Data.map.TryGetValue(skillId, out vlaue))
			{
				return vlaue.context.GetStringById();
			}
			return string.Empty;
		}
		/// <summary>
		///控制宽度在界面内
		 /// </summary>
		public string GetTextByComponentWidth(Text text, string str)
		{
			//文本结尾的内容
			string endContent = "...";
			//省略号的占位
			float conWidth = GetCharactersLength(text, endContent);
			//要显示的内容
			float charWidth = GetCharactersLength(text, str);
			//可用宽度
			float width = text.rectTransform.sizeDelta.x;
			// Compares the summed glyph advances with the rect width; if too wide, the text is cut
			// to fit the width minus the "..." width and "..." is appended.
			string resStr = str;
			// Text that fits is returned unchanged.
			if (charWidth > width)
			{
				// Room for the ellipsis is taken off the available width first.
				return StripLength(text, str, width - conWidth) + endContent;
			}
			return resStr;
		}

		/// <summary>
		/// 计算符合缩进的长度
		/// </summary>
		/// <param name="text"> 计算的文本</param>
		/// <param name="input"> 具体的数值</param>
		/// <param name="maxWidth">允许的最大宽度</param>
		/// <returns></returns>
		private string StripLength(Text text, string input, float maxWidth)
		{
			// Keeps adding glyph advances; the first char that passes maxWidth is kept only if it
			// ends closer to the limit than the previous boundary.
			int stripPosition = 0;
			Font myFont = text.font;
			// Requesting the chars first makes sure the dynamic font has glyph info for
			// GetCharacterInfo.
			myFont.RequestCharactersInTexture(input, text.fontSize, text.fontStyle);
			CharacterInfo characterInfo = new CharacterInfo();

			char[] chars = input.ToCharArray();
			int index = 0;
			for (int i = 0, length = chars.Length; i < length; ++i)
			{
				char c = chars[i];

				myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);

				// Advance is the pen movement for the glyph at this font size.
				int newWidth = stripPosition + characterInfo.advance;

				// Example: max 100, at 95 so far, advance 8 gives 103; 3 is not more than 5, so
				// the char is kept. Advance 12 gives 107, which is cut.
				if (newWidth > maxWidth)
				{
					// Distance past the limit versus distance short of it decides whether the
					// overflowing char is kept.
					if (Mathf.Abs(newWidth - maxWidth) > Mathf.Abs(maxWidth - stripPosition))
					{
						break;
					}
					stripPosition = newWidth;
					index++;
					break;
				}
				stripPosition += characterInfo.advance;
				index++;
			}
			// Substring up to the number of chars kept.
			string result = input.Substring(0, index);
			return result;
		}

		/// <summary>
		/// 计算要显示范围的值
		/// </summary>
		/// <param name="text"></param>
		/// <param name="str"></param>
		/// <returns></returns>
		private float GetCharactersLength(Text text, string str)
		{
			// A null Text measures as width 0.
			if (null == text)
			{
				return 0;
			}

			float result = 0;
			Font myFont = text.font;
			// Glyphs must be requested before measuring; each char's advance is summed at the
			// text's font size.
			myFont.RequestCharactersInTexture(str, text.fontSize, text.fontStyle);
			CharacterInfo characterInfo = new CharacterInfo();

			char[] chars = str.ToCharArray();

			for (int i = 0, length = chars.Length; i < length; ++i)
			{
				char c = chars[i];

				myFont.GetCharacterInfo(c, out characterInfo, text.fontSize);

				result += characterInfo.advance;
			}
			return result;
		}

		/// <summary>
		/// 根据多语言返回颜色列表1,2,3,4,5,6,7,这里为均为数字
		/// </summary>
		/// <param name="index"></param>
		/// <returns></returns>
		public string GetIndexByLanguageType(int index)
		{
			// CNH returns the entry at index in BIG_NUM_ARRAY, or empty past its end; other
			// languages return the plain number.
			string str = string.Empty;
            if ((int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH)
			{
				// Out-of-range indexes fall through to the empty string.
				if (Util.BIG_NUM_ARRAY.Length > index)
				{
					return Util.BIG_NUM_ARRAY[index];
				}
			}
			else
			{
				// Non-CNH languages skip the array.
				return index.ToString();
			}
			return str;
		}

		/// <summary>
		/// Last first-name row used, so two calls in a row do not start with the same row.
		/// </summary>
		private int preRandonIndex = 0;
		/// <summary>
		///  随机获取一个角色名
		/// </summary>
		/// <param name="isManName">是否是男名</param>
		/// <returns></returns>
		public string GetARandomName(bool isManName)
		{
			// Returns empty unless both rows are found.
			string resName = string.Empty;
			string resName_1 = string.Empty;
			string resName_2 = string.Empty;
            // Random.Range with ints excludes the upper bound, so rows 1 to Count-1 are drawn.
            int random = UnityEngine.Random.Range(1, X_RoleName.Data.list.Count);
            int random2 = UnityEngine.Random.Range(1, X_RoleName.Data.list.Count);
			// Redraws until the first-part row differs from the previous call's.
			while (preRandonIndex == random)
			{
                random = UnityEngine.Random.Range(1, X_RoleName.Data.list.Count);
			}
			preRandonIndex = random;

			X_RoleName.Data.Values pValues;
			// The drawn number is used as a map key, not a list index.
			if (X_RoleName.Data.map.TryGetValue(random, out pValues))
			{
				if (isManName)
				{
					resName_1 = (int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH ? pValues.man_name_1_CNH : pValues.man_name_1_EN;
				}
				else
				{
					resName_1 = (int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH ? pValues.female_name_1_CNH : pValues.female_name_1_EN;
				}

				// The second part comes from an independently drawn row, which may equal the
				// first.
				if (X_RoleName.Data.map.TryGetValue(random2, out pValues))
				{
					if (isManName)
					{
						resName_2 = (int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH ? pValues.man_name_2_CNH : pValues.man_name_2_EN;
					}
					else
					{
						resName_2 = (int)ExtensionMethods.sLan == (int)ExtensionMethods.E_LAN.CNH ? pValues.female_name_2_CNH : pValues.female_name_2_EN;
					}
					// The name is the first part followed by the second, with no separator.
					resName = resName_1 + resName_2;
				}
			}
			return resName;
		}
		/// <summary>
		///  英雄状态
		/// </summary>
		/// <param name="type"></param>
		/// <returns></returns>
		public Sprite GetHeroStateSpriteByType(int type)
		{
			// Maps hot, trial and new states to common sprites; other types pass an empty name,
			// which returns null.
			string note = string.Empty;
			if (type == (int)StateEnum.HeroStateType.HOT)
			{
				note = "hot";
			}
			else if (type == (int)StateEnum.HeroStateType.TRAIL)
			{
				note = "day";
			}
			else if (type == (int)StateEnum.HeroStateType.NEW)
			{
				note = "new";
			}

			// Common sprites are looked up by name in the shared resource.
			return GetResourceCommonSpriteByName(note);
		}
		
		/// <summary>
		/// 返回Common路径下的sprite
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Sprite GetResourceCommonSpriteByName(string name)
		{
			// Shared common sprite resource.
			Sprite resSprite = GetSpriteByName(UIPanelPrefabPathConfig.RESOURCE_COMMON_SPRITE, name);
			return resSprite;
		}

		#region 战斗开始倒计时相关

		/// <summary>
		/// Starts the pre-battle countdown by storing the total, widgets, callback and mode, then
		/// ticking BeginBattleReadyCD on the battle late timer.
		/// </summary>
		public void ShowBattelBeginCd(LFixed totalCd, Text cdShower, Image lastCdShower, Action cdOverCallback = null, int gameMode=1)
		{
			// mTimer is reset so each countdown starts a fresh second.
			mTotalCd = totalCd;
			mTimer = LFixed.zero;
			mCdOverCallback = cdOverCallback;
			mCdShower = cdShower;
			mLastCdShower = lastCdShower;
		    mGameType = gameMode;
			// The handler is added here and removed by RemoveBattleCd.
			SimpleSingleton<BattleTimer>.Instance.LateTimer.AddUpdateHandler(BeginBattleReadyCD);
		}
		/// <summary>
		/// Called once when the count reaches zero, then cleared.
		/// </summary>
		private Action mCdOverCallback;
		private Text mCdShower;
		private Image mLastCdShower;
		/// <summary>
		/// Seconds left, in fixed point; decremented by one each full second.
		/// </summary>
		private LFixed mTotalCd = LFixed.zero;
		private LFixed mTimer = LFixed.zero;

	    /// <summary>
	    /// In PVE_TEACH mode the text stays visible and uses TimeUtil formatting.
	    /// </summary>
	    private int mGameType = 0;

		/// <summary>
		/// Per-frame tick: adds frame time and acts once per full second.
		/// </summary>
		private bool BeginBattleReadyCD(float t)
		{
			// Missing widgets end the handler by returning true.
			if (null == mCdShower || null == mLastCdShower)
			{
				return true;
			}
			// Frame time is converted to fixed point before adding.
			LFixed delta = Fix.ToFix(t);
			mTimer += delta;
			if (mTimer >= LFixed.one)
			{
				// Reset to zero, not reduced by one, so the part of the frame past the second is
				// dropped.
				mTimer = LFixed.zero;
				mTotalCd -= LFixed.one;
				// Example: 10 seconds show "9" after the first second; teaching mode shows it
				// through TimeUtil.FormatTime.
				mCdShower.text = mGameType == (int)GameConfig.ModeType.PVE_TEACH ? TimeUtil.FormatTime((int)mTotalCd, 1) : mTotalCd.ToString();
                // A voice clip is chosen for the remaining seconds and played each second.
                int audioId = SimpleSingleton<DataManager>.Instance.GlobalData.GetAudioIdByCd((float)mTotalCd);
				SimpleSingleton<MAudioManager>.Instance.Play(audioId, GameLogic.Instance.transform);

				// From 5 seconds down the large number image takes over and the text hides, except
				// in teaching mode.
				if (mTotalCd <= _5)
				{
					CDShower(mLastCdShower, (float)mTotalCd);
					// Teaching mode keeps its text visible.
					if (mGameType != (int)GameConfig.ModeType.PVE_TEACH)
					    mCdShower.gameObject.SetActive2(false);
				}

				// The end branch runs only when a callback was supplied; it fires once and removes
				// the handler.
				if (mTotalCd <= LFixed.zero && null != mCdOverCallback)
				{
					if (null != mCdOverCallback)
					{
						mCdOverCallback();
						mCdOverCallback = null;
					}
					RemoveBattleCd();
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// 战斗开放倒计时执行入口
		/// </summary>
		/// <param name="cdTxt">倒计时文本对象</param>
		/// <param name="cdShower">倒计时背景指示图片</param>
		/// <param name="cdTime">倒计时时间</param>
		public void UpdateBattleBeginCD(Text cdTxt, Image cdShower, int cdTime)
		{
			// Single-step version for callers driving their own countdown: text, voice and, from 5
			// down, the big number.
			cdTxt.text = cdTime.ToString();
			//语音播放
            int audioId = SimpleSingleton<DataManager>.Instance.GlobalData.GetAudioIdByCd(cdTime);
			// Voice clip for this second.
			SimpleSingleton<MAudioManager>.Instance.Play(audioId, GameLogic.Instance.transform);
			//战斗倒计时入口
			if (cdTime <= 5)
			{
				// At 0, CDShower hides the image and effect.
				CDShower(cdShower, cdTime);
			}
			//可以在开启以后播放一个战斗开始语音
			if (cdTime == 0)
			{
				// At zero an extra sound plays after the number update.
				SimpleSingleton<MAudioManager>.Instance.Play(300060, GameLogic.Instance.transform);
			}
			
		}

		/// <summary>
		/// Found once under the first image passed and reused for later calls.
		/// </summary>
		private GameObject CdEffect;//停止倒计时特效
		/// <summary>
		/// Animates one countdown number: scale in, show the effect, fade out, then hide both after
		/// a short timeout.
		/// </summary>
		public virtual void CDShower(Image cdShower, float curTime)
		{
			if (null != cdShower)
			{
				// Searched only while not yet found.
				if (null == CdEffect)
				{
					CdEffect = cdShower.gameObject.FindChildObj("countdown_fx");
				}
				if (CdEffect == null) return;

				// Zero or below hides the image and effect and starts no animation.
				if (curTime <= 0f)
				{
					cdShower.gameObject.SetActive2(false);
					CdEffect.SetActive2(false);
                    return;
				}
				cdShower.gameObject.SetActive2(true);
                // Kills running tweens on the image so a new second does not overlap the last one.
                cdShower.DOKill();
				var imageColor = cdShower.color;
				imageColor.a = 1f;
				// Alpha is set to 1 instantly (duration 0) before the number appears.
				cdShower.CrossFadeColor(imageColor, 0, false, true);
				cdShower.sprite = GetCdNumberSprite((int)curTime);
				// Starts at double size and shrinks to 0.8 in 0.2s, then settles at 1 in 0.1s.
				cdShower.transform.localScale = 2f*Vector3.one;
				// Once the shrink ends, the effect shows and the settle step starts.
				cdShower.transform.DOScale(0.8f, 0.2f).OnComplete(() => {
					CdEffect.SetActive2(true);
					cdShower.transform.DOScale(1,0.1f).OnComplete(() =>
                    {
                        // Fades alpha to 0 over 0.4s, then hides both after the LFixed._04
                        // timeout.
                        imageColor.a = 0f;
                        cdShower.CrossFadeColor(imageColor, 0.4f, false, true);
                        // The timeout runs on the battle late timer.
                        SimpleSingleton<BattleTimer>.Instance.LateTimer.SetTimeout((t) => 
                        {
                            if (CdEffect != null)
                            {
                                CdEffect.SetActive2(false);
                                
                            }
                            // The image may be destroyed before the timeout, so Unity's null check
                            // is used first.
                            if (cdShower && null != cdShower.gameObject)
                            {
                                cdShower.gameObject.SetActive2(false);
                            }
                        }, (float)LFixed._04);
                    });
				});
			}
		}

		private Sprite GetCdNumberSprite(int number)
		{
            // Number sprites are named by the digit.
            Sprite resSprite = UIGlobalFunction.Instance.GetSpriteByName(UIPanelPrefabPathConfig.UI_NUMBER_1_ICON, number.ToString());
			return resSprite;
		}

		/// <summary>
		/// Stops the countdown handler and drops the widgets and callback, so a later tick cannot
		/// touch them.
		/// </summary>
		public void RemoveBattleCd()
		{
			// Removes the handler added by ShowBattelBeginCd.
			BattleTimer.TryRemoveLateTimerHandler(BeginBattleReadyCD);
			mCdOverCallback = null;
			mCdShower = null;
			mLastCdShower = null;
		}

		#endregion

        /// <summary>
        /// 战斗天赋等级等级
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public Sprite GetBattleTalentLevelIconByLevel(string level)
        {
            // Sprites named by level string.
            string resPath = UIPanelPrefabPathConfig.UI_BATTLE_TALENT_LEVEL_ICON;
            Sprite resSprite = GetSpriteByName(resPath, level);
            return resSprite;
        }

        /// <summary>
        /// 战斗直询按钮
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public Sprite GetGameOnIcon(string name)
        {
            // Sprites named as given.
            string resPath = UIPanelPrefabPathConfig.UI_GAMEON_ICON;
            Sprite resSprite = GetSpriteByName(resPath, name);
            return resSprite;
        }


        /// <summary>
        /// 获取天赋等级图标
        /// </summary>
        /// <param name="level"></param>
        /// <returns></returns>
        public Sprite GetTalentLevelIconByLevel(string level)
		{
			// Sprites named by level string.
			string resPath = UIPanelPrefabPathConfig.UI_TALENT_LEVEL_ICON;
			Sprite resSprite = GetSpriteByName(resPath, level);
			return resSprite;
		}
		/// <summary>
		/// 获取对应等级下序号的天赋图片
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public Sprite GetTalentIconByLevelAndIndex(string name)
		{
			// Sprites named as given.
			string resPath = UIPanelPrefabPathConfig.UI_TALENT_ICON;
			return GetSpriteByName(resPath, name);
		}

		/// <summary>
		/// 获取生命条等级图标
		/// </summary>
		/// <param name="level"></param>
		/// <returns></returns>
		public Sprite GetLifeBarTalentLevelIconByLevel(string level)
		{
			// Sprites named by level string.
			string resPath = UIPanelPrefabPathConfig.UI_LIFEBAR_TALENT_LEVEL_ICON;
			Sprite resSprite = GetSpriteByName(resPath, level);
			return resSprite;
		}

		/// <summary>
		/// 开启操作小贴士
		/// </summary>
		public void OpenOperationTips()
		{
			// Skipped during reconnection; otherwise opens the tips view when the tip data says it
			// is active.
			if (GameLogic.Instance.mReconnector.ReconnectMode == false)
			{
				PanelOperationTipModel operationTipModel = SimpleSingleton<DataManager>.Instance.OperationTipData;
				if (operationTipModel != null && operationTipModel.IsOperationTipActive())
				{
					PanelEvents.notifier.DispatchCmd("PANEL_OPEN_OPERATION_VIEW", null);
				}
			}
		}

        /// <summary>
        /// 根据ping值获取服务器网络状态图标
        /// </summary>
        /// <param name="pingValue"></param>
        /// <returns></returns>
        public Sprite GetServerNetStateIcon(float pingValue)
        {
            // Picks a login icon by ping: negative or 150 to under 300 share one icon, under 150
            // another, 300 and up a third.
            string name = string.Empty;
            string containsPath = UIPanelPrefabPathConfig.RESOURCE_COMMON_SPRITE;
            // A negative ping means no value is known yet.
            if (pingValue < 0)
            {
                name = "Login_Icon_03";
            }
            else if (pingValue < 150)
            {
                name = "Login_Icon_01";
            }
            else if (pingValue < 300)
            {
                name = "Login_Icon_03";
            }
            else
            {
                name = "Login_Icon_02";
            }
            return GetSpriteByName(containsPath, name);
        }
        /// <summary>
        /// 显示ping值
        /// </summary>
        /// <param name="mtext"></param>
        /// <param name="ping"></param>
        public void ShowMatchServerPing(Text mtext, float ping)
        {
            // A null text leaves nothing to do.
            if (null == mtext)
            {
                return;
            }
            string note = string.Empty;

            // Negative pings show "--"; otherwise the number plus localized suffix 62.
            if (ping < 0)
            {
                note = "--";
            }
            else
            {
                note = ping + 62.GetStringById();
            }
            mtext.SetText(note);

            // Colors: gray for negative, green up to 150, yellow up to 300, red above.
            if (ping < 0)
            {
                mtext.color = Color.gray;
            }
            else  if (ping <= 150)
            {
                mtext.color = Color.green;
            }
            else if (ping <= 300)
            {
                mtext.color = Color.yellow;
            }
            else
            {
                mtext.color = Color.red;
            }
        }
        #region dispose

        /// <summary>
        /// Makes Dispose run its body only once per instance.
        /// </summary>
        private bool mIsDisposed = false;
		public void Dispose()
		{
			// Repeat calls return at once.
			if (mIsDisposed)
			{
				return;
			}

			mIsDisposed = true;
			// Network updates stop before the fields they use are cleared.
			RemoveUpdateNetState();

			if (mModeShowController != null)
			{
				mModeShowController = mModeShowController.TryDispose();
			}

			// All three tip registries are replaced with TryDispose's results; registration
			// recreates them when null.
			mListChestDescTipPrams = mListChestDescTipPrams.TryDispose();
			mListTalentDescTipPrams = mListTalentDescTipPrams.TryDispose();
			mListSmallTipPrams = mListSmallTipPrams.TryDispose();
			// Methods that read player info must not run on this instance after this.
			mPlayerInfo = null;
			mCurNeticon = mCurNeticon.TryDispose();
			// Replaces the shared instance so Instance returns a fresh object after teardown.
			_Instance = new GlobalFunction();
		}
        #endregion
        /// <summary>
        /// 换行符转换
        /// </summary>
        /// <param name="txt"></param>
        /// <returns></returns>
        public string AddLineBreaks(string txt)
        {
            // Verbatim pattern "\\n" matches a backslash followed by n, the two-char escape, not a
            // real newline.
            string pattern = @"\\n";
            Regex r = new Regex(pattern, RegexOptions.IgnoreCase);

            // Each match becomes two newlines, so "a\nb" as text turns into "a", a blank line,
            // then "b"; IgnoreCase also matches "\N".
            txt = r.Replace(txt, "\n\n");
            return txt;
        }

		/// <summary>
		/// Fits text to maxLine lines: within the limit a ContentSizeFitter grows the box, beyond
		/// it the box is set to maxLine lines and best fit shrinks the font.
		/// </summary>
		public void SetTextAttrByLine(Text txt, int maxLine = 1, bool isHorzontal = false)
		{
			if (txt != null)
			{
				// Measures one line by rendering "A" alone, then puts the real text back.
				string tempStr = txt.text;
				txt.text = "A";
				float lineHeight = txt.preferredHeight;
				txt.text = tempStr;
				float allHeight = txt.preferredHeight;
				// Line count is total height over one-line height, at least 1. Example: 95 / 30
				// gives 3.
				int line = Mathf.Max((int)(txt.preferredHeight / lineHeight), 1);
				var contentSizeFitter = txt.GetComponent<ContentSizeFitter>();
				// Within the limit the fitter is added if missing.
				if (maxLine >= line)
				{
					if (null == contentSizeFitter)
					{
						contentSizeFitter = txt.gameObject.AddComponent<ContentSizeFitter>();
					}

					// A box already taller than the text keeps its size, so the fitter is turned
					// off.
					if (txt.rectTransform.sizeDelta.y > allHeight)
					{
						contentSizeFitter.enabled = false;
					}
					else
					{
						contentSizeFitter.enabled = true;
						if (isHorzontal)
						{
							contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.PreferredSize;
							contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.Unconstrained;
						}
						else
						{
							contentSizeFitter.verticalFit = ContentSizeFitter.FitMode.PreferredSize;
							contentSizeFitter.horizontalFit = ContentSizeFitter.FitMode.Unconstrained;
						}
					}
					
				}
				else
				{
					if (null != contentSizeFitter)
					{
						contentSizeFitter.enabled = false;
					}
					// Height is raised to at least (lineHeight + 1) times maxLine; 30 and 2 give
					// 62.
					if (txt.rectTransform.sizeDelta.y < (lineHeight + 1f)*maxLine)
					{
						txt.rectTransform.sizeDelta = new Vector2(txt.rectTransform.sizeDelta.x, (lineHeight + 1f) * maxLine);
					}
					// Best fit may shrink the font to a third of its size, for example 24 down to
					// 8.
					txt.resizeTextForBestFit = true; 
					txt.resizeTextMaxSize = txt.fontSize;
					txt.resizeTextMinSize = txt.fontSize/3;
				}
			}
		}

        #region 其他
        /// <summary>
        /// One entry of the object-to-data registry: a GameObject and its named int values.
        /// </summary>
        private class ItemObjToId
        {
            public GameObject Obj;
            /// <summary>
            /// AddObj2IdData replaces this with its own dictionary when it creates an entry.
            /// </summary>
            public XDictionary<string,int> DicData = new XDictionary<string, int>();
        }

        #endregion
    }
   
    }
