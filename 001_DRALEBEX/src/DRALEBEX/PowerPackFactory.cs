/*
 * Pools view entities typed as POWERPACK and builds each one inside Make with transform and audio
 * controllers, with no separate controller step; Put detaches the factory and returns the entity
 * to the pool.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class PowerPackFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public PowerPackFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetFactory(this);
            entity.mReleased = false;
            // Unlike stones and skills, power packs start with per-update processing switched on.
            entity.UpdateActive = true;
            entity.SetEntityType(E_KernalEntityType.POWERPACK);
            entity.CreateVTransCtrl();
            entity.CreateAudioCtrl();
            return entity;
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
