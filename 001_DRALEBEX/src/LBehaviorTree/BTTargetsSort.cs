/*
 * Leaf node that sorts an entity list variable in place, ascending or descending, by HP ratio,
 * current HP or squared distance to a center. The comparisons are static methods cached as static
 * delegates. The distance ones read the center through the static field Temp_SelfPos, which Tick
 * sets just before calling List.Sort. A missing or empty list gives Failure; every other outcome,
 * including an unmatched SortGist, gives Success.
 */
namespace LBehaviorTree
{
    using System;
    using System.Collections.Generic;

    /// <summary>按条件排序Entity列表</summary>
    [Serializable]
    [BehaviourNode("按条件排序Entity列表", "Entity/BTTargetsSort")]
    public class BTTargetsSort : BTLeaf
    {
        //from list
        [TreeVariableID(typeof(List<DRALEBEX.KernalEntity>))]
        private int OriginID;



        //sort by
        [BehaviourNodeVariable] private E_BTTargetSortGist SortGist;  //Hp_Percent Hp_AbsValue Distance
        //Ascending
        [BehaviourNodeVariable] private bool IsAscending;  //升序还是降序



        //center Distance
        [TreeVariableID(typeof(DRALEBEX.KernalEntity), typeof(DRALEBEX.Vec3))]
        private int DistanceCenter;




        public BTTargetsSort() { }
        public BTTargetsSort(int OriginID, E_BTTargetSortGist SortGist, bool IsAscending, int DistanceCenter)
        {
            this.OriginID = OriginID;
            this.SortGist = SortGist;
            this.IsAscending = IsAscending;
            this.DistanceCenter = DistanceCenter;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var list = tree.GetValueList<DRALEBEX.KernalEntity>(this.OriginID);

            if (list == null || list.Count == 0)
            {
                return ChangeState(BTResult.Failure);
            }

            // Sort
            switch (this.SortGist)
            {
                // Hp
                case E_BTTargetSortGist.Hp_Percent:
                    {
                        if (IsAscending)
                        {
                            list.Sort(mHpPercentAscending);
                        }
                        else
                        {
                            list.Sort(mHpPercentDescending);
                        }
                    }
                    break;
                case E_BTTargetSortGist.Hp_AbsValue:
                    {
                        if (IsAscending)
                        {
                            list.Sort(mHpAbsValueAscending);
                        }
                        else
                        {
                            list.Sort(mHpAbsValueDescending);
                        }
                    }
                    break;
                case E_BTTargetSortGist.Distance:
                    {

                        // 如果标杆不存在，设定为从自己的位置计算
                        Temp_SelfPos = DRALEBEX.Vec3.zero;

                        // ValueType tells which type the tree holds under DistanceCenter, so an
                        // entity gives its position and a Vec3 is used directly. Anything else
                        // falls back to the entity under tree variable 10001.
                        if (tree.ValueType<DRALEBEX.KernalEntity>(DistanceCenter))
                        {
                            Temp_SelfPos = tree.GetValue<DRALEBEX.KernalEntity>(DistanceCenter).value.Transform.position;
                        }
                        else if (tree.ValueType<DRALEBEX.Vec3>(DistanceCenter))
                        {
                            Temp_SelfPos = tree.GetValue<DRALEBEX.Vec3>(DistanceCenter).value;
                        }
                        else
                        {
                            // 上个值为null或者没有初始化
                            var var_entity = tree.GetValue<DRALEBEX.KernalEntity>(10001);
                            // Each link of the fallback is checked, so a missing self entity or
                            // Transform ends the node with Failure and leaves the list unsorted.
                            if (var_entity == null)
                                return ChangeState(BTResult.Failure);
                            var entity = var_entity.value;
                            if (entity == null)
                                return ChangeState(BTResult.Failure);
                            if (entity.Transform == null)
                                return ChangeState(BTResult.Failure);
                            Temp_SelfPos = tree.GetValue<DRALEBEX.KernalEntity>(10001).value.Transform.position;
                        }

                        // Temp_SelfPos must be set before Sort, because the comparison delegates
                        // receive only the two entities.
                        if (IsAscending)
                        {
                            list.Sort(mDistanceAscending);
                        }
                        else
                        {
                            list.Sort(mDistanceDescending);
                        }
                    }
                    break;
                // An unknown SortGist leaves the list in its old order and still returns Success.
                default:
                    break;
            }


            return ChangeState(BTResult.Success);
        }
        // Compare
        private static int HpPercentAscending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            // Only equal ratios compare as equal. List.Sort is unstable, so such ties can reorder.
            return x.Model.HP.GetRatio().CompareTo(y.Model.HP.GetRatio());
        }
        /// <summary>
        /// The difference in current HP, cast to int, decides the order: 30 against 50 gives -20,
        /// so the entity with 30 HP comes first.
        /// </summary>
        private static int HpAbsValueAscending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            return (int)(x.Model.HP.Current - y.Model.HP.Current);
        }

        private static int HpPercentDescending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            return y.Model.HP.GetRatio().CompareTo(x.Model.HP.GetRatio());
        }
        /// <summary>
        /// Same difference with the operands swapped, so higher current HP sorts first.
        /// </summary>
        private static int HpAbsValueDescending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            return (int)(y.Model.HP.Current - x.Model.HP.Current);
        }

        /// <summary>
        /// Squared distances to Temp_SelfPos are compared without a square root. For squared
        /// distances 4 and 9 the result is 4 - 9 = -5, which puts x first.
        /// </summary>
        private static int DistanceAscending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            return (int)((x.Transform.position - Temp_SelfPos).fastSqrMagnitude - (y.Transform.position - Temp_SelfPos).fastSqrMagnitude);
        }
        private static int DistanceDescending(DRALEBEX.KernalEntity x, DRALEBEX.KernalEntity y)
        {
            return (int)((y.Transform.position - Temp_SelfPos).fastSqrMagnitude - (x.Transform.position - Temp_SelfPos).fastSqrMagnitude);
        }

        /// <summary>
        /// Each Comparison delegate is created once, so Sort calls reuse it instead of converting
        /// the method group again on every tick.
        /// </summary>
        private static System.Comparison<DRALEBEX.KernalEntity> mHpPercentAscending = HpPercentAscending;
        private static System.Comparison<DRALEBEX.KernalEntity> mHpAbsValueAscending = HpAbsValueAscending;

        private static System.Comparison<DRALEBEX.KernalEntity> mHpPercentDescending = HpPercentDescending;
        private static System.Comparison<DRALEBEX.KernalEntity> mHpAbsValueDescending = HpAbsValueDescending;

        private static System.Comparison<DRALEBEX.KernalEntity> mDistanceAscending = DistanceAscending;
        private static System.Comparison<DRALEBEX.KernalEntity> mDistanceDescending = DistanceDescending;
        /// <summary>
        /// Shared by every instance of this node, because the static comparisons have no other way
        /// to reach the center. It holds the center of the most recent distance sort.
        /// </summary>
        private static DRALEBEX.Vec3 Temp_SelfPos = DRALEBEX.Vec3.zero;
    }
}
