/*
 * Pools view entities typed as STONE and builds each one completely inside Make, with transform
 * and audio controllers and no separate controller step; Put detaches the factory and returns the
 * entity to the pool.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class GemStoneFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public GemStoneFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetFactory(this);
            entity.mReleased = false;
            // Stones start with per-update processing switched off.
            entity.UpdateActive = false;
            entity.SetEntityType(E_KernalEntityType.STONE);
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
