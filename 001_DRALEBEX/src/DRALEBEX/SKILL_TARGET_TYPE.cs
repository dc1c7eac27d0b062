/*
 * Integer codes for whom a skill targets; SkillUtil.GetSkillTargetType returns NONE or the table's
 * skill_target_type value.
 */
namespace DRALEBEX
{
    public class SKILL_TARGET_TYPE
    {
        public const int SELF = 0;
        public const int ENEMY = 1;
        public const int TEAM_MANBER = 2;
        public const int NONE = 3;
        public const int ENEMY_EXCLUDE_BASTION = 4;            //排除水晶塔
        public const int OTHER_TEAM_HERO = 5;
        public const int ENEMY_VALID = 6;                       //有效的敌人，死亡的目标排除
        public const int ALL_HEROS_BUT_SELF = 7;
    }
}
