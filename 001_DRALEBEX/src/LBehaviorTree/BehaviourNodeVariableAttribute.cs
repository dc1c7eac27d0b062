using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 节点上可在编辑器中配置的参数
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class BehaviourNodeVariableAttribute : Attribute
    {
    }
}
