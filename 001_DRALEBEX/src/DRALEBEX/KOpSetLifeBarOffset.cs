/*
 * Makes an entity's life bar follow editor data. Start resolves the configured target, copies the
 * offset vector into its model and shows or hides the bar according to IsHide. The action is
 * registered under id 2065 and exposes no output parameters.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 设置血条偏移Action
    /// </summary>
    public class KOpSetLifeBarOffset : KInstantAction
    {
        public SetLifeBarOffsetActionInfo Model;  //action的数据结构

        public KOpSetLifeBarOffset()
        {
            Model = new SetLifeBarOffsetActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSetLifeBarOffset>(2065, "设置血条偏移");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SetLifeBarOffsetActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity target;
            
            SetParamValue(parent, Model.Target, out target);

            // If the target parameter resolves to nothing, the action does no work.
            if (target != null)
            {
                // A missing model skips only the offset; the visibility change is still applied.
                if(target.Model != null)
                {
                    target.Model.LifeBarOffset = Model.Offset_V3;
                }
                target.KDisplay.SetLifeBarActive(!Model.IsHide);
            }
        }

        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return default(CommonActionParam);
        }
    }
}
