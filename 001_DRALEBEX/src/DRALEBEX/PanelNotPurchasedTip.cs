/*
 * Shows a fixed tip dialog with a cancel button, a close button and an OK button, and fills its
 * four labels from string ids. Cancel and close only hide the panel from the stack, while OK hides
 * it and then opens the PanelBattleCardBuy panel. Dispose runs once and removes the click handlers
 * before it releases the labels.
 */
namespace DRALEBEX {
  using UnityEngine;
  using UnityEngine.UI;
  using UnityEngine.EventSystems;

  public class PanelNotPurchasedTip : BasePanel {
    Text mTitle;
    Text mTip;
    Text mCancel;
    Text mOk;

    GameObject mBtnCancel;
    GameObject mBtnOK;
    GameObject mBtnClose;

    bool mDisposed = false;

    public PanelNotPurchasedTip() {
      SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_NOTPURCHASED_TIP_PATH);
    }

    /// <summary>
    /// Child paths are relative to the panel prefab, and the labels are filled right after lookup,
    /// so InitComponentText never sees unset fields.
    /// </summary>
    public override void Init() {
      mTitle = GetChildUIScript<Text>("Image/mTitle");
      mTip = GetChildUIScript<Text>("Image/Text");
      mBtnCancel = FindChildObj("Image/btnCancel");
      mBtnOK = FindChildObj("Image/btnOk");
      mBtnClose = FindChildObj("Image/mBtnClose");
      mCancel = GetChildUIScript<Text>("Image/btnCancel/Text");
      mOk = GetChildUIScript<Text>("Image/btnOk/Text");

      InitComponentText();
    }

    private void InitComponentText() {
      mTitle.SetTextById(375);
      mTip.SetTextById(250114);
      mCancel.SetTextById(57);
      mOk.SetTextById(43);
    }

    public override void InitEvent() {
      UGUIClickHandler.Get(mBtnCancel).onPointerClick += OnBtnCancel;
      UGUIClickHandler.Get(mBtnOK).onPointerClick += OnBtnOK;
      // The close button reuses the cancel handler, so both buttons have the same effect.
      UGUIClickHandler.Get(mBtnClose).onPointerClick += OnBtnCancel;
    }

    private bool OnBtnCancel(GameObject obj, PointerEventData data) {
      UIPanelManager.HidePanelByTypeFromStack(this);
      return true;
    }

    private bool OnBtnOK(GameObject obj, PointerEventData data) {
      // The tip leaves the stack before the purchase panel is shown.
      UIPanelManager.HidePanelByTypeFromStack(this);
      UIPanelManager.ShowPanel("PanelBattleCardBuy", null);
      return true;
    }

    public override void OnShow() { }

    public override void OnHide() { }

    public override void OnBack() { }

    public override void OnDestroy() { }

    public override void Update() { }

    public override void Dispose() {
      // mDisposed turns any second Dispose call into a no-op.
      if (mDisposed) {
        return;
      }

      mDisposed = true;

      UGUIClickHandler.Get(mBtnCancel).RemoveAllHandler();
      UGUIClickHandler.Get(mBtnOK).RemoveAllHandler();
      UGUIClickHandler.Get(mBtnClose).RemoveAllHandler();

      mTip = mTip.TryDispose();
      mTitle = mTitle.TryDispose();
      mCancel = mCancel.TryDispose();
      mOk = mOk.TryDispose();

      base.Dispose();
    }
  }
}
