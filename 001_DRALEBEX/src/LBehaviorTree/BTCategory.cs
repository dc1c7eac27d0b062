namespace LBehaviorTree
{
    /// <summary>
    /// 节点分类（编辑器中的分组）
    /// </summary>
    public enum BTCategory
    {
        Action,
    }
}
