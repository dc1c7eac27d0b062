/*
 * Pools view entities typed as HERO. Make tags and resets an entity, InitEntityComponent adds the
 * eight presentation controllers as a separate step, and Put clears the factory link before
 * pooling.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class HeroEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public HeroEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetFactory(this);
            entity.SetEntityType(E_KernalEntityType.HERO);
            entity.mReleased = false;

            return entity;
        }

        public void InitEntityComponent(ViewEntity entity)
        {
            entity.CreateVTransCtrl();
            entity.CreateVAmimCtrl();
            entity.CreateAudioCtrl();
            entity.CreateModelMaterialCtrl();
            entity.CreateVEffectCtrl();
            entity.CreateVDetailCtrl();
            // The visibility controller gets true as its argument, the same value the player,
            // skill and summon factories pass.
            entity.CreateVisibleCtrl(true);
            entity.CreateVPowerCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
