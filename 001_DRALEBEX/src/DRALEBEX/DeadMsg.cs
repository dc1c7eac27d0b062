/*
 * Carries one death event: who died, who struck first, the skill used, the presentation time and
 * the kill-streak counters. It is sent as an event parameter and read by handlers such as
 * PanelGameSceneLogic.OnPlayerDead.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class DeadMsg
    {
        public int DeaderID;               // 死亡者
        public int AttackerID;             // 首刀攻击者
        public int SkillID = 0;            // 攻击使用技能
        public float DeathActionTime = 0.0f;// 死亡表现时间
        public int ContinueKillCount = 0; // 连续击杀次数
        public int MultiplyKillCount = 0; // 多杀次数
        public int SelfMultiKillCount = 0;// 自己多杀次数
        public bool Shutdown = false;

        /// <summary>
        /// 在回调拷贝一个副本出来，避免可能的异步死亡表现修改基础数据
        /// </summary>
        public void Copy(DeadMsg msg)
        {
            // All eight fields are copied, so any new field needs a line here and in Reset.
            DeaderID = msg.DeaderID;
            AttackerID = msg.AttackerID;
            SkillID = msg.SkillID;
            DeathActionTime = msg.DeathActionTime;
            ContinueKillCount = msg.ContinueKillCount;
            MultiplyKillCount = msg.MultiplyKillCount;
            SelfMultiKillCount = msg.SelfMultiKillCount;
            Shutdown = msg.Shutdown;
        }

        /// <summary>
        /// Returns every field to the values the initializers give, so one instance can be reused
        /// between events.
        /// </summary>
        public void Reset()
        {
            DeaderID = 0;
            AttackerID = 0;
            SkillID = 0;
            DeathActionTime = 0.0f;
            ContinueKillCount = 0;
            MultiplyKillCount = 0;
            SelfMultiKillCount = 0;
            Shutdown = false;
        }
    }
}
