/*
 * Holds animation notes set in the Inspector for the bottom buttons. Each note groups objects to
 * move by an X offset and objects whose width changes to a final value. The code here only stores
 * these notes and releases them, and OnDestroy goes through Dispose to do it.
 */
using System;
using DG.Tweening;
using UnityEngine;

namespace DRALEBEX {
    public class MainSceneBottomBtnsAniController : MonoBehaviour, IDisposable {
        public AnimtionNote[] AnimationNotes;

        #region Dispose
        bool mDisposed = false;

        /// <summary>
        /// The mDisposed flag makes any repeat call return without work, including the call from
        /// OnDestroy after a manual Dispose.
        /// </summary>
        public virtual void Dispose() {
            if (mDisposed) {
                return;
            }
            mDisposed = true;
            AnimationNotes = null;
        }

        void OnDestroy() {
            Dispose();
        }
        #endregion

        [Serializable]
        public struct AnimtionNote {
            [SerializeField]
            MoveComponent[] MoveComponents;

            [SerializeField]
            WidthChangeComponent[] WidthComponents;

        }

        [Serializable]
        public struct MoveComponent {
            [SerializeField]
            GameObject obj;
            [SerializeField]
            float Offset_X;
        }

        [Serializable]
        public struct WidthChangeComponent {
            [SerializeField]
            GameObject obj;
            [SerializeField]
            float LastWidth;
        }
    }
}
