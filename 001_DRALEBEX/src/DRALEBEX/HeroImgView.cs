/*
 * Shows a 3D hero model inside a UI RawImage by rendering a camera into a RenderTexture. Awake
 * wires one new texture to both the camera and the image, so m_Cam and m_Img must be set in the
 * inspector before it runs. SetHeroID or SetHeroSkinID resolve a hero and skin and ask
 * UIGlobalFunction to load the model; the load callback moves the model onto the 3DUI layer and
 * hands it to SetLocation with m_TranRoot, and the show callback sets mCanRotateMode.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class HeroImgView : MonoBehaviour
    {
        #region 渲染相关字段
        [SerializeField]
        private Camera m_Cam;
        [SerializeField]
        private Transform m_TranRoot;
        [SerializeField]
        private RawImage m_Img;
        [SerializeField]
        private RenderTexture mSourTex;
        /// <summary>
        /// Texture width, height and depth-buffer bits, cast to int in Awake.
        /// </summary>
        [SerializeField]
        private Vector3 m_Size = new Vector3(800, 900, 24);
        #endregion
        
        private GameObject mHeroMode;
        private GameObject m_ObjHero;
        private bool mCanRotateMode;
        private Vector3 mHeroModeOriginalPos;
        
        private void Awake()
        {
            // A new texture is made per instance, so each view renders its own image.
            mSourTex = new RenderTexture((int)m_Size.x, (int)m_Size.y, (int)m_Size.z);
            m_Cam.targetTexture =  mSourTex;
            m_Img.texture = mSourTex;
        }

        private void OnDestroy()
        {
            m_Cam.TryDispose();
            m_TranRoot.TryDispose();
            m_Img.TryDispose();
            mHeroMode.TryDispose();
            m_ObjHero.TryDispose();
            mSourTex.TryDispose();
            m_Cam = null;
            m_TranRoot = null;
            m_Img = null;
            mHeroMode = null;
            m_ObjHero = null;
            mSourTex = null;
        }

        
        /// <summary>
        /// Returns without loading for a hero id missing from the hero table; otherwise asks
        /// UIGlobalFunction to show the model with both callbacks attached.
        /// </summary>
        void SetHeroMode(int pHeroId, int pSkinId)
        {
            TBL.X_Hero.Data.Values _heroData;
            
            if (!TBL.X_Hero.Data.map.TryGetValue(pHeroId, out _heroData))
            {
                return;
            }
            
            if (pSkinId == 0)   //为0时,使用英雄已经穿戴的皮肤id
            {
                pSkinId = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetHeroGettedOnSkinIdByHeroId(pHeroId);
            }
            
            var heroParam = new ModeShowController.ShowHeroParam();
            heroParam.data = _heroData;
            heroParam.skinId = pSkinId;
            heroParam.fristActionType = 3;
            heroParam.showPos = 2;
            heroParam.playOtherAnimaiton = true;
            heroParam.callBack = HeroModeShowCallBack;
            heroParam.LoadResOverCallBack = LoadHeroModeCallBack;
            UIGlobalFunction.Instance.ShowHeroMode(heroParam);
        }

        /// <summary>
        /// 英雄模型显示完成后，开放滑动查看，屏蔽首次显示时播放动画过程
        /// </summary>
        void HeroModeShowCallBack()
        {
            mCanRotateMode = true;
        }

        /// <summary>
        /// 英雄模型实例化完成回调
        /// </summary>
        void LoadHeroModeCallBack(GameObject obj)
        {
            mHeroMode = obj;
            
            if (null == mHeroMode)
            {
                return;
            }

            // Recorded before SetLocation so the value is the position the model was loaded with.
            mHeroModeOriginalPos = mHeroMode.transform.localPosition;

            // The layer is set on the root and on every descendant, inactive ones included, since
            // Unity layers are not inherited by children.
            int HeroLayer = LayerMask.NameToLayer("3DUI");
            mHeroMode.layer = HeroLayer;
            var TransList = mHeroMode.GetComponentsInChildren<Transform>(true);
            for (int i = 0; i < TransList.Length; i++)
            {
                TransList[i].gameObject.layer = HeroLayer;
            }
            
            mHeroMode.transform.SetLocation(m_TranRoot);
        }

        /// <summary>
        /// Uses the first skin id the lookup returns; a null or empty result loads nothing.
        /// </summary>
        public void SetHeroID(int pHeroId)
        {
            var heroSkinIds = UIGlobalFunction.Instance.GetHeroSkinIdsOnSelect(pHeroId, false, false, true);

            if (null == heroSkinIds || heroSkinIds.Count == 0)
            {
                return;
            }

            int _skinId = heroSkinIds[0];

            SetHeroMode(pHeroId,_skinId);
        }

        /// <summary>
        /// Looks up the skin to find its hero; an unknown skin id loads nothing.
        /// </summary>
        public void SetHeroSkinID(int pHeroSkinId)
        {
            TBL.X_Skin.Data.Values X_SkinData;
            
            if (!TBL.X_Skin.Data.map.TryGetValue(pHeroSkinId, out X_SkinData))
            {
                return;
            }
            SetHeroMode(X_SkinData.heroId, pHeroSkinId);
        }
    }
}
