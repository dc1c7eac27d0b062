/*
 * Shows a rank share card filled from show parameters in a fixed order: string id, division icon
 * name, rank info, rank table row and the level's star count. It also shows the local player's
 * head icon and name. Stars are either a single on/off star or several spread along an arc. The
 * save and share buttons run a coroutine that captures a fixed screen region and hands the
 * resulting file path to the SDK to save or share.
 */
using proto;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelCompetiveResultShare : BasePanelAdapter
    {
        private Image mImgCompetiveLogo;
        private GameObject mSaveToPhotos;
        private GameObject mShareToFb;
        private GameObject mClose;
        private Text mTextSave;
        private Text mTextShare;
        private Image mImgPlayerICon;
        private Text mTextName;
        private Text mTextDes;
        private Text mLeftText;
        private MultplyItem mStarCreator;
        private GameObject mStarItem;
        private PbRoleRankInfo rankInfo;
        private TBL.X_Rank.Data.Values mRankData;
        /// <summary>
        /// Star count for the current level; 0 selects the single-star layout.
        /// </summary>
        private int mCurLevelTotalStarCount;

        public PanelCompetiveResultShare()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SHARE_COMPETIVE_PATH);
        }

        public override void Init()
        {
            mSaveToPhotos = FindChildObj("BtnSave");
            mShareToFb = FindChildObj("BtnGet");
            mClose = FindChildObj("BtnBack");
            mTextSave = mSaveToPhotos.GetChildUIScript<Text>("Text");
            mTextShare = mShareToFb.GetChildUIScript<Text>("Text");
            mImgCompetiveLogo = this.GetChildUIScript<Image>("ImgCenterICon/ImgCenterBg/Image");
            mTextDes = this.GetChildUIScript<Text>("ImgCenterICon/ImgCenterBg/Text");
            mTextName = this.GetChildUIScript<Text>("ImgCenterICon/ImgBottom/INfo/TextName");
            mImgPlayerICon = this.GetChildUIScript<Image>("ImgCenterICon/ImgBottom/INfo/Image");
            mLeftText = this.GetChildUIScript<Text>("ImgCenterICon/ImgLeftBg/Text");
            mStarCreator = this.GetChildUIScript<MultplyItem>("ImgCenterICon/ImgCenterBg/StarZone");
            mStarItem = FindChildObj("ImgCenterICon/ImgCenterBg/StarZone/Star");

            mTextSave.SetTextByUpperChar(14022);
            mTextShare.SetTextById(14023);
            mLeftText.SetTextById(14021);
        }

        /// <summary>
        /// Returns without changes when no parameters were given. Otherwise it expects five, in
        /// order: string id, icon name, rank info, rank table row and star count.
        /// </summary>
        public override void OnShow()
        {
            if (m_params == null)
                return;
            int strId = (int) m_params[0];
            string iconName = (string) m_params[1];
            DataManager dataManager = SimpleSingleton<DataManager>.Instance;
            var image_id = (int)dataManager.PlayerInfo.GetPlayerRoleDescInfo().image_id;
            mImgPlayerICon.sprite = UIGlobalFunction.Instance.GetPlayerHeadIconByItemId(image_id);
            string name = dataManager.PlayerInfo.GetPlayerName();
            mTextName.SetText(name);
            mTextDes.SetText(ExtensionMethods.GetStringById(strId));
            mImgCompetiveLogo.sprite = UIGlobalFunction.Instance.GetDivitionIcon(iconName);

            rankInfo = (PbRoleRankInfo)m_params[2];
            mRankData = (TBL.X_Rank.Data.Values)m_params[3];
            mCurLevelTotalStarCount = (int) m_params[4];
            // With no star count, one star is shown, lit when the player has any stars. Otherwise
            // the single star is hidden, and MultplyItem creates the stars, calling SetStarState
            // for each index.
            if (mCurLevelTotalStarCount == 0)
            {
                mStarItem.SetActive2(true);
                var ctrl = mStarItem.GetComponent<BtnStateController>();
                var state = rankInfo.star > 0 ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                ctrl.SetState(state);
            }
            else
            {
                mStarItem.SetActive2(false);
                if (null != mStarCreator)
                {
                    mStarCreator.SetAndExeOnInit(mCurLevelTotalStarCount, SetStarState);
                }
            }
        }

        /// <summary>
        /// Angular step between adjacent stars, in radians.
        /// </summary>
        const float STAR_DETAL_RADIAN = 0.401425723f;

        /// <summary>
        /// Skipped when the rank row is null. A star is lit when its index is below rankInfo.star.
        /// Angles are centred on zero: rad = (index - (N - 1) / 2) * step. Position uses sine for x
        /// and cosine for y at radius 190, so angle 0 is straight up. For example, with N = 3 the
        /// middle star sits at (0, 190) and the outer two mirror it.
        /// </summary>
        void SetStarState(Transform trans, int index)
        {
            if(mRankData != null)
            {
                var ctrl = trans.GetComponent<BtnStateController>();
                var state = rankInfo.star > index ? BtnStateController.E_BtnState.PRESSED : BtnStateController.E_BtnState.NORMAL;
                ctrl.SetState(state);
                float rad = -(mCurLevelTotalStarCount - 1) * STAR_DETAL_RADIAN / 2 + index * STAR_DETAL_RADIAN;
                float x = Mathf.Sin(rad) * 190;
                float y = 190 * Mathf.Cos(rad);
                trans.localPosition = new Vector3(x, y, 0);
            }
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick += OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick += OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick += OnClickClose;
        }

        bool OnClickClose(GameObject obj, PointerEventData data)
        {
            UIPanelManager.HidePanelByNameFromStack("PanelCompetiveResultShare", true);
            return true;
        }

        public override void OnBack()
        {
            base.OnBack();
        }

        /// <summary>
        /// The capture runs on GameLogic as a coroutine; saving happens in the callback once the
        /// path is known.
        /// </summary>
        private bool OnClickSave(GameObject obj, PointerEventData data)
        {
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.SaveImage(ExtensionMethods.GetStringById(64100), path);
            }, 224, 151, 1474, 830));

            return true;
        }

        private bool OnClickShare(GameObject obj, PointerEventData data)
        {
            GameLogic.Instance.StartCoroutine(CapturePictureMgr.Ins.SyncCapturePicture((path, texture) =>
            {
                SdkMgr.Ins.ShareImage(path);
            }, 224, 151, 1474, 830));

            return true;
        }

        /// <summary>
        /// Unsubscribes exactly the handlers that InitEvent added.
        /// </summary>
        public override void OnDestroy()
        {
            UGUIClickHandler.Get(mSaveToPhotos).onPointerClick -= OnClickSave;
            UGUIClickHandler.Get(mShareToFb).onPointerClick -= OnClickShare;
            UGUIClickHandler.Get(mClose).onPointerClick -= OnClickClose;
        }

        private bool mIsDisposed = false;

        /// <summary>
        /// The flag makes repeated calls return early, so the base dispose and each field release
        /// run only once. Each field is replaced by what TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }
            else
            {
                mIsDisposed = true;
            }

            base.Dispose();
            mSaveToPhotos = mSaveToPhotos.TryDispose();
            mShareToFb = mShareToFb.TryDispose();
            mImgCompetiveLogo = mImgCompetiveLogo.TryDispose();
            mTextShare = mTextShare.TryDispose();
            mTextSave = mTextSave.TryDispose();
            mTextName = mTextName.TryDispose();
            mTextDes = mTextDes.TryDispose();
            mImgPlayerICon = mImgPlayerICon.TryDispose();
            mClose = mClose.TryDispose();
            mLeftText = mLeftText.TryDispose();
        }
    }
}
