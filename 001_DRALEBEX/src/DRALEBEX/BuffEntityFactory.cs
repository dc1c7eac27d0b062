/*
 * Pools view entities for buffs: Make binds a pooled entity to this factory and marks it
 * unreleased, and Put clears that link before returning it.
 */
namespace DRALEBEX
{
    public class BuffEntityFactory : IViewEntityFactory
    {
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public BuffEntityFactory()
        {
        }

        public ViewEntity Make()
        {
            ViewEntity viewEntity = this.mImpl.Get();
            viewEntity.SetFactory(this);
            viewEntity.mReleased = false;
            return viewEntity;
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
