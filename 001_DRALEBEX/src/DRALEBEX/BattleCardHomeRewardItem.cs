/*
 * Shows one reward level as two rows. The upper row, with fields ending in 1, holds the normal
 * reward. The lower row, with fields ending in 2, holds the premium rewards. InitData and Refresh
 * redraw both rows from LevelUpRewardData and BattleCardModel. GetState picks Lock, Received or
 * Red (claimable) for each row, and that state sets which lock, received, claim and red-dot
 * objects are active and how faded the row is. Season 2 also switches gray versions of the
 * backgrounds and images. The claim buttons send reward requests tagged 1 or 2 with the item's
 * level.
 */
using System;
using System.Collections.Generic;
using TBL;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using X_BattlePassLevelUpReward = TBL.X_BattlePassLevelUpReward;

namespace DRALEBEX
{
	public class BattleCardHomeRewardItem : MonoBehaviour
	{
		/// <summary>
		/// Width that BattleCardHomePageView uses to place this item next to its neighbours.
		/// </summary>
		[SerializeField]
		private float m_ItemSize;
		/// <summary>
		/// Key for pooling this item. A value of 1 also selects the three-slot premium layout in
		/// InitPremiumReward.
		/// </summary>
		[Range(1, 3)][SerializeField]
		private int   m_ItemType;

		public Transform           m_ItemRoot;
		public GameObject          m_ObjLock1;
		public GameObject          m_ObjLockBg1;
		public GameObject          m_ObjMask1;
		public GameObject          m_ObjHas1;
		public GameObject          m_ObjLock2;
		public GameObject          m_ObjLockBg2;
		public GameObject          m_ObjMask2;
		public GameObject          m_ObjHas2;
		public GameObject          m_ObjReceive1;
		public GameObject          m_ObjReceive2;
		public GameObject          m_ObjRed1;

		public GameObject          m_ObjRed2;
		public GameObject          m_ObjBg1;
		public GameObject          m_ObjBg2;
		public GameObject          m_bgUp;
		public GameObject          m_bgGrayUp;
		public GameObject          m_ObjBgGray1;
		public Text                m_TxtLv1;
		public Text                m_TxtLv2;
		public GameObject          ImgLv1;

		public GameObject  ImgLv2;
		public BattleCardIconItem  m_NorItem;
		public Image				m_numImage;
		public BattleCardIconItem[] m_PerItems;

		private LevelUpRewardData m_Data;
		private Image[]           m_UpImgs;
		private Image[]           m_DownImgs;
		private Text[]            m_TxtUps;
		private Text[]            m_TxtDowns;
		/// <summary>
		/// Compared with BattleCardModel.Seasonid to switch on the season 2 visuals.
		/// </summary>
		private int               seasonidtwo = 2;

		public BattleCardHomePageView mParentView { get; private set; }

		private void Awake()
		{
			UGUIClickHandler.Get(m_ObjReceive1).onPointerClick += OnClickReceive1;
			UGUIClickHandler.Get(m_ObjReceive2).onPointerClick += OnClickReceive2;
			// Caches every Image and Text under both masks, inactive ones included, then drops any
			// carrying BattleCardIgnoreFind so the alpha and gray changes below leave those
			// untouched.
			m_UpImgs   = m_ObjMask1.GetComponentsInChildren<Image>(true);
			m_DownImgs = m_ObjMask2.GetComponentsInChildren<Image>(true);
			List<Image> lstTmp = new List<Image>();
			lstTmp.AddRange(m_UpImgs);
			lstTmp.RemoveAll(x => x.GetComponent<BattleCardIgnoreFind>() != null);
			m_UpImgs = lstTmp.ToArray();
			lstTmp.Clear();
			lstTmp.AddRange(m_DownImgs);
			lstTmp.RemoveAll(x => x.GetComponent<BattleCardIgnoreFind>() != null);
			m_DownImgs = lstTmp.ToArray();

			m_TxtUps   = m_ObjMask1.GetComponentsInChildren<Text>(true);
			m_TxtDowns = m_ObjMask2.GetComponentsInChildren<Text>(true);
			List<Text> lstTmpText= new List<Text>();
			lstTmpText.AddRange(m_TxtUps);
			lstTmpText.RemoveAll(x => x.GetComponent<BattleCardIgnoreFind>() != null);
			m_TxtUps = lstTmpText.ToArray();
			lstTmpText.Clear();
			lstTmpText.AddRange(m_TxtDowns);
			lstTmpText.RemoveAll(x => x.GetComponent<BattleCardIgnoreFind>() != null);
			m_TxtDowns = lstTmpText.ToArray();
		}

		private void OnDestroy()
		{
			UGUIClickHandler.Get(m_ObjReceive1).RemoveAllHandler(true);
			UGUIClickHandler.Get(m_ObjReceive2).RemoveAllHandler(true);

			m_ItemRoot      = m_ItemRoot.TryDispose();
			m_ObjLock1      = m_ObjLock1.TryDispose();
			m_ObjMask1      = m_ObjMask1.TryDispose();
			m_ObjHas1       = m_ObjHas1.TryDispose();
			m_ObjLock2      = m_ObjLock2.TryDispose();
			m_ObjMask2      = m_ObjMask2.TryDispose();
			m_ObjHas2       = m_ObjHas2.TryDispose();
			m_ObjReceive1   = m_ObjReceive1.TryDispose();
			m_ObjReceive2   = m_ObjReceive2.TryDispose();
			m_ObjRed1       = m_ObjRed1.TryDispose();
			m_ObjRed2       = m_ObjRed2.TryDispose();
			m_ObjBg1        = m_ObjBg1.TryDispose();
			m_ObjBg2        = m_ObjBg2.TryDispose();
			m_TxtLv1        = m_TxtLv1.TryDispose();
			m_TxtLv2        = m_TxtLv2.TryDispose();
			ImgLv1          = ImgLv1.TryDispose();
			ImgLv2			= ImgLv2.TryDispose();
			// The lock backgrounds are disposed only when the model's season is 2.
			if (SimpleSingleton<BattleCardModel>.Instance.Seasonid==seasonidtwo)
			{
				m_ObjLockBg1 = m_ObjLockBg1.TryDispose();
				m_ObjLockBg2 = m_ObjLockBg2.TryDispose();
			}
			m_ItemRoot      = null;
			m_ObjLock1      = null;
			m_ObjMask1      = null;
			m_ObjHas1       = null;
			m_ObjLock2      = null;
			m_ObjMask2      = null;
			m_ObjHas2       = null;
			m_ObjReceive1   = null;
			m_ObjReceive2   = null;
			m_ObjRed1       = null;
			m_ObjRed2       = null;
			m_ObjBg1        = null;
			m_ObjBg2        = null;
			m_TxtLv1        = null;
			m_TxtLv2        = null;
			ImgLv1          = null;
			ImgLv2          = null;
			m_NorItem       = null;
			m_PerItems      = null;
			m_Data          = null;
			m_UpImgs        = null;
			m_DownImgs      = null;
			mParentView     = null;
		}

		/// <summary>
		/// Redraws the upper row. It returns early when there is no config, so the row keeps
		/// whatever state it had before.
		/// </summary>
		private void InitNormalReward()
		{
			if (m_Data == null || m_Data.CfgData == null)
			{
				return;
			}

			X_BattlePassLevelUpReward.Data.Values data = m_Data.CfgData;
			//数据为0的，是占位展示，客户端可以不显示
			if (data.Normal_RewardType > 0 &&
			    data.Normal_RewardCount > 0)
			{
				m_NorItem.SetInfo(data.Normal_RewardType, data.Normal_RewardCount, 0, mParentView.mParentView.ShowItemInfo);
				m_NorItem.Show(true);
				ItemState state = GetState(true);
				if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
				{
					m_ObjBg1.SetActive2(true);
					m_ObjBgGray1.SetActive2(false);
					GrayUtils.SetImageGrayForMask(m_NorItem.mImgIcon,false);
					GrayUtils.SetImageGrayForMask(m_NorItem.mImgIcon,false);
				}

				// Gray is turned on only in the season 2 Received branch, so it is cleared first.
				// Otherwise a reused or refreshed item would stay gray after its state changes.
				for (int i = 0; i < m_UpImgs.Length; i++)
				{
					GrayUtils.SetImageGrayForMask( m_UpImgs[i],false);
				}
				// Every branch sets alpha and the lock, received, claim and red-dot objects, so
				// nothing from a previous state is left visible.
				switch (state)
				{
					case ItemState.Lock:
						m_ObjHas1.SetActive2(false);
						m_ObjLock1.SetActive2(true);
						SetImgsAlpha(m_UpImgs, 0.3f);
						SetTxtAlpha(m_TxtUps, 0.3f);
						m_ObjReceive1.SetActive2(false);
						m_ObjRed1.SetActive2(false);
						if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
						{
							m_ObjLockBg1.SetActive2(true);
							m_bgUp.SetActive2(true);
							m_bgGrayUp.SetActive2(false);
						}
						else
						{
							m_ObjLockBg1.SetActive2(true);
						}
						break;
					// Season 2 shows a claimed row gray at 0.7 alpha, and other seasons dim it to
					// 0.3. The mark named ImgHas, expected second to last among the cached images,
					// is then set back to opaque white so it stays readable.
					case ItemState.Received:
						m_ObjHas1.SetActive2(true);
						m_ObjLock1.SetActive2(false);
						m_ObjLockBg1.SetActive2(false);
						m_ObjReceive1.SetActive2(false);
						m_ObjRed1.SetActive2(false);
						if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
						{
							m_bgGrayUp.SetActive2(true);
							m_bgUp.SetActive2(false);
							for (int i = 0; i < m_UpImgs.Length; i++)
							{
								GrayUtils.SetImageGrayForMask(m_UpImgs[i],true);
							}
							SetImgsAlpha(m_UpImgs, 0.7f);
							SetTxtAlpha(m_TxtUps, 0.7f);
						}
						else
						{
							SetImgsAlpha(m_UpImgs, 0.3f);
							SetTxtAlpha(m_TxtUps, 0.3f);
						}
						
						if (m_UpImgs[m_UpImgs.Length - 2] != null &&
						    m_UpImgs[m_UpImgs.Length - 2].name.Equals("ImgHas"))
						{
							m_UpImgs[m_UpImgs.Length - 2].color = new Color(1.000f, 1.000f, 1.000f, 1.000f);
						}
						break;
					case ItemState.Red:
						m_ObjLock1.SetActive2(false);
						m_ObjLockBg1.SetActive2(false);
						m_ObjHas1.SetActive2(false);
						m_ObjReceive1.SetActive2(true);
						m_ObjRed1.SetActive2(true);
						SetImgsAlpha(m_UpImgs, 1.000f);
						SetTxtAlpha(m_TxtUps, 1.000f);
						if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
						{
							m_bgGrayUp.SetActive2(false);
							m_bgUp.SetActive2(true);
						}
						break;
				}
			}
			else
			{
				//特殊处理占位
				m_NorItem.Show(false);
				// Placeholder row: dimmed, with no icon, lock, claim button or received mark.
				m_ObjLock1.SetActive2(false);
				SetImgsAlpha(m_UpImgs, 0.3f);
				SetTxtAlpha(m_TxtUps, 0.3f);
				m_ObjHas1.SetActive2(false);
				m_ObjRed1.SetActive2(false);
				m_ObjReceive1.SetActive2(false);
				if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
				{
					m_ObjLockBg1.SetActive2(true);
					m_bgUp.SetActive2(true);
					m_bgGrayUp.SetActive2(false);
				}
				else
				{
					m_ObjLockBg1.SetActive2(false);
				}
			}
			m_TxtLv1.text = data.Level.ToString();
		}

		/// <summary>
		/// Redraws the lower row from the premium reward list and returns early when that list is
		/// null.
		/// </summary>
		private void InitPremiumReward()
		{
			if (m_Data == null || m_Data.PremiumReward == null)
			{
				return;
			}

			List<DataVal<int, int, int>> lstRwd = m_Data.PremiumReward;
			// Type 1 has three slots. A single reward goes alone into slot 2. Two or more fill
			// slots 0 and 1 and hide slot 2, so only the first two rewards are shown.
			if (m_ItemType == 1)
			{
				for (int i = 0; i < 3; i++)
				{
					m_PerItems[i].Show(false);
				}

				if (lstRwd.Count == 1)
				{
					DataVal<int, int, int> dv = lstRwd[0];
					m_PerItems[2].SetInfo(dv.Val1, dv.Val2, dv.Val3, mParentView.mParentView.ShowItemInfo);
					m_PerItems[2].Show(true);
					m_PerItems[2].ShowSkin(m_Data.CfgData.BackgroundID);
				}
				else if (lstRwd.Count > 1)
				{
					for (int i = 0; i < 2; i++)
					{
						DataVal<int, int, int> dv = lstRwd[i];
						m_PerItems[i].SetInfo(dv.Val1, dv.Val2, dv.Val3, mParentView.mParentView.ShowItemInfo);
						m_PerItems[i].Show(true);
						m_PerItems[i].ShowSkin(m_Data.CfgData.BackgroundID);
					}
					m_PerItems[2].Show(false);
				}
			}
			else
			{
				// Other types put reward i into slot i and hide the slots after the last reward.
				for (int i = 0, len = lstRwd.Count; i < len; i++)
				{
					DataVal<int, int, int> dv = lstRwd[i];
					m_PerItems[i].SetInfo(dv.Val1, dv.Val2, dv.Val3, mParentView.mParentView.ShowItemInfo);
					m_PerItems[i].Show(true);
					m_PerItems[i].ShowSkin(m_Data.CfgData.BackgroundID);
				}

				for (int i = lstRwd.Count, len = m_PerItems.Length; i < len; i++)
				{
					m_PerItems[i].Show(false);
				}
			}

			// An empty premium list leaves the lower row dimmed with no lock, claim button or
			// received mark.
			if (lstRwd.Count == 0)
			{
				m_ObjLock2.SetActive2(false);
				SetImgsAlpha(m_DownImgs, 0.3f);
				SetTxtAlpha(m_TxtDowns, 0.3f);
				m_ObjHas2.SetActive2(false);
				m_ObjReceive2.SetActive2(false);
				m_ObjRed2.SetActive2(false);
				if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
				{
					m_ObjLockBg2.SetActive2(false);
				}
			}
			else
			{
				// For this row, GetState also needs has_specially_card before it returns Red.
				ItemState state = GetState(false);
				if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
				{
					for (int i = 0; i < m_PerItems.Length; i++)
					{
						GrayUtils.SetImageGrayForMask(m_PerItems[i].mImgIcon,false);
						GrayUtils.SetImageGrayForMask(m_PerItems[i].mObjBg1Image,false);
					}
				}
				
				for (int i = 0; i < m_DownImgs.Length; i++)
				{
					GrayUtils.SetImageGrayForMask( m_DownImgs[i],false);
				}
				switch (state)
				{
					case ItemState.Lock:
						m_ObjHas2.SetActive2(false);
						m_ObjLock2.SetActive2(true);
						SetImgsAlpha(m_DownImgs, 0.3f);
						SetTxtAlpha(m_TxtDowns, 0.300f);
						m_ObjReceive2.SetActive2(false);
						m_ObjRed2.SetActive2(false);
						m_ObjLockBg2.SetActive2(true);
						if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
						{
							m_ObjBg1.SetActive2(true);
							m_ObjBgGray1.SetActive2(false);
						}
						break;
					case ItemState.Received:
						m_ObjHas2.SetActive2(true);
						m_ObjLock2.SetActive2(false);
						m_ObjReceive2.SetActive2(false);
						m_ObjRed2.SetActive2(false);
						m_ObjLockBg2.SetActive2(false);
						if (SimpleSingleton<BattleCardModel>.Instance.Seasonid == seasonidtwo)
						{
							SetImgsAlpha(m_DownImgs, 0.7f);
							SetTxtAlpha(m_TxtDowns, 0.7f);
							m_ObjBg1.SetActive2(false);
							m_ObjBgGray1.SetActive2(true);
							for (int i = 0; i < m_DownImgs.Length; i++)
							{
								GrayUtils.SetImageGrayForMask(m_DownImgs[i],true);
							}
						}
						else
						{
							SetImgsAlpha(m_DownImgs, 0.3f);
							SetTxtAlpha(m_TxtDowns, 0.3f);
						}
						// Same handling of the ImgHas mark as in the upper row.
						if (m_DownImgs.Length >1 &&
						    m_DownImgs[m_DownImgs.Length - 2].name.Equals("ImgHas"))
						{
							m_DownImgs[m_DownImgs.Length - 2].color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
						}
						break;
					case ItemState.Red:
						m_ObjLock2.SetActive2(false);
						m_ObjHas2.SetActive2(false);
						m_ObjReceive2.SetActive2(true);
						m_ObjRed2.SetActive2(true);
						SetImgsAlpha(m_DownImgs, 1.000f);
						SetTxtAlpha(m_TxtDowns, 1.0f);
						m_ObjLockBg2.SetActive2(false);
						m_ObjBg1.SetActive2(true);
						m_ObjBgGray1.SetActive2(false);
						break;
				}
			}

			m_TxtLv2.text = m_Data.CfgData.Level.ToString();
		}

		/// <summary>
		/// Claims the normal reward for this level; 1 marks the upper row.
		/// </summary>
		private bool OnClickReceive1(GameObject target, PointerEventData eventData)
		{
			GameLogic.Instance.mUILogic.mBattleCardLogic.SendGetBattleCardRewardsReq(1, m_Data.CfgData.Level);
			return true;
		}

		/// <summary>
		/// Without the special card, a tip built from a text found by id appears instead of the
		/// request, and its confirm button opens PanelBattleCardBuy.
		/// </summary>
		private bool OnClickReceive2(GameObject target, PointerEventData eventData)
		{
			bool has = SimpleSingleton<BattleCardModel>.Instance.BcData.has_specially_card;
			if (has)
			{
				GameLogic.Instance.mUILogic.mBattleCardLogic.SendGetBattleCardRewardsReq(2, m_Data.CfgData.Level);
			}
			else
			{
				PanelTipsWithBtn panel = UIPanelManager.ShowTipsWithBtn(new PanelTipsWithBtn.TipParams
				{
					PanelType     = PanelTipsWithBtn.TipWithBtnPanelType.TEXT_NOTE_TYPE,
					NoteContent   = ExtensionMethods.GetStringById(250114),
					ShowCancelBtn = true,
					ShowSureBtn   = true
				});
				panel.BtnCallback = () =>
				{
					UIPanelManager.ShowPanel("PanelBattleCardBuy", null);
				};
			}
			return true;
		}

		/// <summary>
		/// Lock wins over Received, and Received wins over Red. For example, an item at level 5
		/// with the model at level 3 is Lock even if it was claimed. At level 3 with the model at
		/// 5, not yet claimed, the lower row is Lock without the special card and Red with it.
		/// </summary>
		private ItemState GetState(bool pIsUp)
		{
			ItemState ret = ItemState.Red;
			if (CheckLock())
			{
				ret = ItemState.Lock;
			}
			else if (CheckReceive(pIsUp))
			{
				ret = ItemState.Received;
			}
			else
			{
				if (pIsUp)
				{
					ret = ItemState.Red;
				}
				else
				{
					ret = SimpleSingleton<BattleCardModel>.Instance.BcData.has_specially_card
						? ItemState.Red
						: ItemState.Lock;
				}
			}

			return ret;
		}

		/// <summary>
		/// Only skin ids "2" and "1" change the backgrounds and level images; any other id leaves
		/// them as they are.
		/// </summary>
		private void ShowBg()
		{
			string skinId = m_Data.CfgData.BackgroundID;
			if (skinId == "2")
			{
				m_ObjBg1.SetActive2(true);
				m_ObjBgGray1.SetActive2(false);
				m_ObjBg2.SetActive2(false);
				ImgLv1.SetActive2(true);
				ImgLv2.SetActive2(false);
			}
			else if (skinId == "1")
			{
				m_ObjBg1.SetActive2(false);
				m_ObjBgGray1.SetActive2(true);
				m_ObjBg2.SetActive2(true);
				ImgLv1.SetActive2(false);
				ImgLv2.SetActive2(true);
			}
		}

		/// <summary>
		/// Keeps each colour's RGB and replaces only its alpha. A null or empty array does nothing.
		/// </summary>
		private void SetImgsAlpha(Image[] pImgs, float pAlpha)
		{
			if (pImgs != null && pImgs.Length > 0)
			{
				for (int i = 0, len = pImgs.Length; i < len; i++)
				{
					Color temp = pImgs[i].color;
					pImgs[i].color = new Color(temp.r, temp.g, temp.b, pAlpha);
				}
			}
		}

		private void SetTxtAlpha(Text[] pTxts, float pAlpha)
		{
			if (pTxts != null && pTxts.Length > 0)
			{
				for (int i = 0, len = pTxts.Length; i < len; i++)
				{
					Color temp = pTxts[i].color;
					pTxts[i].color = new Color(temp.r, temp.g, temp.b, pAlpha);
				}
			}
		}

		/// <summary>
		/// Both Init methods read m_Data and mParentView, so these must be set before they run.
		/// </summary>
		public void InitData(LevelUpRewardData pData, BattleCardHomePageView pParentView)
		{
			m_Data      = pData;
			mParentView = pParentView;

			InitNormalReward();
			InitPremiumReward();
		}
		
		/// <summary>
		/// Clears only the parent link. The visuals stay until the next InitData.
		/// </summary>
		public void Reset()
		{
			mParentView = null;
		}
		
		public void Refresh()
		{
			InitNormalReward();
			InitPremiumReward();
		}

		public float GetItemSize()
		{
			return m_ItemSize;
		}

		public int GetItemType()
		{
			return m_ItemType;
		}

		/// <summary>
		/// True when this item's level is above the player's current battle card level.
		/// </summary>
		public bool CheckLock()
		{
			return m_Data.CfgData.Level > SimpleSingleton<BattleCardModel>.Instance.Level;
		}

		/// <summary>
		/// Looks up the claimed flag by the data's Index, for the upper row or the lower row.
		/// </summary>
		public bool CheckReceive(bool pIsUp)
		{
			return SimpleSingleton<BattleCardModel>.Instance.CheckReceived(m_Data.Index, pIsUp);
		}
		
		/// <summary>
		/// Opens item info for the first slot in array order whose Id is positive, and returns
		/// whether one was found.
		/// </summary>
		public bool ShowFristPremium()
		{
			List<DataVal<int, int, int>> lstRwd = m_Data.PremiumReward;
			if (lstRwd.Count > 0)
			{
				for (int i = 0; i < m_PerItems.Length; i++)
				{
					if (m_PerItems[i].Id > 0)
					{
						mParentView.mParentView.ShowItemInfo(m_PerItems[i].Id);
						return true;
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Lock means not reachable yet, Received means already claimed, and Red means claimable.
		/// </summary>
		enum ItemState
		{
			Lock,
			Received,
			Red,
		}
	}
}
