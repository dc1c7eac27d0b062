namespace LBehaviorTree
{
    /// <summary>
    /// 行为树内置变量ID，与KBehavior_Variable_Keys一致
    /// </summary>
    public enum EnumBehaviorTreeVariableID
    {
        /// <summary>
        /// The value must match the corresponding key named in the summary. Change both together.
        /// </summary>
        MainEntityID = 10001,
    }
}
