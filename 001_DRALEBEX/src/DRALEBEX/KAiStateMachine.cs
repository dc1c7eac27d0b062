/*
 * Holds the deserialized list of AI states and switches between them. Init prepares every state
 * and starts in the first one, which IsSleep also checks for. Update runs the current state, and
 * whenever that returns a target id it resets both the old and the new state and runs the new one
 * at once. Several transitions can therefore chain within one call, until some state ticks its own
 * tree and returns -1.
 */
using System;
using System.Collections.Generic;
using LBehaviorTree;
using UnityEngine;

namespace DRALEBEX
{
    [Serializable]
    public class KAiStateMachine
    {
        public bool IsSleep
        {
            get
            {
                // Compares by reference with the first list entry, so list order decides which
                // state IsSleep reports.
                return currentState == stateList[0];//睡眠状态
            }
        }

        public List<KAiState> stateList;

        public KAiState currentState;
        public KAiStateMachine()
        {
        }

        public void Init(string heroName, KernalEntity aiEntity, BTVaribleConsign variableConsign)
        {
            if (stateList == null)
            {
                Debug.LogError("stateList == null");
                return;
            }
            for (int i = 0; i < stateList.Count; i++)
            {
                stateList[i].InitState(heroName, aiEntity, variableConsign);
            }
            // 初始状态都设置为整个状态机的初始状态
            currentState = stateList[0];
        }

        public void Update()
        {
            if (currentState == null)
            {
                return;
            }

            int stateId;
            do
            {
                // Looping lets a chain such as A to B to C resolve within one frame, and C's tree
                // is the one that ticks.
                stateId = currentState.Update();
                if (stateId >= 0)
                {
                    currentState.Reset();
                    var nextState = GetState(stateId);
                    // The target is reset before it runs so its condition and state trees start
                    // fresh on entry.
                    nextState.Reset();
                    currentState = nextState;
                }
            } while (stateId >= 0);
        }

        /// <param name="stateId">State identifier.this stateId want to get</param>
        private KAiState GetState(int stateId)
        {
            if (stateList == null || stateList.Count == 0)
            {
                Debug.LogError("没有初始化stateList");
                return null;
            }

            for (int i = 0; i < stateList.Count; i++)
            {
                // Linear search by stateId; if ids repeat, the first matching entry wins.
                if (stateList[i].stateId == stateId)
                {
                    return stateList[i];
                }
            }

            Debug.LogError("没有找到State: " + stateId);
            return null;
        }

        /// <summary>
        /// Reset this instance. Rese all ai anything
        /// </summary>
        public void Reset()
        {
            if (stateList == null || stateList.Count == 0)
            {
                Debug.LogError("没有初始化stateList");
                return;
            }

            for (int i = 0; i < stateList.Count; i++)
            {
                if (stateList[i] == null)
                {
                    continue;
                }
                stateList[i].Reset();
            }
        }

    }
}
