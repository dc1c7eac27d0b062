/*
 * Pools view entities typed as SKILL and builds each one inside Make: updates stay off, eight
 * controllers are created, among them particle, hint, bullet-move and NC animation, and the entity
 * is activated before it is returned.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class SkillEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public SkillEntityFactory()
        {

        }

        public ViewEntity Make()
        {
            ViewEntity entity = this.mImpl.Get();
            entity.SetFactory(this);
            entity.mReleased = false;
            entity.UpdateActive = false;
            entity.SetEntityType(E_KernalEntityType.SKILL);
            entity.CreateParticleCtrl();
            entity.CreateVTransCtrl();
            entity.CreateAudioCtrl();
            entity.CreateVHintCtrl();
            entity.CreateVBulletMoveCtrl();
            entity.CreateModelMaterialCtrl();
            entity.CreateVisibleCtrl(true);
            entity.CreateNcAnimationCtrl();
            // Activation comes last, after every controller exists.
            entity.SetActive(true);
            return entity;
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
