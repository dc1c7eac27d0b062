/*
 * Leaf node for the three-road tower mode that looks up tower entities relative to the hero's team
 * and stores them in tree variables. towerType picks the query: all towers, the main tower, one
 * random living sub tower, or every living sub tower. Single results go to containerId and lists
 * go to listContainerId, while sameTeam switches between the hero's side and the other side. The
 * node fails when the current mode is not KThreeRoadDestroyTowerMode, or when both random sub
 * tower candidates are dead.
 */
using System;
using System.Collections.Generic;
using DRALEBEX;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNode("(三路推塔)获取塔的Entity", "Game/BTTrdtGetTowers", 0, 0)]
    [BehaviourNodeDescription("(三路推塔)获取塔的entity.\n 勾选sameTeam则获取己方的塔，反之获取敌方的塔。\n" +
                              "\ntowerType枚举，根据是否勾选sameTeam，选择某一方的：\n1.All所有塔." +
                              "\n2.Main主塔.\n3.RandomSub随机一座未被摧毁的副塔.\n4.AllSubs所有未被摧毁的副塔." +
                              "\n2、3的结果存到containerId中，1、4的结果存到listContainerId中")]
    public class BTTrdtGetTowers : BTLeaf
    {
        /// <summary>
        /// True selects towers on the hero's team; false selects towers on any other team.
        /// </summary>
        [BehaviourNodeVariable]
        public bool sameTeam;
        [BehaviourNodeVariable]
        public TowerType towerType;

        /// <summary>
        /// Receives the single entity from the Main and RandomSub queries.
        /// </summary>
        [TreeVariableID(typeof(KernalEntity))]
        public int containerId;
        /// <summary>
        /// Receives the list from the All and AllSubs queries; the list stored there is cleared and
        /// refilled on each query.
        /// </summary>
        [TreeVariableID(typeof(List<KernalEntity>))]
        public int listContainerId;

        public BTTrdtGetTowers()
        { }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);

            KThreeRoadDestroyTowerMode gameMode = KGameScene.Current.mGameMode as KThreeRoadDestroyTowerMode;
            if (gameMode == null) return ChangeState(BTResult.Failure);

            // The hero is read from tree variable 10001, and its team decides which towers count
            // as own or opposing.
            KernalEntity hero = tree.GetValue<KernalEntity>(10001).value;
            switch (towerType)
            {
                case TowerType.All:
                    // The list already held by the variable is cleared and refilled in place
                    // rather than replaced.
                    List<KernalEntity> towerEntityListA = tree.GetValueList<KernalEntity>(listContainerId);
                    towerEntityListA.Clear();
                    List<KTrdtTowerLogic> allTowerList = gameMode.allTowerList;
                    for (int i = 0; i < allTowerList.Count; i++)
                    {
                        KernalEntity target = allTowerList[i].TowerEntity;
                        // All includes towers regardless of HP, unlike AllSubs, which skips towers
                        // that are really dead.
                        if (hero.Model.TeamID == target.Model.TeamID && sameTeam)
                        {
                            towerEntityListA.Add(target);
                        }
                        else if (hero.Model.TeamID != target.Model.TeamID && !sameTeam)
                        {
                            towerEntityListA.Add(target);
                        }
                    }
                    // Storing the same list back keeps the variable pointing at the refilled list.
                    tree.SetVarible(listContainerId, towerEntityListA);
                    break;
                case TowerType.Main:
                    KernalEntity mainTowerA = gameMode.MainTowerA.TowerEntity;//(主塔_A)
                    KernalEntity mainTowerB = gameMode.MainTowerB.TowerEntity;//(主塔_B)
                    // Main tower A is the hero's exactly when the team IDs match; otherwise tower
                    // B is treated as the hero's. Example: hero team 2 and tower A team 1 with
                    // sameTeam true stores main tower B.
                    if (sameTeam)
                    {
                        tree.SetVarible(containerId, hero.Model.TeamID == mainTowerA.Model.TeamID ? mainTowerA : mainTowerB);
                    }
                    else
                    {
                        tree.SetVarible(containerId, hero.Model.TeamID == mainTowerA.Model.TeamID ? mainTowerB : mainTowerA);
                    }
                    break;
                // RandomSub returns from inside its own branches, so it never reaches the break or
                // the shared Success below.
                case TowerType.RandomSub:
                    List<KTrdtTowerLogic> subTowerListA = gameMode.subTowerListA;
                    List<KTrdtTowerLogic> subTowerListB = gameMode.subTowerListB;
                    // id2 = 1 - id is the other index when id is 0 or 1, so only the first two
                    // entries of each sub tower list are candidates.
                    int id = KernalCache.Instance.Random.Range(0, 2);
                    int id2 = 1 - id;
                    // Each list's side is judged by the team of its first entry. With sameTeam,
                    // list A is used when it matches the hero, else list B; without sameTeam the
                    // choice is reversed.
                    if (sameTeam)
                    {
                        if (subTowerListA[0].TowerEntity.Model.TeamID == hero.Model.TeamID)
                        {
                            // The random entry is tried first and the other entry is the fallback,
                            // and the node fails when both are dead. Example: id 1 with entry 1
                            // dead and entry 0 alive stores entry 0 and succeeds.
                            if (subTowerListA[id].TowerEntity.Model.HP.IsRealDead)
                            {
                                if (subTowerListA[id2].TowerEntity.Model.HP.IsRealDead) return ChangeState(BTResult.Failure);
                                tree.SetVarible(containerId, subTowerListA[id2].TowerEntity);
                                return ChangeState(BTResult.Success);
                            }
                            tree.SetVarible(containerId, subTowerListA[id].TowerEntity);
                            return ChangeState(BTResult.Success);
                        }
                        if (subTowerListB[id].TowerEntity.Model.HP.IsRealDead)
                        {
                            if (subTowerListB[id2].TowerEntity.Model.HP.IsRealDead) return ChangeState(BTResult.Failure);
                            tree.SetVarible(containerId, subTowerListB[id2].TowerEntity);
                            return ChangeState(BTResult.Success);
                        }
                        tree.SetVarible(containerId, subTowerListB[id].TowerEntity);
                        return ChangeState(BTResult.Success);

                    }
                    if (subTowerListA[0].TowerEntity.Model.TeamID == hero.Model.TeamID)
                    {
                        if (subTowerListB[id].TowerEntity.Model.HP.IsRealDead)
                        {
                            if (subTowerListB[id2].TowerEntity.Model.HP.IsRealDead) return ChangeState(BTResult.Failure);
                            tree.SetVarible(containerId, subTowerListB[id2].TowerEntity);
                            return ChangeState(BTResult.Success);
                        }
                        tree.SetVarible(containerId, subTowerListB[id].TowerEntity);
                        return ChangeState(BTResult.Success);
                    }
                    if (subTowerListA[id].TowerEntity.Model.HP.IsRealDead)
                    {
                        if (subTowerListA[id2].TowerEntity.Model.HP.IsRealDead) return ChangeState(BTResult.Failure);
                        tree.SetVarible(containerId, subTowerListA[id2].TowerEntity);
                        return ChangeState(BTResult.Success);
                    }
                    tree.SetVarible(containerId, subTowerListA[id].TowerEntity);
                    return ChangeState(BTResult.Success);
                case TowerType.AllSubs:
                    List<KernalEntity> towerEntityListB = tree.GetValueList<KernalEntity>(listContainerId);
                    towerEntityListB.Clear();
                    subTowerListA = gameMode.subTowerListA;
                    subTowerListB = gameMode.subTowerListB;
                    // Side selection works as in RandomSub, but every entry of the chosen list is
                    // scanned and dead towers are left out; an empty result still succeeds.
                    if (sameTeam)
                    {
                        if (subTowerListA[0].TowerEntity.Model.TeamID == hero.Model.TeamID)
                        {
                            for (int i = 0; i < subTowerListA.Count; i++)
                            {
                                KernalEntity target = subTowerListA[i].TowerEntity;
                                if (target.Model.HP.IsRealDead) continue;//死亡跳过
                                towerEntityListB.Add(target);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < subTowerListB.Count; i++)
                            {
                                KernalEntity target = subTowerListB[i].TowerEntity;
                                if (target.Model.HP.IsRealDead) continue;//死亡跳过
                                towerEntityListB.Add(target);
                            }
                        }
                    }
                    else
                    {
                        if (subTowerListA[0].TowerEntity.Model.TeamID == hero.Model.TeamID)
                        {
                            for (int i = 0; i < subTowerListB.Count; i++)
                            {
                                KernalEntity target = subTowerListB[i].TowerEntity;
                                if (target.Model.HP.IsRealDead) continue;//死亡跳过
                                towerEntityListB.Add(target);
                            }
                        }
                        else
                        {
                            for (int i = 0; i < subTowerListA.Count; i++)
                            {
                                KernalEntity target = subTowerListA[i].TowerEntity;
                                if (target.Model.HP.IsRealDead) continue;//死亡跳过
                                towerEntityListB.Add(target);
                            }
                        }
                    }
                    tree.SetVarible(listContainerId, towerEntityListB);
                    break;
                default:
                    // A towerType outside the four enum values throws rather than returning a
                    // result.
                    throw new ArgumentOutOfRangeException();
            }

            // All, Main and AllSubs end here with Success.
            return ChangeState(BTResult.Success);
        }

        /// <summary>
        /// Values 0 to 3 select the query run by Tick, in the same order as the node description.
        /// </summary>
        public enum TowerType
        {
            All = 0,
            Main = 1,
            RandomSub = 2,
            AllSubs = 3,
        }
    }
}
