/*
 * Shows a small tooltip built from a StateEnum.SmallTipsPanelParam. It has an optional icon with a
 * round or diamond mask, an optional frame, a title and content, and each text comes from a string
 * id when its id is non-zero and from the literal otherwise. OnShow sizes the background to fit
 * the texts, never below the size captured in Init. SetPostion then places the tooltip beside the
 * given screen point on the top canvas. OnDestroy and Dispose release the component references,
 * and Dispose does so only once.
 */
namespace DRALEBEX {
  using System;
  using UnityEngine.UI;
  using UnityEngine;

  public class PanelSmallTips : BasePanelAdapter {
    /// <summary>
    /// Values compared with param.MaskShape in SetMask; any other value leaves the mask sprite
    /// unchanged.
    /// </summary>
    public class MaskShapeType {
      public const int ROUND = 1;
      public const int DIAMOND = 2;
    }

    Image mIcon;
    Image mFrame;
    Image mMask;
    Text mTitle;
    Text mContent;
    GameObject mContainer;
    RectTransform mContainerRectTrans;
    RectTransform mContentRectTrans;
    Vector2 mContainerOriginalDelatSize;

    //形状遮罩引用
    Image mRoundIcon;
    Image mDiamondIcon;

    RectTransform mRectTrans;
    RectTransform mLine;

    bool mIsDisposed = false;

    public PanelSmallTips() {
      SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SMALL_TIPS_PATH);
    }

    public override int GetPanelID() {
      return 32;
    }

    public override void Init() {
      mIcon = GetChildUIScript<Image>("Bg/Mask/Icon");
      mFrame = GetChildUIScript<Image>("Bg/Frame");
      mMask = GetChildUIScript<Image>("Bg/Mask");
      mTitle = GetChildUIScript<Text>("Bg/Title");
      mContent = GetChildUIScript<Text>("Bg/Content");
      mContainer = FindChildObj("Bg");
      mContainerRectTrans = GetChildUIScript<RectTransform>("Bg");
      // Captured here, before any OnShow changes sizeDelta, so every show is floored at the prefab
      // size rather than at the last tooltip's size.
      mContainerOriginalDelatSize = mContainerRectTrans.sizeDelta;
      mContentRectTrans = mContent.transform as RectTransform;
      // Images whose sprites SetMask copies into mMask.
      mRoundIcon = GetChildUIScript<Image>("RoundMaskIcon");
      mDiamondIcon = GetChildUIScript<Image>("diamondMaskIcon");
      mLine = GetChildUIScript<RectTransform>("Bg/Line");

      mRectTrans = m_go.GetComponent<RectTransform>();
    }

    public override void OnShow(){
      if (m_params != null && m_params.Length > 0) {
        var param = m_params[0] as StateEnum.SmallTipsPanelParam;
        if (param != null) {
          mIcon.gameObject.SetActive2(null != param.IconSprite);
          mIcon.sprite = param.IconSprite;

          mMask.enabled = param.ShowMask ? true : false;

          mFrame.gameObject.SetActive2(null != param.FrameSprite);
          // SetMask checks mMask.enabled, so it has to follow the ShowMask assignment above.
          SetMask(param);
          mFrame.sprite = param.FrameSprite;
          mFrame.type = Image.Type.Sliced;

          if (param.TitleId == 0) {
            mTitle.SetText(param.Title);
          } else {
            string title = param.TitleId.GetStringById();
            mTitle.SetText(title);
          }

          if (mIcon.IsActive()) {
            // The title starts further right when the icon is shown, which leaves room for the
            // icon.
            mTitle.transform.SetAnchoridPositionX(95);
          } else {
            mTitle.transform.SetAnchoridPositionX(25);
          }

          Vector2 originSizeDelta = mContainerOriginalDelatSize;

          // Example: with a prefab size of 300 by 150 and a title 250 wide, width becomes 360; a
          // title 150 wide gives 260, which is raised to 300.
          float width = mTitle.preferredWidth + 110;
          if (width < originSizeDelta.x) {
            width = originSizeDelta.x;
          }

          string content = string.Empty;
          if (param.ContentId == 0) {
            content = param.ContentStr;
          } else {
            content = param.ContentId.GetStringById();
          }

          mContent.SetText(content);

          float preferHeight = mContent.preferredHeight;
          // The content width is set before preferredHeight is read again, so the second read
          // reflects wrapping at width - 40.
          mContentRectTrans.sizeDelta = new Vector2(width - 40, preferHeight);
          float height = mContent.preferredHeight + 90;

          if (height < originSizeDelta.y) {
            height = originSizeDelta.y;
          }

          Vector2 sizeDelta = new Vector2(width, height);
          mContainerRectTrans.sizeDelta = sizeDelta;

          mLine.sizeDelta = new Vector2(width - 50, 3);

          Vector2 pos = param.ScreenPos;
          SetPostion(pos, sizeDelta);
        }
      }
    }
    
    private void SetMask(StateEnum.SmallTipsPanelParam param) {
      if (mMask.enabled) {
        if (param.MaskShape == MaskShapeType.ROUND) {
          mMask.sprite = mRoundIcon.sprite;
        } else if (param.MaskShape == MaskShapeType.DIAMOND) {
          mMask.sprite = mDiamondIcon.sprite;
        }
      }
    }

    /// <summary>
    /// Converts the screen point to the panel's local space with the top canvas camera, and does
    /// nothing if the camera is missing or the conversion fails. A point at or left of the centre
    /// gets x plus 120; otherwise x becomes x minus the box width minus 120, so x 400 with width
    /// 360 gives -80. y is raised to at least -540 plus the box height, for example -390 for height
    /// 150.
    /// </summary>
    private void SetPostion(Vector2 pos, Vector2 bgSize) {
      var camera = UICanvasManager.Instance.CameraTopCanvas;
      if (null == camera) {
        return;
      }
      Vector2 localPos = Vector2.zero;

      if (RectTransformUtility.ScreenPointToLocalPointInRectangle(mRectTrans, pos, camera, out localPos)) {
        float x = localPos.x;

        if (x <= 0) {
          x = x + 120;
        } else {
          x = x - bgSize.x - 120;
        }

        localPos.x = x;

        if (localPos.y < -540 + bgSize.y) {
          localPos.y = -540 + bgSize.y;
        }

        mContainer.transform.SetAnchoridPosition(localPos);
      }
    }

    public override void OnDestroy() {
      OnHide();

      mIcon = null;
      mFrame = null;
      mMask = null;
      mTitle = null;
      mContent = null;
      mContainer = null;
      mContainerRectTrans = null;
      mRoundIcon = null;
      mDiamondIcon = null;
      mRectTrans = null;
    }

    public override void Dispose() {
      if (mIsDisposed){
        return;
      }
      mIsDisposed = true;

      base.Dispose();
      mIcon = mIcon.TryDispose();
      mFrame = mFrame.TryDispose();
      mMask = mMask.TryDispose();
      mTitle = mTitle.TryDispose();
      mContent = mContent.TryDispose();
      mContainer = mContainer.TryDispose();
      mContainerRectTrans = mContainerRectTrans.TryDispose();
      mRoundIcon = mRoundIcon.TryDispose();
      mDiamondIcon = mDiamondIcon.TryDispose();
      mRectTrans = mRectTrans.TryDispose();
    }
  }
}
