/*
 * Pools view entities typed as BASTION. Make only tags and resets an entity, while CreateCtrl adds
 * its seven controllers, ending with the bastion controller, in a separate call.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class CastleEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public CastleEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetEntityType(E_KernalEntityType.BASTION);
            entity.SetFactory(this);
            entity.mReleased = false;

            return entity;
        }

        public void CreateCtrl(ViewEntity entity)
        {
            entity.CreateVTransCtrl();
            entity.CreateVAmimCtrl();
            entity.CreateAudioCtrl();
            entity.CreateModelMaterialCtrl();
            entity.CreateVEffectCtrl();
            entity.CreateVDetailCtrl();
            entity.CreateBastionCtrl();
        }

        /// <summary>
        /// Clearing the factory link first means a pooled entity holds no reference back to this
        /// factory; Make sets it again on reuse.
        /// </summary>
        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
