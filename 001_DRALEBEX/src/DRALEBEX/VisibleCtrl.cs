/*
 * Decides each frame whether an entity's renderers are shown and what value the material float
 * _AlphaPow gets. Only entities without an attach parent in the view data start a pass.
 * FlushMaterial handles the children list first and hands each child the root entity, so nested
 * children copy the root's hide and alpha. Because the children run before the root updates its
 * own fields, they get the root's values from its previous pass. A root works out its own
 * visibility from the local player's view through CanSee and IsHide. Renderers and materials are
 * written only when something changed.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    public class VisibleCtrl : VComponent
    {
        /// <summary>
        /// Material float that SetMaterialAlpha writes, scaled from the 0–255 alpha down to 0–1.
        /// </summary>
        const string FIELD = "_AlphaPow";
        /// <summary>
        /// Forced hide set from outside; it is ORed into every computed hide flag and cleared by
        /// Reset.
        /// </summary>
        bool mOriginHide = false;
        bool mHide = false;
        byte mAlpha = 255;
        /// <summary>
        /// Last applied material id; a new id forces both writes even when hide and alpha are
        /// unchanged, so a swapped model picks up the current state.
        /// </summary>
        int mMaterialID = 0;

        public VisibleCtrl()
        {
        }

        public void SetOriginHide(bool isHide)
        {
            this.mOriginHide = isHide;
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }

        public override void Release()
        {
            base.Release();
            Cache.VisibleCtrlPool.Put(this);
        }

        /// <summary>
        /// Restores visible and fully opaque, pushes that to the renderers at once, then runs the
        /// base reset.
        /// </summary>
        public override void Reset()
        {
            this.mOriginHide = false;
            this.mHide = false;
            this.mAlpha = 255;
            this.SetRenderersHide();
            this.SetMaterialAlpha();
            base.Reset();
        }

        public override void Update(float t)
        {
            if (mDisposed)
            {
                return;
            }

            if (!this.Enabled)
            {
                return;
            }

            if (this.Entity == null)
            {
                return;
            }

            ViewEntityModel model = this.Entity.Model;
            if (model == null)
            {
                return;
            }
            GameViewData data = SimpleSingleton<VMCache>.Instance.ViewData;
            // An entity that has a parent skips its own pass, because the root's pass reaches it
            // through the children list.
            ViewEntity parent = data.GetViewEntity(model.AttachParentID);
            if (parent == null)
            {
                this.FlushMaterial(null);
            }
        }

        private void FlushMaterial(ViewEntity parent)
        {
            var model = this.Entity.Model;
            var viewData = SimpleSingleton<VMCache>.Instance.ViewData;

            List<int> childrenList = model.ChildrenList;
            if (childrenList != null)
            {
                for (int i = 0, j = childrenList.Count; i < j; i++)
                {
                    int childUid = childrenList[i];

                    ViewEntity child = viewData.GetViewEntity(childUid);
                    if (child != null && child.mVisibleCtrl != null)
                    {
                        ViewEntity parent1 = (parent != null) ? parent : this.Entity;
                        child.mVisibleCtrl.FlushMaterial(parent1);
                    }
                }
            }

            bool hide;
            byte alpha;
            if (parent != null && parent.mVisibleCtrl != null)
            {
                hide = parent.mVisibleCtrl.GetHide();
                alpha = parent.mVisibleCtrl.GetAlpha();
            }
            else
            {
                // With no parent, the viewpoint is the local player. If the player is in smoke,
                // every other entity is hidden with alpha 0.
                var bu = viewData.Player;
                if (this.Entity != bu && bu.Model.UiInfo.IsSmokeState)
                {
                    hide = true;
                    alpha = 0;
                }
                else
                {
                    KVHideInfo hideInfo = Entity.Model.HideInfo;
                    // Heroes and summons pass false for checkBuilding, and every other type passes
                    // true.
                    bool checkBuilding = !(this.Entity.EntityType == E_KernalEntityType.HERO || this.Entity.EntityType == E_KernalEntityType.SUMMON);
                    bool canSee = ViewEntityExtends.CanSee(bu, this.Entity, checkBuilding);
                    bool isHidden = ViewEntityExtends.IsHide(this.Entity);
                    hide = !canSee;
                    // Alpha is 255 when the entity is not hidden. It is 0 when the entity is
                    // hidden and unseen, or has no hide info. Otherwise it is the friend or enemy
                    // alpha from its hide info, so a teammate standing in grass stays visible with
                    // FriendAlpha.
                    if (!isHidden)
                    {
                        alpha = 255;
                    }
                    else if (!canSee)
                    {
                        alpha = 0;
                    }
                    else if (hideInfo == null)
                    {
                        alpha = 0;
                    }
                    else
                    {
                        alpha = this.Entity.Model.IsMyTeamate() ? hideInfo.FriendAlpha : hideInfo.EnemyAlpha;
                    }
                }
            }

            bool hideChanged = false;
            bool alphaChanged = false;
            hide |= this.mOriginHide;
            if (this.mHide != hide)
            {
                this.mHide = hide;
                hideChanged = true;
            }
            if (this.mAlpha != alpha)
            {
                this.mAlpha = alpha;
                alphaChanged = true;
            }
            // A material id change marks both hide and alpha as changed, so both get reapplied.
            if (this.mMaterialID != model.MaterialID)
            {
                this.mMaterialID = model.MaterialID;
                hideChanged = true;
                alphaChanged = true;
            }
            if (hideChanged)
            {
                this.SetRenderersHide();
            }
            if (alphaChanged)
            {
                this.SetMaterialAlpha();
            }
        }

        public bool GetHide()
        {
            return this.mHide;
        }

        public byte GetAlpha()
        {
            return this.mAlpha;
        }

        public int GetMaterialID()
        {
            return this.mMaterialID;
        }

        /// <summary>
        /// Bastions switch their whole object through SetEffect rather than individual renderers;
        /// null entries in the renderer list are skipped.
        /// </summary>
        private void SetRenderersHide()
        {
            if (this.Entity == null || this.Entity.Desc == null)
            {
                return;
            }
            int entityType = this.Entity.EntityType;
            if (entityType == E_KernalEntityType.BASTION)
            {
                this.Entity.mGameObject.SetEffect(!this.mHide, false, false);
                return;
            }

            var renderers = this.Entity.Desc.GetRenderers();
            for (int i = 0, j = renderers.Count; i < j; i++)
            {
                var renderer = renderers[i];
                if (null == renderer)
                {
                    continue;
                }
                renderer.enabled = !this.mHide;
            }
        }

        /// <summary>
        /// Bastions are left out of alpha changes; an alpha of 128 writes about 0.502.
        /// </summary>
        private void SetMaterialAlpha()
        {
            if (this.Entity == null || this.Entity.Desc == null)
            {
                return;
            }

            int entityType = this.Entity.EntityType;
            if (entityType == E_KernalEntityType.BASTION)
            {
                return;
            }

            var renderers = this.Entity.Desc.GetRenderers();
            MeshRenderExt.ChangeFloat(renderers, FIELD, this.mAlpha / 255f);
        }

        /// <summary>
        /// Reapplies the stored hide and alpha to the new renderers without waiting for a value to
        /// change.
        /// </summary>
        public void OnChangeModel()
        {
            this.SetRenderersHide();
            this.SetMaterialAlpha();
        }

    }
}
