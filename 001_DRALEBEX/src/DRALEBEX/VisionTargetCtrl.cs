/*
 * Keeps a lock-on marker on one target: an optional sign parented under the target, and a UI
 * marker placed over the target's body attach point. SetTarget accepts an entity only if it is
 * active, alive and visible to this entity through CanSee. It loads the UI marker on first use and
 * tracks the target's BODY_3 attach point, and it clears everything through RemoveEffect
 * otherwise. UpdateEffectPos projects that point onto the UI canvas while tracking is on. Both
 * objects are reused across targets and destroyed only in OnDispose.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class VisionTargetCtrl : VComponent
    {
        private const int FRAME_RATE = 5;

        private int Interval;

        // 锁定目标
        private float mFireRange;
        /// <summary>
        /// Current locked entity; null means no target, and RemoveEffect clears it.
        /// </summary>
        private ViewEntity mFindTarget;
        private VLockTargetLogic mFindLogic;

        private TBL.X_Skill.Data.Values mSimpleSkill;
        //作为属性 生命周期参考result obj
        private GameObject underSignObj;
        private GameObject TargetObj;
        private Transform mEntityTrans;

        private bool isNeedUpdate = false;

        private bool isInited = false;

        public VisionTargetCtrl()
        {
        }

        private void ExecuteReallyInit()
        {
            mFindLogic = new VLockTargetLogic();
        }

        /// <summary>
        /// Moves the marker only while tracking is on; SetTarget turns tracking on, and
        /// RemoveEffect or a missing camera turns it off.
        /// </summary>
        private void UpdateUIView()
        {            
            if (TargetObj != null && isNeedUpdate)
            {
                UpdateEffectPos();
            }
        }

        /// <summary>
        /// Returns false, meaning keep the current target, when the entity or its model is missing.
        /// It also returns false when the target is still visible, alive and within mFireRange on
        /// the ground plane, so true means a new target is needed.
        /// </summary>
        private bool IsNeedFindTarget()
        {
            if (Entity == null)
            {
                return false;
            }

            if (Entity.Model == null)
            {
                return false;
            }

            //如果已经找到目标，并且可以继续锁定则不再更新
            if (this.mFindTarget != null && ViewEntityExtends.CanSee(this.Entity, this.mFindTarget))
            {
                // Heights are zeroed before measuring, so with a fire range of 5, a target 3 units
                // away and 10 units up counts as 3 and is kept.
                if (this.mFindTarget.Model != null && !this.mFindTarget.Model.IsDead)
                {
                    Vector3 findTargetPos = this.mFindTarget.mTransform.position;
                    findTargetPos.y = 0;

                    Vector3 entityPos = Entity.mTransform.position;
                    entityPos.y = 0;

                    float dist = Vector3.Distance(findTargetPos, entityPos);
                    if (dist <= this.mFireRange)
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// An inactive or missing entity clears the marker and drops the current target.
        /// </summary>
        private void SetTarget(ViewEntity entity)
        {
            if (entity == null || entity.Model == null || !entity.Active)
            {
                RemoveEffect();
                return;
            }

            // Choosing the same entity again returns early, so the marker is not rebuilt on every
            // call.
            if (this.mFindTarget == entity)
            {
                return;
            }

            // A dead target, or one this entity cannot see, clears the marker instead of being
            // locked.
            if (!entity.Model.IsDead && Entity != null && ViewEntityExtends.CanSee(Entity, entity))
            {
                this.mFindTarget = entity;
                LoadEffectRes();
                if (underSignObj != null)
                {
                    underSignObj.SetActive2(true);
                    underSignObj.transform.SetParent(entity.mTransform);
                    underSignObj.transform.localPosition = Vector3.zero;
                }
                var descInfo = DescInfo.GetDescInfo(entity.mGameObject);
                if (descInfo != null)
                {
                    mEntityTrans = descInfo.GetAttachPoint(E_AttachPoint.BODY_3);
                }
                isNeedUpdate = true;
            }
            else
            {
                RemoveEffect();
            }
        }

        /// <summary>
        /// Converts the attach point to screen space with the main camera and back to world space
        /// with the UI canvas camera, so the marker sits over the target, lowered by 0.1. If either
        /// camera or the attach point is missing, the marker is moved under the UI manager root and
        /// hidden, and tracking stops until SetTarget runs again.
        /// </summary>
        private void UpdateEffectPos()
        {
            Camera fromCam = UICanvasManager.Instance.CameraCanvas;
            Camera toCam = Camera.main;
            if (mEntityTrans != null && toCam != null && fromCam != null)
            {
                Vector3 screenPos = toCam.WorldToScreenPoint(mEntityTrans.position);
                screenPos = fromCam.ScreenToWorldPoint(screenPos);
                screenPos.y = screenPos.y - 0.1f;
                if (TargetObj != null)
                {
                    TargetObj.transform.position = screenPos;
                    if (!TargetObj.activeSelf)
                    {
                        TargetObj.SetActive2(true);
                    }
                }        
            }
            else
            {
                //直接隐藏 不再更新UI
                if (TargetObj != null && TargetObj.activeSelf)
                {
                    TargetObj.transform.SetParent(Uimanager.Ins.transform);
                    TargetObj.SetActive2(false);
                    this.isNeedUpdate = false;
                }
            }
        }

        //如果没有则加载 有则显示 不会每次都加载
        private void LoadEffectRes()
        {
            // The marker is taken from the shared pool only once and placed under the life-bar
            // parent as its first child, so later siblings draw over it, at a scale of 40 by 40.
            if (TargetObj == null)
            {
                TargetObj = SimpleSingleton<VMCache>.Instance.GetFromPool("UI/Common/Prefab/LockedTarget");
                TargetObj.transform.SetParent(Uimanager.Ins.lifeBarParent);
                TargetObj.transform.localScale = new Vector3(40f, 40f, 1f);
                TargetObj.transform.localRotation = Quaternion.identity;
                TargetObj.transform.SetAsFirstSibling();
            }
        }

        //自上次移除 如果存在特效没有移除则不会重新新建
        private void RemoveEffect()
        {
            // Hides both objects without destroying them, so the next target reuses them; clearing
            // mFindTarget lets the same entity be chosen again.
            if (underSignObj != null && underSignObj.activeSelf)
            {
                underSignObj.SetActive2(false);
            }
            //延时显示 只隐藏ui层
            if (TargetObj != null && TargetObj.activeSelf)
            {
                TargetObj.SetActive2(false);
            }
            this.isNeedUpdate = false;
            mFindTarget = null;
        }

        public void HideAll()
        {
            underSignObj.SetActive2(false);
            TargetObj.SetActive2(false);
        }

        /// <summary>
        /// Destroys both objects outright rather than returning them to the pool, then drops the
        /// remaining references.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            if (underSignObj != null)
            {
                GameObject.Destroy(underSignObj);
                underSignObj = null;
            }
            if (TargetObj != null)
            {
                GameObject.Destroy(TargetObj);
                TargetObj = null;
            }

            mEntityTrans = null;
            mFindLogic = null;
        }
    }
}
