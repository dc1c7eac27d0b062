/*
 * Only registers the action type and keeps Model in sync with the editor info; it overrides
 * neither Start nor UpdateSelf, so its runtime behaviour is whatever KBaseAction provides.
 */
namespace DRALEBEX
{
    public class KOpResetMaterial : KBaseAction
    {
        public ResetMaterialActionInfo Model;

        public KOpResetMaterial()
        {
            Model = new ResetMaterialActionInfo();
            SetEditorInfo(Model);
        }


        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpResetMaterial>(E_KActionType.KOpResetMaterial, "OpResetMaterial阶段");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ResetMaterialActionInfo;
        }
    }
}
