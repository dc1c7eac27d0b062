namespace LBehaviorTree
{
    /// <summary>
    /// 节点之间传递的消息，由BTree.SendMessage交给目标节点的ReceiveMessage
    /// </summary>
    public struct BT_ActionMessage
    {
        /// <summary>
        /// Only the type travels; the message carries no other data.
        /// </summary>
        public enum MessageType
        {
            SkillUp,
            SkillMove,
        }

        public MessageType Type;
    }
}
