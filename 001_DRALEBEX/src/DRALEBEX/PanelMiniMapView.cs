/*
 * Drives the in-match mini-map panel. Init finds the UI children and works out the map area's
 * screen-relative centre and the camera frame's half size. InitSize fits the map sprite inside the
 * background and publishes the fitted size and corner bounds through MapConfigData and GlobalData;
 * OnShow reruns it and loads the scene's map sprite once. Pressing or dragging on the map turns
 * the pointer into a world position, points the player camera there and moves a clamped frame over
 * the map, and releasing hands the camera back to the player. OnPlayerDead and OnPlayerRevive
 * detach and reattach that release handling, and Dispose removes handlers before releasing the
 * cached references.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace DRALEBEX
{
    public class PanelMiniMapView : BasePanelAdapter
    {
        /// <summary>
        /// Multiplier applied after the fit in InitSize; at 1 the fitted size is left unchanged.
        /// </summary>
        private const float SCALE_EXT = 1f;//地图被放大1倍

        private Transform miniMapPointsArea = null; //所有地图标记的父级
        private Image miniMapBgImg = null;//迷你地图的背景（裁剪出现在迷你地图区域的一个最大禁忌）
        private Image miniMapResImg = null;//迷你地图（场景地图）
        /// <summary>
        /// Set by the first OnShow before LoadMapRes runs, so the sprite load is attempted once per
        /// panel even when the map name is empty or the asset is missing.
        /// </summary>
        private bool resLoaded = false;

        private GameObject ArrowLine;
        private GameObject Arrow;
        private GameObject Line;

        private GameObject MyteamList;
        private GameObject OtherTeamList;
        private GridLayoutGroup mOtherTeamGrid;

        private GameObject BigMapBtn;

        private GameObject mCameraAreaImg;
        /// <summary>
        /// Centre of the map area from GetMapAreaPos; MoveCameraArea reuses its x and y as clamp
        /// extents.
        /// </summary>
        private Vector3 MapAreaPos; 
        /// <summary>
        /// Half the camera frame's size from SetHalfValue, subtracted in MoveCameraArea so the
        /// frame's edges, not only its centre, stay in range.
        /// </summary>
        private float mHalfWidth;
        private float mHalfHeight;
        /// <summary>
        /// Created lazily by MoveCameraToTarget and reused for every later move until Dispose.
        /// </summary>
        private GameObject mCameraMoveObj;

        public Canvas mPanelCanvas;

        public PanelMiniMapView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.MINI_MAP_PANEl_PATH);
        }

        public override void Init()
        {
            miniMapBgImg = GetChildUIScript<Image>("MapArea");
            miniMapResImg = GetChildUIScript<Image>("MapArea/MiniMapImg");
            this.mCameraAreaImg = FindChildObj("MapArea/MapAreaBorder");

            // Forces an untinted colour so the map sprite is drawn as is.
            miniMapResImg.color = Color.white;

            this.mPanelCanvas = m_go.GetComponent<Canvas>();

            miniMapPointsArea = this.FindChild("MapArea/Points");

            this.ArrowLine = this.FindChildObj("MapArea/Points/ArrowLine");
            this.Arrow = this.FindChildObj("MapArea/Points/ArrowLine/Arrow");
            this.Line = this.FindChildObj("MapArea/Points/ArrowLine/Line");

            this.MyteamList = this.FindChildObj("HeadArea/TeamateList");
            this.OtherTeamList = this.FindChildObj("HeadArea/EnemyList");
            this.mOtherTeamGrid = this.GetChildUIScript<GridLayoutGroup>("HeadArea/EnemyList");

            this.BigMapBtn = this.FindChildObj("BigMapBtn");
            RectTransform rect = miniMapBgImg.GetComponent<RectTransform>();
            // Computed once, from the rect as it is before the full-screen offset below is
            // applied, so later anchor, offset or screen-size changes are not reflected.
            MapAreaPos = GetMapAreaPos(rect);

            // The frame stays hidden until a press on the map shows it.
            this.mCameraAreaImg.SetActive2(false);

            // Reads the frame's rect, so mCameraAreaImg must already be found.
            this.SetHalfValue();

            //设置全面屏UI，四周留出的黑边间隔
            if (GameConfig.IsIphonex)
            {
                RectTransform miniMapBgRectTransform = miniMapBgImg.transform as RectTransform;
                // Adding the same amount to offsetMin and offsetMax moves the map area sideways
                // without resizing it.
                miniMapBgRectTransform.offsetMax = new Vector2(miniMapBgRectTransform.offsetMax.x + GameConfig.IphonexOffsetX, miniMapBgRectTransform.offsetMax.y);
                miniMapBgRectTransform.offsetMin = new Vector2(miniMapBgRectTransform.offsetMin.x + GameConfig.IphonexOffsetX, miniMapBgRectTransform.offsetMin.y);

                RectTransform headAreaRectTransform = ExtensionMethods.GetRectTransform(FindChildObj("HeadArea"));
                headAreaRectTransform.SetAnchoredPosX(headAreaRectTransform.anchoredPosition.x + GameConfig.IphonexOffsetX);

                if (BigMapBtn != null)
                {
                    RectTransform bigBmapBtnRectTransform = ExtensionMethods.GetRectTransform(BigMapBtn);
                    bigBmapBtnRectTransform.SetAnchoredPosX(bigBmapBtnRectTransform.anchoredPosition.x + GameConfig.IphonexOffsetX);
                }
            }
        }

        /// <summary>
        /// Returns the rect's centre measured from the screen's top-left corner, y negative
        /// downward, for three exact anchor presets, otherwise the anchoredPosition. Example on a
        /// 1920x1080 screen with a 400x300 rect: top-right anchors give (1720, -150), bottom-left
        /// give (200, -930), bottom-right give (1720, -930).
        /// </summary>
        private Vector3 GetMapAreaPos(RectTransform rect)
        {
            Vector3 mapAreaPos = rect.anchoredPosition;

            float Height = Screen.height;
            float Width = Screen.width;

            if ((rect.anchorMax.x == 0) && (rect.anchorMax.y == 0) && (rect.anchorMin.x == 0) && (rect.anchorMin.y == 0))
            {
                mapAreaPos = new Vector3(rect.rect.width / 2, rect.rect.height / 2 - Height, 0);
            }
            if ((rect.anchorMax.x == 1) && (rect.anchorMax.y == 1) && (rect.anchorMin.x == 1) && (rect.anchorMin.y == 1))
            {
                mapAreaPos = new Vector3(Width - rect.rect.width / 2, -rect.rect.height / 2, 0);
            }
            if ((rect.anchorMax.x == 1) && (rect.anchorMax.y == 0) && (rect.anchorMin.x == 1) && (rect.anchorMin.y == 0))
            {
                mapAreaPos = new Vector3(Width - rect.rect.width / 2, rect.rect.height / 2 - Height, 0);
            }
            return mapAreaPos;
        }

        /// <summary>
        /// Caches half the frame's width and height for the clamping in MoveCameraArea.
        /// </summary>
        private void SetHalfValue()
        {
            RectTransform selectedRectTransform = mCameraAreaImg.GetComponent<RectTransform>();
            Rect frame = selectedRectTransform.rect;
            mHalfWidth = frame.width / 2;
            mHalfHeight = frame.height / 2;
        }

        /// <summary>
        /// Needs Init to have run, since every handler is attached to objects it looked up.
        /// </summary>
        public override void InitEvent()
        {
            UGUIUpDownHandler upDownHandler = UGUIUpDownHandler.Get(miniMapBgImg.gameObject);
            if (null != upDownHandler)
            {
                // Clears earlier pointer handlers first so repeated calls do not stack
                // OnClickPress and OnClickUp.
                upDownHandler.RemoveAllHandler(false);
                upDownHandler.onPointerDown += OnClickPress;
                upDownHandler.onPointerUp += OnClickUp;
            }

            UGUIDragHandler dragHandler = UGUIDragHandler.Get(miniMapBgImg.gameObject);
            if (null != dragHandler)
            {
                dragHandler.onBeginDrag += BeginDrag;
                dragHandler.onDrag += OnDrag;
                dragHandler.onEndDrag += EndDrag;
            }

            if (BigMapBtn != null)
            {
                UGUIClickHandler.Get(BigMapBtn).onPointerClick += ShowBigMap;
            }

        }

        /// <summary>
        /// 设置迷你地图资源显示（将资源的像素，转换为屏幕显示的实际大小）
        /// </summary>
        public void InitSize()
        {
            // overrideSprite falls back to sprite when no override is set, so the sprite
            // LoadMapRes assigns is seen here; with no sprite at all, sizes and bounds keep their
            // previous values.
            Sprite mapSprite = miniMapResImg.overrideSprite;
            if (mapSprite == null)
            {
                return;
            }

            MapConfigData.miniMapBgSize = miniMapBgImg.rectTransform.rect.size;

            float resRealWidth = mapSprite.rect.width;
            float resRealHeight = mapSprite.rect.height;
            float scaleWidthValue = MapConfigData.miniMapBgSize.x / resRealWidth;
            float scaleHeightValue = MapConfigData.miniMapBgSize.y / resRealHeight;
            // The smaller ratio fits the whole sprite inside the background and keeps its aspect.
            // Example: background 400x300 and sprite 1024x512 give ratios 0.39 and 0.59, so the
            // map becomes 400x200.
            float minScaleValue = Mathf.Min(scaleWidthValue, scaleHeightValue);
            Vector2 newMapSize = new Vector2(resRealWidth * minScaleValue, resRealHeight * minScaleValue) * SCALE_EXT;
            
            this.miniMapResImg.rectTransform.sizeDelta = newMapSize;
            // The fitted size is stored both on the image and in GlobalData for readers outside
            // this panel.
            SimpleSingleton<DataManager>.Instance.GlobalData.miniMapSize = newMapSize;

            //划定区域的左下(-w,-h)与右上(w,h)坐标
            MapConfigData.miniMapMovePos[0] = new Vector3(-newMapSize.x / 2, -newMapSize.y / 2, 0);
            MapConfigData.miniMapMovePos[1] = new Vector3(newMapSize.x / 2, newMapSize.y / 2, 0);
            // Offset and position are reset on every call, so any earlier shift of the map is
            // discarded.
            MapConfigData.offset = Vector3.zero;

            miniMapResImg.transform.localPosition = MapConfigData.offset;
            if (GameConfig.MirroredCamera)
            {
                // Scaling x and y by -1 turns the map half a turn about its pivot; the scale is
                // set in both branches so no flip is kept from an earlier call.
                miniMapResImg.transform.localScale = new Vector3(-1, -1, 1);
            }
            else
            {
                miniMapResImg.transform.localScale = Vector3.one;
            }
        }

        public override void OnShow()
        {

            // Sizing runs on each show, before the one-time load, and LoadMapRes sizes again after
            // assigning its sprite.
            InitSize();
            if (BigMapBtn != null)
            {
                BigMapBtn.gameObject.SetActive2(true);
            }

            if (!resLoaded)
            {
                resLoaded = true;
                LoadMapRes();
            }

        }

        private void LoadMapRes()
        {
            // Without a map name nothing is loaded, and resLoaded stays true so no later show
            // retries.
            string mapName = SimpleSingleton<DataManager>.Instance.GlobalData.MapName;
            if (string.IsNullOrEmpty(mapName))
            {
                return;
            }

            var Loader = SimpleSingleton<ResManager>.Instance.Load("UI/MiniMap/" + mapName, false);
            if (Loader.mMainAsset != null)
            {
                // The loaded set is searched for a sprite named after the map, then InitSize
                // refits to that sprite.
                miniMapResImg.sprite = Loader.LoadAll().GetResFromVec<Sprite>(mapName);
                InitSize();
            }
        }

        /// <summary>
        /// 添加地图标记
        /// </summary>
        /// <param name="point"></param>
        public void AddPoint(MiniMapBasePoint point)
        {
            if (point.Content != null)
            {
                var trans = point.Content.transform;
                // Reparenting under the points container ties the marker to the map area; the
                // local scale reset drops whatever scale the marker carried from its old parent,
                // and UpdatePos then places it.
                trans.SetParent(miniMapPointsArea);
                trans.localScale = Vector3.one;
                point.UpdatePos();
            }
        }


        /// <summary>
        /// For the four listed mode types, swaps in the tower background sprite when one exists and
        /// applies a fixed layout for map, arrow, team lists and button; any other mode changes
        /// nothing.
        /// </summary>
        void SetMapAndHeadPosOnInit()
        {
            switch (SimpleSingleton<DataManager>.Instance.GlobalData.CurSceneModeType)
            {
                case (int)GameModeType.GMT_MOBILE_ARENA_01:
                case (int)GameModeType.GMT_PAPI:
                case (int)GameModeType.GMT_JUNGLE:
                case (int)GameModeType.GMT_JUNGLE_5V5_BIG_MONSTER:
                    Image towerMapBg = this.GetChildUIScript<Image>("MapArea/TowerMapBg");
                    if (towerMapBg != null)
                    {
                        miniMapBgImg.sprite = towerMapBg.sprite;
                    }

                    miniMapBgImg.transform.SetAnchoridPosition(new Vector3(286, -135, 0));
                    miniMapBgImg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(571, 269);
                    miniMapResImg.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(571, 269);

                    Line.transform.SetAnchoridPosition(new Vector3(0, 0, 0));
                    Line.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(267, 30);

                    Arrow.transform.SetAnchoridPosition(new Vector3(0, -100, 0));

                    ArrowLine.transform.SetAnchoridPosition(new Vector3(0, -134, 0));
                    ArrowLine.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(8, 269);

                    MyteamList.transform.SetAnchoridPosition(new Vector3(-375, -250, 0));
                    OtherTeamList.transform.SetAnchoridPosition(new Vector3(95, -250, 0));

                    if (BigMapBtn != null)
                    {
                        BigMapBtn.transform.SetAnchoridPosition(new Vector3(605, -245, 0));
                    }

                    // In this layout the enemy heads line up from the right.
                    mOtherTeamGrid.childAlignment = TextAnchor.UpperRight;
                    break;
            }
        }


        /// <summary>
        /// Dispatches the big-map open command, then hides this panel's root object; returns true
        /// in every case.
        /// </summary>
        private bool ShowBigMap(GameObject obj, PointerEventData data)
        {

            PanelEvents.notifier.DispatchCmd("PANEL_BIG_MAP_OPEN");
            this.m_go.SetActive2(false);
            return true;
        }

        private void OnClickPress(GameObject obj, PointerEventData data)
        {
            Vector2 pos;
            RectTransform miniMapRectTransform = miniMapBgImg.rectTransform;
            // The press point is converted into the background rect's local space using the press
            // camera, then GetMapPosByUIPos maps it to a world position.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(miniMapRectTransform, data.position, data.pressEventCamera, out pos);

            Vector3 WorldPosition = MapConfigData.GetMapPosByUIPos(pos);
            this.MoveCameraToTarget(WorldPosition);
            this.MoveCameraArea(WorldPosition);
            // Showing the frame and sending 1 on ON_MINIMAP_MOVE mark the start of a mini-map
            // view; OnClickUp reverses both, sending 0.
            mCameraAreaImg.SetActive(true);
            PanelEvents.notifier.DispatchCmdInt("ON_MINIMAP_MOVE", 1);
        }

        private void OnClickUp(GameObject obj, PointerEventData data)
        {
            this.MoveCameraToPlayer();
            this.mCameraAreaImg.SetActive(false);
            PanelEvents.notifier.DispatchCmdInt("ON_MINIMAP_MOVE", 0);
        }

        /// <summary>
        /// Turns off camera following for the MiniMapView type and points the camera at the given
        /// position; every step is skipped when view data or the player is missing.
        /// </summary>
        private void MoveCameraToTarget(Vector3 Pos)
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != viewData)
            {
                if (null != viewData.Player)
                {
                    if (null != viewData.Player.mVCameraCtrl)
                    {
                        VCameraCtrl VCam = viewData.Player.mVCameraCtrl;
                        VCam.SetCameraFollowTheLens(false, CameraCtrl.CameraFollowType.MiniMapView);
                    }

                    ViewEntity player = viewData.Player;

                    if (this.mCameraMoveObj == null)
                    {
                        this.mCameraMoveObj = new GameObject("CamMoveObj");
                    }

                    // Kept at the scene root with unit scale so its position is in world space.
                    this.mCameraMoveObj.transform.SetParent(null);
                    this.mCameraMoveObj.transform.localScale = Vector3.one;
                   
                    var pos = player.mTransform.position;
                    // The height is sampled through the fixed-point height map at the player's
                    // current x and z and written into the target's y.
                    float height = (float)SimpleSingleton<VMCache>.Instance.CurScene.mMapHypsogramInfo.GetHeight(Fix.ToFix(pos.x), Fix.ToFix(pos.z));
                    Pos.y = height;
                    this.mCameraMoveObj.transform.position = Pos;

                    if (null != player.mVCameraCtrl)
                    {
                        player.mVCameraCtrl.SetLookAtPos(Pos);
                    }
                }
            }
        }

        /// <summary>
        /// Counterpart of MoveCameraToTarget, turning following back on; used on release and on
        /// revive.
        /// </summary>
        private void MoveCameraToPlayer()
        {
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;
            if (null != viewData)
            {
                if (null != viewData.Player)
                {
                    ViewEntity player = viewData.Player;
                    VCameraCtrl VCam = player.mVCameraCtrl;
                    if (VCam != null)
                    {
                        VCam.SetCameraFollowTheLens(true, CameraCtrl.CameraFollowType.MiniMapView);
                    }
                }
            }
        }

        private void BeginDrag(GameObject obj, PointerEventData data)
        {
        }

        private void EndDrag(GameObject obj, PointerEventData data)
        {
           
        }

        /// <summary>
        /// Same mapping as OnClickPress, but it neither shows the frame nor sends ON_MINIMAP_MOVE,
        /// which the press already did.
        /// </summary>
        private void OnDrag(GameObject obj, PointerEventData data)
        {
            //处理Camera点击
            Vector2 pos;
            RectTransform miniMapRectTransform = miniMapBgImg.rectTransform;
            RectTransformUtility.ScreenPointToLocalPointInRectangle(miniMapRectTransform, data.position, data.pressEventCamera, out pos);

            Vector3 WorldPosition = MapConfigData.GetMapPosByUIPos(pos);
            this.MoveCameraToTarget(WorldPosition);
            this.MoveCameraArea(WorldPosition);
        }

        private void MoveCameraArea(Vector3 Pos)
        {
            // The world position is turned back into a mini-map point before each axis is clamped
            // by MapAreaPos and the frame's half size.
            Vector3 miniPos = MapConfigData.GetMiniMapPos(Pos);

            float width = MapAreaPos.x;
            float height = MapAreaPos.y;
            
            
            //判断上方是否超出边界
            miniPos.x = ((miniPos.x >= width - mHalfWidth) ? (width - mHalfWidth) : miniPos.x);
            // Together with the line above, x ends up within [-width + halfWidth, width -
            // halfWidth].
            miniPos.x = ((miniPos.x <= -width + mHalfWidth) ? (-width + mHalfWidth) : miniPos.x);
            // MapAreaPos.y is negative for the anchor presets, so these two lines keep y within
            // [height + halfHeight, -height - halfHeight]; height -150 and half height 40 give
            // [-110, 110]. If the half height exceeds |height| the range inverts and the second
            // line wins, leaving y at height + halfHeight.
            miniPos.y = ((miniPos.y >= -height - mHalfHeight) ? (-height - mHalfHeight) : miniPos.y);
            miniPos.y = ((miniPos.y <= height + mHalfHeight) ? (height + mHalfHeight) : miniPos.y);
            mCameraAreaImg.transform.SetAnchoridPosition(miniPos);
        }

        public void OnPlayerDead()
        {
            // With OnClickUp detached, a release no longer returns the camera to the player, hides
            // the frame or sends 0.
            if (miniMapBgImg != null)
            {
                UGUIUpDownHandler.Get(miniMapBgImg.gameObject).onPointerUp -= OnClickUp;
            }
        }

        public void OnPlayerRevive()
        {
            if (miniMapBgImg != null)
            {
                // Expects a preceding OnPlayerDead so OnClickUp is attached once; the camera and
                // frame are then reset directly.
                UGUIUpDownHandler.Get(miniMapBgImg.gameObject).onPointerUp += OnClickUp;
            }
            this.MoveCameraToPlayer();
            this.mCameraAreaImg.SetActive(false);
        }

        /// <summary>
        /// Called from Dispose while miniMapBgImg is still set.
        /// </summary>
        private void RemoveEvent()
        {
            if (miniMapBgImg != null)
            {
                UGUIUpDownHandler.Get(miniMapBgImg.gameObject).RemoveAllHandler(true);
                UGUIDragHandler.Get(miniMapBgImg.gameObject).RemoveAllHandler(true);
            }
        }

        private bool mIsDisposed = false;
        public override void Dispose()
        {
            // Dispose runs once; RemoveEvent runs before the fields are released because it reads
            // miniMapBgImg.
            if (mIsDisposed)
            {
                return;
            }
            mIsDisposed = true;

            base.Dispose();
            this.RemoveEvent();
            // Each field is replaced with what TryDispose returns.
            miniMapPointsArea = miniMapPointsArea.TryDispose();
            miniMapBgImg = miniMapBgImg.TryDispose();
            miniMapResImg = miniMapResImg.TryDispose();

            ArrowLine = ArrowLine.TryDispose();
            Arrow = Arrow.TryDispose();
            Line = Line.TryDispose();

            MyteamList = MyteamList.TryDispose();
            OtherTeamList = OtherTeamList.TryDispose();
            mOtherTeamGrid = mOtherTeamGrid.TryDispose();

            BigMapBtn = BigMapBtn.TryDispose();
            mPanelCanvas = mPanelCanvas.TryDispose();
            mCameraMoveObj = mCameraMoveObj.TryDispose();
            mCameraAreaImg = mCameraAreaImg.TryDispose();
        }
    }
}
