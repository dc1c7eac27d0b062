/*
 * Integer game-mode codes that are passed to KGameScene.Create, stored in CurGameMode and read by
 * KLoadSequenceConfig. Several codes map to one mode class: all five occupy-car codes create
 * KOccupyGameMode.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class E_GAME_MODE
    {
        /// <summary>
        /// NONE is the default of KLoadSequenceConfig.GameMode; like TRAINED and REPLAY, it has no
        /// case in KGameScene.Create and gets KBaseGameMode.
        /// </summary>
        public const int NONE = 0;
        public const int TRAINED = 1;           // 训练模式
        public const int RANDOM_FIGHT = 2;
        public const int ESCORT_CAR = 3;            // 简易护送成车模式
        public const int OCCUPY_CAR = 4;            // 占领成车模式
        public const int ESCORT_TOWER = 5;          // 护送塔模式
        public const int THREE_ESCORT_TOWER = 6;    // 三路推塔模式
        public const int RANK_OCCUPY_CAR = 7;
        public const int RANK_THREE_ESCORT_TOWER = 8;
        public const int GUIDE_OCCUPY_CAR = 9;      // 新手引导
        public const int GEMSTONE_FIGHT = 10;   // 宝石战争模式
        public const int SNOW_OCCUPY_CAR = 11;      // 下雪天气占领成车
        public const int OCCUPY_CAR_TEST = 12;     // 占领车Buff测试模式
        public const int KING_FIGHT = 13;       // 诸王之战模式
        public const int THREE_ROAD_DESTROY_TOWER = 14; // 三路摧毁防御塔模式

        public const int REPLAY = 100;      // 回放模式
    }
}
