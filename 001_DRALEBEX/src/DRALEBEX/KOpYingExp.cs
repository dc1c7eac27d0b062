/*
 * Action that adds nothing beyond the base start and reset. It returns an empty param for every id
 * and reports CONTINUE on every update, so it keeps running until something outside it ends or
 * resets it.
 */
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 分身爆炸阶段
    /// </summary>
    public class KOpYingExp : KBaseAction
    {
        public YingExpActionInfo Model;

        public KOpYingExp()
        {

            Model = new YingExpActionInfo();
            this.SetEditorInfo(Model);

        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpYingExp>(ActionIndex.YING_EXP, "樱分身爆炸阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = this.EditorInfo as YingExpActionInfo;

        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
        }

        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = new CommonActionParam();

            return param;
        }

        protected override void Reset()
        {
            base.Reset();

        }

        protected override KActionResult UpdateSelf()
        {
            // Because this never returns FINISHED, the action ends only when it is stopped from
            // outside.
            return KActionResult.CONTINUE;
        }
    }
}
