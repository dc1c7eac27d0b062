/*
 * Action leaf that picks one occupy point at random from the battle's point list, skipping points
 * held in the tree variables named by excludedList, and stores the chosen KOccupyPointLogic in
 * ContainerID. Excluded indexes are gathered into a pooled int list. A random rank is then drawn
 * among the remaining points, and a second pass walks the list, counting that rank down.
 */
using LBehaviorTree;
using DRALEBEX;
using System;
using System.Collections.Generic;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNodeAttribute("随机一个占领点", "Game/RandomOCC", BTCategory.Action)]
    [BehaviourNodeDescriptionAttribute("随机选择一个占领点(KOccupyPointLogic)，结果存入到ContainerID。")]
    public class BTRandomOCC : BTLeaf
    {
        [TreeVariableID(typeof(KOccupyPointLogic))]
        int ContainerID;

        /// <summary>
        /// These are tree variable IDs, not point indexes; each one is resolved to a point, and
        /// then to its list index, on every tick.
        /// </summary>
        [TreeVariableID(typeof(KOccupyPointLogic))]
        List<int> excludedList = new List<int>();

        public BTRandomOCC()
        {
        }

        public BTRandomOCC(int ContainerID, List<int> excludedList)
        {
            this.ContainerID = ContainerID;
            this.excludedList.AddRangeNoAlloc(excludedList);
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            var list = KernalCache.Instance.BattleMessageManager.GetPoints();

            var x = KernalCache.Instance.PoolManager.KIntList_Pool.Get();
            x.Clear();
            for (int i = 0, iMax = excludedList.Count; i < iMax; i++)
            {
                int indexID = excludedList[i];
                BTVarible<KOccupyPointLogic> value = tree.GetValue<KOccupyPointLogic>(indexID);
                if (value != null && value.value != null)
                {
                    int index = list.IndexOf(value.value);
                    // The Contains check keeps duplicates out, so two IDs naming the same point
                    // lower the candidate count only once.
                    if (!x.Contains(index))
                    {
                        x.Add(index);
                    }
                }
            }

            int maxRandom = list.Count - x.Count;
            // When every point is excluded, maxRandom falls back to the full count. The second
            // loop then skips every index, so the node ends Success without writing ContainerID.
            if (maxRandom <= 0)
            {
                maxRandom = list.Count;
            }
            int randomIndex = KernalCache.Instance.Random.Range(0, maxRandom);

            for (int i = 0, iMax = list.Count; i < iMax; i++)
            {
                if (x.Contains(i))
                {
                    continue;
                }
                // Worked example: four points with index 1 excluded gives maxRandom 3. A draw of 1
                // is counted down to 0 at index 0, skips index 1 and picks index 2.
                if (randomIndex == 0)
                {
                    tree.SetVarible(ContainerID, list[i] as KOccupyPointLogic);
                    KernalCache.Instance.PoolManager.KIntList_Pool.Put(x);
                    return ChangeState(BTResult.Success);
                }
                randomIndex--;
            }

            KernalCache.Instance.PoolManager.KIntList_Pool.Put(x);
            return ChangeState(BTResult.Success);
        }
    }
}
