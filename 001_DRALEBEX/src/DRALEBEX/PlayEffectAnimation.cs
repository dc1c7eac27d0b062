/*
 * MonoBehaviour that maps an effect's animation index to a state name in actionList and plays it
 * on layer 1 of animCtrl. An index past the end of the list, an empty name or a missing Animator
 * plays nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DRALEBEX
{
    public class PlayEffectAnimation : MonoBehaviour
    {
        public Animator animCtrl;

        public List<string> actionList = new List<string>();
        
        public void PlayAnimation(EffectAnimData data)
        {
            if (null != animCtrl && data.AnimIndex < actionList.Count)
            {
                var action = actionList[data.AnimIndex];
                if (!string.IsNullOrEmpty(action))
                {
                    animCtrl.Play(action, 1);
                }
            }
        }
    }
}
