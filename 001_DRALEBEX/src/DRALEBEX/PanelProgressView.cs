/*
 * Loading screen view. OnShow resets the bar and loads one of three background textures picked at
 * random, showing an instanced copy of it. UpdateProcess and UpdateConnectServerState scale the
 * fill from a 0 to 100 value against the width captured in Init. SetUnpackSprite switches between
 * the unpack and loading backgrounds. Dispose runs once and releases the copy, the resource path
 * and the cached references.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelProgressView : BasePanelAdapter
    {
        /// <summary>
        /// Set only through ExternalLoadAction; this class only clears it in Dispose.
        /// </summary>
        private System.Action mAddLoadAction;
        
        public RectTransform progress;
        public Text progressValue;
        public Text mProgressText;
        public Text mUnpackText;
        private RawImage mLoadingBg;
        private GameObject mUnpackBg;

        private bool mDisposed = false;

        /// <summary>
        /// Static, so it is shared by every instance; it is cleared in Dispose.
        /// </summary>
        private static System.Action SetExternalMethod;

        /// <summary>
        /// Full fill size captured in Init; every bar width is scaled from its x.
        /// </summary>
        private Vector2 mProgressRectSize;
        private string mCurTexPath = string.Empty;
        /// <summary>
        /// Instanced copy shown on the background; it is destroyed before the next load and in
        /// Dispose.
        /// </summary>
        private Texture mCloneTex;
        public PanelProgressView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_PROGRESS);
        }

        public System.Action ExternalLoadAction
        {
            set
            {
                this.mAddLoadAction = value;
            }
        }
        public override void Init()
        {
            mLoadingBg = GetChildUIScript<RawImage>("LoadingBg");
            mUnpackBg = FindChildObj("UnPackBg");
            progress = GetChildUIScript<UnityEngine.RectTransform>("Slider/Fill");
            // Captured before any resize, so it holds the full width.
            mProgressRectSize = progress.sizeDelta;
            progressValue = GetChildUIScript<Text>("ProgressValue");
            mProgressText = GetChildUIScript<Text>("ProgressText");
            mUnpackText = GetChildUIScript<Text>("UnpackText");
            mUnpackText.text = X_TextLoader.GetStaticText(1);
            // The unpack text stays hidden until SetUnpackSprite(true).
            mUnpackText.gameObject.SetActive2(false);
        }
        void ClosePanel()
        {
            HidePanel(true);
        }
        public override void InitEvent()
        {

        }

        public override void OnShow()
        {
            progress.sizeDelta = new Vector2(0, mProgressRectSize.y);
            // The integer Random.Range excludes its maximum, so the index is 1, 2 or 3.
            int indexTex = Random.Range(1, 4);
            // The previous copy is destroyed and the previous path released before loading, so
            // each show holds one texture.
            if (mCloneTex != null)
            {
                mLoadingBg.texture = null;
                MonoBehaviour.Destroy(mCloneTex);
                mCloneTex = null;
            }
            if (!string.IsNullOrEmpty(mCurTexPath))
            {
                SimpleSingleton<ResManager>.Instance.RemoveRes(mCurTexPath);
            }
            mCurTexPath = UIPanelPrefabPathConfig.UI_LOAD_RAW_IMG + indexTex;
            ResLoader resTexRes = SimpleSingleton<ResManager>.Instance.Load(mCurTexPath, false);
            if (resTexRes != null && resTexRes.mMainAsset != null)
            {
                Texture clone = MonoBehaviour.Instantiate(resTexRes.mMainAsset) as Texture;
                mLoadingBg.texture = clone;
                mCloneTex = clone;
            }
        }
        /// <summary>
        /// 是否显示解压状态
        /// </summary>
        /// <param name="isShow"></param>
        public void SetUnpackSprite(bool isShow)
        {
            // Unpack mode shows the unpack text and background and hides the loading background;
            // false reverses all three.
            mUnpackText.gameObject.SetActive2(isShow);
            mLoadingBg.gameObject.SetActive2(!isShow);
            mUnpackBg.SetActive2(isShow);
        }
        /// <summary>
        /// 更新下载进度
        /// </summary>
        /// <param name="process"></param>
        public void UpdateProcess(float process)
        {
            float percent = process / 100f;
            float width = mProgressRectSize.x * percent;
            // Example: a value of 50 with a full width of 400 gives 200 + 1 = 201; a value of 0
            // gives a width of 1.
            progress.sizeDelta = new Vector2(width + 1, mProgressRectSize.y);
            string content = X_TextLoader.GetStaticText(3);
            if (content.Filled())
            {
                // The integer part is inserted, so 57.8 shows as 57.
                content = string.Format(content, ((int)process).ToString());
            }
            progressValue.SetText(content);
        }
        public void UpdateConnectServerState(float process)
        {
            float percent = process / 100f;
            float width = mProgressRectSize.x * percent;
            progress.sizeDelta = new Vector2(width + 1, mProgressRectSize.y);
            // Same bar math as UpdateProcess, but it sets the unpack text instead of the
            // percentage.
            mUnpackText.text = 6009.GetStringById();
        }
        public void RefreshProgressText(string str)
        {
            mProgressText.text = str;
        }

        public override void OnHide()
        {

        }
        public override void OnDestroy()
        {
        }
        public override void Dispose()
        {

            if (!mDisposed)
            {
                mDisposed = true;
            }
            else
            {
                return;
            }
            base.Dispose();
            // Unity's bool conversion skips this step when the image is missing or destroyed.
            if (mLoadingBg)
            {
                mLoadingBg.texture = null;
                SimpleSingleton<ResManager>.Instance.RemoveRes(mCurTexPath);
            }
            if (mCloneTex != null)
            {
                MonoBehaviour.Destroy(mCloneTex);
                mCloneTex = null;
            }
            mCurTexPath = string.Empty;
            UnloadPanelImg();
            mAddLoadAction = mAddLoadAction.TryDispose();
            progress = progress.TryDispose();
            progressValue = progressValue.TryDispose();
            mProgressText = mProgressText.TryDispose();
            mUnpackText = mUnpackText.TryDispose();
            SetExternalMethod = SetExternalMethod.TryDispose();
        }

    }
}
