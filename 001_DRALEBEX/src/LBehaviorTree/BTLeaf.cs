using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 叶子节点：没有子节点，自己给出结果
    /// </summary>
    [Serializable]
    public abstract class BTLeaf : BTAction
    {
    }
}
