/*
 * Swaps the material of a resolved entity. Start resolves paramSummon and, when it yields an
 * entity, passes materialID to that entity's display component. An empty or unresolved paramSummon
 * does nothing. The action finishes on its first update without exposing parameters.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 设置材质Action（樱专用）
    /// </summary>
    public class KOpSetYingMaterials : KBaseAction
    {
        public SetYingMaterialsActionInfo Model;    //action的数据结构

        /// <summary>
        /// The entity resolved in Start. SetMaterial dereferences it, so it must be non-null before
        /// that call.
        /// </summary>
        KernalEntity mSummonEntity;


        public KOpSetYingMaterials()
        {
            Model = new SetYingMaterialsActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSetYingMaterials>(E_KActionType.KOpSetYingMaterials, "设置材质(樱专用)");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SetYingMaterialsActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.paramSummon))
            {
                // SetMaterial runs only when the parameter resolves to an entity.
                SetParamValue(parent, Model.paramSummon, out mSummonEntity);
                if (mSummonEntity != null)
                    SetMaterial();   
            }
            else
            {
                return;
            }
        }

        /// <summary>
        /// Called only from Start, after the null check.
        /// </summary>
        void SetMaterial()
        {
            // 设置该召唤物材质
            mSummonEntity.KDisplay.ChangeMaterial(Model.materialID);
        }

        /// <summary>
        /// No outputs: every id returns a default param.
        /// </summary>
        public override CommonActionParam GetParentActionParam(int id)
        {
            CommonActionParam param = default(CommonActionParam);
            return param;
        }

        protected override void Reset()
        {
            base.Reset();
        }

        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }
    }
}
