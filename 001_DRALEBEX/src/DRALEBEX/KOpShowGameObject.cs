/*
 * Shows or hides one indexed part of an entity's display. Start resolves TargetDescInfo and passes
 * IsShow and GameObjectIndex to the display component's DynamicShow. When the target does not
 * resolve, the display is left untouched.
 */
namespace DRALEBEX
{
    /// <summary>
    /// 隐藏或展示特殊部位
    /// </summary>
    public class KOpShowGameObject : KInstantAction
    {
        public ShowGameObjectActionInfo Model;  //action的数据结构

        public KOpShowGameObject()
        {
            Model = new ShowGameObjectActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpShowGameObject>(E_KActionType.KOpShowGameObject, "隐藏或展示特殊部位");
        }

        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as ShowGameObjectActionInfo;
        }

        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            KernalEntity noticEntity;
            SetParamValue(parent, Model.TargetDescInfo, out noticEntity);

            if (noticEntity != null)
            {
                KDisplayComponent kdC = noticEntity.KDisplay;
                kdC.DynamicShow(Model.IsShow, Model.GameObjectIndex);
            }
        }

        /// <summary>
        /// No outputs are exposed; every id returns a default param.
        /// </summary>
        protected override CommonActionParam GetInstantActionParam(int id)
        {
            return default(CommonActionParam);
        }
    }
}
