/*
 * Shows a card for a newly obtained hero, with its career badge, introduction, skin name and a
 * hero or skin count, and lets the player save or share a capture of it. Init caches the child
 * widgets, writes the fixed labels, and on iPhone X layouts pulls the card and buttons in by
 * GameConfig.IphonexOffsetX. OnShow reads four positional parameters and picks one of two text
 * layouts from the last one. InitEvent and OnDestroy add and remove the same three click handlers,
 * and Dispose releases the widgets once.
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
    
    public class PanelShareNewHero : BasePanelAdapter
    {
        private Image mImageHero;
        private GameObject mSaveToPhotos;
        private GameObject mShareToFb;
        private GameObject mClose;
        private Text mTextSave;
        private Text mTextShare;
        private Image mImgHeroCard;
        private Text mTextCardDec;
        private Text mTextHeroName;
        private Text mTextContent;
        private Text mTextDes;
        private Text mTextDes1;
        private Text mLeftText;

        
        private bool mIsDisposed = false;
        
        public PanelShareNewHero()
        {
            this.panelType = EPanelType.Content; 
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SHARE_NEWHERO_PATH);
        }

        public override void Init()
        {
            // The Save and Share label lookups below search under these objects, so they must be
            // found first.
            mSaveToPhotos = this.FindChildObj("BtnSave");
            mShareToFb = this.FindChildObj("BtnGet");
            mClose = this.FindChildObj("BtnBack");
            mTextSave = mSaveToPhotos.GetChildUIScript<Text>("Text");
            mTextShare = mShareToFb.GetChildUIScript<Text>("Text");
            mImageHero = this.GetChildUIScript<Image>("ImgCenterBG/ImgHero/ImgHeroBG/ImgMask");
            mTextHeroName = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TextHeroName");
            mTextContent = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/Text");
            mTextDes = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TextDec");
            mTextDes1 = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TextFour");
            mImgHeroCard = this.GetChildUIScript<Image>("ImgCenterBG/ImgCenterBottom/ImgSec");
            mTextCardDec = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/ImgSec/Text");
            mLeftText = this.GetChildUIScript<Text>("ImgCenterBG/ImgLeftBg/Text");
            
            this.mTextSave.SetTextByUpperChar(14022,false);
            this.mTextShare.SetTextById(14023);
            
            this.mLeftText.SetTextById(14021);
            
            // On iPhone X, the card rect is inset by the offset on both sides, and the buttons are
            // moved toward the middle. With an offset of 40 and zero offsets, offsetMin.x becomes
            // 40 and offsetMax.x becomes -40. The Share button moves 40 left, and Close and Save
            // move 40 right.
            if (GameConfig.IsIphonex) {
                var tmpRT = FindChildObj("ImgCenterBG").GetRectTransform();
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
            
            // With no parameters the panel keeps the values from its last OnShow.
            if (m_params == null)
                return;
           // The parameter order is fixed: [0] hero config, [1] hero id, [2] skin id and [3] a
           // bool. Each unboxing cast throws if the boxed type differs, for example a long at [1].
           var config = (TBL.X_Hero.Data.Values) m_params[0];

           var heroId = (int) m_params[1];
           var normalSkinId = (int)m_params[2];
           var bIsFirstNormalHero = (bool) m_params[3];
           
           mImgHeroCard.sprite = UIGlobalFunction.Instance.GetCareerSpriteById(config.occupation);
           // The career label string id is occupation + 103, so occupation 2 reads string 105.
           mTextCardDec.SetTextByUpperChar(config.occupation + 103, false);
           
           var cotent = UIGlobalFunction.Instance.GetIntruductionByHeroId(heroId, true);

           mTextDes.SetText(cotent);
           
           // The large sprite always uses the skin id passed in [2], whichever branch runs below.
           mImageHero.sprite = UIGlobalFunction.Instance.GetHeroSpriteById(heroId, normalSkinId, 0);
           
           
            // When true, the name line is blanked. The content line shows the name of the skin
            // found for the hero in the player's data, and the description reads string 14020 with
            // the total hero count.
            if (bIsFirstNormalHero)
            {
                mTextHeroName.SetText(string.Empty);
                // This skin id comes from the player's data and can differ from normalSkinId,
                // which drew the large sprite above.
                int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(heroId);
                var skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(skinId);
                mTextContent.SetText(skinInfo.name.GetStringById());
                
                int curHeroCnt = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetTotalHeroCnt();
                mTextDes1.SetText(ExtensionMethods.GetStringById(14020, curHeroCnt.ToString()));
            }
            else
            {
                // Otherwise the hero name is shown, the content line names the skin from [2], and
                // the description reads string 14019 with the count from
                // GetPermanentSkinCountByHeroId.
                mTextHeroName.SetText(UIGlobalFunction.Instance.GetHeroName(heroId));
                int permanentSkinCnt = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPermanentSkinCountByHeroId();
                mTextDes1.SetText(ExtensionMethods.GetStringById(14019, permanentSkinCnt.ToString()));
                
                var skinInfo = UIGlobalFunction.Instance.GetSkinInfoById(normalSkinId);
                
                mTextContent.SetText(skinInfo.name.GetStringById());
            }
        }
        
        public override void InitEvent()
        {
            // Each call adds another copy of each handler; OnDestroy removes one copy.
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick += OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick += OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick += OnClickClose;
        }

        bool OnClickClose(GameObject obj, PointerEventData data)
        {
            // Hides this panel through the manager by the literal name string.
            UIPanelManager.HidePanelByNameFromStack("PanelShareNewHero", true);

            return true;
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        private bool OnClickSave(GameObject obj, PointerEventData data)
        {
            // The capture coroutine runs on GameLogic.Instance. Its callback passes the saved
            // path, with string 64100, to the SDK save call.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.SaveImage(ExtensionMethods.GetStringById(64100), path);
            }, 224, 151, 1474, 830));

            return true;
        }

        private bool OnClickShare(GameObject obj, PointerEventData data)
        {
            // Uses the same capture arguments as OnClickSave, but hands the path to ShareImage.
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
            // Only the first call gets past this guard; the flag is set before base.Dispose.
            if (!mIsDisposed)
                mIsDisposed = true;
            else
                return;
            
            base.Dispose();
    
            // Each field takes the value TryDispose returns, after the base class has been
            // disposed.
            mSaveToPhotos = mSaveToPhotos.TryDispose();
            mShareToFb = mShareToFb.TryDispose();
            mImgHeroCard = mImgHeroCard.TryDispose();
            mImageHero = mImageHero.TryDispose();
            mTextShare = mTextShare.TryDispose();
            mTextSave = mTextSave.TryDispose();
            mTextHeroName = mTextHeroName.TryDispose();
            mTextContent = mTextContent.TryDispose();
            mTextDes = mTextDes.TryDispose();
            mTextDes1 = mTextDes1.TryDispose();
            mTextCardDec = mTextCardDec.TryDispose();
            mLeftText = mLeftText.TryDispose();
            mClose = mClose.TryDispose();
        }

        #endregion
    }
}
