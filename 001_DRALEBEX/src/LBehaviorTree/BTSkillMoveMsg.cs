/*
 * Action leaf that sends a SkillMove message to the tree node whose ID is SkillDownUpID. It
 * reports Success on the same tick, whatever the receiver does with the message.
 */
using LBehaviorTree;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNodeAttribute("按住技能", "Command/SkillMoveMsg", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("向SkillDownUpID指定的BTSkillDownUp节点发送SkillMove消息")]
    public class BTSkillMoveMsg : BTLeaf
    {
        [BehaviourNodeVariable]
        public int SkillDownUpID;

        public BTSkillMoveMsg()
        {
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            BT_ActionMessage message;
            message.Type = BT_ActionMessage.MessageType.SkillMove;
            tree.SendMessage(message, SkillDownUpID);
            return ChangeState(BTResult.Success);
        }
    }
}
