using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 链接另一棵行为树（KTreeManager.GetTree按TreeName加载并填入LinkTree），结果为该树的结果
    /// </summary>
    [Serializable]
    [BehaviourNode("链接行为树", "Link/LinkTree", 0, 0)]
    [BehaviourNodeDescription("运行TreeName指定的行为树，返回它的结果。没有找到该树时返回失败")]
    public class BTLinkTree : BTLeaf
    {
        [BehaviourNodeVariable]
        public string TreeName;

        /// <summary>
        /// Not saved with the tree. It stays null until filled after loading, and until then Tick
        /// returns Failure.
        /// </summary>
        [NonSerialized]
        public BTree LinkTree;

        public BTLinkTree()
        { }

        public BTLinkTree(string TreeName)
        {
            this.TreeName = TreeName;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            if (LinkTree == null)
            {
                return ChangeState(BTResult.Failure);
            }
            return ChangeState(LinkTree.Tick());
        }

        /// <summary>
        /// Resetting this node resets the whole linked tree, including its variables that are not
        /// Hard.
        /// </summary>
        protected override void OnReset(BTree tree)
        {
            if (LinkTree != null)
            {
                LinkTree.Reset();
            }
        }
    }
}
