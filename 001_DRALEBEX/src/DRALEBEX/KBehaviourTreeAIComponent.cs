/*
 * Runs an entity's AI through a behaviour tree. Init fetches the named tree for the hero's
 * game_model from the shared KTreeManager, registers basic variables plus a per-component consign
 * store, and resets the tree. Each DoUpdate then ticks it. SetConsignVarible writes into that
 * store. Init reads Entity.Model, so the entity must be attached first.
 */
using LBehaviorTree;

namespace DRALEBEX
{
    public class KBehaviourTreeAIComponent : KAIComponent
    {
        protected BTree mAITree;

        private BTVaribleConsign mBTVaribleConsign;

        public KBehaviourTreeAIComponent()
        {
            mBTVaribleConsign = new BTVaribleConsign();
        }

        /// <summary>
        /// The tree may come back null, in which case DoUpdate and SetActive do nothing.
        /// </summary>
        public void Init(string TreeName)
        {
            KTreeManager treeManager = KernalCache.Instance.TreeManager;
            mAITree = treeManager.GetTree(TreeName, Entity.Model.ConfigData.HeroConfig.game_model);
            treeManager.AddBasicVariable(mAITree, Entity, mBTVaribleConsign);

            if (mAITree != null)
                mAITree.Reset();
        }

        protected override bool DoUpdate()
        {
            if (mAITree != null)
            {
                mAITree.Tick();
            }
            return false;
        }

        public void SetActive(bool active)
        {
            if (mAITree != null)
                mAITree.Active = active;
        }

        protected override void OnDispose()
        {
            mAITree = mAITree.TryDispose();
            base.OnDispose();
        }

        /// <summary>
        /// Consigned values are cleared before the tree reset, so the tree restarts without the
        /// previous values.
        /// </summary>
        public override void Reset()
        {
            mBTVaribleConsign.Reset();
            if (mAITree != null)
                mAITree.Reset();

            base.Reset();
        }

        public void SetConsignVarible<T>(int id, T value)
        {
            mBTVaribleConsign.SetValue(id, value);
        }
    }
}
