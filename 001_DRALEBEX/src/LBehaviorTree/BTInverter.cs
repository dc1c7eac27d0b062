/*
 * Decorator that swaps its one child's Success and Failure and passes Running through, so a
 * condition can be used in negated form.
 */
namespace LBehaviorTree
{
    /// <summary>
    /// 装饰器节点
    /// 如果子节点返回成功，该节点返回失败.如果子节点返回失败，该节点返回成功。如果子节点返回Runing，仍然返回Running
    /// </summary>
    [System.Serializable]
    [BehaviourNode("反转子节点结果", "Decorator/Inverter", 0, 0, minChildNodeNum = 1, maxChildNodeNum = 1)]
    [BehaviourNodeDescription("如果子节点返回成功，该节点返回失败；如果子节点返回失败，该节点返回成功；如果子节点返回Runing，仍然返回Running")]
    public class BTInverter : BTAction
    {
        public BTInverter()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // The child is ticked on every tick of this node, and the inverter keeps no state
            // between ticks.
            var result = tree.GetAction(ChildList[0]).Tick(tree);
            switch (result)
            {
                case BTResult.Success:
                    return ChangeState(BTResult.Failure);
                case BTResult.Failure:
                    return ChangeState(BTResult.Success);
                case BTResult.Running:
                    return ChangeState(BTResult.Running);
                // Invalid and unknown results are logged and reported as Success rather than
                // inverted.
                case BTResult.Invalid:
                    LogMessage.LogError("理论上不应返回BTResult.Invalid！");
                    return ChangeState(BTResult.Success);
                default:
                    LogMessage.LogError("理论上不应进入default！");
                    return ChangeState(BTResult.Success);
            }
        }
    }
}
