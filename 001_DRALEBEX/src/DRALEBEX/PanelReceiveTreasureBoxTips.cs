/*
 * Displays the rewards held in TreasureBoxDatas.Instance.mItemdataInfo as one clone of a template
 * item per entry. OnShow creates or reuses the clones, fills each through SetItemState, parks them
 * under the items-only layout and starts a 3-second timeout. When it fires, ShowItemsByObj moves
 * the clones into the boxed layout and swaps the visible roots. The confirm button dispatches
 * PANEL_TREASURE_BOX_VIEW_OPEN, hides the panel, deactivates the clones and clears the shared
 * reward list. The itemData field is shared between OnShow's lookup and SetItemState, so the
 * lookup must run just before each SetItemState call.
 */
namespace DRALEBEX {
  using System;
  using System.Collections.Generic;
  using TBL;
  using UnityEngine;
  using UnityEngine.EventSystems;
  using UnityEngine.UI;
  using X_Card = TBL.X_Card;
  using X_Item = TBL.X_Item;
  using X_Rune = TBL.X_Rune;

  public class PanelReceiveTreasureBoxTips : BasePanelAdapter {
    private GameObject mItemobj01;
    private GameObject mItemobj02;
    private GameObject mItemobjParent01;
    private GameObject mItemobjParent02;

    private GameObject _ReceiveTreasureBoxButton;
    private GameObject _OnlyItemsobj;
    private GameObject _ImagewithItemsobj;

    private X_Item.Data.Values itemData;
    private X_Rune.Data.Values itemData2;
    private X_Card.Data.Values itemData3;

    private bool mIsDisposed = false;

    public int mItemobjCount = 10;

    /// <summary>
    /// Clone list indexed like mItemdataInfo; it keeps clones from earlier shows so they can be
    /// reused.
    /// </summary>
    private List<GameObject> _ItemObjs = new List<GameObject>();

    public PanelReceiveTreasureBoxTips() {
      SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_TIPS_WITH_BOX_REWARDS);
    }

    public override void Init() {
      _ImagewithItemsobj = FindChildObj("Image");
      mItemobj01 = FindChildObj("Image/2/Container/Item");
      mItemobj02 = FindChildObj("OnlyItems/Content/Item");
      mItemobjParent01 = FindChildObj("Image/2/Container");
      mItemobjParent02 = FindChildObj("OnlyItems/Content");
      _ReceiveTreasureBoxButton = FindChildObj("Image/BtnOK");
      _OnlyItemsobj = FindChildObj("OnlyItems");
    }

    private bool ReceiveBoxRewardEvent(GameObject obj, PointerEventData data) {

      PanelEvents.notifier.DispatchCmd("PANEL_TREASURE_BOX_VIEW_OPEN", null);

      OnHide();
      // Only the first mItemdataInfo.Count clones are deactivated, and this must run before Clear,
      // which sets that count to zero.
      for (int i = 0; i < TreasureBoxDatas.Instance.mItemdataInfo.Count; i++) {
        _ItemObjs[i].SetActive2(false);
      }
      TreasureBoxDatas.Instance.mItemdataInfo.Clear();

      return true;
    }

    private void ShowItemsByObj(TimeoutInfo t) {
      // The template is briefly activated and hidden again, and each clone takes the template's
      // position and scale under the boxed container.
      mItemobj01.SetActive2(true);

      for (int i = 0; i < TreasureBoxDatas.Instance.mItemdataInfo.Count; i++) {
        var _ItemObj = _ItemObjs[i];

        _ItemObj.transform.SetParent(mItemobjParent01.transform);
        _ItemObj.transform.localPosition = mItemobj01.transform.localPosition;
        _ItemObj.transform.localScale = mItemobj01.transform.localScale;
      }

      mItemobj01.SetActive2(false);
      _ImagewithItemsobj.SetActive2(true);
      _OnlyItemsobj.SetActive2(false);
    }

    public override void InitEvent() {
      UGUIClickHandler.Get(_ReceiveTreasureBoxButton).onPointerClick += ReceiveBoxRewardEvent;
    }

    public override void OnDestroy() {
      GlobalLogic.gTimer.RemoveTimeout(ShowItemsByObj);
      UGUIClickHandler.Get(_ReceiveTreasureBoxButton).RemoveAllHandler();

      DestroyPanel();
    }

    public override void OnHide() {
      HidePanel();
    }

    public override void OnShow() {
      _ImagewithItemsobj.SetActive2(false);
      _OnlyItemsobj.SetActive2(true);
      // The template is active while it is cloned, so each clone starts active; the template is
      // hidden again after the loop.
      mItemobj01.SetActive2(true);

      if (_ItemObjs.Count == 0) {
        for (int i = 0; i < TreasureBoxDatas.Instance.mItemdataInfo.Count; i++) {
          var newObject = UnityEngine.Object.Instantiate(mItemobj01);

          X_Item.Data.map.TryGetValue(
            (int)TreasureBoxDatas.Instance.mItemdataInfo[i].ItemId,
            out itemData);

          SetItemState(newObject, null != itemData ? itemData.features_type : 0, i);

          _ItemObjs.Add(newObject);
        }
      }
      else {
        // Reuse path: for example, if the last show had 3 entries and this one has 5, slots 0 to 2
        // are reactivated and refilled and two new clones are appended; a null slot is replaced in
        // place.
        for (int i = 0; i < TreasureBoxDatas.Instance.mItemdataInfo.Count; i++) {
          X_Item.Data.map.TryGetValue(
            (int)TreasureBoxDatas.Instance.mItemdataInfo[i].ItemId,
            out itemData);

          // itemData is null when the item id is not in the table.
          if (i < _ItemObjs.Count && null != _ItemObjs[i]) {
            _ItemObjs[i].SetActive2(true);
            SetItemState(_ItemObjs[i], null != itemData ? itemData.features_type : 0, i);
          } else {
            var newObject = UnityEngine.Object.Instantiate(mItemobj01);
            SetItemState(newObject, null != itemData ? itemData.features_type : 0, i);

            if (i < _ItemObjs.Count) {
              _ItemObjs[i] = newObject;
            } else {
              _ItemObjs.Add(newObject);
            }
          }
        }
      }

      mItemobj01.SetActive2(false);

      // SetItemState placed each clone under the boxed container; here the clones move under the
      // items-only content and take the position and scale of its reference item.
      for (int i = 0; i < TreasureBoxDatas.Instance.mItemdataInfo.Count; i++) {
        var _ItemObj = _ItemObjs[i];
        _ItemObj.transform.SetParent(mItemobjParent02.transform);
        _ItemObj.transform.localPosition = mItemobj02.transform.localPosition;
        _ItemObj.transform.localScale = mItemobj02.transform.localScale;
      }

      // mItemobj02 only serves as a position and scale reference, so it stays hidden.
      mItemobj02.SetActive2(false);

      // After 3 seconds ShowItemsByObj switches to the boxed layout; OnDestroy and Dispose remove
      // this timeout.
      GlobalLogic.gTimer.SetTimeout(ShowItemsByObj, 3.0f);
    }

    /// <summary>
    /// Type 1 maps to the red rune icon, type 3 to blue, and any other value to green.
    /// </summary>
    private Sprite getSpriteById(int type) {
      Sprite result = null;

      if (type == 1) {
        result = UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_red1");
      } else if (type == 3) {
        result = UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_blue1");
      } else {
        result = UIGlobalFunction.Instance.GetItemSpriteByIconName("Rune_icon_green1");
      }

      return result;
    }

    /// <summary>
    /// Fills the clone's count, icon and name for mItemdataInfo[infoId]. Features type 15 takes the
    /// name, level and icon colour from the rune table. Type 17 loads the card icon by item id and
    /// uses that id as a string id for the name. Any other type clears the name and loads an icon
    /// only when itemData, set by the caller's lookup, is not null.
    /// </summary>
    private void SetItemState(GameObject obj, int features_type, int infoId) {
      obj.transform.SetParent(mItemobjParent01.transform);
      obj.transform.localPosition = mItemobj01.transform.localPosition;
      obj.transform.localScale = mItemobj01.transform.localScale;

      UIDescInfo uIDescInfo = obj.GetComponent<UIDescInfo>();
      uIDescInfo.Count.text = TreasureBoxDatas.Instance.mItemdataInfo[infoId].ItemCnt.ToString();

      const int kRuneType = 15;
      const int kCardType = 17;

      if (features_type == kRuneType) {
        X_Rune.Data.map.TryGetValue(
          (int)TreasureBoxDatas.Instance.mItemdataInfo[infoId].ItemId,
          out itemData2);

        uIDescInfo.Icon.sprite = getSpriteById(itemData2.type);
        // Example: level 3 and name "Ember" give "Lv.3 Ember".
        uIDescInfo.Name.text = "Lv." + itemData2.level.ToString() + " " + itemData2.name;
      } else if (features_type == kCardType) {
        int tempra = (int)TreasureBoxDatas.Instance.mItemdataInfo[infoId].ItemId;
        mIconLoader.AddLoadIcon(uIDescInfo.Icon, tempra);
        int cardId = (int)TreasureBoxDatas.Instance.mItemdataInfo[infoId].ItemId;
        uIDescInfo.Name.text = cardId.GetStringById();
      } else {
        uIDescInfo.Name.text = string.Empty;
        if (null != itemData) {
          mIconLoader.AddLoadIcon(uIDescInfo.Icon, itemData.id);
        }
      }
    }

    public override void Dispose() {
      if (mIsDisposed) {
        return;
      }

      mIsDisposed = true;

      base.Dispose();
      // Removing the pending timeout keeps ShowItemsByObj from running on a disposed panel.
      GlobalLogic.gTimer.RemoveTimeout(ShowItemsByObj);
      UGUIClickHandler.Get(_ReceiveTreasureBoxButton).RemoveAllHandler();

      mItemobj01 = mItemobj01.TryDispose();
      mItemobj02 = mItemobj02.TryDispose();
      mItemobjParent01 = mItemobjParent01.TryDispose();
      mItemobjParent02 = mItemobjParent02.TryDispose();

      _ReceiveTreasureBoxButton = _ReceiveTreasureBoxButton.TryDispose();
      _OnlyItemsobj = _OnlyItemsobj.TryDispose();
      _ImagewithItemsobj = _ImagewithItemsobj.TryDispose();

      _ItemObjs = _ItemObjs.TryDispose();

      itemData = null;
      itemData2 = null;
      itemData3 = null;
    }
  }
}
