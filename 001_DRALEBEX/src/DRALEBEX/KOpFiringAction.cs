/*
 * Holds the skill's firing state for as long as the action lives. Start registers it as the firing
 * action on the caster's angle info with the current fire direction. UpdateSelf keeps returning
 * CONTINUE, and Reset unregisters it. CalculateParentAction uses the forward action's parent only
 * when that parent is a KSkillEntry, and returns null otherwise. No parameters are passed to
 * children.
 */
using UnityEngine;
namespace DRALEBEX
{
    /*-- 原子说明【OpFiringAction阶段】：
     * 这个是一个瞬间动作的阶段, 用来调用DoAction这个操作, 来完成一种瞬间动作的接口
     * --*/
    public class KOpFiringAction : KBaseAction
    {
        public FiringActionActionInfo Model;
        public KOpFiringAction()
        {
            Model = new FiringActionActionInfo();
            SetEditorInfo(Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFiringAction的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFiringAction>(E_KActionType.KOpFiringAction, "OpFiringAction阶段");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
        /// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as FiringActionActionInfo;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction prevNode)
        {
            base.Start(prevNode);
            KAnimAngleInfo angleInfo = SkillInfo.Parent.AngleInfo;
            // Unlike KOpFireSpear, which registers again on every update, this registration
            // happens once in Start and passes maxValue as the last argument.
            angleInfo.SetFiringAction<KOpFiringAction>(SkillInfo.mFireDir, this, LFixed.maxValue);
        }

        //获取子节的参数，如果找到列表为空，在使用出参的时候一定要判断一下，我真是服气了
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            return info;
        }
        //重置，需要重置部分成员变量的值
        protected override void Reset()
        {
            base.Reset();
            KAnimAngleInfo angleInfo = SkillInfo.Parent.AngleInfo;
            // UpdateSelf never returns FINISHED, so unregistering here is what ends this action's
            // firing registration.
            angleInfo.StopFiringAction<KOpFiringAction>(this);
        }

        public override KBaseAction CalculateParentAction(KBaseAction parentAction, KBaseAction fowardAction)
        {
            if (fowardAction.ActionParent is KSkillEntry)
            {
                return fowardAction.ActionParent;
            }
            return null;
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.CONTINUE;
        }
    }
}
