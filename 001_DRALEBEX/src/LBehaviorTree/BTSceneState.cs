/*
 * Succeeds when the current game scene is in a phase whose flag is enabled; otherwise fails. It
 * looks up three mode objects from KGameScene.Current by the keys 10, 11 and 13, checks them in
 * that order, and returns on the first match.
 */
using UnityEngine;
using System;
using DRALEBEX;

namespace LBehaviorTree
{
    [System.Serializable]
    [BehaviourNode("当前游戏模式", "Game/SceneState", 0.0f, 0f)]
    public class BTSceneState : BTLeaf
    {
        [BehaviourNodeVariable]
        private bool OCCUPY;
        [BehaviourNodeVariable]
        private bool ESCORT;
        [BehaviourNodeVariable]
        private bool OCCUPY_THREE;
        [BehaviourNodeVariable]
        private bool ESCORT_TOWER;
        [BehaviourNodeVariable]
        private bool GEMSTONE_FIGHT;

        public BTSceneState()
        {
        }

        public BTSceneState(bool occupy, bool escort, bool occupyThree, bool escortTower, bool gemstoneFight)
        {
            OCCUPY = occupy;
            ESCORT = escort;
            OCCUPY_THREE = occupyThree;
            ESCORT_TOWER = escortTower;
            GEMSTONE_FIGHT = gemstoneFight;
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            // The direct cast means the entry under key 10 must be null or a KOccupyGameMode.
            // OCCUPY matches the OCCUPY_POINT link type and ESCORT matches ESCORT_CAR.
            KOccupyGameMode occupy = (KOccupyGameMode)KGameScene.Current.Get(10);
            if (occupy != null)
            {
                KOccupyGameMode mode = occupy as KOccupyGameMode;
                if (OCCUPY && mode.mModel.CurLinkType == E_OCCUPY_LINK_TYPE.OCCUPY_POINT)
                {
                    return ChangeState(BTResult.Success);
                }
                else if (ESCORT && mode.mModel.CurLinkType == E_OCCUPY_LINK_TYPE.ESCORT_CAR)
                {
                    return ChangeState(BTResult.Success);
                }
            }

            KThreeEscortTowerMode three = (KThreeEscortTowerMode)KGameScene.Current.Get(11);
            if (three != null)
            {
                KThreeEscortTowerMode mode = three as KThreeEscortTowerMode;
                // OCCUPY_THREE matches the BOSS_BORN link and ESCORT_TOWER the BOSS_ATK link of
                // the three escort tower mode.
                if (OCCUPY_THREE && mode.mModel.CurGameLink == THREE_ESCORT_TOWER_LINK_TYPE.BOSS_BORN)
                {
                    return ChangeState(BTResult.Success);
                }
                else if (ESCORT_TOWER && mode.mModel.CurGameLink == THREE_ESCORT_TOWER_LINK_TYPE.BOSS_ATK)
                {
                    return ChangeState(BTResult.Success);
                }
            }

            KGemStoneFightMode gemstone = (KGemStoneFightMode)(KGameScene.Current.Get(13));
            // Gem stone fight has no phase check: its flag succeeds whenever that mode exists.
            // Example: with only GEMSTONE_FIGHT set and no gem stone mode, an occupy mode at
            // OCCUPY_POINT still gives Failure.
            if (GEMSTONE_FIGHT && gemstone != null)
            {
                return ChangeState(BTResult.Success);
            }

            return ChangeState(BTResult.Failure);
        }
    }
}
