/*
 * Drives an on-screen stick of move, attack or skill type from pointer events, or from Unity's
 * input axes when IsUseGameJoystick is set. Init must run before the pointer handlers, because it
 * caches the knob and background transforms and picks the radius for the type. Press and drag move
 * the knob to the pointer and clamp its offset from the background to the radius. They publish a
 * normalized axis through events, and for attack and skill sticks they push a direction and ratio
 * into GameInput. The attack stick also shifts its background against knob motion, scaled by a
 * sensitivity read from system settings. Update handles WASD for the move stick, repeats move
 * events while the knob is at the rim, and orbits RotSign around the knob direction.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using proto;

namespace DRALEBEX
{
    public class JoyStick : MonoBehaviour, System.IDisposable
    {
        /// <summary>
        /// 是否以按下的位置作为摇杆位置
        /// </summary>
        public bool IsUsePointDownPos = true;
        /// <summary>
        /// 是否需要计算摇杆偏移
        /// </summary>
        public bool NeedAutoOffset = true;

        /// <summary>
        /// Chooses the radius in Init and which branches run: ComputeAngle only acts on attack and
        /// skill sticks, and the keyboard and RotSign handling in Update only on the move stick.
        /// </summary>
        public JoyStickType joyStickType;

        /// <summary>
        /// When true, every pointer handler returns immediately and Update positions the knob from
        /// the Horizontal and Vertical axes instead.
        /// </summary>
        public bool IsUseGameJoystick;
        /// <summary>
        ///     轴有效最大移动范围（是一个半径大小）
        /// </summary>
        public float mJoyStickRadius = 300.4f;

        /// <summary>
        ///     放开后轴复位的回退速度
        /// </summary>
        public float JoyStickResetSpeed = 4f;

        private Vector2 mTouchSize = Vector2.zero;//轴移动范围大小
        private Vector2 mTouchAreaSize = Vector2.zero;
        /// <summary>
        /// Fraction of the radius treated as an inner circle when ComputeAngle turns the drag
        /// distance into TouchBtnRatio. It is set on each press.
        /// </summary>
        private float mBaseCircle = 0;
        private RectTransform selfTransform;
        private RectTransform BgTransform, BgTransform2;
        private bool isTouched;
        /// <summary>
        /// Set in GetJoyStickAxis to the knob's world position just before it jumps to the pointer,
        /// so the attack stick can measure how far the knob moved in that step.
        /// </summary>
        private Vector3 originPosition;//轴最初的位置
        /// <summary>
        /// Init sets it to three times the type's radius, for example 420 for the move stick.
        /// </summary>
        public float mJoyStickCancelRadius = 100;

        /// <summary>
        /// Offset in UI units from the background's anchored position to the knob's, clamped to
        /// JoyStickRadius. It is zeroed on release.
        /// </summary>
        private Vector2 touchedAxis;
        /// <summary>
        /// 当前轴开度
        /// </summary>
        public float JoyStickRadius
        {
            get
            {
                // The attack stick's radius shrinks as sensitivity grows. For example, 450 with
                // sensitivity 0.5 gives 300. The setter stores the raw value, so reading it back
                // for an attack stick does not return what was set.
                if (joyStickType == JoyStickType.ATTACK_JOYSTICK)
                {
                    return mJoyStickRadius / (Sensitivity + 1);
                }
                return mJoyStickRadius;
            }
            set { mJoyStickRadius = value; }
        }

        /// <summary>
        /// With radius 140, an offset of (70, 0) gives (0.5, 0) and (300, 0) gives (1, 0), so the
        /// length never exceeds 1.
        /// </summary>
        public Vector2 TouchedAxis
        {
            get
            {
                // Inside the radius the result is the offset divided by the radius, so it scales
                // with distance; outside it is the plain unit direction.
                if (touchedAxis.magnitude < JoyStickRadius)
                {
                    return touchedAxis / JoyStickRadius;
                }
                else
                {
                    return touchedAxis.normalized;
                }
            }
        }

        private bool SensitiveInited = false;
        private float SensitiveMin = 0f;
        private float SensitiveMax = 1f;

        /// <summary>
        /// Min and max are loaded only on first access. After that, each read fetches setting 9 and
        /// treats its value as a percent between them. For example, min 0.2, max 1.2 and value 50
        /// give 0.7. It returns 0 when the setting is missing, and an attack stick's radius read
        /// repeats this lookup each time.
        /// </summary>
        public float Sensitivity
        {
            get
            {
                if (!SensitiveInited)
                {
                    SensitiveInited = true;
                    InitSensitive();
                }

                uint mSettingID = 9;
                
                PbSetting tempSetting_SensitivityLevel = SystemSetModel.ins().getSystemSetInfoByID(mSettingID);
                if (tempSetting_SensitivityLevel != null)
                {
                    float sensitivityPercent = tempSetting_SensitivityLevel.value / 100f;
                    float sensitivity = (SensitiveMax - SensitiveMin);//灵敏度取值范围
                    return SensitiveMin + sensitivity * sensitivityPercent;
                }
                return 0f;
            }
        }


        /// <summary>
        /// Reads the sensitivity bounds from two constant-table entries; the defaults 0 and 1 apply
        /// until this has run.
        /// </summary>
        void InitSensitive()
        {
            SensitiveMin = E_ConstantValue.GetFloatValue(3001);
            SensitiveMax = E_ConstantValue.GetFloatValue(3002);
        }

        /// <summary>
        /// The most recent press, passed to OnPointerUp when the application loses focus.
        /// </summary>
        private PointerEventData mCurPointerEventData;

        /// <summary>
        ///     触屏按下事件
        /// </summary>
        public delegate void JoyStickTouchBegin(Vector2 vec);

        /// <summary>
        /// Receives TouchedAxis, the normalized axis, not the raw offset.
        /// </summary>
        public event JoyStickTouchBegin OnJoyStickTouchBegin;

        /// <summary>
        ///     触屏移动事件
        /// </summary>
        public delegate void JoyStickTouchMove(Vector2 vec);

        /// <summary>
        /// Fired from OnDrag, and every frame from Update while the knob stays at or beyond the
        /// radius.
        /// </summary>
        public event JoyStickTouchMove OnJoyStickTouchMove;

        /// <summary>
        ///     触屏离开事件 
        /// </summary>
        public delegate void JoyStickTouchEnd();

        /// <summary>
        /// Fired on release after the knob and axis have been reset.
        /// </summary>
        public event JoyStickTouchEnd OnJoyStickTouchEnd;

        public Image sTouchBtn;
        public GameObject sTouchBtnRed;
        /// <summary>
        /// The image's alpha as captured by Init. A press forces alpha 1, and release restores this
        /// value.
        /// </summary>
        private float sTouchBtnAlpha = 0f;
        public Vector2 TouchPoint
        {
            get { return sTouchBtn.rectTransform.localPosition; }
        }
        public Image mTouchImage; //普攻轴想触发需要改变轴的透明度 （摩擦石 = 2 ）
        public Image sTouchArea;
        public Image BgObj;
        public GameObject sTouchAreaRed;
        public GameObject RotSign;
        public GameObject smallCircle;
        public GameObject backGoundEffect;

        /// <summary>
        /// Drag depth beyond the inner circle as a fraction of the remaining radius, computed in
        /// ComputeAngle and reset to 0 on release.
        /// </summary>
        private float TouchBtnRatio = 0;

        /// <summary>
        /// Set by GetJoyStickAxis when the last offset reached the radius and was clamped.
        /// </summary>
        public bool isMaxSize = false;

        #region for test only
        //for test only
        public int TestAngle = -1;
        #endregion

        /// <summary>
        /// Registers for focus loss here; Dispose removes the registration.
        /// </summary>
        void Start()
        {
            InitEvent();
        }

        void InitEvent()
        {
            E_GameEvent.sNotifier.Regist("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
        }

        void RemoveEvent()
        {
            var noti = E_GameEvent.sNotifier;
            if (noti != null)
            {
                noti.Remove("APPLICATION_LOST_FOCUS", OnApplicationLostFocus);
            }
        }

        void OnApplicationLostFocus(ref EventArguments e)
        {
            // The release is forced only while the skill-button panel is open. OnPointerUp also
            // returns early if the stick was not being held, so an untouched stick is left as it
            // is.
            if (!UIPanelManager.IsOpen("PanelSkillBtns"))
            {
                return;
            }

            OnPointerUp(mCurPointerEventData);
        }

        public void Init(JoyStickType type, bool isUsePointDownPos = true)
        {
            IsUsePointDownPos = isUsePointDownPos;

            joyStickType = type;
            selfTransform = sTouchBtn.GetComponent<RectTransform>();
            BgTransform = sTouchArea.GetComponent<RectTransform>();
            // Without the optional BgObj the touch area is the background the knob is read against.
            BgTransform2 = BgTransform;
            if (BgObj != null)
            {
                BgTransform2 = BgObj.GetComponent<RectTransform>();
            }

            // Both sizes are captured at Init time from the knob and the touch area.
            mTouchSize = sTouchBtn.rectTransform.sizeDelta;
            mTouchAreaSize = sTouchArea.rectTransform.sizeDelta;
            switch (type)
            {
                case JoyStickType.MOVE_JOYSTICK:
                    JoyStickRadius = 140;
                    break;
                case JoyStickType.ATTACK_JOYSTICK:
                    JoyStickRadius = 450;
                    break;
                case JoyStickType.SKILL_JOYSTICK:
                    JoyStickRadius = 167;
                    break;
                default:
                    break;
            }
            // Computed from the getter, so for an attack stick it uses the radius already divided
            // by sensitivity + 1.
            mJoyStickCancelRadius = JoyStickRadius * 3f;

            if(mTouchImage != null)
            {
                sTouchBtnAlpha = mTouchImage.color.a;
            }

            sTouchBtnRed.SetActive2(false);
            sTouchAreaRed.SetActive2(false);
        }

        /// <summary>
        /// 触屏
        /// </summary>
        /// <param name="eventData"></param>
        public void OnPointerDown(PointerEventData eventData, float baseCircle = 0f)
        {
            // Inactive and axis-driven sticks ignore presses. Because isTouched is only set after
            // these checks, a later release also does nothing for them.
            if(!gameObject.activeSelf)
            {
                return;
            }

            if (IsUseGameJoystick)
            {
                return;
            }

            // Stored for ComputeAngle during the following drags.
            mBaseCircle = baseCircle;

            mCurPointerEventData = eventData;

            isTouched = true;

            if (mTouchImage != null)
            {
                mTouchImage.color = new Color(mTouchImage.color.r, mTouchImage.color.g, mTouchImage.color.b, 1);
            }
            // When NeedAutoOffset or IsUsePointDownPos is false, the press only marks the stick as
            // touched and raises its image alpha: the axis is not updated and no begin event
            // fires.
            if (NeedAutoOffset)
            {
                if (joyStickType != JoyStickType.MOVE_JOYSTICK)
                {
                    RotSign.SetActive2(false);
                }

                if (IsUsePointDownPos)
                {
                    // Moves the knob to the press point first. touchedAxis is measured before the
                    // backgrounds are moved, so the begin event carries the offset from where the
                    // background sat before the press.
                    touchedAxis = GetJoyStickAxis(eventData);
                    if (joyStickType == JoyStickType.ATTACK_JOYSTICK)
                    {
                        // Recentres the background on the knob so the first press reads as zero
                        // offset; only the attack stick moves its outer ring here, and any stick
                        // below when there is no BgObj.
                        BgTransform.position = selfTransform.position;
                    }
                    BgTransform2.position = selfTransform.position;
                    OnJoyStickTouchBegin?.Invoke(TouchedAxis);
                }
            }
        }

        /// <summary>
        /// Has no activeSelf check, so the focus-loss handler can release a stick even after it has
        /// been hidden.
        /// </summary>
        public void OnPointerUp(PointerEventData eventData)
        {
            if (IsUseGameJoystick)
            {
                return;
            }

            if (!isTouched)
            {
                return;
            }

            if (mTouchImage != null)
            {
                mTouchImage.color = new Color(mTouchImage.color.r, mTouchImage.color.g, mTouchImage.color.b, sTouchBtnAlpha);
            }

            // Clearing isTouched lets Update resume keyboard handling for the move stick on the
            // next frame.
            isTouched = false;
            RotSign.SetActive(false);
            selfTransform.anchoredPosition = originPosition;
            sTouchBtn.transform.localPosition = Vector3.zero;
            BgTransform2.transform.localPosition = Vector3.zero;
            touchedAxis = Vector2.zero;

            if (OnJoyStickTouchEnd != null)
            {
                OnJoyStickTouchEnd();
            }
            TouchBtnRatio = 0.0f;
        }

        public void OnDrag(PointerEventData eventData)
        {
            if(!gameObject.activeSelf)
            {
                return;
            }

            if (IsUseGameJoystick)
            {
                return;
            }
            // Order matters: the axis and knob position are updated first, then ComputeAngle reads
            // the new knob position, and then listeners get the new axis.
            touchedAxis = GetJoyStickAxis(eventData);
            ComputeAngle();
            if (OnJoyStickTouchMove != null)
            {
                OnJoyStickTouchMove(TouchedAxis);
            }
        }

        private bool mIsKeyDownW = false;
        private bool mIsKeyDownD = false;
        private bool mIsKeyDownA = false;
        private bool mIsKeyDownS = false;

        private float mHorizontal = 0;
        private float mVertical = 0;

        /// <summary>
        /// Each key has its own weight, so the sum of the held keys names one of eight directions.
        /// For example, W + D = 11 (RT) and S + A = -11 (LB). Opposite keys cancel: W + S gives 0,
        /// and W + S + D gives 10, which is D.
        /// </summary>
        private int Dir;
        private const int W = 1;
        private const int D = 10;
        private const int S = -1;
        private const int A = -10;
        private const int RT = 11;
        private const int RB = 9;
        private const int LB = -11;
        private const int LT = -9;

        private void ResetKeyDownState()
        {
            mIsKeyDownW = false;
            mIsKeyDownD = false;
            mIsKeyDownS = false;
            mIsKeyDownA = false;
        }

        /// <summary>
        /// Each axis, from -1 to 1, is scaled by the radius on its own. For example, horizontal 0.5
        /// with radius 140 gives x = 70, and both axes at 1 put the knob at (140, 140).
        /// </summary>
        private void SetTouchBtnPos()
        {
            float percent = 0f;
            float xpos = 0f;
            float ypos = 0f;
            if (mHorizontal != 0)
            {
                percent = mHorizontal / 1;//1为轴的最大位移值，为了归一化
                xpos = JoyStickRadius * percent;
            }

            if (mVertical != 0)
            {
                percent = mVertical / 1;//1为轴的最大位移值，为了归一化
                ypos = JoyStickRadius * percent;//轴最大位移 * 百分比 = 当前轴的值
            }
            sTouchBtn.transform.localPosition = new Vector3(xpos, ypos, 0);//控制轴的坐标值
            // For the axis-driven stick, touched means any axis is non-zero.
            if (mVertical != 0 || mHorizontal != 0)
            {
                isTouched = true;
            }
            else
            {
                isTouched = false;
            }
            RotSign.SetActive(isTouched && GameInput.OutBaseCircle());
        }

        /// <summary>
        /// Only smallCircle is shown, but backGoundEffect must also be assigned for that to happen.
        /// </summary>
        public void ShowCommonSkillJoyEffect()
        {
            if (null != smallCircle && null != backGoundEffect)
            {
                smallCircle.SetActive(true);
            }
        }

        public void ShowTouchBtn()
        {
            sTouchBtn.gameObject.SetActive2(true);
        }

        public void ShowBigCircleEffect()
        {
            backGoundEffect.SetActive(true);
        }

        public void HideBigCircleEffect()
        {
            backGoundEffect.SetActive(false);
        }

        void Update()
        {
            if (IsUseGameJoystick)
            {
                mHorizontal = Input.GetAxis("Horizontal");
                mVertical = Input.GetAxis("Vertical");
                SetTouchBtnPos();
            }

            //方向摇杆是不需要随着拖动距离变化位置
            if (!IsUseGameJoystick && isTouched && touchedAxis.magnitude >= JoyStickRadius)
            {
                // OnDrag fires only when the pointer moves, so a knob held still at the rim keeps
                // sending move events from here every frame.
                if (OnJoyStickTouchMove != null)
                {
                    OnJoyStickTouchMove(TouchedAxis);
                }
            }

            // Keyboard input runs only while no pointer holds the stick, so touch takes priority
            // over WASD.
            if (!IsUseGameJoystick && !isTouched)
            {
                ResetKeyDownState();
                if (joyStickType == JoyStickType.MOVE_JOYSTICK)
                {
                    KeyboardMoveHadle();
                }
            }

            // For the move stick this overrides, every frame, the RotSign visibility set earlier
            // in the frame.
            if (joyStickType == JoyStickType.MOVE_JOYSTICK)
            {
                RotSign.SetActive(GameInput.OutBaseCircle());
            }

            if (null != RotSign && RotSign.activeSelf)
            {
                var t = sTouchBtn.transform.localPosition;
                int angle = Tr.Angle(Fix.ToFix(t.x), Fix.ToFix(t.y));             
                // The angle is turned into a z rotation in degrees for the sign and then converted
                // to radians for its position.
                float eulerAngle = 360 - angle;
                RotSign.transform.localRotation = Quaternion.Euler(0, 0, eulerAngle);
                eulerAngle = eulerAngle * Mathf.Deg2Rad;
                // Rotating the up vector by e gives (-sin e, cos e), so the sign sits 225 units
                // out along the direction it faces. For example, e = 0 gives (0, 225) and e = 90
                // gives (-225, 0).
                RotSign.transform.localPosition = new Vector3(-225 * Mathf.Sin(eulerAngle), 225 * Mathf.Cos(eulerAngle), 0);
            }
        }

        /// <summary>
        /// 每一帧计算当前角色移动方向的角度，攻击方向的角度
        /// </summary>
        private void ComputeAngle()
        {
            if (joyStickType != JoyStickType.MOVE_JOYSTICK)//当前为攻击摇杆时设置角色朝向到轴当前的方向
            {
                Vector3 curPos = sTouchBtn.transform.localPosition;//获取轴当前局部坐标
                // A knob at the centre only zeroes the ratio and pushes no new direction.
                if(Mathf.Abs(curPos.x) < 0.00001f && Mathf.Abs(curPos.y) < 0.00001f)
                {
                    TouchBtnRatio = 0.0f;//当值为0时 角色为正三角形，值为1时角色为十字星
                    return;
                }
                Vector3 dragOffset = selfTransform.anchoredPosition - BgTransform2.anchoredPosition;
                // For example, radius 167, baseCircle 0.3 and a drag of 100 give (100 − 50.1) /
                // 116.9 ≈ 0.43, and a drag equal to the radius gives 1. A drag inside the inner
                // circle gives a negative ratio.
                TouchBtnRatio = (dragOffset.magnitude - (JoyStickRadius * mBaseCircle)) / (JoyStickRadius * (1 - mBaseCircle)); 
                bool isSkillJoyStick = joyStickType == JoyStickType.SKILL_JOYSTICK;
                GameInput.SetTouchBtnRatio(isSkillJoyStick, TouchBtnRatio);                
                // The 2D drag maps x to world x and y to world z. A mirrored camera flips both.
                if (GameConfig.MirroredCamera)
                {
                    GameInput.SetTargetDir(isSkillJoyStick, new Vector3(-dragOffset.x, 0, -dragOffset.y));
                }
                else
                {
                    GameInput.SetTargetDir(isSkillJoyStick, new Vector3(dragOffset.x, 0, dragOffset.y));
                }
            }
        }

        /// <summary>
        /// 模拟鼠标移动，如果没有键盘操作就返回false
        /// </summary>
        /// <returns></returns>
        private bool KeyboardMoveHadle()
        {
            // Returns true only when keys are held but cancel out, for example W with S. A
            // resolved direction sets it back to false.
            bool isResetPos = false;
            int DirResult = 0;
            float targetAngle = 0;
            Vector2 inputMoveDir = Vector2.zero;
            if (Input.GetKey(KeyCode.W))
            {
                mIsKeyDownW = true;
                inputMoveDir += Vector2.up;
                isResetPos = true;
                DirResult += W;
            }

            if (Input.GetKey(KeyCode.S))
            {
                mIsKeyDownS = true;
                inputMoveDir += Vector2.down;
                isResetPos = true;
                DirResult += S;
            }

            if (Input.GetKey(KeyCode.A))
            {
                mIsKeyDownA = true;
                inputMoveDir += Vector2.left;
                isResetPos = true;
                DirResult += A;
            }

            if (Input.GetKey(KeyCode.D))
            {
                mIsKeyDownD = true;
                inputMoveDir += Vector2.down;
                isResetPos = true;
                DirResult += D;
            }

            Vector3 tmpPos = Vector3.zero;

            // A zero sum, from no keys or from keys that cancel, puts the knob at the centre.
            if (DirResult != 0)
            {
                switch (DirResult)
                {
                    case W:
                        targetAngle = 0;
                        break;
                    case RT:
                        targetAngle = 45;
                        break;
                    case D:
                        targetAngle = 90;
                        break;
                    case RB:
                        targetAngle = 135;
                        break;
                    case S:
                        targetAngle = 180;
                        break;
                    case LB:
                        targetAngle = 225;
                        break;
                    case A:
                        targetAngle = 270;
                        break;
                    case LT:
                        targetAngle = 315;
                        break;
                    default:
                        break;
                }
                Transform tmp = GlobalLogic.gTmpTransform;
                // Rotating (0, R) by 360 minus the target angle turns it clockwise. For example, D
                // (90) with R = 140 gives (140, 0), and S (180) gives (0, -140).
                tmpPos = Quaternion.Euler(0, 0, 360 - targetAngle) * new Vector3(0, JoyStickRadius, 0);
                isResetPos = false;
                {
                    // Float error leaves residues such as -6e-6 at right angles; these are snapped
                    // to exactly 0.
                    if (Mathf.Abs(tmpPos.y) < 0.00001f)
                    {
                        tmpPos.y = 0;
                    }
                    if (Mathf.Abs(tmpPos.x) < 0.00001f)
                    {
                        tmpPos.x = 0;
                    }
                    sTouchBtn.transform.localPosition = tmpPos;
                }
            }
            else
            {
                sTouchBtn.transform.localPosition = Vector3.zero;
            }

            return isResetPos;
        }

        /// <summary>
        /// 返回轴移动方向头尖指向的向量, 值会随着滑动范围变化而改变
        /// </summary>
        /// <param name="eventData"></param>
        /// <returns></returns>
        private Vector2 GetJoyStickAxis(PointerEventData eventData)
        {
            Vector3 worldPoint;
            // Projects the screen point onto the knob's plane using the press camera. If the
            // projection fails, the knob stays where it was and originPosition is not updated.
            if (RectTransformUtility.ScreenPointToWorldPointInRectangle(selfTransform, eventData.position, eventData.pressEventCamera, out worldPoint))
            {
                originPosition = selfTransform.position;
                selfTransform.position = worldPoint;
            }

            var v = selfTransform.anchoredPosition - BgTransform2.anchoredPosition; //大本的中心点为圆心指向小圆心的路径向量

            // Clamps to the circle. For example, radius 140 and an offset of (300, 400) give (84,
            // 112), and the knob is written back to that anchored position.
            isMaxSize = v.magnitude >= JoyStickRadius;
            if (isMaxSize)
            {
                v = v.normalized * JoyStickRadius;
                selfTransform.anchoredPosition = v;
            }

            // The attack background moves opposite to the knob's step, scaled by sensitivity. With
            // sensitivity 0 it stays put.
            if(joyStickType == JoyStickType.ATTACK_JOYSTICK)
            {
                Vector3 delta = selfTransform.position - originPosition;//圆球偏移量
                delta *= Sensitivity;
                BgTransform.position = BgTransform.position - delta;
            }

            return v;
        }

        public void HideJoystick()
        {
            // The knob is re-centred before it is hidden, so it reappears at the centre.
            sTouchBtn.transform.localPosition = Vector3.zero;
            sTouchBtn.gameObject.SetActive2(false);
            smallCircle.SetActive2(false);
            backGoundEffect.SetActive2(false);
            gameObject.SetActive2(false);
        }

        public void ShowOutLine()
        {
            // Swaps the touch area for its red copy at the same position and scale. The red knob
            // copies the knob only while the knob is visible.
            sTouchAreaRed.SetActive2(true);
            sTouchArea.gameObject.SetActive2(false);
            sTouchAreaRed.transform.localPosition = sTouchArea.transform.localPosition;
            sTouchAreaRed.transform.localScale = sTouchArea.transform.localScale;

            if(sTouchBtn.gameObject.activeSelf)
            {
                sTouchBtnRed.SetActive2(true);
                sTouchBtnRed.transform.localPosition = sTouchBtn.transform.localPosition;
                sTouchBtnRed.transform.localScale = sTouchBtn.transform.localScale;
            }
        }

        public void HideOutLine()
        {
            // Restores the normal touch area and hides both red copies.
            sTouchAreaRed.SetActive2(false);
            sTouchBtnRed.SetActive2(false);
            sTouchArea.gameObject.SetActive2(true);
        }

        public void OnDestroy()
        {
            // Dispose is guarded, so destruction after an explicit Dispose does nothing more.
            Dispose();
        }
        #region IDisposable

        private bool mDisposed;
        public void Dispose()
        {
            if (!mDisposed)
            {
                mDisposed = true;

                // The focus-loss handler is removed before the references are released, so the
                // notifier holds nothing that points back to this stick.
                RemoveEvent();

                selfTransform = selfTransform.TryDispose();
                OnJoyStickTouchBegin = OnJoyStickTouchBegin.TryDispose();
                OnJoyStickTouchMove = OnJoyStickTouchMove.TryDispose();
                OnJoyStickTouchEnd = OnJoyStickTouchEnd.TryDispose();
                mCurPointerEventData = mCurPointerEventData.TryDispose();
                sTouchBtn = sTouchBtn.TryDispose();
                sTouchBtnRed = sTouchBtnRed.TryDispose();

                if (mTouchImage != null)
                {
                    mTouchImage = mTouchImage.TryDispose();
                }

                sTouchArea = sTouchArea.TryDispose();
                sTouchAreaRed = sTouchAreaRed.TryDispose();
                RotSign = RotSign.TryDispose();
                smallCircle = smallCircle.TryDispose();
                backGoundEffect = backGoundEffect.TryDispose();
            }
        }

        #endregion
    }
}
