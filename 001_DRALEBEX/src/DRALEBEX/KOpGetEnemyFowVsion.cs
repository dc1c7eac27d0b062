/*
 * Makes an entity read from the target parameter give vision to its enemies through the fog-of-war
 * logic, for the configured duration and range.
 */
namespace DRALEBEX
{
    public class KOpGetEnemyFowVsion : KInstantAction
    {
        public GetEnemyFowVisionActionInfo Model;

        private LFixed FixedValue;

        public KOpGetEnemyFowVsion()
        {
            Model = new GetEnemyFowVisionActionInfo();
            SetEditorInfo(Model);
        }


        static public void SetUp(KActionReflector R)
        {
            R.Regist<KOpGetEnemyFowVsion>(E_KActionType.KOpGetEnemyFowVision, "获取敌人迷雾视野");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as GetEnemyFowVisionActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            // If the parameter is unfilled, or resolves to null, nothing happens beyond the base
            // start.
            if (Model.target.Filled())
            {
                KernalEntity targetEntity = null;
                SetParamValue(parent, Model.target, out targetEntity);
                if (targetEntity != null)
                {
                    KFogOfWarLogic.SetEntityProvideVisionForEnemy(targetEntity, Model.getVisionDuration, Model.getVisionRange);
                }
            }
        }
    }
}
