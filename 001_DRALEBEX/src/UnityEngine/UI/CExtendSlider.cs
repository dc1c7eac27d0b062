/*
 * Shows progress by resizing its own RectTransform width in proportion to a value clamped to 0–1.
 * Awake records the starting sizeDelta as full size and subscribes ChangeProgress to the internal
 * handler. Set clamps the input and ignores unchanged values. Otherwise it stores the value,
 * resizes when sendCallback is true, and then fires onValueChanged.
 */
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [AddComponentMenu("UI/CExtendSlider", 33)]
    [RequireComponent(typeof(RectMask2D))]
    [RequireComponent(typeof(RectTransform))]
    public class CExtendSlider : UIBehaviour
    {
        private delegate void OnValueChangeHandler(float value);

        private Vector2 rectSize;
        private RectTransform rectTf;
        OnValueChangeHandler onValueChangeHandler;

        #region public

        public enum Direction
        {
            LeftToRight,
            RightToLeft,
            BottomToTop,
            TopToBottom,
        }

        [Serializable]
        public class CExtendSliderEvent : UnityEvent<float> { }

        [SerializeField]
        protected float m_Value;

        [SerializeField]
        private CExtendSliderEvent m_OnValueChanged = new CExtendSliderEvent();

        /// <summary>
        /// Callback function when the value of the slider is changed.
        /// </summary>
        public CExtendSliderEvent onValueChanged { get { return m_OnValueChanged; } set { m_OnValueChanged = value; } }

        /// <summary>
        /// The current value of the slider.
        /// </summary>
        public virtual float value
        {
            get { return m_Value; }
            set
            {
                Set(value);
            }
        }

        #endregion


        protected override void Awake()
        {
            rectTf = gameObject.GetComponent<RectTransform>();
            // Captured once, so value 1 always restores the Awake width; 400 wide at value 0.25
            // gives 100.
            rectSize = rectTf.sizeDelta;
            onValueChangeHandler += ChangeProgress;
        }

        void Set(float input)
        {
            Set(input, true);
        }

        /// <summary>
        /// sendCallback false skips only the resize; onValueChanged still fires.
        /// </summary>
        protected virtual void Set(float input, bool sendCallback)
        {
            float newValue = ClampValue(input);

            // Input is compared after clamping: setting 1.5 when already at 1 changes nothing and
            // raises no event.
            if (m_Value == newValue)
            {
                return;
            }

            // Set the stored value
            m_Value = newValue;

            if (sendCallback && onValueChangeHandler != null)
            {
                onValueChangeHandler(newValue);
            }
            // Invoke value changed event
            m_OnValueChanged.Invoke(newValue);
        }

        private float ClampValue(float input)
        {
            return Mathf.Clamp(input, 0, 1f);
        }

        public void ChangeProgress(float value)
        {
            if (rectTf != null)
            {
                // Only the width scales; the height keeps its Awake size. Called directly, this
                // does not clamp its argument.
                rectTf.sizeDelta = new Vector2(rectSize.x * value, rectSize.y);
            }
        }
    }
}
