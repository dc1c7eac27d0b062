/*
 * Shows and rotates the 3D model of the selected hero in the hero detail panel. ShowHero builds a
 * ShowHeroParam and asks UIGlobalFunction to show the model. The load callback stores the model
 * object, and the show callback turns rotation on. Dragging over the "RotateHeroZone" object spins
 * the model unless rotation is off or the current skin is in
 * GameConfig.ForbidToRoateHeroModeSkinIds. mCurShowHeroId and mCurShowSkinId remember what is
 * shown so repeated refreshes skip reloading, and OnHide clears them and destroys the model.
 */
using Config;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using proto;
using TBL;
using X_Skin = TBL.X_Skin;

namespace DRALEBEX
{
    /// <summary>
    /// 英雄详情界面的英雄显示界面
    /// </summary>
    public class PanelHeroDetailShowHeroView : IDisposable
    {
        private PanelHeroDetailView mParentView;

        private GameObject mHeroMode;                       //英雄模型对象
        private GameObject mHeroImgBack;   //拖拉英雄展示的对象

        GameObject mContainer;
        Text mNote;			//注释文本

        /// <summary>
        /// Hero and skin ids of the model last requested; 0 means nothing shown, and OnHide sets
        /// both back to 0 so the next ShowHero reloads.
        /// </summary>
        int mCurShowSkinId = 0;
        int mCurShowHeroId = 0;

        Text mHeroGoldCost;
        Text mHeroCeelCost;
        Text mOrText;


        Animator animator;
        AnimationTimeInfo mAnimationTimeInfo;

        private TBL.X_Hero.Data.Values mHeroData;

        /// <summary>
        /// Off from each model request until HeroModeShowCallBack runs, and after HideMode or
        /// OnHide; drags are ignored while it is false.
        /// </summary>
        private bool mCanRotateMode = false;
        private bool mDisposed = false;

        /// <summary>
        /// Looks up the cost texts, note text and drag zone through the parent before Init
        /// registers the drag handlers, so the drag zone must exist at this point.
        /// </summary>
        public PanelHeroDetailShowHeroView(PanelHeroDetailView view)
        {
            mParentView = view;
            mHeroGoldCost = mParentView.GetChildUIScript<Text>("Hero/BuyType/GoldCostText");
            mHeroCeelCost = mParentView.GetChildUIScript<Text>("Hero/BuyType/ReelCostText");
            mOrText = mParentView.GetChildUIScript<Text>("Hero/BuyType/Text");
            mHeroImgBack = mParentView.FindChildObj("RotateHeroZone");
            mNote = mParentView.GetChildUIScript<Text>("Hero/Note/Text");
            Init();
        }

        public void Init()
        {
            InitEvent();
        }

        public void InitEvent()
        {
            UGUIDragHandler.Get(mHeroImgBack).onBeginDrag += OnBeginRotateHero;
            UGUIDragHandler.Get(mHeroImgBack).onDrag += OnRotateHero;
            UGUIDragHandler.Get(mHeroImgBack).onEndDrag += OnEndRotateHero;
        }

        private void OnBeginRotateHero(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {

        }

        /// <summary>
        /// Turns the model about its own up axis, because Rotate defaults to local space, by the
        /// negative horizontal drag delta in degrees; a 15-unit drag to the right turns it by -15
        /// degrees.
        /// </summary>
        private void OnRotateHero(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {
            if (!mCanRotateMode || mHeroMode == null)
            {
                return;
            }

            List<int> ForbidToRoateHeroModeSkinIds = GameConfig.ForbidToRoateHeroModeSkinIds;
            int curSelectedSkin = DataManager.Instance.GlobalData.CurSkinID;
            if (ForbidToRoateHeroModeSkinIds.Contains(curSelectedSkin))
            {
                return;
            }

            mHeroMode.transform.Rotate(Vector3.up, -eventData.delta.x);
        }

        private void OnEndRotateHero(GameObject go, UnityEngine.EventSystems.PointerEventData eventData)
        {

        }

        /// <summary>
        /// Returns early when the globally selected hero is already shown and skinId is 0 or the
        /// same as the shown skin. Otherwise it takes the parent's hero and replaces a skinId of 0
        /// with the id PlayerInfo returns for that hero. It records both ids before requesting the
        /// model. With hero 5 and skin 12 shown, ShowHero(0) and ShowHero(12) return early, while
        /// ShowHero(13) or a hero switch reloads.
        /// </summary>
        private void ShowHero( int skinId = 0)
        {
            if (mParentView == null)
            {
                return;
            }

            // A skinId of 0 keeps the model already shown for this hero; other ids are compared as passed in.
            if (mCurShowHeroId == DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID && (skinId == 0 || mCurShowSkinId == skinId))
            {
                return;
            }

            mHeroData = mParentView.GetCurHeroData();
            if (mHeroData == null)
            {
                return;
            }

            if (skinId == 0)
            {
                skinId = DataManager.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(mHeroData.id);
            }

            mCurShowHeroId = DataManager.Instance.GlobalData.CurHeroSystemSelectedHeroID;
            mCurShowSkinId = skinId;

            ModeShowController.ShowHeroParam param = new ModeShowController.ShowHeroParam();
            param.data = mHeroData; 
            param.skinId = skinId;
            param.fristActionType = (int)AUTO_CONFIG.ACT_ANIMATIONS.E_ACT_QUE_DAI;
            param.showPos = (uint)2;
            param.playOtherAnimaiton = true;
            
            param.callBack = HeroModeShowCallBack;
            param.LoadResOverCallBack = LoadHeroModeCallBack;
            UIGlobalFunction.Instance.ShowHeroMode(param);

            // Dragging is blocked for the newly requested model; HeroModeShowCallBack is what sets
            // the flag back to true.
            mCanRotateMode = false;
        }

        private void HeroModeShowCallBack()
        {
            mCanRotateMode = true;
        }

        /// <summary>
        /// Keeps the loaded model even when it is null; OnRotateHero, ShowPanel and HideMode all
        /// check for null before using it.
        /// </summary>
        private void LoadHeroModeCallBack(GameObject obj)
        {
            mHeroMode = obj;
            if (null == mHeroMode)
            {
                return;
            }
        }

        /// <summary>
        /// Re-activates a model hidden by HideMode and allows rotation at once, without a reload.
        /// </summary>
        public void ShowPanel()
        {
            if (null != mHeroMode)
            {
                mHeroMode.SetActive2(true);
                mCanRotateMode = true;
            }
        }

        /// <summary>
        /// 适合用于打开界面
        /// </summary>
        public void OnShow()
        {
            ShowHero(0);
        }

        #region 刷新界面
        /// <summary>
        /// Just calls OnShow, so when nothing has changed each call costs only the id comparison in
        /// ShowHero.
        /// </summary>
        public void Update()
        {
            OnShow();
        }

        /// <summary>
        /// Stops any UIHUMAN voice and then plays the Audio of the config for the skin id
        /// PlayerInfo returns for this hero; it does nothing when the hero or the skin config is
        /// missing.
        /// </summary>
        void PlayAudio()
        {
            if (mHeroData != null)
            {
                int curSelectedSkinId = DataManager.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(mHeroData.id);
                X_Skin.Data.Values skinConfig = UIGlobalFunction.Instance.GetSkinInfoById(curSelectedSkinId);
                if (skinConfig == null)
                {
                    return;
                }
                MAudioManager.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);
                MAudioManager.Instance.PlayAudioFilterId(skinConfig.Audio, GameLogic.Instance.transform);
            }
        }

        /// <summary>
        /// A nonzero skinId reloads the model unless that same hero and skin are already shown.
        /// </summary>
        public void ShowSpecailSkinMode(int skinId)
        {
            ShowHero(skinId);
        }

        public void HideMode()
        {
            mCanRotateMode = false;
            if (null != mHeroMode)
            {
                mHeroMode.SetActive2(false);
            }
        }

        /// <summary>
        /// Clears the shown ids so the next OnShow rebuilds the model after DetoryHeroShowMode
        /// removes it, and stops the hero voice.
        /// </summary>
        public void OnHide()
        {
            mCanRotateMode = false;
            mCurShowHeroId = 0;
            mCurShowSkinId = 0;

            UIGlobalFunction.Instance.DetoryHeroShowMode();
            MAudioManager.Instance.StopVoidceByType(E_MAudioType.UIHUMAN);
        }
        #endregion
        /// <summary>
        /// Removes the drag handlers and drops every reference, so the drag zone must still be set
        /// when this runs.
        /// </summary>
        public void OnDestroy()
        {
            UGUIDragHandler.Get(mHeroImgBack).RemoveAllHandler();

            mParentView = null;
            mHeroMode = null;
            mHeroImgBack = null;
            mContainer = null;
            mNote = null;
            mHeroGoldCost = null;
            mHeroCeelCost = null;
            mOrText = null;
            animator = null;
            mAnimationTimeInfo = null;
            mHeroData = null;
        }


        /// <summary>
        /// Runs once because of mDisposed. It removes the drag handlers, drops the parent without
        /// disposing it, and stores TryDispose's result back into each widget and model field.
        /// </summary>
        public virtual void Dispose()
        {
            // 避免重复释放
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;

            // 移除所有事件监听
            UGUIDragHandler.Get(mHeroImgBack).RemoveAllHandler();

            //mParentView不释放，有m前缀的代表是自身使用的可以释放
            mParentView = null;

            // 释放托管资源
            mHeroMode = mHeroMode.TryDispose();
            mHeroImgBack = mHeroImgBack.TryDispose();
            mContainer = mContainer.TryDispose();
            mNote = mNote.TryDispose();
            mHeroGoldCost = mHeroGoldCost.TryDispose();
            mHeroCeelCost = mHeroCeelCost.TryDispose();
            mOrText = mOrText.TryDispose();
            animator = animator.TryDispose();
            mAnimationTimeInfo = mAnimationTimeInfo.TryDispose();

            mHeroData = null;
        }
    }
}
