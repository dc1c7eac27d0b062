/*
 * Hands out pooled view entities set up as bosses and takes them back. Make pulls an entity from
 * the pool, tags it BOSS, binds it to this factory and clears its released flag. CreateCtrl then
 * gives it its controllers, and Put unbinds it before pooling it again.
 */
namespace DRALEBEX
{
    public class BossEntityFactory : IViewEntityFactory
    {
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public BossEntityFactory()
        {
        }

        public ViewEntity Make()
        {
            ViewEntity viewEntity = this.mImpl.Get();
            viewEntity.SetEntityType(E_KernalEntityType.BOSS);
            viewEntity.SetFactory(this);
            viewEntity.mReleased = false;
            return viewEntity;
        }

        public void CreateCtrl(ViewEntity entity)
        {
            entity.CreateVTransCtrl();
            entity.CreateVAmimCtrl();
            entity.CreateAudioCtrl();
            entity.CreateModelMaterialCtrl();
            entity.CreateVEffectCtrl();
            entity.CreateBossCtrl();
            entity.CreateVDetailCtrl();
            entity.CreateVisibleCtrl(true);
            entity.CreateBossCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
