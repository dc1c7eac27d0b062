/*
 * Guide step that looks for its target only when the player's current level lies within
 * level_min..level_max, both ends inclusive. Outside that range DoGuide does nothing.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class LevelLimitGuideObserve : BaseViewGuideObserve
    {
        public LevelLimitGuideObserve()
            : base()
        { 
        }

        public override void EndGuide(bool playNext = true)
        {
            base.EndGuide(playNext);
        }

        protected override void DoGuide()
        {
            int tPlayerlv = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
            // Example: with level_min 5 and level_max 10, levels 5 and 10 proceed, while 4 and 11
            // do not.
            if (tPlayerlv >= mConfig.level_min && tPlayerlv <= mConfig.level_max)
            {
                DoFindGuideAction();
            }
            else
            {
                // 玩家等级在指定范围外的，暂时不可触发引导
            }
        }

        private void OnUpdateLevel(ref EventArguments e)
        {
            int tPlayerlv = SimpleSingleton<DataManager>.Instance.PlayerInfo.GetPlayerCurLevel();
            if (tPlayerlv >= mConfig.level_min && tPlayerlv <= mConfig.level_max)
            {
                DoFindGuideAction();
            }
        }

        /// <summary>
        /// Virtual, so a subclass can replace what runs after the level check passes; here it only
        /// calls FindGuideTarget.
        /// </summary>
        protected virtual void DoFindGuideAction()
        {
            FindGuideTarget();
        }
    }
}
