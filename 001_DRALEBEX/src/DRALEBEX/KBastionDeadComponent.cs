/*
 * Replaces the base death handling for a bastion. It counts the destroyed bastion for its team in
 * the battle report, hides the life bar, removes the hit circle and sends "1" on the battle
 * notifier. It neither marks the entity as dying nor plays a death action.
 */
using DRALEBEX;
namespace DRALEBEX
{
    public class KBastionDeadComponent : KBaseDeadComponent
    {
        KernalEntity mBastion;

        /// <summary>
        /// The held bastion entity, if any, is disposed before the base cleanup.
        /// </summary>
        protected override void OnDispose()
        {
            if (mBastion != null)
            {
                mBastion.Dispose();
                mBastion = null;
            }
            base.OnDispose();
        }

        public override bool StartDead(KernalEntity defender, KSkillInfo skillInfo)
        {
            this.WriteDestroyBastionCount(defender);
            this.SetLifeBarEnabled(false);
            this.RemoveHitCircle(defender);
            KernalCache.Instance.BattleNotifier.DispatchCmd<KernalEntity>("1", defender);
            // Always false, unlike the base path that returns true after handling a death.
            return false;
        }

        private void WriteDestroyBastionCount(KernalEntity defender)
        {
            int teamid = 0;
            teamid = defender.Model.TeamID;
            KGameScene currentScene = KGameScene.Current;
            if (currentScene != null && currentScene.mBattleReport != null)
            {
                currentScene.mBattleReport.DestroyBastion(teamid);
            }
        }
    }
}
