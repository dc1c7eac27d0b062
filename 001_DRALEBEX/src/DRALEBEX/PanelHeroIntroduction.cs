/*
 * Introduction popup of the hero detail panel. It shows the selected hero's name, introduction
 * text and an icon for the skin the player has equipped. It sits inside the parent's shared popup
 * container; the constructor finds its HeroIntroduction child and runs Init at once, which binds
 * the widgets, the close handler and the title. OnShow reads the selection from global data on
 * every call. ClosePanel also clears the parent's button selection, while HidePanel does not.
 */
using TBL;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using xc.ugui;
using System;

namespace DRALEBEX
{
    public class PanelHeroIntroduction:IDisposable
    {
        private GameObject mObjContainer;
        private Text mTitle;
        private Text mIntroductionText;
        private Text mIntroductionHeroName;
        private Image mIntroductionHeroIcon;
        private GameObject mBtnIntroductionExit;
        private GameObject mObj;
        private GameObject mRightTopIcon;

        private PanelHeroDetailView mParentView;

        /// <summary>
        /// obj must contain a HeroIntroduction child, and parentView must stay usable, since OnShow
        /// and ClosePanel call into it.
        /// </summary>
        public PanelHeroIntroduction(GameObject obj,PanelHeroDetailView parentView)
        {            
            mObjContainer = obj;
            mObj = mObjContainer.FindChildObj("HeroIntroduction");
            mParentView = parentView;
            Init();
        }

        public void Init()
        {
            mTitle = mObj.GetChildUIScript<Text>("Bg/root/Title");
            mIntroductionText = mObj.GetChildUIScript<Text>("DescText");
            mIntroductionHeroName = mObj.GetChildUIScript<Text>("Name");
            mIntroductionHeroIcon = mObj.GetChildUIScript<Image>("Icon");
            mBtnIntroductionExit = mObj.FindChildObj("Bg/BtnClose");

            InitEvent();
            InitComponentText();
        }

        public void OnShow()
        {
            // The shared container is reactivated here because HidePanel and ClosePanel turn off
            // the container as a whole.
            mObjContainer.SetActive2(true);
            UIPanelManager.ShowComponentGameObject(mObj);

            var curHeroId = SimpleSingleton<DataManager>.Instance.GlobalData.CurHeroSystemSelectedHeroID;

            var realTex = UIGlobalFunction.Instance.GetIntruductionByHeroId(curHeroId,false);

            var skinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(curHeroId);

            var heroName = UIGlobalFunction.Instance.GetHeroName(curHeroId);

            // The icon uses the equipped skin id, so it matches what the player has on, and it is
            // loaded through the parent's icon loader.
            mParentView.mIconLoader.AddLoadSkin(mIntroductionHeroIcon, curHeroId, skinId, IconComponentSize.LARGE_X);

            mIntroductionHeroName.SetText(heroName);

            mIntroductionText.SetText(realTex);
        }

        private void InitEvent()
        {
            UGUIClickHandler.Get(mBtnIntroductionExit).onPointerClick += ClosePanel;
        }

        private void InitComponentText()
        {
            mTitle.SetTextById(30022); 
        }

        public void HidePanel()
        {
            // Switches off the entire shared container, not only this popup. The parent calls this
            // when switching to another popup.
            mObjContainer.SetActive2(false);
            UIPanelManager.HideComponentGameObject(mObj);
        }

        public bool ClosePanel(GameObject obj, PointerEventData data)
        {
            mObjContainer.SetActive2(false);
            UIPanelManager.HideComponentGameObject(mObj);

            // Clears the parent's side-button selection, so no button stays highlighted after the
            // popup's own close button is used.
            mParentView.SetBtnState(null);
            return true;
        }

        /// <summary>
        /// Removes the click handler, then releases the GameObjects and drops the references
        /// through Dispose.
        /// </summary>
        public void OnDestroy()
        {
            UGUIClickHandler.Get(mBtnIntroductionExit).RemoveAllHandler(true);
            Dispose();
        }


        private bool mDisposed = false;
        public virtual void Dispose()
        {
            // A second call returns at once. OnDestroy reaches this point after removing the
            // handlers, so they are removed again below.
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            UGUIClickHandler.Get(mBtnIntroductionExit).RemoveAllHandler(true);

            mTitle = mTitle.TryDispose();
            mIntroductionText = mIntroductionText.TryDispose();
            mIntroductionHeroName = mIntroductionHeroName.TryDispose();
            mIntroductionHeroIcon = mIntroductionHeroIcon.TryDispose();
            mBtnIntroductionExit = mBtnIntroductionExit.TryDispose();
            mObj = mObj.TryDispose();

            mParentView = null;
        }
    }
}
