/*
 * Full-screen map view. Each time it is shown, it fits the map sprite into the map area, writes
 * the resulting size, corner and offset values into MapConfigData statics, and places the map and
 * its close button according to system setting 4. A click on the map turns the press into a world
 * position and sends it as an in-fight chat ping; the close button and touch area just close.
 * Either way the mini-map panel is reactivated and the big map's battle handlers removed before
 * hiding. AddPoint parents markers under MapArea/Points.
 */
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine;
using proto;

namespace DRALEBEX
{
    public class PanelBigMapView : BasePanelAdapter
    {
        private Transform miniMapPointsArea;
        private Image bigMapBgImg;
        private Image bigMapResImg;
        private GameObject mTouchArea;
        private GameObject mSmallBtn;
        private RectTransform mSmallBtnRect;
        private Image mBg;
        private bool isRight;

        private bool mIsDisposed;

        //地图比例倍数
        private const float SCALE_EXT = 1f;

        public PanelBigMapView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.MINI_BIG_MAP_PATH);
        }

        public override void Init()
        {
            bigMapBgImg = GetChildUIScript<Image>("MapArea");
            bigMapResImg = GetChildUIScript<Image>("MapArea/MiniMapImg");
            bigMapResImg.color = Color.white;
            miniMapPointsArea = FindChild("MapArea/Points");
            mTouchArea = FindChild("TouchArea").gameObject;
            mSmallBtn = FindChild("MapArea/MiniMapImg/SmallBtn").gameObject;
            mSmallBtnRect = mSmallBtn.transform as RectTransform;
            mBg = GetChildUIScript<Image>("MapArea/Image");
        }

        /// <summary>
        /// Scales the sprite evenly by the smaller fit ratio so it fits the background rect.
        /// Example: background 800x800 and sprite 1024x512 give ratios 0.78125 and 1.5625, so
        /// 800x400; corners (-400, -200) and (400, 200); offset (0, 200). Does nothing without a
        /// sprite; overrideSprite falls back to sprite in UGUI, so the call from LoadMapRes sees
        /// the newly loaded one.
        /// </summary>
        public void InitSize()
        {
            Sprite sprite = bigMapResImg.overrideSprite;
            if (sprite == null)
                return;

            MapConfigData.miniMapBgSize = bigMapBgImg.rectTransform.rect.size;
            float spriteW = sprite.rect.width;
            float spriteH = sprite.rect.height;

            
            float scaleX = MapConfigData.miniMapBgSize.x / spriteW;
            float scaleY = MapConfigData.miniMapBgSize.y / spriteH;
            float realScale = Mathf.Min(scaleX , scaleY);

            Vector2 sizeDelta = new Vector2(spriteW * realScale, spriteH * realScale) * SCALE_EXT;
            bigMapResImg.rectTransform.sizeDelta = sizeDelta;
            // Only the height of the background image follows the fitted map; its width is kept.
            mBg.rectTransform.sizeDelta = new Vector2(mBg.rectTransform.sizeDelta.x, sizeDelta.y);

            //定位置
            MapConfigData.miniMapMovePos[0] = new Vector3(-sizeDelta.x / 2f, -sizeDelta.y/ 2f, 0f);
            MapConfigData.miniMapMovePos[1] = new Vector3(sizeDelta.x / 2f, sizeDelta.y / 2f, 0f);

            MapConfigData.offset = new Vector3(0f, (MapConfigData.miniMapBgSize.y - sizeDelta.y) / 2f, 0f);
            bigMapResImg.rectTransform.anchoredPosition = MapConfigData.offset;

            // A mirrored camera flips the image on both axes, a half turn, so the map matches the
            // flipped view.
            if (GameConfig.MirroredCamera)
            {
                bigMapResImg.transform.localScale = new Vector3(-1f, -1f, 1f);
            }
            else
            {
                bigMapResImg.transform.localScale = Vector3.one;
            }
        }

        public override void InitEvent()
        {
            UGUIClickHandler.Get(mSmallBtn).onPointerClick += ClosePanel;
            UGUIClickHandler.Get(mTouchArea).onPointerClick += ClosePanel;
            UGUIClickHandler.Get(bigMapBgImg.gameObject).onPointerClick += OnMapClick;
        }

        //点击地图发送位置
        private bool OnMapClick(GameObject obj, PointerEventData data)
        {
            Vector2 pos;
            RectTransform rect = bigMapBgImg.rectTransform;

            // The local point is relative to the map area's pivot, which is its top-right corner
            // in the right-docked layout; the fixed shift is applied before converting to world
            // space.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(rect, data.pressPosition, data.pressEventCamera, out pos);
            if (isRight)
            {
                pos.x = pos.x + 400;
                pos.y = pos.y + 398;
            }
            Vector3 realpos = MapConfigData.GetMapPosByUIPos(pos);
            // Height is zeroed because only x and z go into the ping message.
            realpos.y = 0;
            SimpleSingleton<ChatModel>.Instance.ReqSendMsgInFight(30, (uint)BattleMsgTipsTypeMap._Map, string.Empty, false, realpos.x, realpos.z);
            OpenMiniMap();
            
            HidePanel(true);
            return true;
        }

        private bool ClosePanel(GameObject obj, PointerEventData data)
        {
            OpenMiniMap();
            HidePanel(true);
            return true;
        }

        /// <summary>
        /// Reactivates and refits the mini map, and removes the big map's battle handlers; the next
        /// open registers them again after its deferred init.
        /// </summary>
        private void OpenMiniMap()
        {
            PanelMiniMapView panel = UIPanelManager.GetPanel("PanelMiniMapView") as PanelMiniMapView;
            if (panel != null)
            {
                panel.GetGameObject().SetActive2(true);
                panel.InitSize();
            }

            UILogicController uiLogic = GameLogic.Instance.mUILogic;
            if (uiLogic != null && uiLogic.mBigMap != null)
            {
                uiLogic.mBigMap.RemoveEvents();  //客户端让清除，否则再打开这里还得添加一次事件      
            }
        }

        /// <summary>
        /// InitSize runs first with whatever sprite is present and again inside LoadMapRes after a
        /// new sprite loads; SetMapPos sets isRight, which OnMapClick reads.
        /// </summary>
        public override void OnShow()
        {
            InitSize();
            InitBtnPos();
            LoadMapRes();
            SetMapPos();
        }
        private void SetMapPos()
        {
            // Setting 4 with value 1 docks the map at the top-right corner with its pivot there,
            // moved left by IphonexOffsetX when IsIphonex; otherwise it is anchored top-left with
            // a centred pivot at (400, -400).
            PbSetting set = SystemSetModel.ins().getSystemSetInfoByID(4);
            if (set != null && set.value == 1)
            {
                isRight = true;

                bigMapBgImg.rectTransform.anchorMax = Vector2.one;
                bigMapBgImg.rectTransform.anchorMin = Vector2.one;
                bigMapBgImg.rectTransform.pivot = Vector2.one;
                Vector2 pos = Vector2.zero;


                if (GameConfig.IsIphonex)
                {
                    pos = -GameConfig.IphonexOffsetX * Vector2.right;
                }
                bigMapBgImg.rectTransform.SetAnchoredPos(pos);
            }
            else
            {
                isRight = false;
                bigMapBgImg.rectTransform.anchorMax = new Vector2(0, 1);
                bigMapBgImg.rectTransform.anchorMin = new Vector2(0, 1);
                bigMapBgImg.rectTransform.pivot = Vector2.one * 0.5f;

                Vector2 pos = new Vector2(400f, -400f);
                if (GameConfig.IsIphonex)
                {
                    pos = new Vector2(400f + GameConfig.IphonexOffsetX, -400f);
                }

                bigMapBgImg.rectTransform.SetAnchoredPos(pos);
            }
        }

        private void InitBtnPos()
        {
            // Same setting: in the right-docked layout the close button sits at the bottom-left
            // corner, otherwise at the bottom-right.
            PbSetting set = SystemSetModel.ins().getSystemSetInfoByID(4);
            if (set != null && set.value == 1)
            {
                Vector2 min_max = Vector2.zero;
                mSmallBtnRect.anchorMax = min_max;
                mSmallBtnRect.anchorMin = min_max;
                mSmallBtn.transform.SetAnchoridPosition(new Vector3(36f, 40f, 0f));
            }
            else
            {
                Vector2 min_max = new Vector2(1, 0);
                mSmallBtnRect.anchorMax = min_max;
                mSmallBtnRect.anchorMin = min_max;
                mSmallBtn.transform.SetAnchoridPosition(new Vector3(-40f, 40f, 0f));
            }
        }

        private void LoadMapRes()
        {
            // With no map name, or a load without a main asset, the current sprite and sizes stay
            // as they were.
            string mapName = SimpleSingleton<DataManager>.Instance.GlobalData.MapName;
            if (string.IsNullOrEmpty(mapName))
                return;

            ResLoader loader = SimpleSingleton<ResManager>.Instance.Load("UI/MiniMap/" + mapName, false);
            if (loader.mMainAsset != null)
            {
                bigMapResImg.sprite = loader.LoadAll().GetResFromVec<Sprite>(mapName);
                InitSize();
            }
        }
       
        /// <summary>
        /// Markers without content are ignored; otherwise the marker is parented under the points
        /// area and scaled by 2, and UpdatePos runs after parenting so its position is in that
        /// area's space.
        /// </summary>
        public void AddPoint(MiniMapBasePoint point)
        {
            if (point.Content != null)
            {
                Transform transRoot = point.Content.transform;
                transRoot.SetParent(miniMapPointsArea);
                transRoot.localScale = new Vector3(2, 2, 2);

                point.UpdatePos();
            }
        }

        #region dispose

        /// <summary>
        /// Guarded by mIsDisposed, so a second call does nothing; each reference is replaced by
        /// what TryDispose returns.
        /// </summary>
        public override void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;

            base.Dispose();

            miniMapPointsArea = miniMapPointsArea.TryDispose();
            bigMapBgImg = bigMapBgImg.TryDispose();
            bigMapResImg = bigMapResImg.TryDispose();
            mBg = mBg.TryDispose();
            mSmallBtn = mSmallBtn.TryDispose();
            mTouchArea = mTouchArea.TryDispose();
        }

        #endregion
    }
}
