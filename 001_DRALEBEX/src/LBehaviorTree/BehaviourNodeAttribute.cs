using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 行为树节点：名字、编辑器菜单路径、编辑器中的位置或分类，以及允许的子节点数量
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public class BehaviourNodeAttribute : Attribute
    {
        public string Name;
        public string Path;
        public float X;
        public float Y;
        public BTCategory Category;
        /// <summary>
        /// No constructor sets the child counts. They stay 0 unless given as named arguments where
        /// the attribute is applied.
        /// </summary>
        public int minChildNodeNum;
        public int maxChildNodeNum;

        /// <summary>
        /// Every other overload chains here, so Name and Path are always assigned.
        /// </summary>
        public BehaviourNodeAttribute(string name, string path)
        {
            Name = name;
            Path = path;
        }

        public BehaviourNodeAttribute(string name, string path, float x, float y)
            : this(name, path)
        {
            X = x;
            Y = y;
        }

        public BehaviourNodeAttribute(string name, string path, BTCategory category)
            : this(name, path)
        {
            Category = category;
        }
    }
}
