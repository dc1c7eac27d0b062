/*
 * Action leaf that presses a skill for the main entity by dispatching CmdSkillCtrl commands
 * through its skill pipe, and releases it either on the same tick or later. IsDown and IsUp record
 * which commands have been sent, and Tick returns Running until both are set. Other nodes release
 * or steer the press by sending SkillUp or SkillMove messages. OnReset sends the release if the
 * press is still held, then clears both flags.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("按下技能", "Command/SkillDownUp", BTCategory.Action)]
    public class BTSkillDownUp : BTLeaf
    {
        /// <summary>
        /// Tree variable holding the skill ID, read again in every SendCmd call.
        /// </summary>
        [TreeVariableID(typeof(int))]
        int SkillID_ValueID;

        /// <summary>
        /// A negative ID means no aim: the command is sent with DragState, Ratio and Angle all set
        /// to zero.
        /// </summary>
        [TreeVariableID(typeof(Vec3))]
        int TargetID;

        [BehaviourNodeVariable]
        bool ImmediatelyUp;

        /// <summary>
        /// IsDown and IsUp make Down and Up one-shot per run, so ticking again does not resend the
        /// press.
        /// </summary>
        [NonSerialized]
        bool IsDown;
        [NonSerialized]
        bool IsUp;

        public BTSkillDownUp()
        {
        }

        public BTSkillDownUp(int SkillID_ValueID, int TargetID, bool ImmediatelyUp)
        {
            this.SkillID_ValueID = SkillID_ValueID;
            this.TargetID = TargetID;
            this.ImmediatelyUp = ImmediatelyUp;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            Down(tree);
            if (ImmediatelyUp)
            {
                Up(tree);
            }

            if (IsDown && IsUp)
            {
                return ChangeState(BTResult.Success);
            }
            else
            {
                return ChangeState(BTResult.Running);
            }
        }

        /// <summary>
        /// Down sends state 0, Up sends state 1 and Move sends state 2. Only Move can send more
        /// than once per run.
        /// </summary>
        void Down(BTree tree)
        {
            if (IsDown)
                return;
            IsDown = true;
            SendCmd(tree, 0);
        }

        void Up(BTree tree)
        {
            if (IsUp)
                return;
            IsUp = true;
            SendCmd(tree, 1);
        }

        void Move(BTree tree)
        {
            SendCmd(tree, 2);
        }

        void SendCmd(BTree tree, byte CtrlState)
        {
            KernalEntity entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
            KernalEntityModel model = entity.Model;
            XPool<CmdSkillCtrl> skillCtrlPool = KernalCache.Instance.DataPool.CmdSkillCtrl_Pool;
            CmdSkillCtrl cmd = skillCtrlPool.Get();
            cmd.CtrlState = CtrlState;
            int skillID = tree.GetValue<int>(SkillID_ValueID).value;
            if (TargetID < 0)
            {
                cmd.DragState = 0;
                cmd.Ratio = 0;
                cmd.Angle = 0;
            }
            else
            {
                Vec3 target = (tree.GetValue_NoNull<Vec3>(TargetID)).value;
                Vec3 dir = target - entity.Transform.position;
                KSkillInfo skillInfo = model.SkillStatusInfo.GetSkillInfoBySkillID(skillID);
                cmd.DragState = 1;
                // RatioF is the distance to the target divided by the fire radius; for example, a
                // target 3 away with radius 6 gives 0.5. A radius at or below kEpsilon sets one
                // instead, so there is no division by almost zero.
                LFixed fireRadius = skillInfo.GetFireRadius();
                if (fireRadius <= LFixed.kEpsilon)
                {
                    cmd.RatioF = LFixed.one;
                }
                else
                {
                    cmd.RatioF = dir.fastMagnitude / skillInfo.GetFireRadius();
                }
                cmd.Angle = (short)Tr.Angle(dir.x, dir.z);
            }
            cmd.Caster = model.ID;
            cmd.SkillID = skillID;
            cmd.IsAICtrl = true;

            model.SkillStatusInfo.mPipe.Dispatch(cmd);

            skillCtrlPool.Put(cmd);
        }

        protected override void OnReset(BTree tree)
        {
            // Releasing a held press here keeps the skill from staying pressed when the node is
            // interrupted.
            if (IsDown && !IsUp)
            {
                Up(tree);
            }

            IsDown = false;
            IsUp = false;
        }

        public override void ReceiveMessage(BTree tree, BT_ActionMessage msg)
        {
            base.ReceiveMessage(tree, msg);
            if (msg.Type == BT_ActionMessage.MessageType.SkillUp)
            {

                // Out-of-order messages are logged but still acted on, and Up's own guard stops a
                // second release from sending again.
                if (!IsDown)
                {
                    LogMessage.LogError("BTSkillDownUp  还没有按下，就收到弹起消息？");
                }
                if (IsUp)
                {
                    LogMessage.LogError("BTSkillDownUp  已经弹起，又收到弹起消息？");
                }
                Up(tree);
            }
            else if (msg.Type == BT_ActionMessage.MessageType.SkillMove)
            {
                if (!IsDown)
                {
                    LogMessage.LogError("BTSkillDownUp  还没有按下，就收到摇方向消息？");
                }
                if (IsUp)
                {
                    LogMessage.LogError("BTSkillDownUp  已经弹起，又收到摇方向消息？");
                }
                Move(tree);
            }
        }
    }
}
