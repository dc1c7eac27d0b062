/*
 * Shows one reward icon with its item sprite and count. SetInfo stores the item Id and a click
 * callback, and a click passes that Id to the callback. SetInfo can also attach one UI effect, and
 * it removes any earlier effect first. ShowSkin chooses one of two backgrounds.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
	public class BattleCardIconItem : MonoBehaviour
	{
		public int    Id { get; private set; }

		public Image  mImgIcon;
		public GameObject  mObjBg1;
		public Image  mObjBg1Image;
		public GameObject  mObjBg2;
		public Text   mTxtNum;

		/// <summary>
		/// Set on every SetInfo call; a null value makes clicks do nothing.
		/// </summary>
		private Action<int> mClickEvent;
		private Transform   mEffTrans;
		private eUIEffectType mType;
		
		private void Awake()
		{
			UGUIClickHandler.Get(gameObject).onPointerClick += OnClickItem;
		}

		private void OnDestroy()
		{
			UGUIClickHandler.Get(gameObject).RemoveAllHandler();
			mImgIcon   = null;
			mObjBg1   = null;
			mObjBg2   = null;
			mTxtNum    = null;
			mEffTrans  = null;
		}

		public void SetInfo(int pId, int pCnt, int pEffId, Action<int> pClickEvent)
		{
			Id              = pId;
			mTxtNum.text    = pCnt.ToString();
			mImgIcon.sprite = UIGlobalFunction.Instance.GetIconByItemId(pId);
			// Removes the previous effect first, so repeated SetInfo calls on a reused icon never
			// stack effects.
			if (mEffTrans != null)
			{
				SimpleSingleton<UIEffectManager>.Instance.RemoveEffect(mEffTrans, mType);
				mEffTrans = null;
			}
			// pEffId only acts as a switch. Any positive value creates the same effect type under
			// this transform.
			if (pEffId > 0)
			{
				mType     = eUIEffectType.PanelBattleCardRewardEffect;
				mEffTrans = SimpleSingleton<UIEffectManager>.Instance.CreateEffect(mType, transform);
			}
			mClickEvent = pClickEvent;
		}

		/// <summary>
		/// Skin "2" selects the first background, and any other id, null included, selects the
		/// second.
		/// </summary>
		public void ShowSkin(string pSkinId)
		{
			if (pSkinId == "2")
			{
				mObjBg1.SetActive2(true);
				mObjBg2.SetActive2(false);
			}
			else
			{
				mObjBg1.SetActive2(false);
				mObjBg2.SetActive2(true);
			}
		}
		
		private bool OnClickItem(GameObject target, PointerEventData eventData)
		{
			if (mClickEvent != null)
			{
				mClickEvent(Id);
			}

			return true;
		}

		public void Show(bool pIsShow)
		{
			gameObject.SetActive(pIsShow);
		}
	}
}
