namespace DRALEBEX
{
    /// <summary>
    /// Used by DeadActionInfo, DropActionInfo, EffectFlyToTargetInfo ....
    /// </summary>
    public static class E_SkillAction
    {
        public const int Drop_Skill_Action = 7;
        public const int FireBallAck_Skill_Action = 2;
        public const int Dead_Skill_Action = 6;
        public const int Explosion_Skill_Action = 3;
        /// <summary>
        /// Ids are not in numeric order, and 1062 lies far outside the 1..20 of the others. Each id
        /// must stay unique.
        /// </summary>
        public const int EffectFlyToTarget_Skill_Action = 1062;
        public const int ExplosionHit_Skill_Action = 4;
        public const int Eternal_Skill_Action = 8;
        public const int FireSpear_Skill_Action = 20;
        public const int Shield_Skill_Action = 9;
        public const int Impact_Skill_Action = 10;
        public const int Fireball_Skill_Action = 1;
    }
}
