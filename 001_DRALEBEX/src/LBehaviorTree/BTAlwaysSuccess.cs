/*
 * Decorator that ticks its one child and reports Success when the child finishes with either
 * Success or Failure. Running passes through, so the parent keeps ticking.
 */
namespace LBehaviorTree
{
    /// <summary>
    /// 装饰器节点
    /// 无论子节点返回任何结果，该节点都返回成功（返回Running除外，该节点仍然返回Runing）
    /// </summary>
    [System.Serializable]
    [BehaviourNode("始终成功", "Decorator/AlwaysSuccess", 0, 0, minChildNodeNum = 1, maxChildNodeNum = 1)]
    [BehaviourNodeDescription("无论子节点返回任何结果，该节点都返回成功（返回Running除外，该节点仍然返回Runing）")]
    public class BTAlwaysSuccess : BTAction
    {
        public BTAlwaysSuccess()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // base.Tick runs before the child is ticked, and the child is found by the ID in
            // ChildList[0].
            var result = tree.GetAction(ChildList[0]).Tick(tree);
            switch (result)
            {
                case BTResult.Success:
                    return ChangeState(BTResult.Success);
                case BTResult.Failure:
                    return ChangeState(BTResult.Success);
                case BTResult.Running:
                    return ChangeState(BTResult.Running);
                // Invalid and unknown results are also logged and mapped to Success, so this node
                // never returns Failure.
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
