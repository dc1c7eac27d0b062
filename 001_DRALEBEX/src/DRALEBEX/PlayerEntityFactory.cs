/*
 * Pools view entities for the local player, typed as HERO like HeroEntityFactory. Make only tags
 * and resets an entity, InitEntityComponent adds the controllers separately, and Put clears the
 * factory link before the entity goes back into the pool.
 */
using TBL;
using UnityEngine;

namespace DRALEBEX
{
    public class PlayerEntityFactory : IViewEntityFactory
    {
        /// <summary>
        /// 实际Entity存储池
        /// </summary>
        private XPool<ViewEntity> mImpl = new XPool<ViewEntity>();

        public PlayerEntityFactory()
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

        /// <summary>
        /// Adds twelve controllers, including the camera, skill-sender, vision and AI-show
        /// controllers that HeroEntityFactory does not create.
        /// </summary>
        public void InitEntityComponent(ViewEntity entity)
        {
            entity.CreateAudioCtrl();
            entity.CreateVTransCtrl();
            entity.CreateVAmimCtrl();
            entity.CreateVEffectCtrl();
            entity.CreateVCameraCtrl();
            entity.CreateVDetailCtrl();
            entity.CreateModelMaterialCtrl();
            entity.CreateVSkillSenderCtrl();
            entity.CreateVisibleCtrl(true);
            entity.CreateVisionCtrl();
            entity.CreateAIShowCtrl();
            entity.CreateVPowerCtrl();
        }

        public void Put(ViewEntity entity)
        {
            entity.SetFactory(null);
            this.mImpl.Put(entity);
        }
    }
}
