/*
 * Controls the visuals of one capture point. ShowEffect is the per-update entry: from the
 * occupying team and a ratio and progress in percent, it tints the common effect white when
 * unowned, blue when held by the local player's team and red otherwise, shows the matching ratio
 * mesh, and moves a pooled UI slider to the point's screen position. The tint switch runs only
 * when the state changes, tracked in CurShowEffectType. ReStart fetches or reshows the slider;
 * Dispose, also reached from OnDestroy, releases the parts once and returns the slider to the
 * pool.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace DRALEBEX
{
    public class OccupyPointLogic : MonoBehaviour,IDisposable
    {
        /// <summary>
        /// Base for ID: Index 3 gives target id 2000003.
        /// </summary>
        public const int INST_ID = 2000000;
        public int Index;


        private OccupyPointSignLogic mSignLogic;
        public GameObject mCommonEffect;
        private MeshRenderer mCommonEffectRender;
        /// <summary>
        /// 发金币特效
        /// </summary>
        public GameObject CarBronEffect;

        public CirculusMesh OccupyRatioMeshG;
        public CirculusMesh OccupyRatioMeshR;
        public Transform RatioPointEffectG;
        public Transform RatioPointEffectR;
        /// <summary>
        /// 特效状态
        /// </summary>
        [HideInInspector]
        public E_PointEffectType CurShowEffectType = E_PointEffectType.WHITE;
        /// <summary>
        /// 蓝色
        /// </summary>
        Color blurColor = new Color(0, 107.0f/255.0f, 1, 1);
        /// <summary>
        /// 红色
        /// </summary>
        Color redColor = new Color(1, 79.0f/ 255.0f, 0.0f, 1);
        /// <summary>
        /// Guards Dispose so its body runs once, though both callers and OnDestroy may invoke it.
        /// </summary>
        private bool mDispose;

        /// <summary>
        /// 技能目标编号
        /// </summary>
        public int ID
        {
            get
            {
                return INST_ID + Index;
            }
        }

        public enum E_PointEffectType
        {
            None,
            WHITE,
            RED,
            BLUE,
        }

        Slider mProgressBar;
        /// <summary>
        /// Last screen position the slider was placed at, compared in ResetProgressBarPos to skip
        /// tiny moves.
        /// </summary>
        Vector3 mLastPosition = Vector3.zero;
        

        void Start()
        {
            // The coin effect starts hidden, and the common effect starts white with no ratio mesh
            // shown.
            CarBronEffect.SetActive2( false);
             if(mCommonEffect !=null)
            {
                mCommonEffectRender = mCommonEffect.GetComponentInChildren<MeshRenderer>();
            }
            if (mCommonEffectRender != null)
            {
                mCommonEffectRender.ChangeColor("_TintColor", Color.white);
            }
            HideRatioMesh();
        }

        public void ShowCarEffect()
        {
            CarBronEffect.SetActive2(true) ;
        }

        public void HideCarEffect()
        {
            CarBronEffect.SetActive2(false);
        }

        public void HideAllEffect()
        {
            mCommonEffect.SetActive2( false);
            // None differs from every type GetShowType returns, so the next ShowEffect reapplies a
            // tint even if the state is unchanged.
            CurShowEffectType = E_PointEffectType.None;
            if(mSignLogic != null)
            {
                mSignLogic.HideAll();
            }
            HideRatioMesh();
            if (mProgressBar != null)
            {
                mProgressBar.gameObject.SetActive2(false);
            }
        }

        /// <summary>
        /// 重新启用控制点
        /// </summary>
        public void ReStart()
        {
            // mCommonEffect is reactivated only when its child MeshRenderer was found in Start.
            if (mCommonEffectRender != null)
            {
                mCommonEffect.SetActive2(true);
                mCommonEffectRender.ChangeColor("_TintColor", Color.white);
            }
            if (mProgressBar == null)
            {
                // The slider comes from VMCache's pool and is parented under the life-bar root; as
                // the first sibling it is drawn behind the other bars there.
                GameObject tObject = VMCache.Instance.GetFromPool("UI/Common/Prefab/OccupyPointProgress");
                if (tObject != null)
                {
                    tObject.transform.SetParent(Uimanager.Ins.lifeBarParent);
                    tObject.transform.localScale = Vector3.one;
                    tObject.transform.localPosition = Vector3.zero;
                    tObject.transform.SetAsFirstSibling();
                    tObject.SetActive2(true);
                    mProgressBar = tObject.GetComponent<Slider>();
                   
                }
            }
            else
            {
                mProgressBar.gameObject.SetActive2(true) ;
            }

        }
        void ShowProgress(float progress)
        {
            if (mProgressBar != null)
            {
                if(mProgressBar.value !=progress )
                    mProgressBar.value = progress;
                // The slider is repositioned on every call, since the point or camera may have
                // moved even when the value did not.
                ResetProgressBarPos();
            }
        }

        void ResetProgressBarPos()
        {
            if (mProgressBar == null)
            {
                return;
            }
            Camera cameraCanvas = UICanvasManager.Instance.CameraCanvas;
            if (cameraCanvas == null)
            {
                return;
            }
            Camera mainCamera = VCameraCtrl.GameCamera;
            if (mainCamera == null)
            {
                return;
            }

            // The point is projected to screen through the game camera and back into world space
            // through the canvas camera, with z flattened to 0. The squared-distance test against
            // 0.0001 skips moves smaller than 0.01 pixels.
            Vector3 screenPos = mainCamera.WorldToScreenPoint(transform.position);
            if (Vector3.SqrMagnitude(mLastPosition - screenPos) > 0.0001f)
            {
                mLastPosition = screenPos;
                screenPos = cameraCanvas.ScreenToWorldPoint(screenPos);
                screenPos.z = 0;
                mProgressBar.transform.position = screenPos;
            }
        }

        private E_PointEffectType GetShowType(int occupyTeamID, int selfTeamID)
        {
            E_PointEffectType pointType = E_PointEffectType.WHITE;
            // TeamNone means unowned, giving WHITE; otherwise the local team decides BLUE versus
            // RED.
            if (occupyTeamID != (int)TeamType.TeamNone)
            {
                pointType = selfTeamID == occupyTeamID ? E_PointEffectType.BLUE : E_PointEffectType.RED;
            }
            return pointType;
        }

        public void ShowEffect(int occupyTeamID, float ratio,float progress)
        {
            // Requires VMCache to hold a player; its team is the local team for colours and bar
            // direction.
            int selfTeamID = (int)VMCache.Instance.GetPlayer().Model.TeamId;
            E_PointEffectType effectType = GetShowType(occupyTeamID, selfTeamID);
            if (effectType != this.CurShowEffectType)
            {
                // Each case hides the mesh pair not used by the new state; the pair that is used
                // is shown by the ratio calls below on every update.
                switch (effectType)
                {
                    case E_PointEffectType.WHITE:
                        ShowWhiteEffect();
                        this.HideRatioMesh();
                        break;
                    case E_PointEffectType.RED:
                        this.ShowRedEffect();
                        this.HideBlueMesh();
                        break;
                    case E_PointEffectType.BLUE:
                        this.ShowBlueEffect();
                        this.HideRedMesh();
                        break;
                    
                }

                this.CurShowEffectType = effectType;

            }
            // Progress arrives as a percent. For 30, TeamA's bar shows 0.3 and any other team's
            // shows 0.7, so each side fills the bar from its own end.
            if (selfTeamID == (int)TeamType.TeamA)
            {
                this.ShowProgress(progress * 0.01f);
            }
            else
            {
                this.ShowProgress(1 - progress * 0.01f);
            }
            // The blue state uses the G mesh pair and the red state the R pair; white shows
            // neither. Ratio 45 becomes 0.45.
            if (this.CurShowEffectType == E_PointEffectType.BLUE)
            {
                this.ShowGreenRatioMesh(ratio * 0.01f);
            }
            else if (this.CurShowEffectType == E_PointEffectType.RED)
            {
                this.ShowRedRatioMesh(ratio * 0.01f);
            }
            if(mSignLogic != null)
            {
                mSignLogic.UpdateSelf();
            }
        }

        private void ShowWhiteEffect()
        {
            if (mCommonEffectRender != null)
            {
                mCommonEffectRender.ChangeColor("_TintColor", Color.white);
            }
            this.HideRatioMesh();
        }


        /// <summary>
        ///隐藏Mesh
        /// </summary>
        public void HideRatioMesh()
        {
            // Hides both ratio meshes and both marker effects, as used for a neutral or hidden
            // point.
            this.OccupyRatioMeshG.gameObject.SetActive2(false);
            this.OccupyRatioMeshR.gameObject.SetActive2(false);
            this.RatioPointEffectG.gameObject.SetActive2(false);
            this.RatioPointEffectR.gameObject.SetActive2(false);
        }
        /// <summary>
        ///隐藏红色Mesh
        /// </summary>
        private void HideRedMesh()
        {
            this.OccupyRatioMeshR.gameObject.SetActive2(false);
            this.RatioPointEffectR.gameObject.SetActive2(false);

        }

        /// <summary>
        ///隐藏蓝色Mesh
        /// </summary>
        private void HideBlueMesh()
        {
            this.RatioPointEffectG.gameObject.SetActive2(false);
            this.OccupyRatioMeshG.gameObject.SetActive2(false);
        }
        /// <summary>
        /// 显示绿色Mesh
        /// </summary>
        public void ShowGreenRatioMesh(float ratio)
        {
            this.OccupyRatioMeshG.gameObject.SetActive2(true);
            this.RatioPointEffectG.gameObject.SetActive2(true);
            // The meshes are activated before SetValue receives the ratio and its marker
            // transform.
            this.OccupyRatioMeshG.SetValue(ratio, RatioPointEffectG);
        }

        /// <summary>
        /// 显示红色Mesh
        /// </summary>
        public void ShowRedRatioMesh(float ratio)
        {
            this.OccupyRatioMeshR.gameObject.SetActive2(true);
            this.RatioPointEffectR.gameObject.SetActive2(true);
            this.OccupyRatioMeshR.SetValue(ratio, RatioPointEffectR);
        }

        private void ShowRedEffect()
        {
            if (mCommonEffectRender != null)
            {
                // Same property that Start, ReStart and ShowWhiteEffect set to white.
                mCommonEffectRender.ChangeColor("_TintColor", redColor);
            }
        }

        private void ShowBlueEffect()
        {
            if (mCommonEffectRender != null)
            {
                mCommonEffectRender.ChangeColor("_TintColor", blurColor);
            }
        }

        public void Dispose()
        {
            if(!mDispose)
            {
                mDispose = true;
                CurShowEffectType = E_PointEffectType.None;

                CarBronEffect =CarBronEffect.TryDispose();

                OccupyRatioMeshG = OccupyRatioMeshG.TryDispose();
                OccupyRatioMeshR = OccupyRatioMeshR.TryDispose();

                RatioPointEffectG = RatioPointEffectG.TryDispose();
                RatioPointEffectR = RatioPointEffectR.TryDispose();


                mCommonEffectRender = mCommonEffectRender.TryDispose();
                mCommonEffect = mCommonEffect.TryDispose();
                mSignLogic = mSignLogic.TryDispose();

                // The slider belongs to the shared pool, so it is hidden and handed back instead
                // of being destroyed with this point.
                if (mProgressBar != null)
                {
                    mProgressBar.gameObject.SetActive2(false);
                    VMCache.Instance.PutToPool(mProgressBar.gameObject);
                    mProgressBar = null;
                }
            }
        }

        private void OnDestroy()
        {
            // Destroying the GameObject releases the same resources as an explicit Dispose;
            // mDispose keeps a second run from repeating the work.
            Dispose();
        }
    }
}
