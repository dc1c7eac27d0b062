/*
 * Hands out pooled view entities typed as CAR and takes them back: Make tags an entity with this
 * factory and clears its released flag, CreateCtrl adds the wheel and transform controllers as a
 * separate step, and Put detaches the factory before returning the entity to the pool.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 战车实体工厂
    /// </summary>
    public class CarEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public CarEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetEntityType(E_KernalEntityType.CAR);
            entity.SetFactory(this);
            entity.mReleased = false;
            return entity;
        }

        public void CreateCtrl(ViewEntity entity)
        {
            entity.CreateCarWheelCtrl();
            entity.CreateVTransCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
