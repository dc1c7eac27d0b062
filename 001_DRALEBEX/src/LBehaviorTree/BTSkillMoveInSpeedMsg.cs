/*
 * Action leaf that turns an aim direction from the one toward fromPositionId to the one toward
 * targetPosId at angleSpeed per frame. Each tick it writes a point along the current aim into
 * resultPosId and sends a SkillMove message to node SkillDownUpID. It returns Running until the
 * remaining angle fits within one step, then Success.
 */
using System;
using LBehaviorTree;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("按住技能并转向", "Command/SkillMoveInSpeedMsg", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("开始方向是当前AI面向fromPositionId位置的方向，目标方向是当前AI面向targetPosId位置的方向，每一次节点tick，会按照angleSpeed，从开始方向插值到目标方向，将结果方向上面的一个位置点存入resultPosId中，并且向SkillDownUpID指定的BTSkillDownUp节点发送SkillMove消息")]
    public class BTSkillMoveInSpeedMsg : BTLeaf
    {
        [BehaviourNodeVariable]
        public int SkillDownUpID;

        [BehaviourNodeVariable]
        LFixed angleSpeed;
        [TreeVariableID(typeof(Vec3))]
        int fromPositionId;
        [TreeVariableID(typeof(Vec3))]
        int targetPosId;
        [TreeVariableID(typeof(Vec3))]
        int resultPosId;

        [NonSerialized]
        Vec3 startDirection;
        [NonSerialized]
        bool isInit;
        [NonSerialized] private KernalEntity entity;

        public BTSkillMoveInSpeedMsg()
        {
        }

        public BTSkillMoveInSpeedMsg(LFixed angleSpeed, int fromPositionId, int targetPosId, int resultPosId)
        {
            this.angleSpeed = angleSpeed;
            this.fromPositionId = fromPositionId;
            this.targetPosId = targetPosId;
            this.resultPosId = resultPosId;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            // If either position ID is negative or the speed is not positive, the node only sends
            // SkillMove and ends Success without writing resultPosId.
            if (targetPosId < 0 || fromPositionId < 0 || angleSpeed <= 0)
            {
                BT_ActionMessage message;
                message.Type = BT_ActionMessage.MessageType.SkillMove;
                tree.SendMessage(message, SkillDownUpID);
                return ChangeState(BTResult.Success);
            }
            
            entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
            Vec3 fromPosition = tree.GetValue<Vec3>(fromPositionId).value;
            // The starting angle is recomputed from fromPositionId on each tick, not kept between
            // ticks. The turn therefore advances across ticks only when that variable's value
            // changes between them, as it does when resultPosId names the same slot.
            Vec3 fromDirection = fromPosition - entity.Transform.position;
            LFixed fromAngle = Fix.ToFix(Tr.Angle(fromDirection.x, fromDirection.z));

            
            Vec3 targetPosition = (tree.GetValue_NoNull<Vec3>(targetPosId)).value;
            Vec3 targetDirection = targetPosition - entity.Transform.position;
            int targetDirectionAngle = Tr.Angle(targetDirection.x, targetDirection.z);

            int deltaAngle = Tr.DeltaAngle((int)fromAngle, targetDirectionAngle);

            bool isCompleted = false;
            // Worked example: if angleSpeed * FTime is 9, a delta of 5 snaps to the target angle
            // and completes. A delta of -30 instead subtracts 9 and stays Running.
            if (MathX.Abs(deltaAngle) <= angleSpeed * GameConfig.FTime)
            {
                isCompleted = true;
                fromAngle = Fix.ToFix(targetDirectionAngle);
            }
            else if (deltaAngle > 0)
            {
                fromAngle += angleSpeed*GameConfig.FTime;
            }
            else
            {
                fromAngle -= angleSpeed*GameConfig.FTime;
            }
            
            fromAngle = Tr.FixAngle(fromAngle);

            // The written point is the entity position plus the normalizedWithoutY vector scaled
            // by 5.
            Vec3 resultPosition = entity.Transform.position + new Vec3(Tr.Sin(fromAngle), Tr.Cos(fromAngle)).normalizedWithoutY*5;

            tree.SetVarible(resultPosId, resultPosition);
            BT_ActionMessage message2;
            message2.Type = (BT_ActionMessage.MessageType.SkillMove);
            tree.SendMessage(message2, SkillDownUpID);

            return ChangeState(isCompleted ? BTResult.Success : BTResult.Running);
        }
    }
}
