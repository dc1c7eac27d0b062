/*
 * Shows a ready-made result texture, either a personal one or a team one, under the local player's
 * head icon and name, with save and share buttons. Init caches both bottom strips and both
 * RawImages and applies the iPhone X inset. OnShow fills the player name and icon in both strips,
 * then uses m_params to show one strip and one RawImage and hide the other pair. The click
 * handlers capture the screen through CapturePictureMgr and pass the file path to the SDK.
 */
namespace DRALEBEX
{
    using System;
    using DG.Tweening;
    using TBL;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Debug = UnityEngine.Debug;

    public class PanelTeamResultShare : BasePanelAdapter
    {
        private GameObject mSaveToPhotos;
        private GameObject mShareToFb;
        private GameObject mClose;
        private Text mTextSave;
        private Text mTextShare;
        
        /// <summary>
        /// The two RawImages and the two bottom strips form the personal and team pairs; OnShow
        /// activates only one pair.
        /// </summary>
        private RawImage mIMgPerResult;
        private RawImage mIMgTeamResult;
        private GameObject mImgBottom1;
        private Text mTextName;
        private Image mImgContent;

        private Text mTextName1;
        private Image mImgContent1;
        
        private GameObject mImgBottom;

        private bool mIsDisposed = false;

        public PanelTeamResultShare()
        {
            this.panelType = EPanelType.Content;
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SHARE_TEAMRESULT_PATH);
        }

        public override void Init()
        {
            mSaveToPhotos = this.FindChildObj("BtnSave");
            mShareToFb = this.FindChildObj("BtnGet");
            mClose = this.FindChildObj("BtnBack");
            mTextSave = mSaveToPhotos.GetChildUIScript<Text>("Text");
            mTextShare = mShareToFb.GetChildUIScript<Text>("Text");
            mIMgPerResult = this.GetChildUIScript<RawImage>("ImgCenterICon/ImgBg/Image/ImgPerson");
            mIMgTeamResult = this.GetChildUIScript<RawImage>("ImgCenterICon/ImgBg/Image/ImgTeam");
            mImgContent = this.GetChildUIScript<Image>("ImgCenterICon/ImgBottom/Image");
            mTextName = this.GetChildUIScript<Text>("ImgCenterICon/ImgBottom/TextName");
            mImgBottom = FindChildObj("ImgCenterICon/ImgBottom");
            mImgBottom1 = FindChildObj("ImgCenterICon/ImgBottom1");
            mImgContent1 = this.GetChildUIScript<Image>("ImgCenterICon/ImgBottom1/Image");
            mTextName1 = this.GetChildUIScript<Text>("ImgCenterICon/ImgBottom1/TextName");

            
            mTextSave = mSaveToPhotos.GetChildUIScript<Text>("Text");
            this.mTextSave.SetTextByUpperChar(14022,false);
            this.mTextShare.SetTextById(14023);

            // On iPhone X, the card is inset by IphonexOffsetX on each side. Share moves left by
            // that amount, and Close and Save move right, so with offset 30 Share moves from x 0
            // to -30.
            if (GameConfig.IsIphonex) 
            {
                var tmpRT = FindChildObj("ImgCenterICon").GetRectTransform();
                tmpRT.offsetMin = new Vector2(tmpRT.offsetMin.x + GameConfig.IphonexOffsetX, tmpRT.offsetMin.y);
                tmpRT.offsetMax = new Vector2(tmpRT.offsetMax.x - GameConfig.IphonexOffsetX, tmpRT.offsetMax.y);

                tmpRT = mShareToFb.GetRectTransform();
                tmpRT.SetAnchoredPosX(tmpRT.anchoredPosition.x - GameConfig.IphonexOffsetX);

                tmpRT = mClose.GetRectTransform();
                tmpRT.SetAnchoredPosX(tmpRT.anchoredPosition.x + GameConfig.IphonexOffsetX);

                tmpRT = mSaveToPhotos.GetRectTransform();
                tmpRT.SetAnchoredPosX(tmpRT.anchoredPosition.x + GameConfig.IphonexOffsetX);
            }
        }

        public override void OnShow()
        {
            // Both strips get the player's head icon and name before the null check, so they are
            // filled even when no parameters are passed.
            var dataManager = DataManager.Instance;
            mImgContent.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int) dataManager.PlayerInfo.GetPlayerRoleDescInfo().image_id);
            
            var playerName = dataManager.PlayerInfo.GetPlayerName();
           mTextName.SetText(playerName);
            
            mImgContent1.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int) dataManager.PlayerInfo.GetPlayerRoleDescInfo().image_id);
            mTextName1.SetText(playerName);

            // Without parameters, neither result image is assigned, and the active states set by
            // an earlier OnShow remain.
            if (m_params == null)
                return;
            
            // [0] must be a boxed int and [1] a Texture2D; any other types make these casts throw.
            int shareType = (int) m_params[0];
            var tex = (Texture2D) m_params[1];
            
            // Only 0 selects the personal pair; any other value, such as 1 or -1, falls through to
            // the team pair.
            if (shareType == 0) // 个人战绩分享
            {
                 mImgBottom.SetActive(true);
                mImgBottom1.SetActive(false);
                mIMgPerResult.gameObject.SetActive(true);
                mIMgTeamResult.gameObject.SetActive(false);
                // The texture is assigned only to the visible RawImage, and the hidden one keeps
                // whatever it had.
                mIMgPerResult.texture = tex;
            }
            else // 团队战绩分享
            {
                mImgBottom.SetActive(false);
                mImgBottom1.SetActive(true);
                mIMgPerResult.gameObject.SetActive(false);
                mIMgTeamResult.gameObject.SetActive(true);
                mIMgTeamResult.texture = tex;
            }
        }
        
        public override void InitEvent()
        {
            // These are the same three handlers OnDestroy removes; a second InitEvent call adds
            // duplicates.
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick += OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick += OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick += OnClickClose;
        }

        bool OnClickClose(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelTeamResultShare", true);
            return true;
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        private bool OnClickSave(GameObject obj, PointerEventData data)
        {
            // The capture coroutine runs on GameLogic.Instance. The callback sends the file path
            // and string 64100 to the SDK save call.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.SaveImage(ExtensionMethods.GetStringById(64100), path);
            }, 224, 151, 1474, 830));

            return true;
        }

        private bool OnClickShare(GameObject obj, PointerEventData data)
        {
            // This is the same capture call as OnClickSave, but the path goes to ShareImage.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.ShareImage(path);
            }, 224, 151, 1474, 830));

            return true;
        }

        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick -= OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick -= OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick -= OnClickClose;
        }

        #region IDisposable

        public override void Dispose()
        {
            // Repeat calls return here, so base.Dispose runs at most once per instance.
            if (!mIsDisposed)
                mIsDisposed = true;
            else
                return;

            base.Dispose();

            // Each field is reassigned to the value TryDispose returns, after base.Dispose.
            mSaveToPhotos = mSaveToPhotos.TryDispose();
            mShareToFb = mShareToFb.TryDispose();
            mIMgTeamResult = mIMgTeamResult.TryDispose();
            mIMgPerResult = mIMgPerResult.TryDispose();
            mImgContent = mImgContent.TryDispose();
            mTextShare = mTextShare.TryDispose();
            mTextSave = mTextSave.TryDispose();
            mTextName = mTextName.TryDispose();
            mClose = mClose.TryDispose();
        }

        #endregion
    }
}
