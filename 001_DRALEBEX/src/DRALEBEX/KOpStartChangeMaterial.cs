/*
 * Only declares and registers this action's editor data model. Start and UpdateSelf are not
 * overridden, so its run-time behaviour is whatever KBaseAction provides.
 */
namespace DRALEBEX
{
    public class KOpStartChangeMaterial : KBaseAction
    {
        public StartChangeMaterialActionInfo Model;//action的数据结构

        public KOpStartChangeMaterial()
        {
            // Model and EditorInfo start as the same object.
            Model = new StartChangeMaterialActionInfo(); //创建出属性容器 
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpStartChangeMaterial>(E_KActionType.KOpStartChangeMaterial, "OpStartChangeMaterial阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as StartChangeMaterialActionInfo;
        }
    }
}
