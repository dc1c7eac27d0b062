/*
 * Decorator that ticks its one child, records whether the child succeeded into a bool tree
 * variable, and returns the child's result unchanged.
 */
namespace LBehaviorTree
{
    /// <summary>
    /// 装饰器节点
    /// 如果子节点返回成功，则将结果保存到行为树参数(true)。反之保存为(false)
    /// </summary>
    [System.Serializable]
    [BehaviourNode("保存子节点结果", "Decorator/ChildBool", 0, 0, minChildNodeNum = 1, maxChildNodeNum = 1)]
    [BehaviourNodeDescription("如果子节点返回成功，则将结果保存到行为树参数(true)，反之保存为(false)")]
    public class BTChildBool : BTAction
    {
        /// <summary>
        /// ID of the tree variable that is written; the attribute marks it as holding a bool.
        /// </summary>
        [TreeVariableID(typeof(bool))]
        private int ContainerID;

        public BTChildBool()
        { }
        public BTChildBool(int ContainerID)
        {
            this.ContainerID = ContainerID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var result = tree.GetAction(ChildList[0]).Tick(tree);

            if (result == BTResult.Success)
            {
                tree.SetVarible(ContainerID, true);
            }
            else if (result == BTResult.Failure)
            {
                tree.SetVarible(ContainerID, false);
            }

            // A Running child writes nothing, so the variable keeps the last finished outcome
            // until the child ends again.
            return ChangeState(result);
        }
    }
}
