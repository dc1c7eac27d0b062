/*
 * Collects per-team statistics for the three-road mode and writes them out as GameStatItems. The
 * pickup, tower-destruction, remaining-tower and damage methods update one of two TeamData records
 * during the battle. An entity on the attack team goes to team A and any other team goes to team
 * B. InitTowers must register towers before TakeDamage can add damage to them.
 */
using proto;
using System.Collections.Generic;

namespace DRALEBEX
{
    /// <summary>
    /// 三路模式下才会使用的游戏报告.
    /// </summary>
    public class KThreeRoadModeReport
    {

        class TeamData
        {
            /// <summary>
            /// Destroy times hold frame numbers from FrameInfo.CurFrame; each tower entry pairs a
            /// tower with its accumulated damage.
            /// </summary>
            public int powerPackPickedCount;
            public int mainTowerDestroyTime;
            public int subTowerDestroyTime;
            public int remainTowerCount;
            public List<KeyValue<KernalEntity, int>> towerDataList = new List<KeyValue<KernalEntity, int>>();
        }

        private TeamData mTeamAData = new TeamData();
        private TeamData mTeamBData = new TeamData();

        /// <summary>
        /// Team-wide items carry the team id plus one as their last argument, while per-tower
        /// damage items carry the tower's index in its team list.
        /// </summary>
        public void Report(List<GameStatItem> list)
        {
            list.Add(KBattleReport.GetItemData(RoundStatItemId.ENERGY_PICK_UP_BY_TEAM_A, mTeamAData.powerPackPickedCount, TeamDef.ATTACK_TEAM_ID + 1));
            list.Add(KBattleReport.GetItemData(RoundStatItemId.ENERGY_PICK_UP_BY_TEAM_B, mTeamBData.powerPackPickedCount, TeamDef.DEFEND_TEAM_ID + 1));

            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_A_UNDER_TOWER_WAS_BROKEN_USED_TIME, mTeamAData.mainTowerDestroyTime, TeamDef.ATTACK_TEAM_ID + 1));
            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_B_UNDER_TOWER_WAS_BROKEN_USED_TIME, mTeamBData.mainTowerDestroyTime, TeamDef.DEFEND_TEAM_ID + 1));

            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_A_UP_TOWER_WAS_BROKEN_USED_TIME, mTeamAData.subTowerDestroyTime, TeamDef.ATTACK_TEAM_ID + 1));
            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_B_UP_TOWER_WAS_BROKEN_USED_TIME, mTeamBData.subTowerDestroyTime, TeamDef.DEFEND_TEAM_ID + 1));

            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_A_REMAINING_TOWERS_NUM, mTeamAData.remainTowerCount, TeamDef.ATTACK_TEAM_ID + 1));
            list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_B_REMAINING_TOWERS_NUM, mTeamBData.remainTowerCount, TeamDef.DEFEND_TEAM_ID + 1));

            // 双方塔的剩余血量
            for (int i = 0, count = mTeamAData.towerDataList.Count; i < count; ++i)
            {
                KeyValue<KernalEntity, int> data = mTeamAData.towerDataList[i];
                // Divides the tower's accumulated damage by its base total HP and truncates the
                // result to an int.
                LFixed total = data.key.Model.HP.GetBaseTotal();
                // Towers whose base total is not above zero are skipped, so the division never has
                // a zero divisor and such towers get no item.
                if (total.L > 0)
                {
                    int result = (int)((data.value) / total);
                    list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_A_LOSS_OF_BLOOD_PROPORTION, result, (uint)(i)));
                }
            }
            for (int i = 0, count = mTeamBData.towerDataList.Count; i < count; ++i)
            {
                KeyValue<KernalEntity, int> data = mTeamBData.towerDataList[i];
                LFixed total = data.key.Model.HP.GetBaseTotal();
                if (total.L > 0)
                {
                    int result = (int)((data.value) / total);
                    list.Add(KBattleReport.GetItemData(RoundStatItemId.TEAM_B_LOSS_OF_BLOOD_PROPORTION, result, (uint)(i)));
                }
            }
        }

        public void PickUpPowerPack(KernalEntity entity)
        {
            if (entity.Model.TeamID == TeamDef.ATTACK_TEAM_ID)
            {
                mTeamAData.powerPackPickedCount++;
            }
            else
            {
                mTeamBData.powerPackPickedCount++;
            }
        }

        /// <summary>
        /// Each destruction overwrites the earlier frame, so the report keeps the latest main and
        /// sub tower destruction of each team.
        /// </summary>
        public void RecordTowerBeDestroyedTime(KernalEntity tower, bool isMainTower)
        {
            TeamData data = tower.Model.TeamID == TeamDef.ATTACK_TEAM_ID ? mTeamAData : mTeamBData;
            if (isMainTower)
            {
                data.mainTowerDestroyTime = FrameInfo.CurFrame;
            }
            else
            {
                data.subTowerDestroyTime = FrameInfo.CurFrame;
            }
        }

        /// <summary>
        /// The caller gives the count directly; nothing here counts towers.
        /// </summary>
        public void SetRemainTowerCount(int count, bool isTeamA)
        {
            TeamData data = isTeamA ? mTeamAData : mTeamBData;
            data.remainTowerCount = count;
        }

        /// <summary>
        /// Appends each tower with zero damage; calling this twice registers the same tower twice.
        /// </summary>
        public void InitTowers(List<KernalEntity> towers)
        {
            for (int i = 0, count = towers.Count; i < count; ++i)
            {
                KernalEntity tower = towers[i];
                TeamData data = tower.Model.TeamID == TeamDef.ATTACK_TEAM_ID ? mTeamAData : mTeamBData;
                data.towerDataList.Add(new KeyValue<KernalEntity, int>(tower, 0));
            }
        }

        /// <summary>
        /// Looks only in the entity's own team list and stops at the first match, so damage to an
        /// entity not registered by InitTowers adds nothing.
        /// </summary>
        public void TakeDamage(KernalEntity entity, int damage)
        {
            TeamData data = entity.Model.TeamID == TeamDef.ATTACK_TEAM_ID ? mTeamAData : mTeamBData;
            for (int i = 0, count = data.towerDataList.Count; i < count; ++i)
            {
                var tower = data.towerDataList[i];
                if (tower.key == entity)
                {
                    tower.value += damage;
                    break;
                }
            }
        }
    }
}
