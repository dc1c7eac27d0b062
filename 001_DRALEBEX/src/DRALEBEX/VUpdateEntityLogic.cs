/*
 * Drives the view entities once per frame. Update advances the frame buffer and sets the time
 * stepper's mFlush for this frame. It then mirrors kernal entity additions and removals into the
 * view lists, updates every view entity and buff, and dispatches queued events, clearing mFlush at
 * the end so it is true during only one Update. Start registers Handler for pipe events of type 1;
 * Handler decodes each event and hands it to the matching view entity.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Debug = UnityEngine.Debug;
using System.IO;

namespace DRALEBEX
{
    public sealed class VUpdateEntityLogic : VGameSceneComponent
    {
        public VUpdateEntityLogic() { }
        bool mDisposed = false;

        /// <summary>
        /// GetDifferenceEntities fills both lists each frame: one holds models to add, the other
        /// view entities to remove.
        /// </summary>
        List<ViewEntity> mRemoveList = new List<ViewEntity>();
        List<ViewEntityModel> mAddList = new List<ViewEntityModel>();

        public override bool HandlePipeMsg { get { return true; } }

        public override bool NeedUpdate { get { return true; } }

        public override E_VGameSceneComponent Type { get { return E_VGameSceneComponent.VUpdateEntityLogic; } }

        public override void Dispose()
        {
            if (mDisposed) return;
            mDisposed = true;
        }

        public override void Start() {
            VMCache.Instance.AsyncEventPipe.Regist(1, this.Handler);
        }

        public override void Update(float t) {
            // The stepper is created here if nothing has made it yet, because mFlush is set on it
            // just below.
            VTimeStepper ts = VTimeStepper.Current;
            if (ts == null)
            {
                ts = VTimeStepper.Create();
            }

            VMCache vmData = VMCache.Instance;
            GameViewData viewData = vmData.ViewData;
            FullStatusModel cur = viewData.CurFrameBuffer;
            // CurFrame is read from the same buffer reference before and after TryUpdateBuffer.
            // mFlush is true only in an Update where that frame number changed.
            int lastFrame = cur.CurFrame;
            viewData.TryUpdateBuffer();
            int curFrame = cur.CurFrame;
            if (curFrame != lastFrame)
            {
                ts.mFlush = true;
            }
            else {
                ts.mFlush = false;
            }
            // Existence changes come first, so UpdateEntity runs over newly added entities and not
            // removed ones. Events are dispatched last, after the entities have been updated.
            this.ChangeExistenceStatus();
            this.UpdateEntity(t);
            this.DispatchEvent();

            ts.mFlush = false;
        }

        void DispatchEvent() {
            VMCache vmData = VMCache.Instance;
            vmData.AsyncEventPipe.Receive(vmData.ViewData.CurFrameBuffer.CurFrame);
            AsyncEventPipe pipe = vmData.EventPipeToKernal;
            if (pipe != null)
            {
                pipe.Receive();
            }
        }
        /// <summary>
        /// Peeks at the first byte to pick the event class, then rewinds so Decode reads the whole
        /// record including that byte. An event whose id has no view entity is dropped, and Release
        /// runs in both cases right after dispatch.
        /// </summary>
        void Handler(int type, BinaryReader In)
        {
            long pos = In.BaseStream.Position;
            var evtType = In.ReadByte();
            In.BaseStream.Position = pos;
            EventData evt = E_EventDataType.VGetNode(evtType);
            evt.Decode(In);
            int entityId = evt.EntityId;
            var ent = VMCache.Instance.ViewData.GetViewEntity(entityId);
            if (ent != null)
            {
                ent.OnEventRecv(evt);
            }
            evt.Release();
        }

        private void ChangeExistenceStatus()
        {
            var vmData = VMCache.Instance;
            GameViewData viewData = vmData.ViewData;
            var existence = viewData.mViewEntities;
            var fragments = viewData.mViewEntitiesList;

            // Entities already present are refreshed from the current buffer by Uid before adds
            // and removes are applied; buffer entries with no view entity are skipped.
            viewData.GetDifferenceEntities(mAddList, mRemoveList);
            var bufferAll = viewData.CurFrameBuffer.mVecView;
            for (int i = 0, len = bufferAll.Count; i < len; ++i)
            {
                var buffer = bufferAll[i];
                ViewEntity tempView = null;
                tempView = existence[buffer.Uid];
                if (tempView != null)
                {
                    tempView.Flush(buffer);
                }
            }

            List<ViewEntityModel> adds = mAddList;
            ViewEntity newViewEntity = null;

            // Hero-like types, cars and power points reuse the view entity already stored under
            // the Uid and only refresh it from the model; cars and power points also reset the
            // transform controller first. Skill, bomb, shield, power pack and stone entries get a
            // new view entity, registered under its Uid.
            for (int i = 0, len = adds.Count; i < len; ++i)
            {
                ViewEntityModel model = adds[i];
                switch (model.EntityType)
                {
                    case E_KernalEntityType.HERO:
                    case E_KernalEntityType.PAWN:
                    case E_KernalEntityType.BASTION:
                    case E_KernalEntityType.BOSS:
                    case E_KernalEntityType.SUPPLY:
                    case E_KernalEntityType.SUMMON:
                        newViewEntity = existence[model.Uid];
                        if (newViewEntity != null)
                        {
                            newViewEntity.Flush(model);
                        }
                        break;
                    case E_KernalEntityType.CAR:
                    case E_KernalEntityType.POWERPOINT:
                        newViewEntity = existence[model.Uid];
                        if (newViewEntity != null)
                        {
                            if (newViewEntity.mVTransCtrl != null)
                            {
                                newViewEntity.mVTransCtrl.Reset();
                            }
                            newViewEntity.Flush(model);
                        }
                        break;
                    case E_KernalEntityType.SKILL:
                    case E_KernalEntityType.BOMB:
                    case E_KernalEntityType.SHIELD:
                        newViewEntity = VCreateSkill.Make(model);
                        if (newViewEntity != null)
                        {
                            existence.Add(newViewEntity.Model.Uid, newViewEntity);
                        }

                        break;
                    case E_KernalEntityType.POWERPACK:
                        newViewEntity = VCreatePowerPack.Make(model);
                        if (newViewEntity != null) {
                            existence.Add(newViewEntity.Model.Uid, newViewEntity);
                        }
                        break;
                    case E_KernalEntityType.STONE:
                        newViewEntity = VCreateStone.Make(model);
                        if (newViewEntity != null)
                        {
                            existence.Add(newViewEntity.Model.Uid, newViewEntity);
                        }
                        break;
                }
                // The Uid and the entity go into the tracking lists even when the lookup or
                // creation returned null. In that case fragments receives a null, which
                // UpdateEntity skips.
                viewData.mLastFrameIds.Add(model.Uid);
                fragments.Add(newViewEntity);
            }
            List<ViewEntity> removes = mRemoveList;
            // Persistent types are reset and hidden but stay in existence, where the add path
            // finds them again by Uid. A power point is hidden, flushed with null, then reset.
            // Transient types are removed from existence and released. Every removed entity also
            // leaves mLastFrameIds and fragments.
            for (int i = 0, len = removes.Count; i < len; ++i)
            {
                ViewEntity viewEntity = removes[i];
                switch (viewEntity.EntityType)
                {
                    case E_KernalEntityType.HERO:
                    case E_KernalEntityType.CAR:
                    case E_KernalEntityType.PAWN:
                    case E_KernalEntityType.BASTION:
                    case E_KernalEntityType.BOSS:
                    case E_KernalEntityType.SUPPLY:
                    case E_KernalEntityType.SUMMON:
                        newViewEntity = viewEntity;
                        if (newViewEntity != null)
                        {
                            newViewEntity.Reset();
                            newViewEntity.SetActive(false);
                        }
                        break;
                    case E_KernalEntityType.POWERPOINT:
                        newViewEntity = viewEntity;
                        if (newViewEntity != null)
                        {
                            newViewEntity.SetActive(false);
                            newViewEntity.Flush(null);
                            newViewEntity.Reset();
                        }
                        break;
                    case E_KernalEntityType.SKILL:
                    case E_KernalEntityType.STONE:
                    case E_KernalEntityType.BOMB:
                    case E_KernalEntityType.SHIELD:
                    case E_KernalEntityType.POWERPACK:
                        newViewEntity = viewEntity;
                        existence.Remove(newViewEntity.Uid);
                        newViewEntity.Release();
                        break;
                }
                viewData.mLastFrameIds.Remove(viewEntity.Uid);
                fragments.Remove(viewEntity);
            }
        }
        private void UpdateEntity(float t)
        {
            VMCache vmData = VMCache.Instance;
            GameViewData viewData = vmData.ViewData;
            XFragmentList<ViewEntity> viewEntitiesList = viewData.mViewEntitiesList;
            // The list is flushed before Count is taken, and null slots are skipped.
            viewEntitiesList.Flush();
            int count = viewEntitiesList.Count;
            for (int i = 0, len = count; i < len; ++i)
            {
                ViewEntity v = viewEntitiesList[i];
                if (v == null)
                {
                    continue;
                }
                v.Update(t);
            }

            // Buffs are updated after all entities, through each entry's Value.
            var buffList = viewData.mBuffList.GetList();
            for (int i = 0, len = buffList.Count; i < len; ++i)
            {
                var buff = buffList[i].Value;
                buff.Update(t);
            }

        }
    }
}
