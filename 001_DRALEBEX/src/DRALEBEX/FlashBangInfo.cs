/*
 * Carries the tunable values of a flash-bang screen effect: a target description plus maximum
 * brightness, maximum alpha, and the fade-in, hold and fade-out times. Unlike the EditorInfo
 * classes in the other files, it derives from EditorInfoNew and supplies a one-entry
 * opportunityExplain. It registers no resources, since OnSave only calls base.OnSave.
 */
using TBL;

namespace DRALEBEX
{

    [System.Serializable]
    public class FlashBangInfo : EditorInfoNew
    {
        public FlashBangInfo()
        {
            // Sets mId to 1057 and every LFixed value to LFixed.one. The ranges written in the
            // labels, such as 0~1 for maxAlpha, are not enforced anywhere in this class.
            mId = 1057;
            maxBrightness = LFixed.one;
            maxAlpha = LFixed.one;
            fadeinTime = LFixed.one;
            brightDuration = LFixed.one;
            fadeoutTime = LFixed.one;
            TargetDesc = string.Empty;
        }

        public override string[] opportunityExplain
        {
            get
            {
                // A new one-element array is built on every get, so a caller that changes the
                // returned array does not affect later callers.
                string[] strArray = { "闪光弹特效信息" };
                return strArray;
            }
        }

        [ActionAttribute("作用的目标", "coder", "TargetDesc", E_EditType.INPUT)]
        public string TargetDesc { get; set; }

        /// <summary>
        /// 最大亮度
        /// </summary>
        [ActionAttribute("最大亮度 ,1到无穷大", "designer", "maxBrightness", E_EditType.INPUT)]
        public LFixed maxBrightness { get; set; }

        /// <summary>
        /// 最大透明度
        /// </summary>
        [ActionAttribute("最大透明度 0~1", "designer", "maxAlpha", E_EditType.INPUT)]
        public LFixed maxAlpha { get; set; }

        /// <summary>
        /// 渐亮到最大时间
        /// </summary>
        [ActionAttribute("达到最大亮度所需要的时间", "designer", "fadeinTime", E_EditType.INPUT)]
        public LFixed fadeinTime { get; set; }

        /// <summary>
        /// 最大亮度的持续时间
        /// </summary>
        [ActionAttribute("最大亮度的持续时间", "designer", "brightDuration", E_EditType.INPUT)]
        public LFixed brightDuration { get; set; }

        /// <summary>
        /// 渐隐时间
        /// </summary>
        [ActionAttribute("渐隐的时间", "designer", "fadeoutTime", E_EditType.INPUT)]
        public LFixed fadeoutTime { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
