/*
 * Pools view entities typed as SUPPLY. Make tags and resets an entity, CreateCtrls adds its
 * controllers in a separate call, and Put clears the factory link before pooling.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class SupplyDepotEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public SupplyDepotEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetEntityType(E_KernalEntityType.SUPPLY);
            entity.SetFactory(this);
            entity.mReleased = false;
            return entity;
        }

        /// <summary>
        /// Five controllers; the supply controller is what sets these apart from power points.
        /// </summary>
        public void CreateCtrls(ViewEntity entity)
        {
            entity.CreateVTransCtrl();
            entity.CreateAudioCtrl();
            entity.CreateVDetailCtrl();
            entity.CreateVEffectCtrl();
            entity.CreateVSupplyCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
