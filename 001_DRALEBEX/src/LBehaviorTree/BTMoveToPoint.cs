/*
 * Action leaf that moves the main entity toward the Vec3 in tree variable TargetPointID through a
 * KFindPathDelegation. It steps the delegation once per tick and returns Running until Step
 * reports true. The delegation is created lazily on the first tick and can be rebuilt when the
 * target changes. Reset stops and releases it, so the next run starts a fresh path.
 */
using LBehaviorTree;
using DRALEBEX;
using System;
	
namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("移动到位置", "PathFinding/MoveToPoint", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("AI寻路到某点，寻路最短间隔代码写死是0.5秒。")]
    public class BTMoveToPoint : BTLeaf
    {
    	[TreeVariableID(typeof(Vec3))]
    	public int TargetPointID;
    	[BehaviourNodeVariable]
    	public LFixed FindPathInterval;
    	[BehaviourNodeVariable]
    	public bool reFindPathWhenTargetChange = false;
    	
        /// <summary>
        /// Target seen at the last rebuild; it is only read and written when
        /// reFindPathWhenTargetChange is set.
        /// </summary>
        [NonSerialized]
    	Vec3 lastTargetPosition;
    	[NonSerialized]
    	private KFindPathDelegation findPathDelegation;
    	
    	public BTMoveToPoint()
    	{
    	}

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            if (findPathDelegation == null)
            {
                FindPath(tree);
            }
            if (reFindPathWhenTargetChange)
            {
                Vec3 targetPosition = tree.GetValue<Vec3>(TargetPointID).value;
                //判断目标位置是否有所变化，有的话重新寻路
                if (lastTargetPosition != targetPosition)
                {
                    lastTargetPosition = targetPosition;
                    FindPath(tree);
                }
            }
            // GameConfig.FTime is passed as the step length, and Step returning true ends the node
            // with Success.
            bool result = findPathDelegation.Step(GameConfig.FTime);
            if (result)
            {
                return ChangeState(BTResult.Success);
            }
            return ChangeState(BTResult.Running);
        }
    	
    	void FindPath(BTree tree)
    	{
    		// The old delegation is released before a new one is created, so only one is held at a
    		// time.
    		if(findPathDelegation != null)
    		{
    			findPathDelegation.Release();
    			findPathDelegation = null;
    		}
            KernalEntity entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
    		findPathDelegation = KFindPathDelegation.Create(entity, tree.GetValue<Vec3>(TargetPointID).value,FindPathInterval);
    	}

    	public override void Reset(BTree tree)
    	{
    		base.Reset(tree);
    		if(findPathDelegation != null)
    		{
    			findPathDelegation.StopMove();
    			findPathDelegation.Release();
    			findPathDelegation = null;
    		}
    	}
    }
}
