
/*
 * Removes the configured buffs from one entity, resolved from the parent action's DescTarget
 * output, passing IsRemoveAll through to RemoveBuffs. It does nothing when the target is missing
 * or the buff id list is empty, and all of its work happens in Start.
 */
namespace DRALEBEX
{
    public class KOpRemoveBuff : KInstantAction
    {
        public RemoveBuffActionInfo Model;

        public KOpRemoveBuff()
        {
            Model = new RemoveBuffActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpRemoveBuff>(E_KActionType.KOpRemoveBuff, "通用移除buff");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as RemoveBuffActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);

            KernalEntity Target = null;
            SetParamValue<KernalEntity>(parent, Model.DescTarget, out Target);

            if (Target != null)
            {
                // Both the raw RemoveBuffs field and its parsed id list must be present.
                if (Model.RemoveBuffs.Filled() && Model.RemoveBuffsIDList != null && Model.RemoveBuffsIDList.Count > 0)
                {
                    RemoveBuffs(Target, Model.RemoveBuffsIDList, Model.IsRemoveAll);
                }
            }
        }
    }
}
