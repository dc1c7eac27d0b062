using System;

namespace LBehaviorTree
{
    /// <summary>
    /// 字段保存的是行为树变量ID，Types为该变量允许的类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class TreeVariableIDAttribute : Attribute
    {
        public Type[] Types;

        /// <summary>
        /// Called with no arguments, params yields an empty array, never null.
        /// </summary>
        public TreeVariableIDAttribute(params Type[] types)
        {
            Types = types;
        }
    }
}
