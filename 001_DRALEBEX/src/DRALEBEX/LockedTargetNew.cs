/*
 * Marker that follows an entity's BODY_3 attach point on the UI canvas. Init takes the attach
 * point from the DescInfo, parents the marker under the life bar parent at scale 40 by 40, puts it
 * first among its siblings and hides it; SetTarget shows or hides it. LateUpdate projects the
 * attach point through the game camera to screen space, then through the UI camera back to world
 * space, and moves the marker there slightly lower.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class LockedTargetNew : MonoBehaviour, IDisposable
    {
        public DescInfo GameDescInfo;
        Transform mEntityTrans;

        bool mDispose;

        public LockedTargetNew() { }
        
        public void Init(DescInfo info)
        {
            GameDescInfo = info;
            mEntityTrans = GameDescInfo.GetAttachPoint(E_AttachPoint.BODY_3);
            transform.SetParent(Uimanager.Ins.lifeBarParent);
            transform.localScale = new Vector3(40f, 40f, 1f);
            transform.localRotation = Quaternion.identity; 
            // As first sibling it is drawn behind the other children of lifeBarParent.
            transform.SetAsFirstSibling();
            gameObject.SetActive2(false);
        }

        void LateUpdate()
        {
            Camera cameraUI = UICanvasManager.Instance.CameraCanvas;
            if (mEntityTrans != null && VCameraCtrl.GameCamera != null && cameraUI != null)
            {
                Vector3 pos = VCameraCtrl.GameCamera.WorldToScreenPoint(mEntityTrans.position);
                pos = cameraUI.ScreenToWorldPoint(pos);
                pos.y = pos.y - 0.1f;
                transform.position = pos;
            }
        }

        #region public method

        public void SetTarget(bool IsShow)
        {
            gameObject.SetActive2(IsShow);
        }

        #endregion

        #region IDiposable
        /// <summary>
        /// 不需要手动调用
        /// </summary>
        public virtual void Dispose ()
        {
            if (mDispose)
            {
                return;
            }
            mDispose = true;
            
            mEntityTrans = mEntityTrans.TryDispose();
            GameDescInfo = null;
        }

        void OnDestroy()
        {
            Dispose();
        }
        #endregion
    }
}
