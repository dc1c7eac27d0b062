/*
 * Lets a touch area place a joystick where the player presses, then forwards the press, drag and
 * release to it. Start converts a screen point, given as GameConfig fractions of the screen size,
 * into a local limit, and presses beyond that limit are ignored. Before the press is forwarded,
 * the joystick's anchored position is clamped to a band around the back image. Drags are forwarded
 * only after an accepted press.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PointTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IDragHandler, IDisposable
    {
        RectTransform selfTransform;
        RectTransform mJoyStickRectTransfrom;
        public JoyStick mJoyStick;
        public Image backImage;
        Vector2 leftBowPos;
        MeshFilter meshFilter;
        bool isDragActive;
        float rightMaxPos = 0;
        float topMaxPos = 0;
        private Vector3 screenMaxPos = Vector3.zero;
        /// <summary>
        /// Lower clamp for the joystick position, and the margin added to the upper clamp.
        /// </summary>
        private const float bowOffest = -60;
        private Vector3 backImageLocalPos;
        private Vector2 maxPos;

        private bool mDisposed;

        /// <summary>
        /// Guarded by mDisposed, so calls from OnDestroy and from outside release the references
        /// only once.
        /// </summary>
        public virtual void Dispose()
        {
            if (mDisposed)
                return;
            mDisposed = true;
            selfTransform = selfTransform.TryDispose();
            mJoyStickRectTransfrom = mJoyStickRectTransfrom.TryDispose();
            mJoyStick = mJoyStick.TryDispose();
            backImage = backImage.TryDispose();
            meshFilter = meshFilter.TryDispose();
        }

        void OnDestroy()
        {
            Dispose();
        }

        void Start()
        {
            selfTransform = GetComponent<RectTransform>();
            mJoyStickRectTransfrom = mJoyStick.GetComponent<RectTransform>();

            var rectTransform = backImage.GetComponent<RectTransform>();
            // Half the back image size is the base of the upper clamp, before the margin is added.
            leftBowPos = rectTransform.sizeDelta * 0.5f;

            backImageLocalPos = backImage.transform.localPosition;
            screenMaxPos.x = GameConfig.ACTIVE_RECT_FOR_JOYSTICK_X * Screen.width;
            screenMaxPos.y = GameConfig.ACTIVE_RECT_FOR_JOYSTICK_Y * Screen.height;

            // Without a canvas camera, maxPos stays zero, so only presses at or below the local
            // origin pass IsActiveClick.
            Camera camera = UICanvasManager.Instance.CameraCanvas;
            if (null == camera)
            {
                return;
            }
            RectTransformUtility.ScreenPointToLocalPointInRectangle(selfTransform, screenMaxPos, camera, out maxPos);
        }

        public void OnPointerDown(PointerEventData eventData)
        {
            if ((bool)mJoyStick && IsActiveClick(eventData))
            {
                isDragActive = true;

                Vector2 pressPosition;
                RectTransformUtility.ScreenPointToLocalPointInRectangle(selfTransform, eventData.position, eventData.pressEventCamera, out pressPosition);

                // Example: leftBowPos (100, 100) gives a range of -60 to 160 on each axis, so a
                // press at (-80, 300) puts the joystick at (-60, 160).
                float X = pressPosition.x > bowOffest ? pressPosition.x : bowOffest;
                float Y = pressPosition.y > bowOffest ? pressPosition.y : bowOffest;

                X = X > leftBowPos.x - bowOffest ? leftBowPos.x - bowOffest : X;
                Y = Y > leftBowPos.y - bowOffest ? leftBowPos.y - bowOffest : Y;

                Vector2 customPos = new Vector2(X, Y);

                mJoyStickRectTransfrom.SetAnchoredPos(customPos);

                // True when a coordinate sits at -60 or exactly at leftBowPos. In the example
                // above, X of -60 makes it true.
                mJoyStick.NeedAutoOffset = (X == leftBowPos.x || Y == leftBowPos.y || X == bowOffest || Y == bowOffest);

                mJoyStick.OnPointerDown(eventData, 0f);
            }
        }

        public void OnPointerUp(PointerEventData eventData)
        {
            if ((bool)mJoyStick)
            {
                // Release always snaps the joystick back to its local origin, even when the press
                // was not accepted.
                mJoyStickRectTransfrom.localPosition = Vector3.zero;
                isDragActive = false;
                mJoyStick.OnPointerUp(eventData);
            }
        }

        public void OnDrag(PointerEventData eventData)
        {
            if ((bool)mJoyStick && isDragActive)
            {
                mJoyStick.OnDrag(eventData);
            }
        }


        private bool IsActiveClick(PointerEventData eventData)
        {
            Vector2 pointVecter;
            // Accepts the press when both of its coordinates in the joystick's local space are at
            // or below maxPos.
            RectTransformUtility.ScreenPointToLocalPointInRectangle(mJoyStick.transform as RectTransform, eventData.position, eventData.pressEventCamera, out pointVecter);
            if (pointVecter.x <= maxPos.x && pointVecter.y <= maxPos.y)
            {
                return true;
            }
            return false;
        }
    }

}
