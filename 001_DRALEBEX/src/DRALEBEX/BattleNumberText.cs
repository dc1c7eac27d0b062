/*
 * A pooled floating combat number that is placed over a target, drawn according to a display type
 * (critical, normal damage or heal, experience, or a fixed cyan tint), and sized by the value's
 * magnitude. ShowNumber sets up the state and activates the object, and each LateUpdate after that
 * counts down the show time and reprojects the target through the game camera onto the camera
 * canvas. Non-critical numbers follow a parabola driven by elapsed time, while critical numbers
 * stay pinned at a point chosen once. When time runs out or the target is gone, RestGameObject
 * clears the state and puts the object back in the VMCache pool, so ShowNumber must run again
 * before the object is reused.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
namespace DRALEBEX
{
    public class BattleNumberText : MonoBehaviour,IDisposable
    {
        public enum ENumberTextType
        {
            LEFT,
            RIGHT,
            UP
        }
        public enum ShowNumberType
        {
            CRITICAL,
            NORMAL,
            EXP,
            KING_HP
        }
        public SpriteNumber NumberTxt;
        public GameObject CriticalContent;
        public SpriteNumber CriticalText;
        public Outline mNumberOutLine;
        private const string ADD_PREFIX = "+";
        /// <summary>
        /// Stores a ShowNumberType as an int, which is compared against cast enum values in
        /// ShowNumber and UpdatePos.
        /// </summary>
        private int mShowType;
        /// <summary>
        /// Counts down in LateUpdate. If showTime is zero or less, the countdown never starts and
        /// the number stays until its target becomes null.
        /// </summary>
        private float mShowTimeLength;
        /// <summary>
        /// Seconds since the number was shown, passed to GetParabolaPos as the curve parameter.
        /// </summary>
        private float mTime;
        private Transform mTarget;
        private Vector3 mOffsetPos = Vector3.zero;
        private Vector3 uiPos = Vector3.zero;
        private float scale = 0.2f;
        private Vector3 mScaleCoefficient = new Vector3(1, 1, 1);
        /// <summary>
        /// World point fixed once by ExecuteCritical, so a critical number does not follow the
        /// target as it moves.
        /// </summary>
        private Vector3 mStartPos = Vector3.zero;
        private ENumberTextType textType;
        /// <summary>
        /// Set by ShowNumber and cleared by RestGameObject, so a pooled instance does no per-frame
        /// work.
        /// </summary>
        private bool bNeedUpdate;
        public ENumberTextType TextMoveType { set { textType = value; } }

        public Vector3 SetOffsetPos { set { mOffsetPos = value; } }
        private bool mDispose;

        void LateUpdate()
        {

            if (!bNeedUpdate)
                return;

            if (mShowTimeLength > 0 && null != mTarget)
            {
                mShowTimeLength -= Time.deltaTime;
                // Returns right after pooling so that mTime is not advanced and the position is
                // not moved on a recycled object.
                if (mShowTimeLength <= 0f)
                {
                    RestGameObject();
                    return;
                }
                mTime += Time.deltaTime;

                UpdatePos();
            }
            // Also catches targets that Unity has destroyed, because its overloaded null check
            // treats them as null, and ends the display early.
            if (null == mTarget)
            {
                RestGameObject();
            }
        }

        private void UpdatePos()
        {
            // Without a camera or UI manager the position simply keeps its last value for this
            // frame.
            if (null == VCameraCtrl.GameCamera)
                return;
            if (null == Uimanager.Ins)
                return;

            if (null != mTarget)
            {
                Vector3 worldPos = Vector3.zero;
                Vector3 offsetPos = Vector3.zero;

                if (mShowType == (int)ShowNumberType.CRITICAL)
                {
                    worldPos = mStartPos;

                }
                else
                {
                    worldPos = mTarget.position;

                    offsetPos = mOffsetPos;
                }
               
                // The offset is added after projection, so mOffsetPos is measured in screen pixels
                // rather than world units.
                Vector3 uiPos = VCameraCtrl.GameCamera.WorldToScreenPoint(worldPos);
                uiPos += offsetPos;

                uiPos = UICanvasManager.Instance.CameraCanvas.ScreenToWorldPoint(uiPos);
                this.uiPos = uiPos;
                if (mShowType != (int)ShowNumberType.CRITICAL)
                    this.uiPos = GlobalFunction.GetParabolaPos(uiPos, mTime, textType, scale);
                this.transform.position = this.uiPos;
            }
           

        }

        /// <summary>
        /// Fields are set before the switch because ExecuteCritical reads mTarget, which must be a
        /// live Transform for critical numbers. A ShowType outside the enum matches no case but
        /// still activates the object.
        /// </summary>
        public void ShowNumber(int number, Transform target, int ShowType, float speedScale = 1, float showTime = 0.6f, bool isCritical = false)
        {
            bNeedUpdate = true;
            mShowType = ShowType;
            mTarget = target;
            scale = speedScale;

            mShowTimeLength = showTime;

            this.transform.SetParent(Uimanager.Ins.NumberTextParent);
            this.transform.localScale = Vector3.one;

            switch (ShowType)
            {
                case (int)ShowNumberType.CRITICAL:
                    ExecuteCritical(number);
                    break;
                case (int)ShowNumberType.NORMAL:
                    ExecuteSimple(number);
                    break;
                case (int)ShowNumberType.EXP:
                    ExecuteExp(number);
                    break;
                case (int)ShowNumberType.KING_HP:
                    ExecuteKingHp(number);
                    break;
            }

            if (NumberTxt)
            {
                NumberTxt.NeedUpdate = true;
            }

            if (CriticalText)
            {
                CriticalText.NeedUpdate = true;
            }
            // Makes this the first child of NumberTextParent, so numbers shown later are drawn
            // over it.
            transform.SetAsFirstSibling();
            gameObject.SetActive2(true);
            // Positions the number at once so that it does not appear for a frame at the pooled
            // parking position.
            UpdatePos();
        }

        /// <summary>
        /// 显示敌方英雄HP变化值
        /// </summary>
        /// <param name="value"></param>
        private void ExecuteKingHp(int value)
        {
            CriticalContent.SetActive2(false);
            NumberTxt.gameObject.SetActive2(true);
            NumberTxt.SetNumber(value);
            NumberTxt.SetColor(new Color32(23, 203, 219, 255));
            SetTextFontSizeByValue(NumberTxt, value);

        }
        /// <summary>
        /// 显示经验值变化
        /// </summary>
        private void ExecuteExp(int value)
        {
            CriticalContent.SetActive2(false);
            NumberTxt.gameObject.SetActive2(true);
            NumberTxt.SetNumber(value);
            NumberTxt.SetColor(Color.white);
            SetTextFontSizeByValue(NumberTxt, value);

        }
        /// <summary>
        /// 显示伤害或治疗的值
        /// </summary>
        /// <param name="value"></param>
        private void ExecuteSimple(int value)
        {
            CriticalContent.SetActive2(false);
            NumberTxt.gameObject.SetActive2(true);
            SetTextFontSizeByValue(NumberTxt, value);

            // Positive values turn on showAddSp and are green, while zero and negative values are
            // red.
            if (value > 0)
            {
                NumberTxt.showAddSp = true;
                NumberTxt.SetNumber(value);
                NumberTxt.SetColor(new Color(45 / 255f, 255 / 255f, 104 / 255f));
            }
            else
            {
                NumberTxt.SetNumber(value);
                NumberTxt.SetColor(new Color(232 / 255f, 59 / 255f, 59 / 255f));
            }
        }
        /// <summary>
        /// 显示暴击效果
        /// </summary>
        /// <param name="value"></param>
        private void ExecuteCritical(int value)
        {
            CriticalContent.SetActive2(true);
            NumberTxt.gameObject.SetActive2(false);

            #region 随机方向
            var dir = new Vector3(1, -0.5f, 0);
            int randomRot = UnityEngine.Random.Range(0, 90);
            // The direction is always the same, and only its length changes. Mathf.Sin takes
            // randomRot (0–89) as radians, so the factor falls between 0 and 1. For example,
            // randomRot 1 gives about 0.84, which shifts the start 0.84 right and 0.42 down.
            dir *= Mathf.Abs(Mathf.Sin(randomRot));

            #endregion
            mStartPos = mTarget.position;
            mStartPos += dir;
            Vector3 uiPos = VCameraCtrl.GameCamera.WorldToScreenPoint(mStartPos);

            uiPos = UICanvasManager.Instance.CameraCanvas.ScreenToWorldPoint(uiPos);
            
            this.transform.position = uiPos;

            // Only the magnitude is shown for criticals.
            value = Mathf.Abs(value);
            SetTextFontSizeByValue(CriticalText, value);
            CriticalText.SetNumber(value);
            CriticalText.SetColor(new Color(232 / 255f, 59 / 255f, 59 / 255f));
        }

        private void SetTextFontSizeByValue(SpriteNumber text, int value)
        {
           
            float maxValue = GameConfig.MaxHpChangeValue;
            float minValue = GameConfig.MinHpChangeValue;
            float minFont = GameConfig.MinBattleNumberTextFont;
            float maxFont = GameConfig.MaxBattleNumberTextFont;

            var absValue = Mathf.Abs(value);
            // This reduces to (abs − min) / (max − min). With min 100 and max 1100, a value of 600
            // gives 0.5, so the font sits halfway between minFont and maxFont. Values at or below
            // min map to 0, and values at or above max map to 1.
            var f = (absValue - minValue) * (maxValue / (maxValue - minValue)) / maxValue;
            var x = absValue <= minValue ? 0 : (absValue >= maxValue ? 1 : f);

            var font = Mathf.Lerp(minFont, maxFont, x);

            // Scale is relative to a base font of 27, so a font of 27 gives a scale of 1.
            var scale = font / 27f;
            text.transform.localScale = scale * Vector2.one;
        }

        private void MoveComplete()
        {
            RestGameObject();
        }

        /// <summary>
        /// Turns off sprite updates, parks the object at BATTLE_NUMBER_MOVE_POSITION, and clears
        /// the per-show state before pooling. mShowType, scale and showAddSp are left as they are
        /// until the next ShowNumber.
        /// </summary>
        public void RestGameObject()
        {
            bNeedUpdate = false;
            if (NumberTxt)
            {
                NumberTxt.NeedUpdate = false;
            }

            if (CriticalText)
            {
                CriticalText.NeedUpdate = false;
            }
            gameObject.transform.position = GameConfig.BATTLE_NUMBER_MOVE_POSITION;
            mTime = 0;
            mOffsetPos = Vector3.zero;
            uiPos = Vector3.zero;
            mShowTimeLength = 0;
            mTarget = null;
           
            SimpleSingleton<VMCache>.Instance.PutToPool(gameObject, true);
        }

        public virtual void Dispose()
        {
            // The mDispose flag makes the body run once, even though OnDestroy calls Dispose again
            // after an explicit call.
            if (!mDispose)
                mDispose = true;
            else
                return;

            // Each field is overwritten with the result of TryDispose.
            NumberTxt = NumberTxt.TryDispose();
            CriticalContent = CriticalContent.TryDispose();
            mTarget = mTarget.TryDispose();
        }

        private void OnDestroy()
        {
            Dispose();
        }
    }
}
