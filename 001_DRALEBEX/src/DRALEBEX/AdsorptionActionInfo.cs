/*
 * Editor-configured data for an adsorption action. Coder fields name the circle center and the
 * target, designer fields set radius, speed and duration, and the constants give the trigger
 * timings and parameter slot that opportunityExplain lists.
 */
using System;

namespace DRALEBEX
{
    [Serializable]
    public class AdsorptionActionInfo : EditorInfoNew
    {
        [Action("圆心(V2 逻辑)", "coder", "CircleCenter", E_EditType.INPUT)]
        public string CircleCenter { get; set; }

        [Action("要处理的对象(KernalEntity)", "coder", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        [Action("小圆半径", "designer", "Radius", E_EditType.INPUT)]
        public LFixed Radius { get; set; }

        [Action("吸附移动速度(目前无效参数)", "designer", "Speed", E_EditType.INPUT)]
        public LFixed Speed { get; set; }

        [Action("持续时间", "designer", "ContinueTime", E_EditType.INPUT)]
        public LFixed ContinueTime { get; set; }

        /// <summary>
        /// Parameter slot 1 carries the KernalEntity being processed, as opportunityExplain lists
        /// it.
        /// </summary>
        public const int ID_TargetEntity = 1;


        /// <summary>
        /// Timing 1 fires after each single object is handled, and timing 2 fires once after all
        /// objects are handled.
        /// </summary>
        public const int T_OnProcess = 1;
        public const int T_OnFinished = 2;

        public AdsorptionActionInfo() : base()
        {
            mId = 1056;
            Radius = Fix.ToFix(2);
            Speed = Fix.ToFix(10);
            ContinueTime = LFixed.zero;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] information = { "调用时机：", "   1:T_OnProcess处理完一个对象的时候", "   2:T_OnFinished全部处理完的时候", "参数列表：", "   1:ID_TargetEntity（KernalEntity）" };
                return information;
            }
        }

        public override void OnSave()
        {
            base.OnSave();
        }


    }
}
