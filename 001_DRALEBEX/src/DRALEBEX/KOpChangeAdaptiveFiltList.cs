/*
 * Sets or clears SetAdaptiveFiltList on a skill in one instant step; the action's registered label
 * names this as the skill indicator's collision filter type. A positive SkillID picks that skill
 * from the caster's skill status list; otherwise the running skill is changed. IsChange chooses
 * between passing a parsed list and clearing it.
 */
using UnityEngine;


namespace DRALEBEX
{
    public class KOpChangeAdaptiveFiltList : KInstantAction
    {
        public ChangeAdaptiveFiltListInfo Model;

        public KOpChangeAdaptiveFiltList()
        {
            Model = new ChangeAdaptiveFiltListInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpChangeAdaptiveFiltList>(E_KActionType.KOpChangeAdaptiveFiltList, "设置技能指示器碰撞过滤类型");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ChangeAdaptiveFiltListInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            KSkillInfo skillInfo;

            if (Model.SkillID > 0)
            {
                skillInfo = SkillInfo.Parent.SkillStatusInfo.GetSkillInfoBySkillID(Model.SkillID);
            }
            else
            {
                skillInfo = SkillInfo;
            }

            if (Model.IsChange)
            {
				// ChangeValue is a comma-separated string that the split manager turns into a byte
				// list before it is passed on.
				skillInfo.SetAdaptiveFiltList(true,KernalCache.Instance.SplitManager.GetListByte(Model.ChangeValue, ','));
			}
			else
			{
				// Clearing passes false with no list.
				skillInfo.SetAdaptiveFiltList(false, null);
			}
		}

        /// <summary>
        /// Exposes no values to child actions.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return new CommonActionParam();
        }

        protected override void Reset()
        {
            base.Reset();
        }
    }
}
