/*
 * Refreshes cooldowns, or pauses and restores one skill's cooldown, all in Start. With ResetAllCD
 * set, a nonzero TargetSkillID refreshes that skill through AutoCoolDown, while zero refreshes
 * every other skill of the owner. Otherwise StopCD pauses the cooldown with a zero maximum or
 * unpauses it and restores the maximum, depending on IsStopCD. GetCdLogic decides which cooldown
 * is meant.
 */
namespace DRALEBEX
{
    public class KOpResetCD : KInstantAction
    {
        public ResetCDActionInfo Model;

        public KOpResetCD()
        {
            Model = new ResetCDActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpResetCD>(E_KActionType.KOpResetCD, "停止或重置CD");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ResetCDActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (Model.ResetAllCD)
            {
                if (Model.TargetSkillID!=0)
                {
                    KSkillCDLogic cdLogic = GetCdLogic();
                    if (cdLogic!=null)
                    {
                        cdLogic.AutoCoolDown();
                    }
                }
                else
                {
                    KSkillActionList[] actionLists = SkillInfo.mParent.mSkills;
                    for (int i = 0, iend = actionLists.Length; i < iend; i++)
                    {
                        KSkillActionList actionList = actionLists[i];
                        // Empty slots and the skill running this action are skipped, so the
                        // current skill keeps its cooldown.
                        if (actionList == null || actionList.Context.SkillID == SkillInfo.SkillID)
                        {
                            continue;
                        }
                        actionList.Context.CD.AutoCoolDown();
                    }
                }
            }
            else
            {
                StopCD();
            }
        }


        /// <summary>
        /// Searches the owner's skill lists for TargetSkillID and returns the first match. When the
        /// id is zero or no list matches, it falls back to the current skill's own cooldown, so an
        /// unmatched id acts on this skill instead.
        /// </summary>
        private KSkillCDLogic GetCdLogic()
        {
            int targetSkillId = Model.TargetSkillID;
            if (targetSkillId != 0)
            {
                KSkillActionList[] actionLists = SkillInfo.mParent.mSkills;
                for (int i = 0, iend = actionLists.Length; i < iend; i++)
                {
                    KSkillActionList actionList = actionLists[i];
                    if (actionList != null && actionList.Context.SkillID == targetSkillId)
                    {
                        return actionList.Context.CD;
                    }
                }
            }
            return SkillInfo.CD;
        }

        private void StopCD()
        {
            KSkillCDLogic cdLogic = GetCdLogic();
            if (cdLogic!=null)
            {
                if (Model.IsStopCD)
                {
                    cdLogic.Paused = true;
                    cdLogic.SetMaxCDToZero();
                }
                else
                {
                    cdLogic.Paused = false;
                    cdLogic.ResetMaxCD();
                }
            }
        }
    }
}
