/*
 * Static helpers that Lua calls for UI work and player data. They show reward panels and item
 * tips, read level, gold, diamond and activity info from DataManager, and adjust the colour or
 * width of UI elements. They also schedule timeouts on the global timer, queue icon loads through
 * one shared IconLoader and fetch localized text. Apart from that loader they keep no state of
 * their own; they read from singletons and table maps and push the results into panels.
 */
using UnityEngine;
using System.Collections.Generic;
using proto;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{		
	public class LuaExtTools
	{
		static IconLoader loader = new IconLoader();

		/// <summary>
		/// 最简易显示奖励提示界面 rewardId格式为 id为正常 1id为可叠加
		/// Called By Lua
		/// </summary>
		/// <param name="rewardId">Reward identifier.</param>
		/// <param name="count">Count.</param>
		public static void ShowAwardPanel(int rewardId, int count,string msg, string btnStr, System.Action submitCallback = null, System.Action cancelCallback = null)
		{
			// A reward ID packs the item ID and a flag digit: 12341 gives Bit 1 and RealId 1234
			// and marks the item as IsRepeat, while any other last digit leaves it non-repeating.
			int Bit = rewardId % 10;
			int RealId = rewardId / 10;
			// The shared list in TreasureBoxDatas is cleared first, so after this call it holds
			// only this one reward.
			TreasureBoxDatas.Instance.mItemdataInfo.Clear();
			ItemdataInfo item = new ItemdataInfo();
			item.ItemId = (uint)RealId;
			item.ItemCnt = count;
			if(Bit == 1)
			{
				item.IsRepeat = true;
			}
			else
			{
				item.IsRepeat = false;
			}
			TreasureBoxDatas.Instance.mItemdataInfo.Add(item);

			PanelGetgiftitems panel = new PanelGetgiftitems();
			PanelTipsWithBtn.TipParams par = new PanelTipsWithBtn.TipParams();
			par.PanelType = 2;
			par.NoteContent = msg;
			par.ShowBackEffect = true;

			//如果是 宠物碎片 这种情况需要显示获得宠物按钮，否则不
			TBL.X_Item.Data.Values v;
			// The panel is shown only when the item exists in the item table; the last argument is
			// true for pet, hero and equipment eggs and false for every other type.
			if(TBL.X_Item.Data.map.TryGetValue(RealId, out v))
			{
				//有也显示获得
				if(v.features_type == (int)EItemType.PetEgg || v.features_type == (int)EItemType.HeroEgg 
					|| v.features_type == (int)EItemType.EquipEgg )
				{
					panel.ShowAllItem(RealId, par, null, null, true);
				}
				else{
					panel.ShowAllItem(RealId, par, null, null, false);
				}
			}
				
		}

		/// <summary>
		/// 这个方法 可以显示多个奖励其他方法都是显示一个
		/// </summary>
		/// <param name="rewardId">Reward identifier.</param>
		/// <param name="count">Count.</param>
		public static void ShowAwardsPanel(uint[] rewardId, int[] count, System.Action BtnCallback, System.Action BtnCloseCallBack)
		{

			PanelTipsWithBtn.TipParams par = new PanelTipsWithBtn.TipParams();
			par.Items = new List<ItemdataInfo>();
			// rewardId and count are parallel arrays; count must be at least as long as rewardId,
			// or the indexing throws.
			for(int i = 0; i < rewardId.Length; ++i)
			{
				ItemdataInfo item = new ItemdataInfo();
				item.ItemId = rewardId[i];
				item.ItemCnt = count[i];
				par.Items.Add(item);
			}
			par.Title = ExtensionMethods.GetStringById(375);//恭喜你赢得奖励
			par.PanelType = 1;
			PanelTipsWithBtn p = UIPanelManager.ShowTipsWithBtnInTopCanvas(par);
			p.BtnCallback = BtnCallback;
			p.BtnCloseCallBack = BtnCloseCallBack;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <returns>The player level.</returns>
		public static int GetPlayerLevel()
		{
			return SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <returns>The player gold.</returns>
		public static int GetPlayerGold()
		{
			return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.gold;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <returns>The player diamond.</returns>
		public static int GetPlayerDiamond()
		{
			return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.basic_info.diamond;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		/// <returns>The player growth fund.</returns>
		public static PbGrowthFundInfo GetPlayerGrowthFund()
		{
			return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.activity_info.activity_growthfund;
		}

		/// <summary>
		/// Called By Lua
		/// </summary>
		public static PbRoleRegisterInfo GetPlayerRegisterInfo()
		{
			return SimpleSingleton<DataManager>.Instance.PlayerInfo.RoleInfo.register_info;
		}

		public static void ShowRewardTipsView(GameObject obj, int rewardId, int rewardNum)
		{
			StateEnum.SmallTipsPanelParam par = new StateEnum.SmallTipsPanelParam();
			par.obj = obj;
			par.ItemId = rewardId;
			TBL.X_Item.Data.Values v;
			// Icon and frame are set only when the item is in the table. Eggs, pets, hunt items
			// and heroes get the quality-1 frame sprite, while letters and other types keep the
			// default frame. The tip handler is registered either way.
			if(TBL.X_Item.Data.map.TryGetValue(rewardId, out v))
			{
				par.IconSprite = UIGlobalFunction.Instance.GetIconByItemId(rewardId);
				switch((EItemType)v.features_type)
				{
				case EItemType.Letter:
					break;
			    case EItemType.PetEgg:
				case EItemType.HeroEgg:
				case EItemType.EquipEgg:
				case EItemType.Pet:
				case EItemType.Hunt:
				case EItemType.E_ITEM_TYPE_HERO:
					par.FrameSprite = UIGlobalFunction.Instance.GetSpriteByItemQuality(1);
					break;
				default:break;
				}

			}
			UIGlobalFunction.Instance.RegistShowSamllTipHandler(par);
		}

		/// <summary>
		/// Called By Lua
		/// 设置GameObject的灰度
		/// </summary>
		/// <param name="obj">Obj.</param>
		public static void SetObjectGray(GameObject obj)
		{
			if(obj == null)
			{
				return;
			}
			Graphic g = obj.GetComponent<Graphic>();
			if(g == null)
			{
				return;
			}
			Color col = g.color;
			// Only alpha changes, always to 0.5, so a second call gives the same result and the
			// original alpha is not kept.
			Color newColor = new Color(col.r, col.g, col.b, 0.5f);
			g.color = newColor;
		}

		public static void SetTopBgWidth(GameObject obj,GameObject setWidthObj,int MaxWidth)
		{

			// The target gets whatever width the text leaves from MaxWidth: with MaxWidth 300 and
			// a preferred text width of 120, sizeDelta.x becomes 180, and the height stays
			// unchanged.
			float wodth = obj.GetComponent<Text>().preferredWidth;
			RectTransform rect = setWidthObj.GetComponent<RectTransform>();

			rect.sizeDelta = new Vector2(MaxWidth - wodth,rect.sizeDelta.y);
		}

		/// <summary>
		/// Called By Lua
		/// (byte r,byte g,byte b, byte a)
		/// </summary>
		/// <param name="txt">Text.</param>
		public static void SetTextColor(Text txt,byte r,byte g,byte b, byte a)
		{
			if(txt != null)
			{
				txt.color = new Color32(r,g,b,a);
			}
		}

		/// <summary>
		/// Sets the time out.
		/// </summary>
		/// <param name="t">T.</param>
		/// <param name="callback">Callback.</param>
		public static void LuaSetTimeout(float t, System.Action callback)
		{
			// t is passed straight to SetTimeout as its delay, and the TimeoutInfo argument is
			// ignored.
			GlobalLogic.gTimer.SetTimeout( ( TimeoutInfo ti)=>
			{
				callback.Invoke();
			},
			t);
		}

		public static int GetFunctionOpenLevel()
		{
			// Reads the level field of the function-open table entry with key 24.
			return TBL.X_FunctionOpen.Data.map[24].level;
		}

		public static void AddLoadIcon(Image icon,int itemId)
		{
			loader.AddLoadIcon(icon, itemId);
		}

		/// <summary>
		/// 按标准方式将文本转大写(脚本引擎无大小写转换支持)
		/// </summary>
		/// <param name="noteId"></param>
		/// <returns></returns>
		public static string GetTextByUpperChar(int noteId)
		{
			string str = ExtensionMethods.GetStringById(noteId);
			// Turkish, Russian and Polish text is returned as stored; every other language is
			// upper-cased by ToUpper using the current culture's rules.
			switch(MultiLansMgr.Ins.Language)
			{
			case "TR":
			case "RU":
			case "PL":
				break;
			default:
				str = str.ToUpper();
				break;
			}
			return str;
		}
	}
}
