/*
 * Helpers for skill input. SendSkillCtrlCMD packs its arguments into a SkillCtrlCmdParam for
 * GameInput.OnSkillCtrl, CheackPlayerIsAlive checks the player view, and GetSkillTargetType picks
 * the target type code from skill table data.
 */
namespace DRALEBEX
{
    public class SkillUtil
    {
        /// <summary>
        /// 通知输入模块技能控制指令
        /// </summary>
        /// <param name="state">按下或是抬起</param>
        /// <param name="angle">方向角度</param>
        /// <param name="skillIndex">第几个技能</param>
        public static void SendSkillCtrlCMD(byte state, short angle, byte skillIndex, byte ratio, byte dragState)
        {
            SkillCtrlCmdParam param = new SkillCtrlCmdParam(state, angle, skillIndex, ratio, dragState);

            GameInput.OnSkillCtrl(param);
        }

        /// <summary>
        /// 判断玩家是否为存活状态
        /// </summary>
        /// <returns></returns>
        public static bool CheackPlayerIsAlive()
        {
            // A missing player view or model counts as not alive.
            ViewEntity playerView = VMCache.Instance.GetPlayer();
            if (playerView != null && playerView.Model != null)
            {
                //存活
                if (!playerView.Model.IsDead)
                {
                    return true;
                }
                //复活CD
                else if (playerView.Model.UiInfo.WaitRebornTime > 0)
                {
                    // A dead player still waiting to respawn counts as alive here; only a dead
                    // player with no wait time left returns false.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// 获取技能的目标类型
        /// 解决技能搜索目标（比如命中）错误问题
        /// </summary>
        /// <param name="skillData"></param>
        /// <param name="useAssistAim"></param>
        /// <returns></returns>
        public static int GetSkillTargetType(TBL.X_Skill.Data.Values skillData, int useAssistAim)
        {
            //1自动寻找目标, 0表示不自动寻找目标,常规技能,且没有目标状态时特殊处理
            if (useAssistAim == 0 && skillData.skill_style == 1)
            {
                // With assist aim off and skill_style 1, the target type is forced to NONE
                // regardless of the table.
                return SKILL_TARGET_TYPE.NONE;
            }
            //默认其他判定目标类型,统一使用表里的配置
            return skillData.skill_target_type;
        }
    }
}
