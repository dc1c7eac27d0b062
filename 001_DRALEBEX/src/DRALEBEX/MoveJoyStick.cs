/*
 * Feeds an on-screen movement stick into game input. Start sets up the assigned JoyStick as a
 * movement stick with the game joystick turned off. Each Update then copies its touch button's
 * local offset into GameInput and dispatches a command whenever that offset is nonzero.
 */
namespace DRALEBEX
{
    using System;
    using UnityEngine;

    public class MoveJoyStick : MonoBehaviour, IDisposable
    {
        public JoyStick mJoyStick;
        private bool mDisposed;

        public MoveJoyStick()
        {
        }

        private void Start()
        {
            this.mJoyStick.Init(JoyStickType.MOVE_JOYSTICK, true);
            this.mJoyStick.IsUseGameJoystick = false;
        }

        private void Update()
        {
            if (this.mJoyStick != null)
            {
                Vector3 localPosition = this.mJoyStick.sTouchBtn.transform.localPosition;
                GameInput.LTargetX = localPosition.x;
                // The stick's vertical offset becomes the Z target.
                GameInput.LTargetZ = localPosition.y;
                if ((localPosition.x != 0f) || (localPosition.y != 0f))
                {
                    PanelEvents.notifier.DispatchCmd("MOVE_JOYSTICK_CTRL", null);
                }
            }
        }

        public virtual void Dispose()
        {
            if (!this.mDisposed)
            {
                // Setting the flag first makes later calls do nothing, such as the one from
                // OnDestroy after an explicit Dispose.
                this.mDisposed = true;
                this.mJoyStick = DisposeExt.TryDispose<JoyStick>(this.mJoyStick);
            }
        }

        private void OnDestroy()
        {
            this.Dispose();
        }
    }
}
