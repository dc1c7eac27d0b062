/*
 * Action leaf that asks the shared PathFinder for a random point, stores it in the Vec3 variable
 * ContainerID and always reports Success. The node itself applies no checks to the point.
 */
using LBehaviorTree;
using DRALEBEX;
using System;
		
namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("随机地图上一个点", "PathFinding/RandomPoint", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("地图上随机一个可以行走的格子。这里没考虑古洛克灵魂行走一类的情况")]
    public class BTRandomPoint : BTLeaf
    {
    	[TreeVariableID(typeof(Vec3))]
    	int ContainerID;
    	
    	public BTRandomPoint()
    	{
    	}

    	public BTRandomPoint(int ContainerID)
    	{
    		this.ContainerID = ContainerID;
    	}

    	public override BTResult Tick(BTree tree)
    	{
    		base.Tick(tree);

            Vec3 p = KernalCache.Instance.PathFinder.FindRandomPoint();
            tree.SetVarible(ContainerID, p);
            return ChangeState(BTResult.Success);
    	}
    }
}
