using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 节点说明
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class BehaviourNodeDescriptionAttribute : Attribute
    {
        public string Description;

        /// <summary>
        /// Inherited is false, so a subclass must repeat this attribute to keep its own
        /// description.
        /// </summary>
        public BehaviourNodeDescriptionAttribute(string description)
        {
            Description = description;
        }
    }
}
