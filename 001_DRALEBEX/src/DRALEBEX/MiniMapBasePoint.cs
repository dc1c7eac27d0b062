/*
 * Base class for one minimap marker that follows a ViewEntity. InitResources instantiates the
 * marker prefab and calls the Init hook. SetData attaches the entity, and each Update then moves
 * the marker with MapConfigData.GetMiniMapPos or hides it. Subclasses can narrow visibility
 * through CheckVisionField and change the scaling. Release detaches the entity but keeps the
 * instantiated object for reuse, while Dispose drops it.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    public class MiniMapBasePoint : IDisposable
    {
        #region 字段
        protected GameObject mObj;
        protected ViewEntity mEntity;
        protected RectTransform mObjRect;
        #endregion

        protected bool mIsDisposed = false;

        public MiniMapBasePoint()
        {
        }

        public void InitResources(string resPath, bool mIsReload = false)
        {
            // A second call reuses the existing object unless mIsReload is set. With mIsReload
            // set, a fresh instance is created and assigned over mObj.
            if (mObj == null || mIsReload)
            {
                ResLoader l = ResManager.Instance.Load(resPath, false);
                mObj = GameObject.Instantiate(l.mMainAsset) as GameObject;
                mObjRect = mObj.GetComponent<RectTransform>();
                Init();
            }
        }

        public virtual void Start()
        {
            if (mObj != null)
            {
                mObj.SetActive2(true);
            }
        }

        protected virtual void Init()
        {
        }

        public virtual void Update()
        {
            UpdatePos();
        }

        public virtual void SetData(ViewEntity entity)
        {
            mEntity = entity;
        }

        public virtual void UpdatePos()
        {
            if (mObj != null)
            {
                // With no object, no entity or no loaded map, nothing changes, so the marker keeps
                // its last position and visibility.
                if (mEntity != null && MapConfigData.mapInfo != null)
                {
                    if (CheckVisionField())
                    {
                        // The marker is hidden when the entity's own GameObject is inactive or the
                        // entity is dead.
                        if (mEntity.mGameObject.activeSelf && !IsDead)
                        {
                            mObj.SetActive2(true);
                            mObj.transform.localPosition = MapConfigData.GetMiniMapPos(mEntity.mTransform.position);
                        }
                        else
                        {
                            mObj.SetActive2(false);
                        }
                    }
                    else
                    {
                        mObj.SetActive2(false);
                    }
                }
            }
        }

        protected virtual bool CheckVisionField()
        {
            return true;
        }

        /// <summary>
        /// IsEnemy and IsDead both need a non-null mEntity. POWERPOINT entities count as neither
        /// enemy nor dead, and their Model is never read.
        /// </summary>
        public bool IsEnemy
        {
            get
            {
                if (mEntity.EntityType == E_KernalEntityType.POWERPOINT)
                    return false;
                return !mEntity.Model.IsMyTeamate();
            }
        }

        public bool IsDead
        {
            get
            {
                if (mEntity.EntityType == E_KernalEntityType.POWERPOINT)
                    return false;
                return mEntity.Model.IsDead;
            }
        }

        public bool IsVisible
        {
            get
            {
                if (mObj != null)
                {
                    return mObj.activeSelf;
                }
                return false;
            }
        }

        public GameObject Content
        {
            get { return mObj; }
        }

        public virtual void SetTipsSize(bool isSmallMap)
        {
            // Scale is 1 on the small map and 2.3 on every axis otherwise.
            var rectScale = isSmallMap ? Vector3.one : new Vector3(2.3f, 2.3f, 2.3f);
            mObjRect.localScale = rectScale;
        }

        public virtual void Release()
        {
            if (mObj != null)
            {
                mObj.SetActive2(false);
            }
            // mObj is kept, so a later InitResources call without reload reuses it.
            mEntity = null;
        }

        public virtual void SetBigMapSize()
        {
           
        }

        public virtual void Dispose()
        {
            if (mIsDisposed)
                return;

            mIsDisposed = true;
            mObj = mObj.TryDispose();
            mObjRect = mObjRect.TryDispose();
            mEntity = null;
        }
    }
}
