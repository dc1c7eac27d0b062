/*
 * Once, when the instant action starts, sets the vision range of a target's fog-of-war reveal
 * component to the configured value. The target comes from the configured parameter. Nothing
 * changes if that parameter is empty, the target does not resolve, or the target has no reveal
 * component.
 */
using UnityEngine;

namespace DRALEBEX {
    public class KOpModifyFowProperty : KInstantAction {
        public ModifyFowPropertyActionInfo Model;
        private LFixed FixedValue;

        public KOpModifyFowProperty() {
            Model = new ModifyFowPropertyActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R) {
            R.Regist<KOpModifyFowProperty>(2090, "修改迷雾参数");
        }

        protected override void OnEditorInfoChange() {
            Model = EditorInfo as ModifyFowPropertyActionInfo;
        }

        protected override void Start(KBaseAction parent) {
            base.Start(parent);
            if (StringExt.Filled(Model.target)) {
                KernalEntity tagetEntity = null;
                this.SetParamValue(parent, Model.target, out tagetEntity);
                if (tagetEntity != null && tagetEntity.KFoWRevealComponent != null) {
                    tagetEntity.KFoWRevealComponent.VisionRange = Model.visionRange;
                }
            }
        }
    }
}
