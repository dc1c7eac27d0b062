/*
 * Handles death for pawn entities by leaving all the work to KBaseDeadComponent; apart from that,
 * it only makes ToString return a fixed name.
 */
using System;


using TBLDataPool = System.Object;



namespace DRALEBEX
{
    public class KPawnDeadComponent: KBaseDeadComponent
    {
        private const string NAME = "PawnDeadComponent";

        public KPawnDeadComponent()
        {
        }

        public override string ToString()
        {
            return NAME;
        }

        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            return base.StartDead(defender, skillInfo);
        }

        protected override void OnDispose()
        {
            base.OnDispose();
        }
    }
}
