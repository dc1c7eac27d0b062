/*
 * Lays out one page of reward items side by side for the battle card home panel. SetInfo clears
 * the page, takes page data from BattleCardModel at pIndex - 1, moves the page root to its slot
 * and builds the items. CreateItem takes each item from the parent view's pool and places it to
 * the right of the previous one. OnHide and SetInfo both call Reset, which returns every item to
 * the pool under its item type, so the parent view owns all item objects.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
	public class BattleCardHomePageView : BasePanelSubPageView
	{
		/// <summary>
		/// -100 marks a page that has no data; SetInfo and Reset keep this value in step with
		/// mPageData.
		/// </summary>
		public int Index = -100;
		private HomePageData mPageData;
		/// <summary>
		/// Running x position while items are laid out; SetInfo resets it to StartOffset before
		/// CreateItem runs.
		/// </summary>
		private float mCurPos;
		private const float PageSize = 990.000f;
		private const float StartOffset = -490.000f;
		private List<BattleCardHomeRewardItem>   m_ItemList = new List<BattleCardHomeRewardItem>(8);
		private Tweener mTwn;

		public PanelBattleCardHomeView mParentView { get; private set; }

		public BattleCardHomePageView(GameObject pObj, PanelBattleCardHomeView pParentView)
		{
			RootObj    = pObj;
			mParentView = pParentView;
			Index      = -100;
		}
		
		public override void OnHide()
		{
			base.OnHide();
			Reset();
		}

		public override void Dispose()
		{
			base.Dispose();
			mPageData  = null;
			m_ItemList = null;
			mParentView = null;
			mTwn       = null;
		}


		/// <summary>
		/// Centres each item at the running position plus half its width. For example, starting at
		/// -490, an item 200 wide is centred at -390 and leaves mCurPos at -290; a next item 300
		/// wide is centred at -140 and leaves it at 10.
		/// </summary>
		private void CreateItem()
		{
			List<LevelUpRewardData> lstData = mPageData.RewardDataList;
			for (int i = 0, len = lstData.Count; i < len; i++)
			{
				LevelUpRewardData data     = lstData[i];
				GameObject   pooledItem = mParentView.SpawnItem(data.ItemSize);
				pooledItem.transform.SetParent(RootObj.transform, false);
				BattleCardHomeRewardItem rewardItem = pooledItem.GetComponent<BattleCardHomeRewardItem>();
				m_ItemList.Add(rewardItem);
				rewardItem.InitData(data, this);
				float offset = rewardItem.GetItemSize() /2f;
				mCurPos += offset;
				pooledItem.transform.localPosition = new Vector3(mCurPos, 0, 0);
				mCurPos += offset;
			}
		}

		private void Reset()
		{
			mPageData = null;
			Index    = -100;
			RecycleAllItem();
		}

		private void RecycleAllItem()
		{
			for (int i = 0, len = m_ItemList.Count; i < len; i++)
			{
				BattleCardHomeRewardItem thumbnail = m_ItemList[i];
				thumbnail.Reset();
				// The pool is keyed by the item's serialized type, so each object goes back to the
				// pool it came from.
				mParentView.RecycleItem(thumbnail.GetItemType(), thumbnail.gameObject);
			}
			m_ItemList.Clear();
		}

		/// <summary>
		/// Pages are spaced PageSize apart, with page 1 at zero. Page 3 sits at 1980.
		/// </summary>
		private Vector3 GetPagePos(int pIndex)
		{
			return new Vector3(PageSize * (pIndex - 1), 0, 0);
		}

		public void Refresh()
		{
			for (int i = 0; i < m_ItemList.Count; i++)
			{
				m_ItemList[i].Refresh();
			}
		}
		
		/// <summary>
		/// Stops at the first item whose ShowFristPremium returns true, so at most one item opens
		/// its info.
		/// </summary>
		public void ShowItem()
		{
			for (int i = 0; i < m_ItemList.Count; i++)
			{
				if (m_ItemList[i].ShowFristPremium())
				{
					break;
				}
			}
		}

		public void SetInfo(int pIndex)
		{
			// Reset must run first so items from a previous page go back to the pool before new
			// ones are spawned.
			Reset();
			RootObj.SetActive2(true);
			Index            = pIndex;
			RootObj.name     = string.Format("BattleCardHomePageView{0}", pIndex);
			mPageData        = SimpleSingleton<BattleCardModel>.Instance.GetPageData(pIndex - 1);
			mCurPos          = StartOffset;
			RootObj.transform.localPosition  = GetPagePos(pIndex);
			CreateItem();
		}

		/// <summary>
		/// Tweens to the target x over one second with snapping off. SetPos2 jumps there at once.
		/// </summary>
		public void SetPos(float Pos)
		{
			RootObj.transform.DOLocalMove
			(
				new Vector3(Pos, 0, 0),
				1.0f,
				false
			);
		}

		public void SetPos2(float pPos)
		{
			RootObj.transform.localPosition = new Vector3(pPos, 0, 0);
		}
	}
}
