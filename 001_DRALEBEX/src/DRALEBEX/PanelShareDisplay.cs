/*
 * Fills a battle-share card from one share item and lets the player save or share a screen capture
 * of it. The constructor sets the panel type and prefab path. Init looks up every child widget by
 * path and writes the fixed labels, and InitEvent attaches three click handlers. OnShow reads
 * m_params[0], fills the card, then calls SetWinOrLose to style the header from the global battle
 * result. OnDestroy removes the handlers InitEvent added, and Dispose releases the cached widgets
 * once; Init has to run before the others because they all use the fields it fills.
 */
namespace DRALEBEX
{
    using System;
    using DG.Tweening;
    using UnityEngine;
    using UnityEngine.Events;
    using UnityEngine.EventSystems;
    using UnityEngine.UI;
    using Debug = UnityEngine.Debug;
    
    public class PanelShareDisplay : BasePanelAdapter
    {
        /// <summary>
        /// The widget fields below are filled only by Init, from fixed child paths in the prefab,
        /// and stay unset until it runs.
        /// </summary>
        private Image mImageHero;
        private GameObject mSaveToPhotos;
        private GameObject mShareToFb;
        private Image mImgCenter;
        private Text mTextCenter;
        private Text mTextHeroName;
        private Text mTextContent;
        private Text mTextSave;
        private Text mTextShare;
        private GameObject mClose;
        private Image mImgHeroCard;
        private Image mImgHeroIcon;
        private Text mTextBattleBlue;
        private Text mTextBattleRed;
        private Text mTextKill;
        private Text mTextDeath;
        private Text mLeftText;
        private Image mImgBg;
        private Text mWinLoseTextImg;
        private Shadow mWinLoseTextShadow;

        
        /// <summary>
        /// Guards Dispose so that the second and later calls return before reaching base.Dispose or
        /// any field.
        /// </summary>
        private bool mIsDisposed = false;
        
        public PanelShareDisplay()
        {
            this.panelType = EPanelType.Content; 
            this.SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SHARE_DISPLAY_PATH);
        }

        public override void Init()
        {
            mSaveToPhotos = this.FindChildObj("BtnSave");
            mShareToFb = this.FindChildObj("BtnGet");
            mClose = this.FindChildObj("BtnBack");
            // The button labels are looked up under the button objects found just above, so those
            // FindChildObj calls must come first.
            mTextSave = mSaveToPhotos.GetChildUIScript<Text>("Text");
            mTextShare = mShareToFb.GetChildUIScript<Text>("Text");
            mImageHero = this.GetChildUIScript<Image>("ImgCenterBG/ImgHero/ImgHeroBG/ImgMask");
            mImgCenter = this.GetChildUIScript<Image>("ImgCenterBG/ImgHero/Image");
            mTextCenter = this.GetChildUIScript<Text>("ImgCenterBG/ImgHero/Text");
            mTextHeroName = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/TextHeroName");
            mTextContent = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/Img1/Text3");
            mImgHeroIcon = this.GetChildUIScript<Image>("ImgCenterBG/ImgCenterBottom/TwoImage/Img2/ImgHeroIcon");
            mImgHeroCard = this.GetChildUIScript<Image>("ImgCenterBG/ImgCenterBottom/TwoImage/Img1");
            mTextBattleBlue = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/ImgKuang1/BattleText/TextBattleBlue");
            mTextBattleRed = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/ImgKuang1/BattleText/TextBattleRed");
            mTextDeath = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/ImgKuang1/BattleContent/TextDeath");
            mTextKill = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/TwoImage/ImgKuang1/BattleContent/TextKill");
            mLeftText = this.GetChildUIScript<Text>("ImgCenterBG/ImgLeftBg/Text");
            mImgBg = this.GetChildUIScript<Image>("ImgCenterBG/Img");
            mWinLoseTextImg = this.GetChildUIScript<Text>("ImgCenterBG/ImgCenterBottom/ImgTop");
            // The Shadow is taken from the header Text itself, so SetWinOrLose can recolor the
            // text and its shadow together.
            mWinLoseTextShadow = mWinLoseTextImg.GetComponent<Shadow>();
            
            // Static labels are written once here from string ids; OnShow fills only the
            // per-battle values.
            this.mTextSave.SetTextByUpperChar(14022, false);
            this.mTextShare.SetTextById(14023);
            
            this.mLeftText.SetTextById(14021);
        }
        
        public override void OnShow()
        {
            // With no parameters the panel keeps whatever an earlier OnShow wrote.
            if (m_params == null)
                return;
            
            // Only the first parameter is read, and it must be an IShareContent or the cast throws
            // InvalidCastException.
            var item = (PanelBattleShare.IShareContent) m_params[0];
            uint heroId = item.Data.hero_id;

            uint kills = item.Data.kill_and_assist;
            uint death = item.Data.death;
            int myTeamDiedAccount = item.MyTeamDiedAccount;
            int otherTeamDiedAccount = item.OtherTeamDiedAccount;
           var dataManager = DataManager.Instance;
           mTextHeroName.SetText(UIGlobalFunction.Instance.GetHeroName(heroId));
           
           // The card image is the local player's head icon, taken from the player's role info
           // rather than from the share item.
           mImgHeroCard.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId((int) dataManager.PlayerInfo.GetPlayerRoleDescInfo().image_id);
           
            var playerName = dataManager.PlayerInfo.GetPlayerName();
            mTextContent.SetText(UIGlobalFunction.Instance.GetEffectiveStr(mTextContent, playerName));
            
            // One skin id feeds both the large hero sprite and the small head icon, so the two
            // images show the same skin.
            int skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId((int)heroId);
            mImageHero.sprite = UIGlobalFunction.Instance.GetHeroSpriteById((int) heroId, skinId, 1);
            
            mImgHeroIcon.sprite = UIGlobalFunction.Instance.GetHeroHeadIconByID(heroId, skinId);
            
            // Icon values become sprite ids by adding 199, except that 3, 4 and 5 all become 202:
            // Icon 1 gives 200, 2 gives 201, and 4 gives 202 instead of 203. A zero or negative
            // Icon leaves mImgBg with the sprite it already had.
            int divitionIconId = item.Icon + 199;
            if (item.Icon > 0)
            {
                if (item.Icon == 3 ||item.Icon == 5 || item.Icon == 4)
                {
                    divitionIconId = 202;
                }
                mImgBg.sprite = UIGlobalFunction.Instance.GetDivitionShareIcon(divitionIconId.ToString());
            }

            mTextCenter.SetText(item.Text);
            
            // Kill and death counts are uint in the data and are cast to int before being written.
            mTextKill.SetText((int)kills);
            mTextDeath.SetText((int)death);
            mTextBattleBlue.SetText(otherTeamDiedAccount);
            mTextBattleRed.SetText(myTeamDiedAccount);
            
            // The header style comes from GlobalFunction's battle result, not from the share item.
            SetWinOrLose();
        }
        
        /// <summary>
        /// Picks one of three color pairs and string ids from GetBattleResult: 1 selects 294, -1
        /// selects 295, and any other value, including 0, selects 296. The text color and shadow
        /// color come from the same branch, so they always change as a pair.
        /// </summary>
        private void SetWinOrLose()
        {
           int battleResult = SimpleSingleton<GlobalFunction>.Instance.GetBattleResult();
            Color mainColor, shadowColor;
            int strId;
           if (battleResult == 1)
                {
                    mainColor = new Color(158/255f, 236/255f, 1f);
                    shadowColor = new Color(30/255f, 119/255f, 175/255f);
                    strId = 294;
                }
                else if(battleResult == -1) 
                {
                    mainColor = new Color(1f, 165/255f, 171/255f);
                    shadowColor = new Color(172/255f, 50/255f, 76/255f);
                    strId = 295;
                }
                else
                {
                    mainColor = new Color(1f, 193/255f, 152/255f);
                    shadowColor = new Color(197/255f, 89/255f, 47/255f);
                    strId = 296;
            }
            mWinLoseTextImg.SetTextById(strId);
            mWinLoseTextImg.color = mainColor;
            mWinLoseTextShadow.effectColor = shadowColor;
        }
        
        /// <summary>
        /// Handlers are added with +=, so each call adds another copy; OnDestroy removes one copy
        /// of each.
        /// </summary>
        public override void InitEvent()
        {
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick += OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick += OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick += OnClickClose;
        }

        bool OnClickClose(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelShareDisplay", true);
            return true;
        }
        
        private bool OnClickSave(GameObject obj, PointerEventData data)
        {
            // The capture coroutine is started on GameLogic.Instance, not on this panel. When the
            // capture finishes, the callback passes the file path and string 64100 to the SDK save
            // call.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.SaveImage(ExtensionMethods.GetStringById(64100), path);
            }, 224, 151, 1474, 830));

            
            return true;
        }

        private bool OnClickShare(GameObject obj, PointerEventData data)
        {
            // This is the same capture with the same four arguments as OnClickSave; only the
            // callback differs, handing the path to ShareImage.
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.ShareImage(path);
            }, 224, 151, 1474, 830));

            return true;
        }

        public override void OnDestroy()
        {
            // Removes the same method groups InitEvent added; removing a handler that was never
            // added leaves the event unchanged.
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick -= OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick -= OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick -= OnClickClose;
        }
        
        #region IDisposable

        public override void Dispose()
        {
            // The flag is set before base.Dispose runs, so a nested call made during disposal also
            // returns early.
            if (!mIsDisposed)
                mIsDisposed = true;
            else
                return;
            
            base.Dispose();
    
            // Each field is replaced by the value TryDispose returns, after base.Dispose has run.
            mSaveToPhotos = mSaveToPhotos.TryDispose();
            mShareToFb = mShareToFb.TryDispose();
            mImgHeroCard = mImgHeroCard.TryDispose();
            mImageHero = mImageHero.TryDispose();
            mImgCenter = mImgCenter.TryDispose();
            mTextKill = mTextKill.TryDispose();
            mTextDeath = mTextDeath.TryDispose();
            mTextBattleRed = mTextBattleRed.TryDispose();
            mTextBattleBlue = mTextBattleBlue.TryDispose();
            mImgHeroIcon = mImgHeroIcon.TryDispose();
            mTextShare = mTextShare.TryDispose();
            mTextSave = mTextSave.TryDispose();
            mTextHeroName = mTextHeroName.TryDispose();
            mTextContent = mTextContent.TryDispose();
            mLeftText = mLeftText.TryDispose();
            mClose = mClose.TryDispose();
            mImgBg = mImgBg.TryDispose();
            mWinLoseTextImg = mWinLoseTextImg.TryDispose();
            mWinLoseTextShadow = mWinLoseTextShadow.TryDispose();
        }

        #endregion
    }
}
