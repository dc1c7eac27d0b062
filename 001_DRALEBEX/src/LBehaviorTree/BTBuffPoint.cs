/*
 * Leaf node that copies the Center of a KBuffLogic.Unit stored in the tree into the Vec3 variable
 * PointID. It returns Success even when the BuffID variable is absent and nothing is written.
 */
namespace LBehaviorTree
{
    using System;

    /// <summary>获取场景中buff位置</summary>
    /// <remarks>从代码来看，是从树里面取出KBuffLogic.Unit（BuffID）类型，然后将它的位置存到PointID中。KBuffLogic.Unit主要是场景中血包一类的东西吧</remarks>
    [Serializable]
    [BehaviourNode("获取场景中buff位置", "Game/BuffPoint")]
    [BehaviourNodeDescription("从代码来看，是从树里面取出KBuffLogic.Unit（BuffID）类型，然后将它的位置存到PointID中。KBuffLogic.Unit主要是场景中血包一类的东西吧")]
    public class BTBuffPoint : BTLeaf
    {
        //Buff
        [TreeVariableID(typeof(DRALEBEX.KBuffLogic.Unit))]
        private int BuffID;
        //Point
        [TreeVariableID(typeof(DRALEBEX.Vec3))]
        private int PointID;



        public BTBuffPoint() { }
        public BTBuffPoint(int BuffID, int PointID)
        {
            this.BuffID = BuffID;
            this.PointID = PointID;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var value = tree.GetValue<DRALEBEX.KBuffLogic.Unit>(this.BuffID);
            // Only the variable wrapper is tested here. When it is missing, PointID keeps whatever
            // value it held before.
            if (value != null)
            {
                var unit = value.value;
                tree.SetVarible<DRALEBEX.Vec3>(this.PointID, unit.Center);
            }

            return ChangeState(BTResult.Success);
        }
    }
}
