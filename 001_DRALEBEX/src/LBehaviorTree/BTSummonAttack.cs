/*
 * Action leaf that fires a skill of the main entity directly through its KSkillInfo, instead of
 * dispatching a control command. It checks and resets the skill's cooldown and, if a target is
 * set, aims at the entity in TargetID. It then marks the skill as firing, bumps its fire count and
 * calls CreateToEntry_New with AcID.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("召唤物释放技能", "Summon/SummonAttack", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("召唤物的SkillEntry没有在SkillConfigManager中初始化，所以不能使用SkillDownUp节点来触发技能。召唤物的技能触发必须只能使用这个节点")]
    public class BTSummonAttack : BTLeaf
    {
        [TreeVariableID(typeof(int))]
        int SkillID_ValueID;

    	[TreeVariableID(typeof(KernalEntity))]
    	int TargetID;

    	[BehaviourNodeVariable]
        int AcID;

    	public BTSummonAttack()
    	{
    	}

    	public BTSummonAttack(int SkillID_ValueID, int TargetID, int AcID)
    	{
            this.SkillID_ValueID = SkillID_ValueID;
    		this.TargetID = TargetID;
    		this.AcID = AcID;
    	}

    	public override BTResult Tick(BTree tree)
    	{
    		base.Tick(tree);

            int skillID = tree.GetValue<int>(SkillID_ValueID).value;
            KernalEntity target = null;
            // Only a positive TargetID is read, so zero and negative IDs fire without a target and
            // leave the fire direction and target fields as they were.
            if (TargetID > 0)
            {
                target = tree.GetValue<KernalEntity>(TargetID).value;
            }
            KernalEntity entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
            KSkillCDLogic cdLogic = entity.Model.SkillStatusInfo.GetCD(skillID);
            // When CheckAndReset fails, an error is logged but the node still ends Success, so a
            // failed cooldown check does not fail the parent.
            if (!cdLogic.CheckAndReset())
            {
                LogMessage.LogError("是否没有验证过是否可以攻击就调用了攻击？");
                return ChangeState(BTResult.Success);
            }
            KSkillInfo fireInfo = entity.Model.SkillStatusInfo.FindSkillInfoByID(skillID);
            if (target != null)
            {
                Vec3 pos = entity.Transform.position;
                Vec3 tpos = target.Transform.position;
                short angle = (short)Tr.Angle(tpos.x - pos.x, tpos.z - pos.z);
                Rot skillRotation = new Rot(angle);
                fireInfo.SetFireDir(angle);
                // TargetX and TargetZ get Vec3.forward turned by the aim rotation, which is a
                // direction rather than the target's position.
                Vec3 tempVec = Vec3.forward;
                Vec3 enemyPos = skillRotation*tempVec;
                fireInfo.TargetX = enemyPos.x;
                fireInfo.TargetZ = enemyPos.z;
                fireInfo.CircleRatio = LFixed.one;
                fireInfo.SkillRot = skillRotation;
            }
            fireInfo.mFiring = true;
            fireInfo.AddFireCount();
            if (target != null)
            {
                fireInfo.CurrentTargetID = target.Model.ID;
            }
            fireInfo.CreateToEntry_New(AcID);
            return ChangeState(BTResult.Success);
    	}
    }
}
