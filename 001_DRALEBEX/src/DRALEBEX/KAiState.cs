/*
 * Holds one state of a serialized AI state machine: a behaviour tree to run while in the state,
 * plus a list of conditions that are each a tree naming a target state. InitState loads every
 * condition tree and the state tree for a hero and binds the entity's variables into them. Update
 * then tests the conditions in list order and returns the first passing target id. Only when none
 * passes does it tick the state tree and return -1.
 */
using LBehaviorTree;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class KAiState
    {
        [Serializable]
        public class StateCondition
        {
            /// <summary>
            /// Not stored with the data; Init loads it at runtime, so ConditionTest returns false
            /// until Init runs.
            /// </summary>
            [NonSerialized]
            public BTree conditionTree;
            public int targetStateId;
            public string conditionTreeName;

            public void Init(string heroName, KernalEntity aiEntity, BTVaribleConsign variableConsign)
            {
                var treeManager = KernalCache.Instance.TreeManager;
                conditionTree = treeManager.LoadStateMachineConditionTree(heroName, conditionTreeName);
                treeManager.AddBasicVariable(conditionTree, aiEntity, variableConsign);
            }

            public bool ConditionTest()
            {
                if (conditionTree == null)
                {
                    return false;
                }

                // Reset before every tick so each test starts from a fresh tree rather than
                // carrying over the previous frame's result.
                conditionTree.Reset();
                var result = conditionTree.Tick();
                return result == BTResult.Success;
            }

            public void Reset()
            {
                conditionTree.Reset();
            }
        }

        public int stateId;

        [NonSerialized]
        private BTree stateTree;

        public string stateTreeName;

        /// <summary>
        /// Order sets priority, because Update returns on the first condition that succeeds.
        /// </summary>
        public List<StateCondition> conditionList;

        /// <param name="heroName">Hero name.</param>
        /// <param name="aiEntity">Ai entity.</param>
        public void InitState( string heroName, KernalEntity aiEntity,BTVaribleConsign variableConsign)
        {
            if (conditionList == null){
                Debug.LogError("conditionList == null");
                return;
            }

            for (int i = 0; i < conditionList.Count; ++i)
            {
                conditionList[i].Init(heroName, aiEntity, variableConsign);
            }

            var treeManager = KernalCache.Instance.TreeManager;
            stateTree = treeManager.GetTree(stateTreeName,heroName);
            treeManager.AddBasicVariable(stateTree, aiEntity, variableConsign);            
        }

        public int Update()
        {
            if (conditionList == null)
            {
                return -1;
            }

            for (var i = 0; i < conditionList.Count; i++)
            {
                if (conditionList[i].ConditionTest())
                {
                    return conditionList[i].targetStateId;
                }
            }

            // -1 tells the state machine to stay in this state.
            stateTree.Tick();
            return -1;
        }

        public void Reset()
        {
            if (stateTree != null)
            {
                stateTree.Reset();
            }

            for (int i = 0; i < conditionList.Count; i++)
            {
                conditionList[i].Reset();
            }
        }
    }
}
