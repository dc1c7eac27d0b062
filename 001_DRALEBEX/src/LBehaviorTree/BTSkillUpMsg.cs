/*
 * Action leaf that sends a SkillUp message to node SkillDownUpID and reports Success at once. In
 * BTSkillDownUp, that message makes Up send the release command, at most once per press.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("抬起技能", "Command/SkillUpMsg", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("向SkillDownUpID指定的BTSkillDownUp节点发送SkillUp消息")]
    public class BTSkillUpMsg : BTLeaf
    {
        [BehaviourNodeVariable]
        public int SkillDownUpID;
        public BTSkillUpMsg()
        {
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            BT_ActionMessage message;
            message.Type = BT_ActionMessage.MessageType.SkillUp;
            tree.SendMessage(message, SkillDownUpID);
            return ChangeState(BTResult.Success);
        }
    }
}
