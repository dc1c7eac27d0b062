/*
 * Shows a guide overlay that points at one UI object and can also mask the rest of the screen. The
 * constructor builds the overlay from a prefab under the guide canvas and leaves it hidden.
 * ShowGuide then takes a target, sets the mask from the config's lock flag, shows head tips, plays
 * audio and positions a GuideItemEffect on the target. With firstInit set, a late-update handler
 * keeps the effect on the target and hides the overlay while the target is inactive, and a click
 * on the target calls the end callback. HideGuide undoes a show, Dispose releases everything, and
 * one static block object is shared by all instances.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class WeakGuideTopView : IDisposable
    {
        /// <summary>
        /// 遮罩阻挡预设路径
        /// </summary>
        private const string BLOCK_MODEL = "UI/Common/Prefab/BlockModel";

        /// <summary>
        /// Static, so one block object serves every instance. AddBlock creates it on first use.
        /// </summary>
        private static GameObject mBlockModel;

        /// <summary>
        /// 引导内容
        /// </summary>
        private GameObject mContent = null;

        /// <summary>
        /// 引导对象的根
        /// </summary>
        private GameObject mGuideRoot;
        /// <summary>
        /// 引导遮罩
        /// </summary>
        private Image mModelBg = null;
        /// <summary>
        /// Only ShowGuide touches this, and it hides it when guide_type is nonzero.
        /// </summary>
        private Image mModelClearBg = null;

        /// <summary>
        /// 引导对象特效
        /// </summary>
        public GuideItemEffect mItemEffect = null;
        /// <summary>
        /// 引导对象
        /// </summary>
        private GameObject mGuideItemObj = null;

        /// <summary>
        /// The table row that drives every show: the lock, tips, audio and server_rsp values are
        /// read from it.
        /// </summary>
        private TBL.X_NewGuide.Data.Values mConfig;

        /// <summary>
        /// 触发下一弱引导的方法
        /// </summary>
        private Action mEndWeakFunc;

        /// <summary>
        /// 是否锁定引导，需玩家点击屏幕任意位置才能继续操作
        /// </summary>
        private bool mIsLock;
        private bool mIsDisposed = false;

        private Canvas mCanvas = null;
        /// <summary>
        /// 指引的容器所在画布与目标所在画布的位置差距
        /// </summary>
        private Vector3 mGapVec;
        private Transform mParentCanvas;
        /// <summary>
        /// Scratch holder that only the late update writes to.
        /// </summary>
        private GuideItemOriginData mTempData = new GuideItemOriginData();
        public WeakGuideTopView(TBL.X_NewGuide.Data.Values config)
        {
            mConfig = config;
            InitView();
        }

        public virtual void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;
            GlobalLogic.gLateTimer.RemoveUpdateHandler(OnLateUpdates);
            if (mConfig != null)
            {
                SimpleSingleton<BridgeZone>.Instance.Remove((uint)mConfig.server_rsp, OnServerRsp);
            }
            if (mGuideItemObj != null)
            {
                GuideItemClickHandler.Get(mGuideItemObj).RemoveAllHandler(true);
            }
            mConfig = null;
            // This releases the static block shared by all instances, not one owned by this view.
            mBlockModel = mBlockModel.TryDispose();
            // Destroying the instantiated overlay also removes its child objects.
            UnityEngine.Object.DestroyImmediate(mContent);
            mContent = mContent.TryDispose();
            mModelBg = mModelBg.TryDispose();
            mModelClearBg = mModelClearBg.TryDispose();
            mItemEffect = mItemEffect.TryDispose();
            mTempData = mTempData.TryDispose();
            mGuideItemObj = mGuideItemObj.TryDispose();
            mEndWeakFunc = mEndWeakFunc.TryDispose();
        }

        #region private
        /// <summary>
        /// 初始化引导view
        /// </summary>
        private void InitView()
        {
            ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(UIPanelPrefabPathConfig.UI_GUIDE_NEWGUIDETOPVIEW, false);
            mContent = UnityEngine.Object.Instantiate(loader.mMainAsset) as GameObject;
            mModelBg = mContent.GetChildUIScript<Image>("ModelBg");

            mModelClearBg = mContent.GetChildUIScript<Image>("ModelClearBg");
            mItemEffect = new GuideItemEffect(mContent.FindChildObj("GuideItemEffect"));

            RectTransform tran = mContent.transform as RectTransform;
            GameObject go = UICanvasManager.Instance.GuideCanvas;
            if (null != go)
            {
                UICanvasManager.Instance.EnableGuideCamera(true);
                mParentCanvas = go.transform;
                // Every child moves to the guide canvas's layer, so the whole overlay shares a
                // single layer with that canvas.
                mContent.layer = UICanvasManager.Instance.GuideCanvas.layer;
                Transform[] trans = mContent.GetComponentsInChildren<Transform>();
                foreach (Transform ts in trans)
                {
                    ts.gameObject.layer = mContent.layer;
                }
                SortingOrderChange[] changes = mContent.GetComponentsInChildren<SortingOrderChange>();
                for (int i = 0; i < changes.Length; i++)
                {
                    // Each SortingOrderChange gets mSortingOrder 0, which leaves the ordering to
                    // SetUISenderOrder.
                    changes[i].mSortingOrder = 0;
                }
            }
            tran.SetUILocation(mParentCanvas, 0, 0);
            mContent.transform.SetAsLastSibling();
            // The overlay starts hidden, and ShowGuide makes it visible.
            mContent.SetActive2(false);
        }

        /// <summary>
        /// 显示引导view
        /// </summary>
        public void ShowGuide(GameObject target = null, Action weakEndFunc = null, bool firstInit = false)
        {
            // Passing a null target shows only the mask and tips, because ExecuteItem then hides
            // the effect.
            mGuideItemObj = target;
            mEndWeakFunc = weakEndFunc;

            SetGuideToTopLayer();

            // Any nonzero is_lock locks the guide: the mask is shown, and the late update places
            // the effect without the canvas gap.
            mIsLock = !(mConfig.is_lock == 0);

            mModelBg.gameObject.SetActive2(mIsLock); //设置遮罩

            // With guide_type 0 the clear background keeps whatever state it already has.
            if (mConfig.guide_type != 0)
            {
                mModelClearBg.gameObject.SetActive(false);
            }
            ShowHeadTips();
            PlayAudio();
            // firstInit decides whether handlers are added, so later calls with false only
            // reposition the effect and do not subscribe twice.
            ExecuteItem(firstInit);
        }

        private void SetGuideToTopLayer()
        {
            mContent.transform.SetAsLastSibling();
            mContent.SetActive2(true);
            SetUISenderOrder();
        }

        private void ShowHeadTips()
        {
            if (mConfig.show_head_tips == 1)
            {
                string tips = mConfig.desc_id.GetStringById();
                if (SystemSetModel.IsSteam)
                {
                    // On Steam the text from Steam_desc_id replaces the one from desc_id.
                    tips = mConfig.Steam_desc_id.GetStringById();
                }
                NewGuideHeadTips.ShowTips(tips);
            }
            else
            {
                // Any other show_head_tips value hides a tip left over from an earlier step.
                NewGuideHeadTips.Hide();
            }
        }

        private void PlayAudio()
        {
            // An audio id of 0 means no sound.
            if (mConfig.audio != 0)
            {
                SimpleSingleton<MAudioManager>.Instance.Play(mConfig.audio, GameLogic.Instance.transform);
            }
        }

        private void ExecuteItem(bool firstInit)
        {
            mContent.SetActive2(true);
            if (mGuideItemObj != null)
            {
                CalculateCanvasGap(mGuideItemObj);

                mItemEffect.Setup(mGuideItemObj, mGapVec);
                mItemEffect.ShowTips(mConfig);

                if (firstInit)
                {
                    // The late-update handler is added even without a callback, but the click
                    // handler is added only when a callback exists.
                    GlobalLogic.gLateTimer.AddUpdateHandler(OnLateUpdates);
                    GuideItemClickHandler mCH = GuideItemClickHandler.Get(mGuideItemObj);
                    if (mEndWeakFunc != null)
                    {
                        mCH.onPointerClick += OnGuideItemClick;
                    }
                }
            }
            else
            {
                mItemEffect.SetActive(false);
            }
        }

        private bool OnLateUpdates(float t)
        {
            if (mItemEffect != null && mItemEffect.IsActive() && mGuideItemObj != null)
            {
                mTempData.worldPos = mGuideItemObj.transform.position;
                // When locked, the stored world position is shifted back by the gap and the effect
                // gets no offset. When unlocked, the gap is passed to the effect as its offset.
                if (mIsLock)
                {
                    mTempData.worldPos -= mGapVec;
                    mItemEffect.SetPos(mGuideItemObj, Vector3.zero);
                }
                else
                {
                    mItemEffect.SetPos(mGuideItemObj, mGapVec);
                }
            }
            if (mGuideItemObj != null)
            {
                // The overlay follows the target's visibility, so hiding the target's panel hides
                // the guide too.
                mContent.SetActive2(mGuideItemObj.activeInHierarchy);
            }
            return false;
        }
        private bool OnGuideItemClick(GameObject go, PointerEventData eventData)
        {
            if (mEndWeakFunc != null)
            {
                mEndWeakFunc();
            }
            return true;
        }

        private void OnServerRsp(ProtoBuf.IExtensible rsp)
        {
            // The handler removes itself on the first response, so it reacts at most once.
            SimpleSingleton<BridgeZone>.Instance.Remove((uint)mConfig.server_rsp, OnServerRsp);
        }
        #endregion

        #region rpublic
        /// <summary>
        /// 隐藏引导
        /// </summary>
        public void HideGuide()
        {
            // RemoveBlock is static, so hiding any guide also hides the shared block that AddBlock
            // placed.
            RemoveBlock();
            if (mConfig!=null&&mConfig.show_head_tips == 1)
            {
                NewGuideHeadTips.Hide();
            }

            // The cleanup runs whenever the content exists, even if the late update already hid
            // it along with the target's panel.
            if (mContent != null)
            {
                mContent.SetActive2(false);
                mItemEffect.Reset(mContent);
                GlobalLogic.gLateTimer.RemoveUpdateHandler(OnLateUpdates);
                // The target's click handlers are cleared only when a callback was set, and
                // dropping the callback stops any later click from firing it.
                if (mGuideItemObj != null && mEndWeakFunc != null)
                {
                    GuideItemClickHandler.Get(mGuideItemObj).RemoveAllHandler(true);
                    mEndWeakFunc = null;
                }
                if (mConfig.server_rsp != 0)
                {
                    SimpleSingleton<BridgeZone>.Instance.Remove((uint)mConfig.server_rsp, OnServerRsp);
                }
            }
        }

        /// <summary>
        /// 一键添加遮罩阻挡
        /// </summary>
        public static void AddBlock()
        {
            if (mBlockModel == null)
            {
                // The block is created once and kept, and later calls reuse it.
                ResLoader loader = SimpleSingleton<ResManager>.Instance.Load(BLOCK_MODEL, false);
                mBlockModel = UnityEngine.Object.Instantiate(loader.mMainAsset) as GameObject;
            }
            GameObject go = UICanvasManager.Instance.Canvas2;
            // Without Canvas2 the block is created but neither placed nor shown.
            if (null == go)
            {
                return;
            }
            RectTransform tran = mBlockModel.transform as RectTransform;
            tran.SetUILocation(go.transform, 0, 0);
            // As the last sibling, the block draws above every other child of Canvas2.
            tran.SetAsLastSibling();
            mBlockModel.SetActive2(true);
        }

        public static void RemoveBlock()
        {
            if (mBlockModel != null)
            {
                mBlockModel.SetActive2(false);
            }
        }
        public static bool HasBlock()
        {
            // activeInHierarchy is false when any parent is inactive, so a block under a hidden
            // canvas counts as absent.
            if (mBlockModel != null && mBlockModel.activeInHierarchy)
            {
                return true;
            }
            return false;
        }
        public bool IsActive()
        {
            if (mContent != null)
            {
                // Like HasBlock, this reports false while any parent of the overlay is inactive,
                // even if the overlay itself is active.
                return mContent.activeInHierarchy;
            }
            return false;
        }
        #endregion
        #region SortingOrder&&GraphicRaycaster

        /// <summary>
        /// 设置指引图层在所有UI前面
        /// </summary>
        private void SetUISenderOrder()
        {
            mCanvas = mContent.GetComponent<Canvas>();
            if (null == mCanvas)
            {
                // With no Canvas on the root nothing changes, and the raycaster step below is
                // skipped as well.
                return;
            }
            mCanvas.overrideSorting = true;
            mCanvas.sortingOrder = 0;
            Canvas[] canvases = mContent.GetComponentsInChildren<Canvas>();
            foreach (var c in canvases)
            {
                if (c.gameObject != mContent)
                {
                    c.overrideSorting = true;
                    // Nested canvases get order 5 against the root's 0, so they draw above the
                    // root's own graphics.
                    c.sortingOrder = mCanvas.sortingOrder + 5;
                }
            }
            GraphicRaycaster raycaster = mContent.GetComponent<GraphicRaycaster>();
            if (null == raycaster)
            {
                // A GraphicRaycaster is added if missing so that the overlay's graphics receive
                // pointer events.
                raycaster = mContent.AddComponent<GraphicRaycaster>();
            }
        }
        private void CalculateCanvasGap(GameObject target)
        {
            mGapVec = Vector3.zero;
            Transform bottom = UICanvasManager.Instance.Canvas.transform;
            Transform simpleLogo = UICanvasManager.Instance.Canvas2 != null ? UICanvasManager.Instance.Canvas2.transform : null;
            // The target's top-level transform decides which UI canvas it belongs to, and only
            // Canvas and Canvas2 are recognised.
            Transform tempRoot = target.transform.root;
            Transform curGuideCanvas = null;
            if (tempRoot == bottom && null != bottom)
            {
                curGuideCanvas = bottom.transform;
            }
            else if (tempRoot == simpleLogo && null != simpleLogo)
            {
                curGuideCanvas = simpleLogo.transform;
            }
            // Example: a guide canvas at (0,0,100) and a target canvas at (0,0,0) give a gap of
            // (0,0,100). A target under neither canvas keeps the gap at zero.
            if (curGuideCanvas != null && mParentCanvas != null)
            {
                Vector3 posGuide = mParentCanvas.position;
                Vector3 posUI = curGuideCanvas.position;
                mGapVec = posGuide - posUI;
            }
        }
        #endregion
    }
}
