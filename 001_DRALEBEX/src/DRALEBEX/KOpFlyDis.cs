/*
 * Measures how far an entity has moved and fires the Sign event point each time the accumulated
 * distance reaches a threshold. Start resolves the entity from the descriptor, or falls back to
 * the skill's entity, and records its position. Each UpdateSelf adds the distance moved since the
 * last update to DisValue. When the total reaches DisTarget it fires Sign and restarts the count
 * from zero. The action ends on the first update that finds no target.
 */
namespace DRALEBEX
{
    using TBL;
    using DRALEBEX;

    /*-- 原子说明【KOpFlyDis】：
     * 检查目标实体飞行的距离
     *  
    * 端口：
    * 1.距离判断的目标实体
    * 2.以原点【起始帧】为基准，移动距离达到阈值【在此时间内，不考虑断距】时触发
    * 
    * --*/
    public class KOpFlyDis : KInstantAction
    {
		public CheckFlyAction Model;
        public KOpFlyDis()
        {
            Model = new CheckFlyAction();
			SetEditorInfo (Model);
        }
        /// ---Reflector START.
        /// /public/("/原子在编辑器内的ID//", /原子在编辑器内显示的名称})
        ///||似乎有问题，直接贴到类型为KOpFlyDis的代码中了||
		public static void SetUp(KActionReflector R) {
            R.Regist<KOpFlyDis>(E_KActionType.KOpFlyDis, "KOpFlyDis原子");
        }
        /// ---Reflector END.
        /// <summary>
        /// 由于PLACE_HODLER的机制，当EditorInfo中含有加号写的PLACE_HODLER时，会用来替换KInstantAction类中的 Info属性
        /// 切换实例之后需要我们手动将info切换过来，就是几乎所有的原子中大量存在的OnEditorChange
        /// </summary>
        protected override void OnEditorInfoChange()
        {
			Model = EditorInfo as CheckFlyAction;
        }
        /// <summary>
        /// Start 在内部被调用的时候使用parameters = null 调用base.Start()，由于生命周期函数的栈逆序问题，请把你的一批赋值代码放在base.Start之后
        /// </summary>
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
			if (Model.DescTarget.Filled ()) {
				SetParamValue<KernalEntity>(parent,Model.DescTarget,out mDescTarget);
			}else{
				//如果没有指定，则表明默认为原子拖动的载体
				mDescTarget=SkillInfo.Entity;
			}
			if(mDescTarget!=null){
				oldPos=mDescTarget.Transform.position;
			}
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            CommonActionParam info = new CommonActionParam();
            switch (id)
            {
                case 1:
				    info.O =mDescTarget;
                    break;
            }
            return info;
        }
        protected override KActionResult UpdateSelf()
        {
			if (mDescTarget != null) {
				// Summing the per-update steps measures path length, not straight-line offset.
				// Moving 3 forward and then 3 back totals 6.
				LFixed dis = Vec3.Distance (mDescTarget.Transform.position, oldPos);
				DisValue += dis;
				oldPos = mDescTarget.Transform.position;

				// The count goes back to zero, so overshoot is dropped. With DisTarget 5 and steps
				// of 2, Sign fires at 6 and the count restarts at 0.
				if (DisValue >= Fix.ToFix (Model.DisTarget)) {
					DisValue = LFixed.zero;
					EventTiming ((int)E_EventPointLabel.Sign, null);
				}
				return KActionResult.CONTINUE;
			} else {
				// A target that failed to resolve in Start, or was cleared by Reset, finishes the
				// action on its first update.
				return KActionResult.FINISHED;
			}
        }
        protected override void Reset()
        {
			base.Reset();
			mDescTarget = null;
            DisValue = LFixed.zero;
        }
		private KernalEntity mDescTarget;
		//之前的位置
		private Vec3 oldPos;
		//飞行距离
		private LFixed DisValue=LFixed.zero;
    }
}
