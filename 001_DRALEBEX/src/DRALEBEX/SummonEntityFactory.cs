/*
 * Pools view entities typed as SUMMON and builds each one inside Make with five controllers:
 * animation, transform, audio, visibility (passed true) and model material. Put clears the factory
 * link and returns the entity to the pool, so the next Make re-tags it and creates its controllers
 * again.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class SummonEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public SummonEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetEntityType(E_KernalEntityType.SUMMON);
            entity.SetFactory(this);
            entity.mReleased = false;
            entity.CreateVAmimCtrl();
            entity.CreateVTransCtrl();
            entity.CreateAudioCtrl();
            entity.CreateVisibleCtrl(true);
            entity.CreateModelMaterialCtrl();
            return entity;
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
