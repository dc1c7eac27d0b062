/*
 * Computes a grid fog-of-war in repeating cycles and draws it on a quad over the map. Once
 * KFogOfWarLogic reports an enabled map, TryInit sizes the byte grids, color arrays and textures
 * from its FowMapInfo. Update then drives UpdateFogOfTextureCalculate, which spreads each roughly
 * 0.3 s cycle over several frames in phases: copy the static grid into the working grid,
 * shadowcast from each view entity, blend the From colors, build the target colors, then upload
 * both color sets and blit them through the smoothing material. In both grids 1 means fogged and 0
 * means revealed. StaticReveal rebuilds the static grid only when static revealers or position
 * revealers change, and the shader's _Lerp fades from the From texture to the To texture between
 * uploads.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRALEBEX
{
    public class VFogOfWarLogic : VGameSceneComponent
    {
        /// <summary>
        /// Set to the running instance only after TryInit gets map info; it is cleared again if
        /// texture creation throws and in Dispose.
        /// </summary>
        public static VFogOfWarLogic Current;
        public override bool HandlePipeMsg { get { return false; } }

        /// <summary>
        /// Off when the feature switch is closed or the current mode's table row has enable_fow 0;
        /// a mode missing from the table counts as on.
        /// </summary>
        public override bool NeedUpdate
        {
            get
            {
                if (!ModelActiveConfig.IsFogOfWarFunctionOpen)
                {
                    return false;
                }
                int curmode = SimpleSingleton<VMCache>.Instance.CurScene.mCurGameMode;
                if (TBL.X_Mode.Data.map.ContainsKey(curmode))
                {
                    var data = TBL.X_Mode.Data.map[curmode];
                    if (data.enable_fow == 0)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VFogOfWar; } }
        public bool isEnable { get; private set; }

        private bool inited;

        private enum CalculatePhase
        {
            ResetFowDataArray,
            DynamicRevealer,
            LerpFromAndToColors,
            GenerateTargetColors,
            Finish,
        }
        /// <summary>
        /// Length of one full cycle; the four phases each get Calculate_Phase_Duration_Time, and 4
        /// × 0.075 = 0.3.
        /// </summary>
        private const float Fow_Update_Interval = 0.3f;//FOW刷新周期
        private const float Fow_Lerp_Duration = 0.5f;
        /// <summary>
        /// Written into the red channel of target colors for fogged cells (Unreveal) and revealed
        /// cells (Reveal); Unreveal_Alpha is also the blend factor of the lerp phase.
        /// </summary>
        private const float Unreveal_Alpha = 0.6f;
        private const float Reveal_Alpha = 0.0f;

        private float calculateTimer = 0;
        private CalculatePhase currentCalculatePhase = CalculatePhase.ResetFowDataArray;
        private const float Calculate_Phase_Duration_Time = 0.075f;

        /// <summary>
        /// Each index records how far its phase has got through its array across frames, and each
        /// is reset to 0 when its phase finishes.
        /// </summary>
        private int asyncResetFowDataIndex = 0;
        private int asyncDyanimicRevealerIndex = 0;
        private int asyncGenerateTargetColorIndex = 0;
        private int asyncLerpColorIndex = 0;

        /// <summary>
        /// Snapshot of the view entities taken at the start of the dynamic phase and cleared when
        /// that phase ends, so entities that appear mid-phase wait for the next cycle.
        /// </summary>
        private XList<KeyValuePair<int, ViewEntity>> tempEntityList;

        #region FOW 数据
        private FowMapInfo mapInfo;
        private int fowGridWidth;
        private int fowGridHeight;
        private int fowGridCount;
        private readonly Color fowColor = new Color(0.0f, 0.0f, 0.0f, 0.0f);//FOW 颜色
        private Texture2D fromTexture;//FROM FOW 贴图
        private Texture2D toTexture;//TO FOW 贴图
        private RenderTexture fromRenderTexture;//FROM FOW 贴图
        private RenderTexture toRenderTexture;//TO FOW 贴图
        private int downSample;
        /// <summary>
        /// Working grid for the current cycle: it starts as a copy of the static grid, and dynamic
        /// reveals then zero cells in it.
        /// </summary>
        private byte[] fowDataArray;//FOW 数据
        /// <summary>
        /// Holds reveals from static and position revealers; it is rewritten only when StaticReveal
        /// decides to rebuild.
        /// </summary>
        private byte[] staticFowDataArray;// 静态FOW 数据
        /// <summary>
        /// Target fog value per cell, kept in the red channel.
        /// </summary>
        private Color[] fowToColors;// 颜色数组
        /// <summary>
        /// Values the shader fades from; each cycle moves them toward the previous cycle's targets.
        /// </summary>
        private Color[] fowFromColors;// 颜色数组

        private GameObject fowObject;
        private const float Fog_Of_War_Height = 0.5f;
        private Material fowMat;
        private Material smoothMat;
        /// <summary>
        /// Starts at 1, so before the first upload the To texture shows fully.
        /// </summary>
        private float lerpValue = 1;
        private int idLerp;
        /// <summary>
        /// Revealers drawn into the static grid instead of being cast every cycle; any change to
        /// this set raises needUpdateStaticFowData.
        /// </summary>
        private XHashSet<ViewEntity> staticRevealerHashSet;
        private bool needUpdateStaticFowData;
        #endregion



        /// <summary>
        /// isEnable is cleared first, so the add, remove and contains helpers below turn into
        /// no-ops.
        /// </summary>
        public override void Dispose()
        {
            isEnable = false;
            if (fromTexture != null)
            {
                GameObject.Destroy(fromTexture);
                fromTexture = null;
            }
            if (toTexture != null)
            {
                GameObject.Destroy(toTexture);
                toTexture = null;
            }
            if (fromRenderTexture != null)
            {
                UnityEngine.Object.Destroy(fromRenderTexture);
                fromRenderTexture = null;
            }
            if (toRenderTexture != null)
            {
                UnityEngine.Object.Destroy(toRenderTexture);
                toRenderTexture = null;
            }
            if (fowObject != null)
            {
                UnityEngine.Object.Destroy(fowObject);
                fowObject = null;
            }
            fowDataArray = null;
            staticFowDataArray = null;
            fowToColors = null;
            fowFromColors = null;
            Current = null;
            asyncResetFowDataIndex = 0;
            asyncDyanimicRevealerIndex = 0;
            asyncGenerateTargetColorIndex = 0;
            asyncLerpColorIndex = 0;
            if (tempEntityList != null)
            {
                tempEntityList.Clear();
                tempEntityList = null;
            }
            if (staticRevealerHashSet != null)
                staticRevealerHashSet.Clear();
            staticRevealerHashSet = null;
            inited = false;
        }

        /// <summary>
        /// Returns without setting mapInfo while the feature is off or KFogOfWarLogic is not yet
        /// enabled, so Update keeps calling this each frame until map info exists.
        /// </summary>
        void TryInit()
        {
            if (!ModelActiveConfig.IsFogOfWarFunctionOpen)
            {
                isEnable = false;
                return;
            }
            int curmode = SimpleSingleton<VMCache>.Instance.CurScene.mCurGameMode;
            if (TBL.X_Mode.Data.map.ContainsKey(curmode))
            {
                var data = TBL.X_Mode.Data.map[curmode];
                if (data.enable_fow == 0)
                {
                    isEnable = false;
                    return;
                }
            }
            if (KFogOfWarLogic.Instance != null && KFogOfWarLogic.Instance.IsEnable)
            {
                inited = true;
                mapInfo = KFogOfWarLogic.Instance.fowMapInfo;
            }
            else
            {
                return;
            }
           
            if (mapInfo != null)
            {
                isEnable = true;
                Current = this;
                // Starting the timer at a full interval lets the first Update finish a whole cycle
                // in one call: every phase's percent is already at least 1 (the reset phase sees
                // 0.3 / 0.075 = 4), so fog shows at once instead of after 0.3 s.
                calculateTimer = Fow_Update_Interval;
                fowGridWidth = mapInfo.fowCols;
                fowGridHeight = mapInfo.fowRows;
                fowGridCount = fowGridWidth * fowGridHeight;
                try
                {
                    // Single-channel float textures hold one fog value per cell; the render
                    // textures are the grid size shifted right by downSample, for example 128
                    // columns with downSample 1 gives 64.
                    fromTexture = new Texture2D(fowGridWidth, fowGridHeight, TextureFormat.RFloat, false);
                    toTexture = new Texture2D(fowGridWidth, fowGridHeight, TextureFormat.RFloat, false);
                    fromRenderTexture = new RenderTexture(fowGridWidth >> downSample, fowGridHeight >> downSample, 0, RenderTextureFormat.RGHalf);
                    toRenderTexture = new RenderTexture(fowGridWidth >> downSample, fowGridHeight >> downSample, 0, RenderTextureFormat.RGHalf);
                }
                catch (Exception)
                {
                    isEnable = false;
                    Current = null;
                    return;
                }
                // Quad centered between the map bounds at a fixed height, rotated to lie flat and
                // scaled 1.2 world units per grid cell.
                Vector3 ts = (mapInfo.min + mapInfo.max) * 0.5f;
                ts.y = Fog_Of_War_Height;
                fowObject = GameObject.CreatePrimitive(PrimitiveType.Quad);
                fowObject.name = "Fog Of War";
                fowObject.transform.position = ts;
                fowObject.transform.rotation = Quaternion.Euler(90, 0, 0);
                fowObject.transform.localScale = new Vector3((float)fowGridWidth * 1.2f, (float)fowGridHeight * 1.2f, 1.0f);
                fowMat = new Material(Shader.Find("Hzz/FogOfWar"));
                smoothMat = new Material(Shader.Find("Hzz/FogSmooth"));
                // Removing the collider that CreatePrimitive adds keeps the fog plane out of
                // physics and raycasts.
                GameObject.Destroy(fowObject.GetComponent<MeshCollider>());
                MeshRenderer mr = fowObject.GetComponent<MeshRenderer>();
                mr.material = fowMat;
                fowDataArray = new byte[fowGridWidth * fowGridHeight];
                staticFowDataArray = new byte[fowGridWidth * fowGridHeight];
                fowToColors = new Color[fowGridWidth * fowGridHeight];
                fowFromColors = new Color[fowGridWidth * fowGridHeight];
                // The static grid must be all 1 before it is copied, because a new byte array is
                // all 0, which would mean fully revealed.
                ResetStaticFogOfWarDataArray();
                // Percent 1 copies the whole grid now; the index it leaves at full length makes
                // the first reset phase finish at once.
                AsyncResetToFogOfWarDataArray(1.0f);
                fowMat.SetTexture("_FogTexFrom", fromRenderTexture);
                fowMat.SetTexture("_FogTexTo", toRenderTexture);
                fowMat.SetColor("_Color", fowColor);
                idLerp = Shader.PropertyToID("_Lerp");
                staticRevealerHashSet = new XHashSet<ViewEntity>();
            }
        }

        /// <summary>
        /// lerpValue grows by 2 per second, so by the next upload about 0.3 s later it has reached
        /// roughly 0.6; each upload resets it to 0.
        /// </summary>
        public override void Update(float t)
        {
            if (mapInfo == null)
            {
                TryInit();
                return;
            }
            if (!isEnable)
                return;
            lerpValue += 2.0f * t;
            UpdateFogOfTextureCalculate(t);
            fowMat.SetFloat(idLerp, lerpValue);
        }
		public override void Start()
		{
            TryInit();
		}
		/// <summary>
		/// Each phase turns the timer into a percent of its own 0.075 s window and resumes from its
		/// saved index, so when time runs ahead several phases can complete in one call.
		/// </summary>
		private void UpdateFogOfTextureCalculate(float deltaTime)
        {
            calculateTimer += deltaTime;

            // Runs every frame regardless of phase; changes land in staticFowDataArray and reach
            // the working grid at the next reset phase.
            StaticReveal();

            if (currentCalculatePhase == CalculatePhase.ResetFowDataArray)
            {
                float percent = calculateTimer / Calculate_Phase_Duration_Time;
                bool finish = AsyncResetToFogOfWarDataArray(percent);
                if (finish)
                {
                    currentCalculatePhase = CalculatePhase.DynamicRevealer;
                    asyncResetFowDataIndex = 0;
                }
            }
            if (currentCalculatePhase == CalculatePhase.DynamicRevealer)
            {
                // Spreads the entity work over the window from 0.075 s to 0.15 s.
                float percent = (calculateTimer - Calculate_Phase_Duration_Time) / Calculate_Phase_Duration_Time;
                bool finish = AsyncDynamicReveal(percent);
                if (finish)
                {
                    currentCalculatePhase = CalculatePhase.LerpFromAndToColors;
                    asyncDyanimicRevealerIndex = 0;
                    tempEntityList.Clear();
                }
            }
            if (currentCalculatePhase == CalculatePhase.LerpFromAndToColors)
            {
                // Window 0.225–0.3 s: entered when the dynamic phase ends near 0.15 s, the percent
                // stays negative (clamped to 0) until 0.225 s. fowToColors still holds the
                // previous targets here, so From moves 60 % toward them, about as far as the
                // shader's lerpValue has got.
                float percent = (calculateTimer - Calculate_Phase_Duration_Time * 3) / Calculate_Phase_Duration_Time;
                float lerp = Unreveal_Alpha;
                bool finish = AsyncLerpFromAndToColors(percent, lerp);

                if (finish)
                {
                    currentCalculatePhase = CalculatePhase.GenerateTargetColors;
                    asyncLerpColorIndex = 0;
                }
            }
            if (currentCalculatePhase == CalculatePhase.GenerateTargetColors)
            {
                // Only entered after the lerp phase ends near 0.3 s, when percent is already (0.3
                // − 0.15) / 0.075 = 2, so every target is built in that same call.
                float percent = (calculateTimer - Calculate_Phase_Duration_Time * 2) / Calculate_Phase_Duration_Time;
                bool finish = AsyncGenerateTargetColors(percent);
                if (finish)
                {
                    currentCalculatePhase = CalculatePhase.Finish;
                    asyncGenerateTargetColorIndex = 0;
                }
            }
            //操作执行完成
            if (currentCalculatePhase == CalculatePhase.Finish && calculateTimer >= Fow_Update_Interval)
            {
                // Requires the full interval as well as all phases done; it restarts the cycle and
                // the shader fade from 0.
                currentCalculatePhase = CalculatePhase.ResetFowDataArray;
                calculateTimer = 0;
                lerpValue = 0;
                //强制立刻执行From的结果
                toTexture.SetPixels(fowToColors);
                toTexture.Apply(false);
                // Pass 0 of the smoothing material writes each float texture into the RGHalf
                // render texture that the fog material samples as _FogTexTo or _FogTexFrom.
                Graphics.Blit(toTexture, toRenderTexture, smoothMat, 0);
                fromTexture.SetPixels(fowFromColors);
                fromTexture.Apply(false);
                Graphics.Blit(fromTexture, fromRenderTexture, smoothMat, 0);
            }
        }
		#region 视野计算
		/// <summary>
		/// Clears a 5×5 block of indices around the start (offsets i + j × width, kept only within
		/// 0..fowGridCount−1) so a unit always sees its surroundings, then shadowcasts the eight
		/// octants; nothing happens when GetFowCoordinate returns false.
		/// </summary>
		private void RevealFog(Vector3 startPosition, int gridVisionRange)
        {
            int x, y;
            int startCoord;
            if (mapInfo.GetFowCoordinate(startPosition, out startCoord, out x, out y))
            {
                //带初始视野
                for (int i = -2; i <= 2; i++)
                {
                    for (int j = -2; j <= 2; j++)
                    {
                        int index = startCoord + i + j * fowGridWidth;
                        if (index < 0 || index >= fowGridCount) continue;
                        fowDataArray[index] = 0;
                    }
                }
                //计算视野内的内容
                int sqrGridVisionRange = gridVisionRange * gridVisionRange;
                // The four ints after the slopes map each octant's local (deltaX, deltaY) onto
                // grid x and y; their eight sign and swap combinations cover the full circle.
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 0, 1, -1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 1, 0, 0, -1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, -1, 0, 0, -1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 0, -1, -1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 0, -1, 1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, -1, 0, 0, 1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 1, 0, 0, 1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(fowDataArray, 1, 1.0f, 0.0f, 0, 1, 1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
            }
        }
        
        /// <summary>
        /// Same as RevealFog, but on the static grid and clearing only the start cell.
        /// </summary>
        private void RevealStaticFog(Vector3 startPosition, int gridVisionRange)
        {
            int x, y;
            int startCoord;
            if (mapInfo.GetFowCoordinate(startPosition, out startCoord, out x, out y))
            {
                staticFowDataArray[startCoord] = 0;
                //计算视野内的内容
                int sqrGridVisionRange = gridVisionRange * gridVisionRange;
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 0, 1, -1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 1, 0, 0, -1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, -1, 0, 0, -1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 0, -1, -1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 0, -1, 1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, -1, 0, 0, 1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 1, 0, 0, 1, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
                CastSightRay(staticFowDataArray, 1, 1.0f, 0.0f, 0, 1, 1, 0, startCoord, x, y, sqrGridVisionRange, gridVisionRange);
            }
        }

        /// <summary>
        /// Recursive shadowcasting over one octant. Rows go outward from startDistance, cells in a
        /// row from deltaX = −distance to 0, and each cell's leftSlope and rightSlope bound its
        /// edges, e.g. deltaX −2, deltaY −3 gives 2.5 / 2.5 = 1.0 and 1.5 / 3.5 ≈ 0.43. Only cells
        /// between startSlope and endSlop and inside the circular range are handled.
        /// </summary>
        private void CastSightRay(byte[] dataArray, int startDistance, float startSlope, float endSlop, int xx, int xy, int yx, int yy, int originCoord,
                                        int originCoordX, int originCoordY, int sqrGridVisionRange, int gridVisionRange)
        {
            float newSlope = 0.0f;
            // An empty slope interval leaves nothing to scan.
            if (startSlope < endSlop)
            {
                return;
            }
            bool scaned = false;
            // If a row ends with scaned still true it ended on blockers, and the recursive call
            // already covers the open part beyond them, so this loop stops.
            for (int distance = startDistance; distance <= gridVisionRange && !scaned; ++distance)
            {
                int deltaY = -distance;
                for (int deltaX = -distance; deltaX <= 0; ++deltaX)
                {
                    int tempGridCoordX = originCoordX + deltaX * xx + deltaY * xy;
                    int tempGridCoordY = originCoordY + deltaX * yx + deltaY * yy;
                    int tempGridCoord = Mathf.FloorToInt(tempGridCoordY) * fowGridWidth + Mathf.FloorToInt(tempGridCoordX);

                    float leftSlope = (-deltaX + 0.5f) / (-deltaY - 0.5f);
                    float rightSlope = (-deltaX - 0.5f) / (-deltaY + 0.5f);

                    // Cells off the grid or wholly before startSlope are skipped; once leftSlope
                    // drops below endSlop every remaining cell in the row is past the interval,
                    // hence the break.
                    if (tempGridCoordX < 0 || tempGridCoordY < 0 || tempGridCoordX >= fowGridWidth || tempGridCoordY >= fowGridHeight || startSlope < rightSlope)
                    {
                        continue;
                    }

                    if (leftSlope < endSlop)
                    {
                        break;
                    }

                    // Squared distance makes the view circular, e.g. range 5 gives 25: offset (3,
                    // 4) is inside, (4, 4) = 32 is not.
                    if (CalculateVisionRangeSqr(deltaX, deltaY) <= sqrGridVisionRange)
                    {
                        if (!IsBlocked(tempGridCoord, originCoord))
                        {
                            dataArray[tempGridCoord] = 0;
                        }
                        // Inside a run of blockers, non-grass blockers such as walls are shown
                        // while grass stays fogged, and newSlope follows the run's far edge; the
                        // first open cell ends the run and narrows startSlope to that edge.
                        if (scaned)
                        {
                            if (IsBlocked(tempGridCoord, originCoord))
                            {
                                if (!IsGrass(tempGridCoord))
                                    dataArray[tempGridCoord] = 0;
                                newSlope = rightSlope;
                                continue;
                            }
                            else
                            {
                                scaned = false;
                                startSlope = newSlope;
                            }
                        }
                        else
                        {
                            // First blocker in a row: recurse into the next row over the open
                            // interval up to this blocker's leftSlope, then start a run. A blocker
                            // on the last row starts neither.
                            if (IsBlocked(tempGridCoord, originCoord) && distance < gridVisionRange)
                            {
                                if (!IsGrass(tempGridCoord))
                                    dataArray[tempGridCoord] = 0;
                                scaned = true;
                                CastSightRay(dataArray, distance + 1, startSlope, leftSlope, xx, xy, yx, yy, originCoord, originCoordX, originCoordY, sqrGridVisionRange, gridVisionRange);
                                newSlope = rightSlope;
                            }
                        }
                    }
                }
            }
        }
        /// <summary>
        /// 根据deltaX 以及deltaY来计算视野内
        /// </summary>
        /// <returns></returns>
        private float CalculateVisionRangeSqr(int deltaX, int deltaY)
        {
            deltaX = Mathf.Abs(deltaX);
            deltaY = Mathf.Abs(deltaY);
            return deltaX * deltaX + deltaY * deltaY;
        }

        /// <summary>
        /// fowData 5 always blocks sight. A grass cell blocks only when its grass id differs from
        /// the viewer's cell, so a viewer inside a bush sees through that bush; cells with grass id
        /// 0 block only through fowData.
        /// </summary>
        private bool IsBlocked(int coord, int startCoord)
        {
            byte blockType = mapInfo.fowData[coord];
            if (blockType == 5) return true;

            byte grassType = mapInfo.fowGrassData[coord];
            byte currentGrassType = mapInfo.fowGrassData[startCoord];
            if (grassType <= 0) return false;//不是草丛
            return grassType != currentGrassType;//是否和起始草丛一致
        }

        /// <summary>
        /// Any nonzero grass id counts as grass.
        /// </summary>
        private bool IsGrass(int coord)
        {
            byte grassType = mapInfo.fowGrassData[coord];
            return grassType != 0;
        }

        /// <summary>
        /// Rebuilds when a static revealer was added or removed, or when the frame's scene data
        /// flags position revealers as changed. Both sources are redrawn together because the reset
        /// wipes all earlier reveals; position revealers count only when their teamId matches the
        /// player's team. Clearing the scene flag afterwards stops the next frame from rebuilding
        /// again.
        /// </summary>
        private void StaticReveal()
        {
            bool rebuild = needUpdateStaticFowData;
            if (!rebuild)
            {
                if (SimpleSingleton<VMCache>.Instance != null && SimpleSingleton<VMCache>.Instance.ViewData != null)
                {
                    GameViewData gvd = SimpleSingleton<VMCache>.Instance.ViewData;
                    rebuild = gvd.CurFrameBuffer.mSceneData.isPositionRevealersChanged;
                }
            }

            if (rebuild)
            {
                ResetStaticFogOfWarDataArray();
                if (staticRevealerHashSet.Count > 0)
                {
                    var list = staticRevealerHashSet.GetList();
                    for (int i = 0; i < list.Count; i++)
                    {
                        ViewEntity entity = list[i];
                        if (entity.Model == null) continue;
                        KVFoWRevealerInfo revealer = entity.Model.foWRevealerInfo;
                        if (revealer == null) continue;
                        if (entity.Model.IsMyTeamate())
                        {
                            Vector3 pos = entity.mTransform.position;
                            // Dividing by 1.2 and rounding gives the range in grid cells, e.g.
                            // visionRange 6 gives 5; teammates use visionRange, everyone else
                            // visionRangeForEnemy.
                            int gridRange = Mathf.RoundToInt(entity.Model.foWRevealerInfo.visionRange / 1.2f);
                            RevealStaticFog(pos, gridRange);
                        }
                        else
                        {
                            Vector3 pos = entity.mTransform.position;
                            int gridRange = Mathf.RoundToInt(entity.Model.foWRevealerInfo.visionRangeForEnemy / 1.2f);
                            RevealStaticFog(pos, gridRange);
                        }
                    }
                }
                needUpdateStaticFowData = false;
            }

            //计算位置点揭示
            if (SimpleSingleton<VMCache>.Instance != null && SimpleSingleton<VMCache>.Instance.ViewData != null)
            {
                GameViewData gvd = SimpleSingleton<VMCache>.Instance.ViewData;
                if (rebuild)
                {
                    var posList = gvd.CurFrameBuffer.mSceneData.vPositionRevealerList;
                    for (int i = 0; i < posList.Count; i++)
                    {
                        var posRevealer =  posList[i];
                        ViewEntity entity = SimpleSingleton<VMCache>.Instance.GetPlayer();
                        if (entity.Model.TeamId != posRevealer.teamId)
                        {
                            continue;
                        }
                        int gridRange = Mathf.RoundToInt(posRevealer.visionRange / 1.2f);
                        RevealStaticFog(posRevealer.position, gridRange);
                    }
                    gvd.CurFrameBuffer.mSceneData.isPositionRevealersChanged = false;
                }
            }
        }

        /// <summary>
        /// Async pattern shared by the phase methods: each call works from the saved index up to
        /// round(length × percent), clamped to the array, and returns true once the end is reached,
        /// e.g. 10000 cells at percent 0.4 stop at 4000. Here a cell holding 1 becomes
        /// Unreveal_Alpha and any other value becomes Reveal_Alpha.
        /// </summary>
        private bool AsyncGenerateTargetColors(float percent)
        {
            int index = Mathf.Clamp(Mathf.RoundToInt((float)fowToColors.Length * percent), 0, fowToColors.Length);
            for (int i = asyncGenerateTargetColorIndex; i < index; i++)
            {
                float alpha = fowDataArray[i] == 1 ? Unreveal_Alpha : Reveal_Alpha;
                fowToColors[i] = new Color(alpha, 0, 0, 0);
            }
            asyncGenerateTargetColorIndex = index;
            return asyncGenerateTargetColorIndex >= fowToColors.Length;
        }
        /// <summary>
        /// Moves each From value by lerp of the distance to its target, e.g. 0 toward 0.6 with lerp
        /// 0.6 gives 0.36.
        /// </summary>
        private bool AsyncLerpFromAndToColors(float percent, float lerp)
        {
            int index = Mathf.Clamp(Mathf.RoundToInt((float)fowFromColors.Length * percent), 0, fowFromColors.Length);
            for (int i = asyncLerpColorIndex; i < index; i++)
            {
                float fr = fowFromColors[i].r;
                float toR = fowToColors[i].r;
                fowFromColors[i] = new Color(Mathf.Lerp(fr, toR, lerp), 0, 0, 0);
            }
            asyncLerpColorIndex = index;
            return asyncLerpColorIndex >= fowFromColors.Length;
        }
        private bool AsyncResetToFogOfWarDataArray(float percent)
        {
            // Reports the phase finished when the grids do not exist.
            if (fowDataArray == null) return true;
            int index = Mathf.Clamp(Mathf.RoundToInt((float)fowDataArray.Length * percent), 0, fowDataArray.Length);
            for (int i = asyncResetFowDataIndex; i < index; i++)
            {
                fowDataArray[i] = staticFowDataArray[i];
            }
            asyncResetFowDataIndex = index;
            return asyncResetFowDataIndex >= fowDataArray.Length;
        }
        /// <summary>
        /// Takes the entity snapshot on the first call of a phase, then casts for the slice due by
        /// percent. Entities with no model, no revealer info, no hasFowVision or a range below 1.2
        /// are skipped. A static revealer not yet in the set is added instead of being cast this
        /// cycle; one already there is cast as well, and one no longer static is removed and cast.
        /// </summary>
        private bool AsyncDynamicReveal(float percent)
        {
            if (tempEntityList == null)
            {
                tempEntityList = new XList<KeyValuePair<int, ViewEntity>>();
            }
            if (tempEntityList.Count == 0)
            {
                var list = SimpleSingleton<VMCache>.Instance.ViewData.mViewEntities.GetList();
                for (int i = 0; i < list.Count; i++)
                {
                    tempEntityList.Add(list[i]);
                }
                asyncDyanimicRevealerIndex = 0;
            }

            if (tempEntityList != null && tempEntityList.Count > 0)
            {
                int index = Mathf.Clamp(Mathf.RoundToInt((float)tempEntityList.Count * percent), 0, tempEntityList.Count);
                for (int i = asyncDyanimicRevealerIndex; i < index; i++)
                {

                    ViewEntity entity = tempEntityList[i].Value;

                    if (entity.Model == null) continue;
                    KVFoWRevealerInfo revealer = entity.Model.foWRevealerInfo;
                    if (revealer == null) continue;
                    if (entity.Model == null) continue;

                    if (!revealer.hasFowVision) continue;
                    if (entity.Model.IsMyTeamate())
                    {
                        if (revealer.visionRange < 1.2f) continue;
                        if (revealer.isStatic && !IsStaticRevealerSetContain(entity))
                        {
                            TryAddStaticRevealer(entity);
                        }
                        else
                        {
                            if (!revealer.isStatic && IsStaticRevealerSetContain(entity))
                            {
                                TryRemoveStaticRevealer(entity);
                            }
                            Vector3 pos = entity.mTransform.position;
                            int gridRange = Mathf.RoundToInt(revealer.visionRange / 1.2f);
                            RevealFog(pos, gridRange);
                        }
                    }
                    else
                    {
                        if (revealer.visionRangeForEnemy < 1.2f) continue;
                        if (revealer.isStatic && !IsStaticRevealerSetContain(entity))
                        {
                            TryAddStaticRevealer(entity);
                        }
                        else
                        {
                            if (!revealer.isStatic && IsStaticRevealerSetContain(entity))
                            {
                                TryRemoveStaticRevealer(entity);
                            }
                            Vector3 pos = entity.mTransform.position;
                            int gridRange = Mathf.RoundToInt(revealer.visionRangeForEnemy / 1.2f);
                            RevealFog(pos, gridRange);
                        }
                    }
                }
                asyncDyanimicRevealerIndex = index;
                return asyncDyanimicRevealerIndex >= tempEntityList.Count;
            }
            // An empty entity list finishes the phase at once.
            return true;
        }
        #endregion

        /// <summary>
        /// Adding or removing a member sets needUpdateStaticFowData so the next StaticReveal
        /// rebuilds the static grid.
        /// </summary>
        private void TryAddStaticRevealer(ViewEntity entity)
        {
            if (!isEnable) return;
            if (entity == null) return;
            if (staticRevealerHashSet == null) return;
            if (staticRevealerHashSet.Contains(entity)) return;
            staticRevealerHashSet.Add(entity);
            needUpdateStaticFowData = true;
        }

        private void TryRemoveStaticRevealer(ViewEntity entity)
        {
            if (!isEnable) return;
            if (entity == null) return;
            if (staticRevealerHashSet == null) return;
            if (staticRevealerHashSet.Contains(entity))
            {
                staticRevealerHashSet.Remove(entity);
                needUpdateStaticFowData = true;
            }
        }

        private bool IsStaticRevealerSetContain(ViewEntity entity)
        {
            if (!isEnable) return false;
            if (entity == null) return false;
            if (staticRevealerHashSet == null) return false;
            return staticRevealerHashSet.Contains(entity);
        }

        /// <summary>
        /// Marks every cell fogged before static reveals are redrawn.
        /// </summary>
        private void ResetStaticFogOfWarDataArray()
        {
            for (int i = 0; i < staticFowDataArray.Length; i++)
            {
                staticFowDataArray[i] = 1;
            }
        }
    }
}
