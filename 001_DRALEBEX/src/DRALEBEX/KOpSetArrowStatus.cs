/*
 * Keeps a life-bar arrow on one summon of the parent skill's summon list for as long as the action
 * runs. Each update reads the SummonList entry of the parent's VO and switches the arrow off on
 * every summon. It then switches the arrow back on, with friend and enemy visibility bits from the
 * model, for the first summon that has a model. The action only finishes when the skill info or
 * its parent is missing, and in game mode type 10 a rest handler clears the list entry.
 */
namespace DRALEBEX
{
    public class KOpSetArrowStatus : KBaseAction
    {
        public SetArrowStatusActionInfo Model;
        public KOpSetArrowStatus()
        {
            Model = new SetArrowStatusActionInfo();
            this.SetEditorInfo(Model);

            // The handler is registered at construction, not on start, and only when the current
            // scene's game mode has type 10.
            RegistGameModeHandler();
        }

        public static new void SetUp(KActionReflector R)
        { R.Regist<KOpSetArrowStatus>(E_KActionType.KOpSetArrowStatus, "设置箭头位置"); }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as SetArrowStatusActionInfo;
        }

        void GameModeHandler()
        {
            if (null != SkillInfo && null != SkillInfo.mParent)
                SkillInfo.mParent.GetVO()["SummonList"] = null;
        }

        void RegistGameModeHandler()
        {
            if (KernalCache.Instance.Scene.mGameMode != null && KernalCache.Instance.Scene.mGameMode.Type == 10)
            {
                KernalCache.Instance.Scene.mGameMode.RegistGameRestAction(GameModeHandler);
            }
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
        }

        protected override KActionResult UpdateSelf()
        {
            if (null == SkillInfo || null == SkillInfo.mParent)
            {
                return KActionResult.FINISHED;
            }

            SummonList _summons = SkillInfo.mParent.GetVO()["SummonList"] as SummonList;
            // A missing or empty list leaves every arrow as it is and keeps the action running.
            if (null == _summons || _summons.Count == 0)
            {
                return KActionResult.CONTINUE;
            }

            KernalEntity hostage = null;

            int minID = int.MaxValue;
            // The first summon with a model becomes the arrow holder, so list order decides, not
            // the id.
            for (int i = 0, imax = _summons.Count; i < imax; i++)
            {
                var p = _summons[i];
                if (null != p.Model)
                {
                    minID = p.Model.ID;
                    hostage = p;
                    break;
                }
            }

            for (int i = 0, imax = _summons.Count; i < imax; i++)
            {
                var p = _summons[i];
                var p_Display = p.KDisplay;
                p_Display.SetLifeBarArrowActive(0);

                // When no summon has a model, hostage is null and no arrow is enabled.
                var hostage_Display = null != hostage ? hostage.KDisplay : p_Display;
                if (hostage == p)
                {
                    // Bit 1 shows the arrow to friends and bit 2 to enemies, so both set gives 3
                    // and neither gives 0.
                    byte active = 0;
                    if (Model.IsFriendsVisible)
                    {
                        active |= 1;
                    }
                    if (Model.IsEnemyVisible)
                    {
                        active |= 2;
                    }

                    hostage_Display.SetLifeBarArrowActive(active);
                }
            }

            return KActionResult.CONTINUE;
        }
    }
}
