/*
 * Pools view entities typed as POWERPOINT. Make tags and resets an entity, CreateCtrls adds its
 * controllers in a separate call, and Put clears the factory link before pooling.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class PowerPointEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public PowerPointEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetEntityType(E_KernalEntityType.POWERPOINT);
            entity.SetFactory(this);
            entity.mReleased = false;
            return entity;
        }

        /// <summary>
        /// Adds four controllers: transform, audio, detail and effect.
        /// </summary>
        public void CreateCtrls(ViewEntity entity)
        {
            entity.CreateVTransCtrl();
            entity.CreateAudioCtrl();
            entity.CreateVDetailCtrl();
            entity.CreateVEffectCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
