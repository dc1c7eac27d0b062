/*
 * Draws the hand-aimed indicator for a skill: a range circle plus one shape chosen by the numeric
 * select type taken from the skill record, such as arrows, strips, sectors, rectangles, a
 * parabola, a snake, a shield or a reflecting arrow. ShowMark stores the skill, target and
 * direction, then activates the object. While IsShow is set, Update follows the player, reads the
 * aim from GameInput, smooths the rotation and position, moves the chosen shape, then rescales it
 * from the skill's fire and select radii. Several shapes are shortened where IndicatorAdaptive
 * detects obstacles, filtered by a byte list. HideMark deactivates and resets everything, and
 * Dispose also removes the angle-line timer handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TBL.X_Skill;

namespace DRALEBEX
{
    public class NewTargetSign : MonoBehaviour, IDisposable
    {
        public const float CIRCLE_SIZE = 1;     //范围指示的圆圈按钮尺寸
        public const float Fat_ARRAW_W = 1f;     //宽箭头预制件的基础宽度
        public const float THIN_ARRAW_W = 1f;    //细箭头预制件的基础宽度
        public const float LINE_ARRAW_W = 0.6f;       //云朵
        public const float LONG_ARRAW_W = 1f;    //长条预制件的基础宽度
        /// <summary>
        /// Length threshold used by ShowBFatArrawMark and ShowAngleLine: at or below it the prefab
        /// is only scaled (a length of 1.5 gives z scale 0.75); above it the attached effect
        /// stretches the arrow instead.
        /// </summary>
        public const float ARRAW_H = 2f;        //长度扩展为宽度两倍的就是射线
        /// <summary>
        /// ShowSnakeMark divides the fire range by this to get the z scale, so a fire range of 35
        /// gives 2.
        /// </summary>
        public const float SNAKE_ARRAW_W = 17.5f; // 灵蛇预制件的箭头宽度
        /// <summary>
        /// Set in Awake and cleared in Dispose; ChangeMarkQuaternionOrPosition does nothing while
        /// it is null.
        /// </summary>
        public static NewTargetSign Current { get; private set; } //当前技能指示手动释放选择器

        /// <summary>
        /// 圈圈指示器
        /// </summary>
        public GameObject CircleMark_B;

        /// <summary>
        /// Placed at the aim point for types 3, 5 and 9, and at the tip of the fixed-length arrow
        /// for type 15.
        /// </summary>
        public GameObject SelecterCircle_B;
        /// <summary>
        /// Only shown and scaled when the record's select_radius2 is positive.
        /// </summary>
        public GameObject Inner_Circle_B;

        /// <summary>
        /// 长条指示器
        /// </summary>
        public GameObject LongStrip_B;

        /// <summary>
        /// 射线指示器(红/灰)
        /// </summary>
        public GameObject ArrawLine_B;

        /// <summary>
        /// Effect components are cached in Start and stay null when the object is missing or lacks
        /// the component.
        /// </summary>
        private ArrowsEffect ArrawLine_B_effect;

        /// <summary>
        /// 肥箭头指示器(红/灰)
        /// </summary>
        public GameObject ArrawFat_B;

        private ArrowsEffect ArrawFat_B_effect;

        public GameObject ArrawThin_B;
        private ArrowsEffect ArrawThin_B_effect;

        // 细箭头指示器(颜色重绘)
        [SerializeField]
        private GameObject arrowThin_B_Colored;

        /// <summary>
        /// Receives the grey switch from ChangeColor for select types 2 and 4.
        /// </summary>
        private ColoredArrowsEffect arrowThin_B_coloredEffect;

        // 技能指示器-反射箭头
        [SerializeField]
        private GameObject arrowReflect;
        /// <summary>
        /// Drawn from the bounce segments that DoReflect collects into mReflectDatas.
        /// </summary>
        private ReflectArrowsEffect arrowReflect_effect;

        // 技能指示器-扇形
        [SerializeField]
        private GameObject coloredSectorIndicatorObject;
        /// <summary>
        /// Rebuilds its mesh from the obstacle lengths found by SectorDetect.
        /// </summary>
        private ColoredSectorIndicator coloredSectorIndicator;

        // 技能指示器-灵蛇
        [SerializeField]
        private GameObject coloredSnakeIndicatorObject;

        /// <summary>
        /// Cached so ShowSnakeMark can convert local detect points to world space and rescale the
        /// snake.
        /// </summary>
        private Transform coloredSnakeIndicatorTrans;
        private ColoredSnakeIndicator coloredSnakeIndicator;

        /// <summary>
        /// 三角形指标器
        /// </summary>
        public GameObject AngleLineB;
        /// <summary>
        /// Left, right and middle lines of the select type 7 indicator. The left and right lines
        /// open to minus and plus the angle, then the timer closes them toward each other.
        /// </summary>
        public GameObject AngleLineBL;
        public GameObject AngleLineBR;
        public GameObject AngleLineBM;
        private ArrowsEffect AngleLineBL_effect;
        private ArrowsEffect AngleLineBR_effect;
        private ArrowsEffect AngleLineBM_effect;

        // 扇形指标器
        public GameObject SectorB;

        public GameObject RecangleB;
        public GameObject RecangleCenterB;

        /// <summary>
        /// 抛物线指标器
        /// </summary>
        public GameObject Parabola_B;

        public GameObject SnakeArrowB;
        public GameObject ShieldArrowB;
        /// <summary>
        /// Copy of smoothRot made every frame; the type 7 branch reads its Angle to decide which
        /// side the sector faces. ResetTargetMsg puts it back to identity.
        /// </summary>
        public Rot CurrentRot = Rot.identity;
        /// <summary>
        /// Gates the per-frame work in Update; set by ShowMark and cleared by HideMark.
        /// </summary>
        public bool IsShow;

        /// <summary>
        /// Vector3.zero here means there is no target; see ShowMark.
        /// </summary>
        private Vector3 mTargetPos = Vector3.zero;
        /// <summary>
        /// Target minus the player position at ShowMark time. Types 5, 9 and 13 add it back to the
        /// moving player position, so the mark keeps its relative place.
        /// </summary>
        private Vector3 mTargetOffset = Vector3.zero;
        /// <summary>
        /// Scratch scale shared by every Show method. A component one method doesn't write keeps
        /// whatever the last writer left in it, and HideMark resets it to one.
        /// </summary>
        private Vector3 mScaleSize = Vector3.one;
        private bool mHasTarget;
        private ViewEntity mPlayer;
        private float selectRadius;
        private VSkillInfo mSkillInfo;
        private Dictionary<int, byte[]> mSkillAdaptiveMap = new Dictionary<int, byte[]>();

        /// <summary>
        /// Fetched from VMCache on first use, then cached until ClearUp clears it.
        /// </summary>
        private ViewEntity Player
        {
            get
            {
                if (mPlayer == null)
                {
                    mPlayer = VMCache.Instance.GetPlayer();
                }
                return mPlayer;
            }
        }

        public bool mIsRedState;

        /// <summary>
        /// When true, ChangeColor paints the gray colors and the grey effect variants. The line and
        /// parabola arrows are not activated while it holds.
        /// </summary>
        public bool IsRedState
        {
            get { return mIsRedState; }
            set { mIsRedState = value; }
        }

        //A skill distance cannot be reached. indicator should be red
        //显示红色指示器 
        public UnityEngine.MeshRenderer[] mListRender;

        /// <summary>
        /// Receives the fill colors, which share the hue of the line colors but have a lower alpha.
        /// </summary>
        public UnityEngine.MeshRenderer[] mFillListRender;
        /// <summary>
        /// HideMark deactivates each entry without a null check, so every slot must be assigned.
        /// </summary>
        public GameObject[] AllSign;

        private MaterialPropertyBlock prop;
        /// <summary>
        /// Written by CalculateTargetSightScale: true on the per-frame calls from Update and false
        /// on the calls from ShowMark. Most Show methods only activate their object when it is
        /// false and just rescale otherwise.
        /// </summary>
        public bool bUpdateOnly;

        /// <summary>
        /// Registers this instance as the one the other members check through Current.
        /// </summary>
        private void Awake()
        {
            Current = this;
        }

        /// <summary>
        /// Each effect lookup is guarded, so an unassigned prefab leaves its effect field null
        /// instead of throwing here.
        /// </summary>
        private void Start()
        {
            prop = new MaterialPropertyBlock();
            if (ArrawThin_B != null)
            {
                ArrawThin_B_effect = ArrawThin_B.GetComponent<ArrowsEffect>();
            }
            if (arrowThin_B_Colored != null)
            {
                arrowThin_B_coloredEffect = arrowThin_B_Colored.GetComponent<ColoredArrowsEffect>();
            }
            if (coloredSectorIndicatorObject != null)
            {
                coloredSectorIndicator = coloredSectorIndicatorObject.GetComponent<ColoredSectorIndicator>();
            }
            if (coloredSnakeIndicatorObject != null)
            {
                coloredSnakeIndicatorTrans = coloredSnakeIndicatorObject.transform;
                coloredSnakeIndicator = coloredSnakeIndicatorObject.GetComponent<ColoredSnakeIndicator>();
            }
            if (arrowReflect != null)
            {
                arrowReflect_effect = arrowReflect.GetComponent<ReflectArrowsEffect>();
            }
            if (ArrawFat_B != null)
            {
                ArrawFat_B_effect = ArrawFat_B.GetComponent<ArrowsEffect>();
            }
            if (ArrawLine_B != null)
            {
                ArrawLine_B_effect = ArrawLine_B.GetComponent<ArrowsEffect>();
            }
            if (AngleLineBL != null)
            {
                AngleLineBL_effect = AngleLineBL.GetComponent<ArrowsEffect>();
            }
            if (AngleLineBR != null)
            {
                AngleLineBR_effect = AngleLineBR.GetComponent<ArrowsEffect>();
            }
            if (AngleLineBM != null)
            {
                AngleLineBM_effect = AngleLineBM.GetComponent<ArrowsEffect>();
            }
        }

        #region 自动施放时的处理

        /// <summary>
        /// Makes Dispose idempotent, because both OnDestroy and outside callers can reach it.
        /// </summary>
        private bool mDisposed = false;

        /// <summary>
        /// Runs ClearUp once, then drops the static Current so later frames stop updating.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
            {
                return;
            }
            mDisposed = true;
            ClearUp();
            Current = null;
        }

        /// <summary>
        /// The timer handler is only removed when the BattleTimer singleton already exists, so
        /// teardown does not need a running timer. Each TryDispose result is written back into its
        /// field.
        /// </summary>
        private void ClearUp()
        {
            if (SimpleSingleton<BattleTimer>.HasInstance())
            {
                BattleTimer.TryRemoveTimerHandler(mCalculateNextAngle);
            }

            this.CircleMark_B = this.CircleMark_B.TryDispose();
            this.SelecterCircle_B = this.SelecterCircle_B.TryDispose();
            this.Inner_Circle_B = this.Inner_Circle_B.TryDispose();
            this.LongStrip_B = this.LongStrip_B.TryDispose();
            this.ArrawLine_B = this.ArrawFat_B.TryDispose();
            this.ArrawFat_B = this.ArrawLine_B.TryDispose();
            this.ArrawThin_B = this.ArrawThin_B.TryDispose();
            this.AngleLineBL = this.AngleLineBL.TryDispose();
            this.AngleLineBM = this.AngleLineBM.TryDispose();
            this.AngleLineBR = this.AngleLineBR.TryDispose();
            this.SkillRecord = this.SkillRecord.TryDispose();
            this.arrowReflect_effect = null;
            this.arrowReflect = null;
            this.mReflectDatas = null;
            this.mPlayer = null;
        }

        private void OnDestroy()
        {
            this.Dispose();
        }

        /// <summary>
        /// Each frame while shown: first place and scale the shape with update-only rules, then
        /// turn the angle lines by the timer-driven angle.
        /// </summary>
        private void Update()
        {
            if (IsShow)
            {
                ChangeMarkQuaternionOrPosition(true);
                ChangeAngleLineAngle();
            }
        }

        /// <summary>
        /// Line colors have alphas of about 0.5, 0.39 and 0.29, while the fill colors below use
        /// 0.157.
        /// </summary>
        public static Color COLOR_BLUE = new Color(0, 0.427f, 1, 0.502f);
        public static Color COLOR_RED = new Color(0.823f, 0, 0, 0.392f);
        public static Color COLOR_GRAY = new Color(0.5f, 0.5f, 0.5f, 0.294f);

        public static Color COLOR_BLUE_FILL = new Color(0, 0.427f, 1, 0.157f);
        public static Color COLOR_GRAY_FILL = new Color(0.5f, 0.5f, 0.5f, 0.157f);

        public int mSkillID;
        /// <summary>
        /// Select type code that picks the shape in every switch. HideMark sets it to 1, which no
        /// switch handles.
        /// </summary>
        public int mCurSelectType;

        /// <summary>
        /// Skill table row for the current skill. HideMark sets it to null, and
        /// ChangeMarkQuaternionOrPosition returns early while it is null.
        /// </summary>
        public TBL.X_Skill.Data.Values SkillRecord;

        /// <summary>
        /// 地图高度
        /// </summary>
        /// <param name="v"></param>
        /// <returns></returns>
        private LFixed GetMapHeight(Vector3 v)
        {
            // Returns zero when there is no current scene or the scene has no height map.
            // Otherwise it samples the height at the fixed-point x and z of the point.
            VGameScene curGameScene = SimpleSingleton<VMCache>.Instance.CurScene;
            if (curGameScene == null)
            {
                return LFixed.zero;
            }

            MapHypsogramInfo mapInfo = curGameScene.mMapHypsogramInfo;

            if (mapInfo == null)
            {
                return LFixed.zero;
            }

            LFixed height = mapInfo.GetHeight(Fix.ToFix(v.x), Fix.ToFix(v.z));
            return height;
        }

        /// <summary>
        /// 改变Mark的方向
        /// </summary>
        private void ChangeMarkQuaternionOrPosition(bool unpdateOnly = false)
        {
            // The flag is true on the per-frame calls from Update and false on the call from
            // ShowMark; only per-frame calls smooth and may skip the highlight.
            if (Player == null)
            {
                return;
            }
            if (null != Current)
            {
                float height = 0;
                // Cleared when a type 2 to 13 shape is dragged too little. The shape then keeps
                // its old rotation, but the scale is still recomputed at the end.
                bool highlight = true;

                if (SkillRecord == null || Player == null || Player.Model == null || Player.Model.UiInfo == null)
                {
                    return;
                }

                // A skill_style of 1 makes both GameInput calls use the other input source.
                bool useTargetDir = SkillRecord.skill_style != 1;
                VSkillInfo skillInfo1 = Player.Model.UiInfo.GetVSKillInfo(mSkillID);
                if (skillInfo1 == null)
                {
                    return;
                }

                //如果检查为空，取技能相关的配置
                if (skillInfo1 != null && skillInfo1.UseAdaptiveFiltList)
                {
                    mAdaptiveFiltList = skillInfo1.AdaptiveFiltList;
                }
                else
                {
                    mAdaptiveFiltList = VMCache.Instance.SplitManager.GetListByte(this.SkillRecord.adaptive_indicator_type, ',');
                }

                Vector3 Pos = Vector3.zero;
                Quaternion Rolatin = Quaternion.identity;
                Pos = Player.mTransform.position;
                // The whole indicator root follows the player, so the children's local transforms
                // are relative to the player.
                base.transform.position = Player.mTransform.position;
                // 
                if (mHasTarget)
                {
                    if (mCurSelectType == 3)
                    {
                        Pos = mTargetPos;
                    }
                    //技能包含角度的效果
                    else if (mCurSelectType == 9 || mCurSelectType == 5 || mCurSelectType == 13)
                    {
                        Pos += mTargetOffset;
                        if (SkillDir.magnitude <= 0)
                        {
                            Rolatin = Quaternion.identity;
                        }
                        else
                        {
                            Rolatin = Quaternion.LookRotation(SkillDir);
                        }
                    }
                    else
                    {
                        var dir = new Vector3(SkillDir.x, 0, SkillDir.z);
                        if (dir.magnitude <= 0)
                        {
                            Rolatin = Quaternion.identity;
                        }
                        else
                        {
                            Rolatin = Quaternion.LookRotation(dir);
                        }
                        var forward = SkillDir.normalized * skillInfo1.FireRadius * mCircleRatio;
                        Pos += forward;
                    }
                }
                else
                {
                    // Without a target the aim comes from input. The ratio scales the fire radius,
                    // so FireRadius 10 with ratio 0.3 gives a forward offset of (0, 0, 3) before
                    // rotation.
                    Vector3 dir = GameInput.GetTargetDir(useTargetDir);
                    var ratio = GameInput.GetTouchBtnRatio(useTargetDir);

                    var forward = Vector3.forward * skillInfo1.FireRadius * ratio;

                    switch (mCurSelectType)
                    {
                        case 3:         //宽箭头直线
                        case 5:         //长条
                        case 9:         //使用部分指标
                        case 14:
                        case 15:        //箭头+选择器
                            {
                                // No input direction falls back to the last SkillDir, so releasing
                                // the stick keeps the previous aim.
                                if (dir == Vector3.zero)
                                {
                                    dir = SkillDir;
                                }
                                dir.y = 0;
                                Rolatin = Quaternion.LookRotation(dir);

                                // Turns the straight-ahead offset into the aim direction before
                                // adding it to the player position.
                                forward = Rolatin * forward;
                                Pos += forward;
                                // The height is sampled at the final world position, so it is the
                                // map height under the mark.
                                Pos.y = (float)GetMapHeight(Pos);
                            }
                            break;
                        case 2: //细箭头直线
                        case 4: //劈砍-肥箭头
                        case 6: //射线
                        case 7: //扇形
                        case 8: //扇形颜色重绘的技能指示器
                        case 10:        //长方行指标
                        case 11:        // 技能指示器-灵蛇
                        case 12:    // 技能指示器-盾
                        case 13:        // 技能指示器-反射箭头
                            // On per-frame calls outside the Steam UI mode, a drag at or below
                            // base_circle_ratio leaves the shape and SkillAngle as they were.
                            if (unpdateOnly && ratio <= this.SkillRecord.base_circle_ratio && InputHelper.GetCurrentUIMode() != PlatFormUI.eSteamUI)
                            {
                                highlight = false;
                                break;
                            }
                            if (dir == Vector3.zero)
                            {
                                dir = SkillDir;
                            }
                            // SkillAngle keeps the horizontal aim angle as a short;
                            // ShowReflectArrow starts its bounce trace from it.
                            SkillAngle = (short)Tr.Angle(Fix.ToFix(dir.x), Fix.ToFix(dir.z));
                            dir.y = 0;
                            Rolatin = Quaternion.LookRotation(dir);
                            break;
                    }
                }

                // Changes under 75 degrees are slerped at SmoothFactor times deltaTime; at 60 fps
                // that is about 0.238, so each frame covers about 24% of the gap. Bigger jumps,
                // and calls that are not per-frame, snap at once.
                if (Quaternion.Angle(this.smoothRot, Rolatin) < NotSmoothAngle && unpdateOnly)
                {
                    this.smoothRot = Quaternion.Slerp(this.smoothRot, Rolatin, SmoothFactor * Time.deltaTime);
                }
                else
                {
                    this.smoothRot = Rolatin;
                }
                this.CurrentRot = this.smoothRot;
                // Position is smoothed in the same way, but it snaps when the mark is 10 or more
                // units away, because the squared threshold is 100.
                if ((this.smoothPos - Pos).sqrMagnitude < NotSmoothSqrDistance && unpdateOnly)
                {
                    this.smoothPos = Vector3.Lerp(this.smoothPos, Pos, SmoothFactor * Time.deltaTime);
                }
                else
                {
                    this.smoothPos = Pos;
                }
                Pos = this.smoothPos;

                // 
                Transform trans = null;
                // Only the shape of the current type is moved; SelecterCircle_B and Inner_Circle_B
                // are shared by types 3, 5 and 9.
                if (highlight)
                {
                    switch (mCurSelectType)
                    {
                        case 3:         //宽箭头直线
                            {
                                trans = SelecterCircle_B.transform;
                                trans.position = Pos;
                                Inner_Circle_B.transform.position = Pos;
                            }
                            break;
                        case 5:         //长条
                            {
                                trans = SelecterCircle_B.transform;
                                trans.position = Pos;
                                Inner_Circle_B.transform.position = Pos;
                                ShowBLineArrow(Pos, smoothRot);
                            }
                            break;
                        case 15:        //箭头+选择器
                            {
                                ShowFixedLengthLineArrow(smoothRot, skillInfo1.FireRadius, skillInfo1.SelectRadius);
                            }
                            break;
                        case 9:         //使用部分指标
                            {
                                trans = SelecterCircle_B.transform;
                                trans.position = Pos;
                                Inner_Circle_B.transform.position = Pos;
                                ShowBParabola(Pos, smoothRot);
                            }
                            break;
                        // Types 2 and 4 both turn the colored thin arrow and the fat arrow, so
                        // both objects must be assigned.
                        case 2: //细箭头直线
                        case 4: //劈砍-肥箭头
                            arrowThin_B_Colored.transform.rotation = smoothRot;
                            ArrawFat_B.transform.rotation = smoothRot;
                            break;
                        case 13:        //技能指示器-反射箭头
                            arrowReflect.transform.rotation = smoothRot;
                            break;
                        case 11: //技能指示器-灵蛇
                            coloredSnakeIndicatorTrans.rotation = smoothRot;
                            break;
                        case 12:    // 技能指示器-盾
                            {
                                // The shield sits OffsetRadius in front of the player along the
                                // smoothed aim and faces that way.
                                trans = ShieldArrowB.transform;
                                Vector3 posMove = smoothRot * Vector3.forward * skillInfo1.OffsetRadius;
                                Vector3 playerPos = ViewEntity.Player.mTransform.position;
                                Vector3 pos = playerPos + posMove;

                                trans.position = pos;
                                trans.rotation = smoothRot;
                            }
                            break;
                        case 8: //扇形颜色重绘的技能指示器
                            coloredSectorIndicatorObject.transform.rotation = smoothRot;
                            break;
                        case 7:     //扇形
                            //沿着元素技能方向
                            {
                                // Vector3.Angle is unsigned, from 0 to 180. When CurrentRot.Angle
                                // is over 180 it is mirrored to 360 minus itself, so an input 90
                                // degrees off forward becomes 270 on that side. With no usable
                                // input the lines take CurrentRot.
                                trans = AngleLineB.transform;
                                var dir = GameInput.GetTargetDir(useTargetDir);
                                if (dir.sqrMagnitude > 0.00001f)
                                {
                                    var angle = Vector3.Angle(Vector3.forward, dir);
                                    if (this.CurrentRot.Angle > 180)
                                    {
                                        angle = 360 - angle;
                                    }
                                    var rot = Quaternion.Euler(0, angle, 0);
                                    trans.rotation = rot;
                                }
                                else
                                {
                                    trans.rotation = this.CurrentRot;
                                }
                            }
                            break;
                        case 10:    //略方行指标
                            trans = this.RecangleB.transform;
                            trans.rotation = smoothRot;
                            break;
                        case 14:    //略方行指标(选择中心型)
                            trans = RecangleCenterB.transform;
                            trans.rotation = smoothRot;
                            trans.position = Pos;
                            break;
                        case 6: //射线
                            trans = LongStrip_B.transform;
                            trans.rotation = smoothRot;
                            break;


                    }
                }
                // Scaling runs even when highlight is false, with the same update-only flag.
                CalculateTargetSightScale(unpdateOnly);
            }
        }

        /// <summary>
        /// Entry point for showing the indicator. It stores the skill state, places the root on the
        /// player, activates the object and applies the current color.
        /// </summary>
        public void ShowMark(int skillId, TBL.X_Skill.Data.Values skillRecord, Vector3 targetPos, Vector3 skillDir, short angle, float circleRatio, bool refreshAngle)
        {
            mSkillID = skillId;
            mSkillInfo = this.Player.Model.UiInfo.GetVSKillInfo(mSkillID);
            // The adaptor is fetched here only; the sector, thin arrow and snake rely on it being
            // set by this call.
            mIndicatorAdaptor = VMCache.Instance.mIndicatorAdaptive;
            //如果检查为空，取技能相关的配置
            if (mSkillInfo != null && mSkillInfo.UseAdaptiveFiltList)
            {
                mAdaptiveFiltList = mSkillInfo.AdaptiveFiltList;
            }
            else
            {
                mAdaptiveFiltList = VMCache.Instance.SplitManager.GetListByte(skillRecord.adaptive_indicator_type, ',');
            }

            this.SkillDir = skillDir;
            this.SkillAngle = angle;
            this.mTargetPos = targetPos;
            // Taken at call time, so later player movement keeps the target's offset and not its
            // world position for types 5, 9 and 13.
            this.mTargetOffset = mTargetPos - Player.mTransform.position;
            // A target exactly at Vector3.zero counts as no target, and the aim then comes from
            // input.
            this.mHasTarget = mTargetPos != Vector3.zero;
            this.mCircleRatio = circleRatio;
            this.SkillRecord = skillRecord;
            this.IsShow = true;
            // The select type index is bounds-checked; out of range, mCurSelectType keeps its
            // earlier value, which is 1 after HideMark.
            if (mSkillInfo != null && this.SkillRecord.select_type.Length > mSkillInfo.SelectTypeIdx)
            {
                mCurSelectType = this.SkillRecord.select_type[mSkillInfo.SelectTypeIdx];
            }

            // Only with refreshAngle is the first placement and scaling done with update-only off,
            // which activates the shapes. Otherwise activation waits for Update, and most shapes
            // don't activate during update-only calls.
            if (refreshAngle)
            {
                ChangeMarkQuaternionOrPosition();
            }
            SetMarkStartPos();
            this.gameObject.SetActive2(true);
            // Reapplies the current color to the newly shown shape, since IsRedState may have been
            // left as it was.
            ChangeColor();
            
        }

        /// <summary>
        /// 计算范围计算
        /// </summary>
        private void CalculateTargetSightScale(bool updateScaleOnly = false)
        {
            // Stored in a field so every Show method called below sees the same update-only flag.
            this.bUpdateOnly = updateScaleOnly;
            mSkillInfo = this.Player.Model.UiInfo.GetVSKillInfo(this.mSkillID);
            if (mSkillInfo == null)
            {
                return;
            }
            float fireRadius = mSkillInfo.FireRadius;
            this.selectRadius = mSkillInfo.SelectRadius;
            // A fire radius of zero falls back to the select radius for the outer circle.
            ShowSkillRangeBMark(fireRadius == 0 ? this.selectRadius : fireRadius);
            float selectRadius2 = TBL.X_Skill.Data.map[this.mSkillID].select_radius2;
            switch (mCurSelectType)
            {
                case 3: //宽箭头直线//鞭子
                    {
                        ShowSelecterBRangeMark(this.selectRadius, selectRadius2);
                        break;
                    }
                case 5://长条
                    {
                        ShowSelecterBRangeMark(this.selectRadius, selectRadius2);
                        break;
                    }
                case 2://细箭头直线
                    {
                        ShowBThinArrawMark(fireRadius, this.selectRadius);
                        break;
                    }
                case 9://使用部分指标
                    {
                        ShowSelecterBRangeMark(this.selectRadius, selectRadius2);
                        break;
                    }
                case 4://肥箭头直线
                    {
                        ShowBFatArrawMark(fireRadius, this.selectRadius);
                        break;
                    }
                case 6://长条
                    {
                        ShowBLongArrawMark(this.selectRadius);
                        break;
                    }
                case 7://扇形
                    {
                        // For type 7, selectRadius is the opening angle and storage_capacity__time
                        // is how long the lines take to close.
                        ShowAngleLine(fireRadius, this.selectRadius, this.SkillRecord.storage_capacity__time);
                        break;
                    }
                case 8: //扇形颜色重绘的技能指示器
                    {
                        ShowSectorMark(fireRadius, this.selectRadius);
                        break;
                    }
                case 10: //长方形指标器
                    {
                        this.ShowRecangleMark(this.selectRadius, mSkillInfo.SelectWidth);
                        break;
                    }
                case 14:
                    {
                        // The centre rectangle is given half sizes here, while ShowRecangleMark
                        // halves its full sizes itself; both end with the same half-size scale.
                        this.ShowRecangleCenterMark(this.selectRadius / 2, mSkillInfo.SelectWidth / 2);
                        break;
                    }
                case 11: //技能指示器-灵蛇
                    {
                        ShowSnakeMark(fireRadius);
                        break;
                    }
                case 12: // 技能指示器-盾
                    {
                        this.ShowShieldMark(this.selectRadius / 2, mSkillInfo.SelectWidth / 2);
                        break;
                    }
                case 13: //技能指示器：反射箭头
                    {
                        this.ShowReflectArrow(fireRadius, this.selectRadius);
                        break;
                    }
            }
        }

        /// <summary>
        /// 隐藏Mark
        /// </summary>
        public void HideMark()
        {
            //如果刷新了角度
            if (AngleLineB != null && AngleLineB.activeSelf)
            {
                // The angle lines are reset before hiding, so the next type 7 display starts fully
                // open.
                ResetAngleLineB();
            }
            //隐藏所有的
            int len = this.AllSign.Length;
            // Indexed without null checks; every AllSign entry must exist.
            for (int i = 0; i < len; i++)
            {
                this.AllSign[i].SetActive2(false);
            }
            // The three line children are turned back on, so they show again whenever their parent
            // is next activated.
            if (AngleLineBL != null)
            {
                AngleLineBL.SetActive2(true);
            }
            if (AngleLineBR)
            {
                AngleLineBR.SetActive2(true);
            }
            if (AngleLineBM)
            {
                AngleLineBM.SetActive2(true);
            }
            this.SkillRecord = null;
            mScaleSize = Vector3.one;
            this.IsRedState = false;

            this.IsShow = false;
            this.gameObject.SetActive2(false);
            // 1 matches no case in any switch, so stale shapes are not touched after hiding.
            mCurSelectType = 1;
            this.mAngleLineCloseState = false;
        }

        /// <summary>
        /// 跟随的设置初始位置
        /// </summary>
        public void SetMarkStartPos()
        {
            // Without a player the root stays where it was.
            if (Player != null)
            {
                Vector3 pos = Player.mTransform.position;
                this.transform.position = pos;
            }
        }

        /// <summary>
        /// 显示红色Mark
        /// </summary>
        public void ShowRedMark()
        {
            // The early return skips repainting when the state does not change; ShowBlueMark below
            // mirrors it.
            if (IsRedState)
            {
                return;
            }
            IsRedState = true;
            ChangeColor();
        }

        /// <summary>
        /// 显示蓝色Mark
        /// </summary>
        public void ShowBlueMark()
        {
            if (!IsRedState)
            {
                return;
            }
            IsRedState = false;
            ChangeColor();
        }

        /// <summary>
        /// 改变指示器颜色
        /// </summary>
        private void ChangeColor()
        {
            // Both render lists are recolored through the _TintColor shader property, with outline
            // and fill colors chosen by the same flag.
            Color color = IsRedState ? COLOR_GRAY : COLOR_BLUE;
            mListRender.ChangeColor("_TintColor", color);
            Color fillColor = IsRedState ? COLOR_GRAY_FILL : COLOR_BLUE_FILL;
            mFillListRender.ChangeColor("_TintColor", fillColor);

            // Colored effects cannot be tinted through renderers, so each gets its own grey switch
            // for its type.
            switch (mCurSelectType)
            {
                case 2: //细箭头
                case 4: //劈砍-肥箭头
                    arrowThin_B_coloredEffect.SetGrey(IsRedState);
                    break;
                case 11: //技能指示器-灵蛇
                    coloredSnakeIndicator.SetGrey(IsRedState);
                    break;
                case 8: //扇形颜色重绘的技能指示器
                    coloredSectorIndicator.SetGrey(IsRedState);
                    break;
            }
            arrowReflect_effect.SetGrey(IsRedState);
        }

        /// <summary>
        /// Called with the select radius as angle. The mesh gets twice that as the full spread, so
        /// 30 gives a 60 degree sector. The detected lengths shorten the sector where obstacles
        /// are.
        /// </summary>
        private void ShowSectorMark(float radius, float angle)
        {
            // 技能指示器-扇形
            if (coloredSectorIndicatorObject != null && this.mIndicatorAdaptor != null)
            {
                if (!bUpdateOnly)
                {
                    coloredSectorIndicatorObject.SetActive2(true);
                }
                if (SkillRecord == null || Player == null || Player.Model == null || Player.Model.UiInfo == null)
                {
                    return;
                }

                bool useTargetDir = SkillRecord.skill_style != 1;
                VSkillInfo skillInfo1 = Player.Model.UiInfo.GetVSKillInfo(mSkillID);
                if (skillInfo1 == null)
                {
                    return;
                }

                if (ViewEntity.Player == null || ViewEntity.Player.mTransform == null)
                {
                    return;
                }

                Vector3 worldPos = ViewEntity.Player.mTransform.position;
                Vector3 worldDir = coloredSectorIndicatorObject.transform.forward;
                // Detection runs on the ground plane from the player's x and z, along the sector
                // object's current forward.
                worldPos.y = 0;
                this.mIndicatorAdaptor.SectorDetect(worldPos, worldDir, radius, angle, ref this.detectedLengthList, mAdaptiveFiltList);
                this.coloredSectorIndicator.UpdateSectorMesh(angle * 2f, radius, this.detectedLengthList);
            }
        }

        /// <summary>
        /// Unlike ShowRecangleMark, this rescales on every call, including update-only ones.
        /// </summary>
        private void ShowRecangleCenterMark(float h, float w)
        {
            if (this.RecangleCenterB != null)
            {
                if (!bUpdateOnly)
                {
                    RecangleCenterB.SetActive2(true);
                }
                this.mScaleSize.x = w;
                this.mScaleSize.z = h;
                this.RecangleCenterB.transform.localScale = this.mScaleSize;
            }
        }

        /// <summary>
        /// Only writes scale on non-update calls. A select radius of 10 and width 4 gives a scale
        /// of x 2 and z 5.
        /// </summary>
        private void ShowRecangleMark(float h, float w)
        {
            if (this.RecangleB != null && !bUpdateOnly)
            {
                RecangleB.SetActive2(true);
                this.mScaleSize.x = w / 2;
                this.mScaleSize.z = h / 2;
                this.RecangleB.transform.localScale = this.mScaleSize;
            }
        }

        /// <summary>
        /// Drops the fixed target so the next frames aim from input again.
        /// </summary>
        public void ResetTargetMsg()
        {
            if (mHasTarget)
            {
                mTargetPos = Vector3.zero;
                mHasTarget = false;
            }
            this.CurrentRot = Rot.identity;
            
        }

        /// <summary>
        /// About 1 divided by 0.07, so the lerp factor is that rate times deltaTime.
        /// </summary>
        private const float SmoothFactor = 14.285714f;
        private const float NotSmoothAngle = 75f;
        private const float NotSmoothSqrDistance = 100f;
        private Quaternion smoothRot = Quaternion.identity;
        private Vector3 smoothPos = Vector3.zero;


        /// <summary>
        /// 显示技能总范围Mark
        /// </summary>
        /// <param name="range"></param>
        private void ShowSkillRangeBMark(float range)
        {
            // A show_fire_range of 1 leaves the outer range circle untouched.
            if (this.SkillRecord.show_fire_range == 1)
            {
                return;
            }
            if (CircleMark_B != null)
            {
                if (!bUpdateOnly)
                {
                    this.CircleMark_B.SetActive2(true);
                }
                // x and z take the range; y keeps whatever mScaleSize held.
                mScaleSize.x = range;
                mScaleSize.z = range;

                this.CircleMark_B.transform.localScale = mScaleSize;
                // Keeps the circle's x and z and sets its y to the map height sampled there.
                this.CircleMark_B.transform.position = new Vector3(this.CircleMark_B.transform.position.x, (float)this.GetMapHeight(this.CircleMark_B.transform.position), this.CircleMark_B.transform.position.z);
            }
        }

        private void ShowSelecterBRangeMark(float range, float inner = 0)
        {
            // Scale is written only while the circle is inactive, so once shown it keeps its size
            // on later frames. When it is inactive during an update-only call it is scaled but
            // stays hidden.
            if (this.SelecterCircle_B != null && !this.SelecterCircle_B.activeSelf)
            {
                if (!this.bUpdateOnly)
                {
                    SelecterCircle_B.SetActive2(true);
                }
                this.mScaleSize.x = range;
                this.mScaleSize.z = range;
                this.SelecterCircle_B.transform.localScale = this.mScaleSize;
            }
            // The inner circle follows the same rule and only appears when a positive inner radius
            // is given.
            if (inner > 0 && this.Inner_Circle_B != null && !this.Inner_Circle_B.activeSelf)
            {
                if (!this.bUpdateOnly)
                {
                    this.Inner_Circle_B.SetActive(true);
                }
                this.Inner_Circle_B.transform.localScale = new Vector3(inner, 1, inner);
            }
        }

        /// <summary>
        /// The arrow length is fire radius minus select radius, shrunk by how far the selector is
        /// from the player; FireRadius 10, SelectRadius 2 and distance 5 give 8 times 0.5, which is
        /// 4.
        /// </summary>
        private void ShowBLineArrow(Vector3 circlePos, Quaternion q)
        {
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(this.mSkillID);
            float FireRadius = skillInfo.FireRadius;
            //实际的射线长度
            float range = FireRadius - skillInfo.SelectRadius; //选择器范围的
            float distance = Vector3.Distance(circlePos, Player.mTransform.position);
            float fireRatio = (float)Fix.ToFix(distance) / FireRadius;
            range = range * fireRatio;

            if (this.ArrawLine_B != null)
            {
                if (!this.ArrawLine_B.activeSelf)
                {
                    // Only activated when not in the red state, and only while inactive.
                    ArrawLine_B.SetActive2(!IsRedState);
                }
                mScaleSize.x = 1;
                float hypotenuse = range;
                this.ArrawLine_B.transform.rotation = q;
                this.ArrawLine_B_effect.UpdateRadius(hypotenuse);
            }
        }

        /// <summary>
        /// Type 15 draws a full-length arrow and puts the selector circle at its tip, activating
        /// both every frame. Fire radius 6 with select radius 1.5 gives a circle scaled 1.5, 6
        /// units along the arrow.
        /// </summary>
        private void ShowFixedLengthLineArrow(Quaternion q, float fireRadius, float selectRadius)
        {
            if (ArrawLine_B != null)
            {
                ArrawLine_B.SetActive2(true);
            }

            if (SelecterCircle_B != null)
            {
                SelecterCircle_B.SetActive(true);
            }

            this.ArrawLine_B.transform.rotation = q;
            this.ArrawLine_B_effect.UpdateRadius(fireRadius);
            this.SelecterCircle_B.transform.localScale = new UnityEngine.Vector3(selectRadius, 1, selectRadius);
            this.SelecterCircle_B.transform.position = this.ArrawLine_B.transform.position + this.ArrawLine_B.transform.forward * fireRadius;
        }

        private void ShowReflectArrow(float radius, float fireWidth)
        {
            if (arrowReflect != null)
            {
                if (!bUpdateOnly)
                {
                    arrowReflect.SetActive2(true);
                }
                // A zero width falls back to 1, so the arrow is never drawn with no width.
                if (Mathf.Approximately(fireWidth, 0.0f))
                {
                    fireWidth = 1.0f;
                }
                if (arrowReflect_effect != null)
                {
                    #region 天赋增强

                    // A pool of 15 segment records is built once and reused every frame. Three
                    // bounces with splitting make 1 + 2 + 4 + 8 = 15 segments, which fits exactly.
                    if (this.mReflectDatas == null)
                    {
                        this.arrowReflect_effect.reflectCount = 15;
                        this.mReflectDatas = new List<ReflectArrowsEffect.ReflectData>(15);
                        for (int i = 0; i < 15; i++)
                        {
                            this.mReflectDatas.Add(new ReflectArrowsEffect.ReflectData());
                        }
                    }

                    VTalentInfo talentInfo = Player.Model.UiInfo.TalentsInfo;

                    this.mMapInfo = VMCache.Instance.mMapInfoV;
                    this.mRadius = radius;
                    this.mDetectWidth = Fix.ToFix(this.SkillRecord.indicator_detectwidth);
                    this.mReflectDatasLength = 0;
                    // Talent 102603 allows 3 bounces instead of 2, and talent 102609 makes every
                    // bounce split into two rays.
                    this.mReflectCount = talentInfo.HasLearnedTalent(102603) ? 3 : 2;
                    this.mbSplitToTwo = talentInfo.HasLearnedTalent(102609);
                    Vec3 startPos = Player.mTransform.position;
                    // The trace starts at the player with SkillAngle; firstTime keeps the first
                    // segment even when its hit is very close.
                    this.DoReflect(startPos, this.SkillAngle, this.mReflectCount, true);

                    #endregion

                    // Only the first mReflectDatasLength records are current; later pool entries
                    // hold stale data.
                    this.arrowReflect_effect.UpdateRadius(ref this.mReflectDatas, this.mReflectDatasLength, fireWidth);
                }
            }
        }

        /// <summary>
        /// Traces one ray with IndicatorAdaptive.Adjust2, records it as a segment, and recurses
        /// from the collision point while bounces remain.
        /// </summary>
        private void DoReflect(Vec3 startPos, short angle, int repeatCount, bool firstTime = false)
        {
            Vec3 collidePos;
            short collideAngle;
            bool hitBorder = IndicatorAdaptive.Adjust2(this.mMapInfo, startPos, angle, Fix.ToFix(this.mRadius), out collidePos, out collideAngle, this.mDetectWidth, this.mAdaptiveFiltList);

            // On bounces, a hit whose squared distance from the start is below MapInfoV.LUNIT
            // counts as no hit, which ends that branch.
            if (!firstTime)
            {
                if ((collidePos - startPos).fastSqrMagnitude < MapInfoV.LUNIT)
                {
                    hitBorder = false;
                }
            }

            #region Add Data

            // 记录
            ReflectArrowsEffect.ReflectData arrowData;
            // Pooled records are reused in order; the list only grows when a trace needs more than
            // it holds.
            if (this.mReflectDatasLength < this.mReflectDatas.Count)
            {
                arrowData = this.mReflectDatas[this.mReflectDatasLength];
            }
            else
            {
                arrowData = new ReflectArrowsEffect.ReflectData();
                this.mReflectDatas.Add(arrowData);
            }
            arrowData.Angle = angle;
            arrowData.StartPos = startPos;
            Vec3 radiusVec = collidePos - startPos;
            arrowData.Radius = (float)(radiusVec.fastMagnitude);

            // Each segment is clamped to the full radius, so a ray that hits nothing is never
            // drawn longer than the skill reach.
            if (arrowData.Radius > this.mRadius)
            {
                arrowData.Radius = this.mRadius;
            }
            this.mReflectDatasLength++;

            #endregion

            if (hitBorder)
            {
                // The next heading is the collision angle minus the incoming angle.
                collideAngle -= angle;
                if (repeatCount > 0)
                {
                    repeatCount--;
                    // With splitting, each bounce fans into two rays DELTA_ANGLE to either side,
                    // and each branch gets the reduced bounce count.
                    if (this.mbSplitToTwo)
                    {
                        this.DoReflect(collidePos, (short)(collideAngle - DELTA_ANGLE), repeatCount);
                        this.DoReflect(collidePos, (short)(collideAngle + DELTA_ANGLE), repeatCount);
                    }
                    else
                    {
                        this.DoReflect(collidePos, collideAngle, repeatCount);
                    }
                }
            }
        }

        /// <summary>
        /// The arrow runs from the player toward the full fire radius. IndicatorAdaptive.Adjust
        /// finds where it is blocked, and the drawn length is the smaller of FireRadius and that
        /// distance; FireRadius 10 with a wall at 6 draws 6.
        /// </summary>
        private void ShowBThinArrawMark(float radius, float fireWidth)
        {
            if (arrowThin_B_Colored != null)
            {
                if (!bUpdateOnly)
                {
                    arrowThin_B_Colored.SetActive2(true);
                }
                if (Mathf.Approximately(fireWidth, 0.0f))
                {
                    fireWidth = 1.0f;
                }
                if (arrowThin_B_coloredEffect != null)
                {
                    bool useTargetDir = SkillRecord.skill_style != 1;
                    VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(this.mSkillID);
                    if (skillInfo == null)
                    {
                        return;
                    }
                    Vector3 startV3 = ViewEntity.Player.mTransform.position;
                    Vector3 maxV3 = startV3 + arrowThin_B_Colored.transform.forward * skillInfo.FireRadius;

                    Vector3 detectV3;
                    // The record's left offset and detect width decide the shape of the probe used
                    // to find obstacles.
                    this.mIndicatorAdaptor.Adjust(ref startV3, ref maxV3, out detectV3, mAdaptiveFiltList, this.SkillRecord.indicator_leftoffset, this.SkillRecord.indicator_detectwidth);
                    Vector3 direction = detectV3 - startV3;
                    float range = Math.Min(skillInfo.FireRadius, direction.magnitude);
                    float hypotenuse = range;
                    this.arrowThin_B_coloredEffect.UpdateRadius(radius, hypotenuse, fireWidth);
                }
            }
        }


        /// <summary>
        /// Only written while the strip is inactive, so it keeps its first size once shown. A width
        /// of zero or less falls back to x scale 1.
        /// </summary>
        private void ShowBLongArrawMark(float w)
        {
            if (this.LongStrip_B != null && !this.LongStrip_B.activeSelf)
            {
                this.mScaleSize.z = LONG_ARRAW_W;
                if (w > 0)
                {
                    mScaleSize.x = w / LONG_ARRAW_W;
                }
                else
                {
                    mScaleSize.x = 1;
                }
                this.LongStrip_B.transform.localScale = mScaleSize;
                if (!bUpdateOnly)
                {
                    LongStrip_B.SetActive2(true);
                }
            }
        }

        /// <summary>
        /// x is the width over the base width, or 1 for zero width. Lengths up to ARRAW_H only
        /// scale z (length 1 gives 0.5), and longer ones keep z at 1 and let the effect stretch the
        /// arrow to the full length.
        /// </summary>
        private void ShowBFatArrawMark(float h, float w)
        {
            if (ArrawFat_B != null)
            {
                if (!ArrawFat_B.activeSelf && !bUpdateOnly)
                {
                    ArrawFat_B.SetActive2(true);
                }
                this.mScaleSize.x = w == 0 ? 1 : w / Fat_ARRAW_W;
                this.mScaleSize.z = 1;
                float hal = h == 0 ? 1 : h;
                if (hal <= ARRAW_H)
                {
                    this.mScaleSize.z = hal / ARRAW_H;
                    this.ArrawFat_B.transform.localScale = this.mScaleSize;
                }
                else
                {
                    if (this.ArrawFat_B_effect != null)
                    {
                        this.ArrawFat_B_effect.UpdateRadius(hal, this.mScaleSize.x);
                    }
                    this.ArrawFat_B.transform.localScale = this.mScaleSize;
                }
            }
        }

        /// <summary>
        /// The parabola's z scale is the selector's distance from the player minus OffsetRadius; a
        /// distance of 7 with offset 1 gives 6.
        /// </summary>
        private void ShowBParabola(Vector3 circlePos, Quaternion q)
        {
            VSkillInfo skillInfo = Player.Model.UiInfo.GetVSKillInfo(this.mSkillID);
            float fireRadius = skillInfo.FireRadius;
            float distance = Vector3.Distance(circlePos, Player.mTransform.position);
            float range = (float)Fix.ToFix(distance) - skillInfo.OffsetRadius;
            float hypotenuse = range;

            if (this.Parabola_B != null)
            {
                if (!this.Parabola_B.activeSelf)
                {
                    Parabola_B.SetActive2(!IsRedState);
                }
                mScaleSize.x = 1;
                mScaleSize.z = hypotenuse;
                this.Parabola_B.transform.rotation = q;
                this.Parabola_B.transform.localScale = this.mScaleSize;
            }
        }

        /// <summary>
        /// 显示三角面板
        /// </summary>
        /// <param name="h"></param>
        private void ShowAngleLine(float h, float angle, float time)
        {
            if (bUpdateOnly)
            {
                return;
            }

            if (this.AngleLineB != null)
            {
                // The delegate is cached once, so the same instance can be checked, added and
                // later removed from the timer.
                if (this.mCalculateNextAngle == null)
                {
                    this.mCalculateNextAngle = this.CalculateNextAngle;
                }
                this.mAngleSpeed = angle / time * (float)GameConfig.FTime;
                XTimer timer = SimpleSingleton<BattleTimer>.Instance.Timer;
                // Guarded so showing the mark again does not register the handler twice.
                if (!timer.HaveUpdateHandler(this.mCalculateNextAngle))
                {
                    timer.AddUpdateHandler(this.mCalculateNextAngle);
                }
                this.mLogicALAngle = angle;
                mScaleSize.x = 1;
                mScaleSize.y = 1;
                mScaleSize.z = h / 2;

                mAngleLineR = new Rot(Fix.ToFix(-angle));
                mAngleLineQ = mAngleLineR;
                Transform trans;
                // Short lines are only scaled to half the length; longer lines are drawn by their
                // effects at the full length.
                if (h <= ARRAW_H)
                {
                    //本动画表现为没有伸展长度的过程
                    if (this.AngleLineBL != null)
                    {
                        trans = this.AngleLineBL.transform;
                        trans.localScale = this.mScaleSize;
                        trans.localRotation = mAngleLineQ;
                    }
                    if (this.AngleLineBM != null)
                    {
                        trans = this.AngleLineBM.transform;
                        trans.localScale = this.mScaleSize;
                    }
                    if (this.AngleLineBR != null)
                    {
                        // The right line is opened to the positive angle, mirroring the left.
                        mAngleLineR = new Rot(Fix.ToFix(angle));
                        mAngleLineQ = mAngleLineR;
                        trans = this.AngleLineBR.transform;
                        trans.localScale = this.mScaleSize;
                        trans.localRotation = mAngleLineQ;
                    }

                    if (!this.AngleLineB.activeSelf && !bUpdateOnly)
                    {
                        this.AngleLineB.SetActive2(true);
                    }
                }
                else
                {
                    if (this.AngleLineBL != null && this.AngleLineBL_effect != null)
                    {
                        trans = this.AngleLineBL.transform;
                        trans.localRotation = mAngleLineQ;
                        this.AngleLineBL_effect.UpdateArrowLine(h, true);
                    }
                    if (this.AngleLineBM != null && this.AngleLineBM_effect)
                    {
                        this.AngleLineBM_effect.UpdateArrowLine(h, false);
                    }
                    if (this.AngleLineBR != null && this.AngleLineBR_effect != null)
                    {
                        mAngleLineR = new Rot(Fix.ToFix(angle));
                        mAngleLineQ = mAngleLineR;
                        trans = this.AngleLineBR.transform;
                        trans.localRotation = mAngleLineQ;
                        this.AngleLineBR_effect.UpdateArrowLine(h, false);
                    }

                    if (!this.AngleLineB.activeSelf && !bUpdateOnly)
                    {
                        this.AngleLineB.SetActive2(true);
                    }
                }

            }
        }

        // 技能指示器-盾
        private void ShowShieldMark(float h, float w)
        {
            if (ShieldArrowB != null)
            {
                if (!ShieldArrowB.activeSelf && !bUpdateOnly)
                {
                    ShieldArrowB.SetActive2(true);
                }
                this.mScaleSize.x = w;
                this.mScaleSize.z = h;
                this.ShieldArrowB.transform.localScale = this.mScaleSize;
            }
        }

        // 技能指示器-灵蛇
        private void ShowSnakeMark(float fireRange)
        {
            if (coloredSnakeIndicatorObject != null)
            {
                // 检测点的状态
                coloredSnakeIndicatorObject.SetActive2(true);

                mScaleSize.x = 1;
                mScaleSize.z = fireRange / SNAKE_ARRAW_W;
                // 这个是实际的范围
                this.coloredSnakeIndicatorTrans.localScale = mScaleSize;

                // 获取数据
                if (this.snakeLeftPathDetectPoints == null || this.snakeRightPathDetectPoints == null)
                {
                    this.coloredSnakeIndicator.GetDetectPoints(out this.snakeLeftPathDetectPoints, out this.snakeRightPathDetectPoints);
                }

                // 检测的时候，默认都检测到左方的情况（因为贴图的坐标位于左方）
                int maxLen = this.snakeLeftPathDetectPoints.Length;
                float leftRatio = 1f; // 此部分为红色
                float rightRatio = 1f;
                // The first colliding left point sets the ratio to its index plus one over the
                // point count; 10 points with a hit at index 3 give 0.4. No hit keeps 1.
                for (int i = 0; i < this.snakeLeftPathDetectPoints.Length; i++)
                {
                    Vector3 leftPoint = this.snakeLeftPathDetectPoints[i];

                    Vector3 calcPoint = this.coloredSnakeIndicatorTrans.TransformPoint(leftPoint);

                    // 检测碰撞
                    if (this.mIndicatorAdaptor.CollideDetect(calcPoint, this.mAdaptiveFiltList))
                    {
                        leftRatio = (float)(i + 1) / (float)maxLen;
                        break;
                    }
                }

                // 计算右边
                for (int i = 0; i < this.snakeRightPathDetectPoints.Length; i++)
                {
                    Vector3 rightPoint = this.snakeRightPathDetectPoints[i];

                    Vector3 calcPoint = this.coloredSnakeIndicatorTrans.TransformPoint(rightPoint);

                    if (this.mIndicatorAdaptor.CollideDetect(calcPoint, this.mAdaptiveFiltList))
                    {
                        rightRatio = (float)(i + 1) / (float)maxLen;
                        break;
                    }
                }

                // 设置结果
                this.coloredSnakeIndicator.UpdateArrowColor(leftRatio, rightRatio);
            }
        }

        //当前指示三角形线的角度
        private bool CalculateNextAngle(float t)
        {
            this.nextAngleTime += UnityEngine.Time.deltaTime;
            if (this.nextAngleTime < GameConfig.FTime)
            {
                return false;
            }
            this.nextAngleTime = 0;
            this.mLogicALAngle -= this.mAngleSpeed;
            if (this.mLogicALAngle <= 0)
            {
                this.mAngleLineCloseState = true;
                this.mLogicALAngle = 0;
                return true;
            }
            return false;
        }

        /// <summary>
        /// 设置指示器箭头的偏移角度
        /// </summary>
        private void ChangeAngleLineAngle()
        {
            // Once the lines are closed their rotations are left as they are.
            if (this.mAngleLineCloseState)
            {
                return;
            }
            if (this.AngleLineB != null && this.AngleLineB.activeSelf)
            {

                // Both lines are moved each frame toward the timer's angle, the left one with the
                // positive value and the right one with its negative.
                Transform trans = AngleLineBL.transform;
                Quaternion q = trans.localRotation;
                Vector3 euler = q.eulerAngles;
                float angle = euler.y;
                Tr.CalculateDeltaAngle(ref angle, this.mLogicALAngle);
                euler.y = angle; //指标器从右往左转
                q.eulerAngles = euler;
                trans.localRotation = q;

                trans = AngleLineBR.transform;
                q = trans.localRotation;
                euler = q.eulerAngles;
                angle = euler.y;
                Tr.CalculateDeltaAngle(ref angle, -this.mLogicALAngle);
                euler.y = angle;
                q.eulerAngles = euler;
                trans.localRotation = q;
            }
        }

        /// <summary>
        /// 重置三角形指标选择器
        /// </summary>
        private void ResetAngleLineB()
        {
            // Restores the open position, minus and plus SelectRadius, which matches the angle
            // ShowAngleLine received. It then reopens the close state and removes the timer
            // handler.
            VSkillInfo info = Player.Model.UiInfo.GetVSKillInfo(this.mSkillID);
            if (info == null)
            {
                return;
            }

            Transform trans = AngleLineBL.transform;
            Quaternion Q = trans.localRotation;
            Vector3 euler = Q.eulerAngles;
            euler.y = -info.SelectRadius;
            Q.eulerAngles = euler;
            trans.localRotation = Q;

            trans = this.AngleLineBR.transform;
            Q = trans.localRotation;
            euler = Q.eulerAngles;
            euler.y = info.SelectRadius;
            Q.eulerAngles = euler;
            trans.localRotation = Q;

            this.mAngleLineCloseState = false;
            BattleTimer.TryRemoveTimerHandler(this.mCalculateNextAngle);
        }

        /// <summary>
        /// Obstacle filter for every detection call, refreshed each frame in
        /// ChangeMarkQuaternionOrPosition and set again in ShowMark.
        /// </summary>
        private List<byte> mAdaptiveFiltList;
        private IndicatorAdaptive mIndicatorAdaptor;

        /// <summary>
        /// Filled by SectorDetect through ref and passed straight to the sector mesh.
        /// </summary>
        private List<float> detectedLengthList;

        private List<ReflectArrowsEffect.ReflectData> mReflectDatas;
        /// <summary>
        /// Count of valid records in mReflectDatas for the current frame; it is reset before each
        /// trace.
        /// </summary>
        private int mReflectDatasLength;
        private MapInfoV mMapInfo;
        private float mRadius;
        private LFixed mDetectWidth;
        /// <summary>
        /// Side offset, in the trace's angle units, applied to each split ray.
        /// </summary>
        private const short DELTA_ANGLE = 20;
        private int mReflectCount;
        private bool mbSplitToTwo;

        private Vector3 mAngleLinePos = Vector3.zero;
        private Quaternion mAngleLineQ = Quaternion.identity;
        private Rot mAngleLineR = Rot.identity;
        /// <summary>
        /// Current half opening of the type 7 lines, reduced by the timer toward zero.
        /// </summary>
        private float mLogicALAngle;
        private float mAngleSpeed;
        /// <summary>
        /// Cached timer delegate so HaveUpdateHandler and TryRemoveTimerHandler receive the same
        /// instance.
        /// </summary>
        private Func<float, bool> mCalculateNextAngle;
        private bool mAngleLineCloseState;
        #endregion
        /// <summary>
        /// Fraction of the fire radius used to push the mark ahead when a target is set.
        /// </summary>
        private float mCircleRatio;

        /// <summary>
        /// Aim direction given by ShowMark; it is the fallback when input gives no direction.
        /// </summary>
        public Vector3 SkillDir { get; private set; }

        /// <summary>
        /// Horizontal aim angle. ShowMark sets it, and untargeted types 2 to 13 update it from
        /// input.
        /// </summary>
        public short SkillAngle { get; private set; }

        // 灵蛇的检测值
        private Vector3[] snakeLeftPathDetectPoints;
        /// <summary>
        /// Filled once by GetDetectPoints; right-side ratios are divided by the left array's
        /// length.
        /// </summary>
        private Vector3[] snakeRightPathDetectPoints;
        /// <summary>
        /// Time gathered since the last angle step in CalculateNextAngle.
        /// </summary>
        private float nextAngleTime;

    }
}
