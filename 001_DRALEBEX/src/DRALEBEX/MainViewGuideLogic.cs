/*
 * Drives a clickable guide entry on the main view: it shows one of three child images depending on
 * a numeric mode and opens the "PanelBattleGuide" panel when clicked. The constructor finds the
 * child images, shows the root, selects mode 1 and registers the click handler, so the object
 * works as soon as it exists. On click, the stored mode is passed on as the new panel's only
 * parameter. Dispose unregisters the handler and releases the stored objects, and only its first
 * call has any effect.
 */
namespace DRALEBEX
{
    using DG.Tweening;
    using System;
    using UnityEngine;
    using proto;
    using LuaInterface;
    using UnityEngine.UI;

    public class MainViewGuideLogic : System.IDisposable
    {
        private GameObject parentObj;

        private GameObject modeImg1;
        private GameObject modeImg2;
        private GameObject modeImg3;

        /// <summary>
        /// The mode last passed to SetType; OnClick forwards it to the guide panel.
        /// </summary>
        private int type;

        public MainViewGuideLogic(GameObject content)
        {
            parentObj = content;
            InitUI();
            InitEvents();
        }
        private void InitUI()
        {
            SetActive(true);

            modeImg1 = parentObj.FindChildObj("YingImg");
            modeImg2 = parentObj.FindChildObj("ViktorImg");
            modeImg3 = parentObj.FindChildObj("FernandoImg");

            // Defaults to mode 1, so the first image is the one visible until a caller picks
            // another mode.
            SetType(1);
        }
        public void SetActive(bool value)
        {
            parentObj.SetActive2(value);
        }

        /// <summary>
        /// Values 1, 2 and 3 each show exactly one image and hide the other two. Any other value is
        /// still stored, and later sent on click, but leaves image visibility as it was.
        /// </summary>
        public void SetType(int type)
        {
            this.type = type;

            switch (type)
            {
                case 1:
                    modeImg1.SetActive2(true);
                    modeImg2.SetActive2(false);
                    modeImg3.SetActive2(false);
                    break;
                case 2:
                    modeImg1.SetActive2(false);
                    modeImg2.SetActive2(true);
                    modeImg3.SetActive2(false);
                    break;
                case 3:
                    modeImg1.SetActive2(false);
                    modeImg2.SetActive2(false);
                    modeImg3.SetActive2(true);
                    break;
            }
        }

        private void InitEvents()
        {
            // The handler sits on the root object, so a click anywhere on the entry opens the
            // guide.
            UGUIClickHandler.Get(parentObj).onPointerClick += this.OnClick;
        }

        private void RemoveEvents()
        {
            // The null check lets RemoveEvents run even if the root reference has already been
            // cleared.
            if (parentObj != null)
            {
                UGUIClickHandler.Get(parentObj).onPointerClick -= this.OnClick;
            }
        }

        /// <summary>
        /// Boxes the current mode into a one-element array, e.g. mode 2 gives { 2 }, then opens the
        /// guide panel with it and reports the click as handled.
        /// </summary>
        private bool OnClick(UnityEngine.GameObject obj, UnityEngine.EventSystems.PointerEventData data)
        {
            object[] parm = new object[1] { type };
            UIPanelManager.ShowPanel("PanelBattleGuide", parm);

            return true;
        }

        private bool mIsDisposed = false;

        /// <summary>
        /// The flag makes repeated Dispose calls no-ops, so handlers are removed and objects
        /// released only once.
        /// </summary>
        public void Dispose()
        {
            if (mIsDisposed)
            {
                return;
            }

            mIsDisposed = true;
            RemoveEvents();
            parentObj = parentObj.TryDispose();
            modeImg1 = modeImg1.TryDispose();

        }
    }
}
