/*
 * Applies flash-bang display settings to one target entity and finishes on its first update. Start
 * resolves the target from the descriptor when one is filled. It passes brightness, alpha, and the
 * fade-in, bright and fade-out times to the target's display component. No parameters are passed
 * to children.
 */
using UnityEngine;
namespace DRALEBEX
{
    /*-- 原子说明【闪光弹特效参数，纯表现用】：
     * 在相应特效上设置，闪光弹的参数
     * --*/
    public class KOpFlashbang : KBaseAction
    {
        public FlashBangInfo Model;
        public KOpFlashbang()
        {
            Model = new FlashBangInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFlashbang的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFlashbang>(E_KActionType.KOpFlashBang, "闪光弹特效参数，纯表现用");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
        /// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as FlashBangInfo;
        }
        //获取子节的参数，如果找到列表为空，在使用出参的时候一定要判断一下，我真是服气了
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {   
            }
            return info;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // An empty descriptor, or a target that resolves to null, leaves the action doing
            // nothing.
            if (Model.TargetDesc.Filled())
            {
                KernalEntity target = null;
                SetParamValue(parent, Model.TargetDesc, out target);
                if (target != null) {
                    target.KDisplay.SetFlashBangInfo(Model.maxBrightness, Model.maxAlpha, Model.fadeinTime, Model.brightDuration, Model.fadeoutTime);
                }
            }
        }
        //重置，需要重置部分成员变量的值
        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            // All the work happens in Start, so returning FINISHED ends the action on its first
            // update.
            return KActionResult.FINISHED;
        }
    }
}
