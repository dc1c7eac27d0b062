/*
 * Defines the shared animation priorities as fixed numbers, each wrapped in a read-only
 * PriorityInfo instance. KAnimDecisionBase hands these instances to its layers when it appends or
 * stops actions. Every STOP_ value is one below its action's value. DEAD and SKILL have the same
 * value, 400.
 */
namespace DRALEBEX
{
    public class E_KActPriority {

        /// <summary>
        /// These raw values are private, so callers only see them through the PriorityInfo fields.
        /// Changing a value here changes every layer decision that uses the matching field.
        /// </summary>
        private const int DANCE = 100;
        private const int STOP_DANCE = 99;
        private const int IDLE_RUN_WALK = 200;
        private const int RELOAD = 300;
        private const int STOP_RELOAD = 299;
        private const int SKILL = 400;
        private const int STOP_SKILL = 399;
        private const int SKILL_Down_1 = 370;
        private const int DEAD = 400;
        private const int STOP_DEAD = 399;
        private const int RESURGENCE = 600;
        private const int STOP_RESURGENCE = 599;

        public readonly PriorityInfo P_Dance      = new PriorityInfo(DANCE);
        public readonly PriorityInfo P_StopDance  = new PriorityInfo(STOP_DANCE);
        public readonly PriorityInfo P_Idle       = new PriorityInfo(IDLE_RUN_WALK);
        public readonly PriorityInfo P_Reload     = new PriorityInfo(RELOAD);
        public readonly PriorityInfo P_StopReload = new PriorityInfo(STOP_RELOAD);
        public readonly PriorityInfo P_Skill      = new PriorityInfo(SKILL);
        public readonly PriorityInfo P_StopSkill  = new PriorityInfo(STOP_SKILL);

        public readonly PriorityInfo P_Skill_Down1 = new PriorityInfo(SKILL_Down_1);
        public readonly PriorityInfo P_Dead       = new PriorityInfo(DEAD);
        public readonly PriorityInfo P_StopDead   = new PriorityInfo(STOP_DEAD);
        public readonly PriorityInfo P_Resurgence = new PriorityInfo(RESURGENCE);
        public readonly PriorityInfo P_StopResurgence = new PriorityInfo(STOP_RESURGENCE);

        /// <summary>
        /// Holds one immutable priority number. KAnimTimeout.Val reads it back and treats a missing
        /// instance as 0.
        /// </summary>
        public class PriorityInfo
        {
            public readonly int myPriority;

            public PriorityInfo(int priority)
            {
                myPriority = priority;
            }
        }
    }
}
