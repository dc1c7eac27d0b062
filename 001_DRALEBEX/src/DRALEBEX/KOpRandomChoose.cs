/*
 * Picks random entities from a target list supplied by the parent. Each pick sets findTarget,
 * fires timing 1 and removes that entity from the list. Picking stops after ChooseCount picks or
 * when the list is empty. A missing or empty list fires timing 2 instead. Children read the
 * current pick as an entity (ID1) or as its position (ID2).
 */
using System;
using System.Collections.Generic;
namespace DRALEBEX
{
    public class KOpRandomChoose : KInstantAction
    {
        public RandomChooseActionInfo Model;
        KernalEntity findTarget;
        public KOpRandomChoose()
        {
            Model = new RandomChooseActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRandomChoose>(E_KActionType.KOpRandomChoose, "在目标列表中随机选择");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RandomChooseActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            List<KernalEntity> targetList;
            this.SetParamValue<List<KernalEntity>>(parent, Model.TargetList,out targetList);
            if (targetList != null && targetList.Count > 0)
            {
                int chooseCount = Model.ChooseCount;
                // With TalentChange on, a nonzero TalentChange status value replaces ChooseCount,
                // truncated to an int.
                if (Model.TalentChange)
                {
                    KUserStatus statusCache = SkillInfo.GetUserStatus();
                    LFixed talentChange = statusCache.TryGetFiexed("TalentChange");
                    if (talentChange != LFixed.zero)
                        chooseCount = (int)talentChange;
                }
                // The do-while makes at least one pick even when chooseCount is 0 or less. For
                // example, 5 targets with a chooseCount of 2 give two picks and leave 3 entries in
                // the list.
                do
                {
                    int index = RandInt(0, targetList.Count);

                    findTarget = targetList[index];
                    EventTiming(1);

                    targetList.RemoveAt(index);
                    chooseCount--;
                } while (chooseCount > 0 && targetList.Count > 0);
            }
            else
            {
                EventTiming(2);
            }

        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();
            switch (id)
            {
                case (int)PipConst.ReturnID.ID1:
                    param.O = findTarget;
                    break;
                case (int)PipConst.ReturnID.ID2:
                    param = findTarget.Transform.position;
                    break;
                default:
                    break;
            }
            return param;
        }
    }
}
