/*
 * Writes integer status values onto a summoned entity and can pause its behaviour-tree AI. Start
 * resolves paramSummon and returns if it is empty or unresolved. It then optionally deactivates
 * the AI and stores intValue, and in one mode also intValue2, in the entity's shared status under
 * the configured names. Existing IntValue entries are reused and overwritten, and new ones come
 * from the action's own pool. The action exposes no parameters.
 */
namespace DRALEBEX
{
    public class KOpSetStatus : KBaseAction
    {
        public SetStatusActionInfo Model;  //action的数据结构
        /// <summary>
        /// Resolved from paramSummon in Start and read by the rest of that call.
        /// </summary>
        private KernalEntity mTarget;

        private IntValuePool mIntPool = new IntValuePool();

        public KOpSetStatus()
        {
            Model = new SetStatusActionInfo();
            SetEditorInfo(Model);
        }

        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpSetStatus>(E_KActionType.KOpSetStatus, "OpSetStatus阶段");
        }
        
        protected override void OnEditorInfoChange()
        {
            Model = EditorInfo as SetStatusActionInfo;
        }
        
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.paramSummon))
            {
                KernalEntity summonEntity = null;
                SetParamValue(parent, Model.paramSummon, out summonEntity);
                if (summonEntity != null)
                {
                    mTarget = summonEntity;
                }
                else
                {
                    return;
                }
            }
            else
            {
                return;
            }

            // Runs only when SetSummonAIPause is true, so SetActive always receives false here:
            // this flag can pause the AI but never resume it.
            if (mTarget != null && mTarget.KAI != null && Model.SetSummonAIPause)
            {
                var naviComponent = mTarget.KAI as KBehaviourTreeAIComponent;
                naviComponent.SetActive(!Model.SetSummonAIPause);
            }
            // An empty propertyName stops here, after the AI step, so pausing works without
            // writing any status.
            if (!StringExt.Filled(Model.propertyName))
            {
                return;
            }

            // 设置该召唤物当前状态
            if (Model.statusOrContext)
            {
                // In this mode a name "A" with intValue 3 and an empty propertyName2 writes only
                // A=3.
                KSharedStatus sharedStatus = mTarget.Model.SkillStatusInfo.GetVO();
                IntValue value = sharedStatus[Model.propertyName] as IntValue;
                if (value == null)
                {
                    value = mIntPool.GetNode(Model.intValue);
                }
                value.value = (Model.intValue);
                sharedStatus[Model.propertyName] = value;
                // The second name is optional and is written the same way, using intValue2.
                if (StringExt.Filled(Model.propertyName2))
                {
                    value = sharedStatus[Model.propertyName2] as IntValue;
                    if (value == null)
                    {
                        value = mIntPool.GetNode(Model.intValue2);
                    }
                    value.value = (Model.intValue2);
                    sharedStatus[Model.propertyName2] = value;
                }
            }
            else
            {
                // The other mode writes only propertyName to the same shared status, and takes new
                // entries from the pool's Get rather than GetNode.
                KSharedStatus sharedState = mTarget.Model.SkillStatusInfo.GetVO();
                IntValue ivalue = sharedState[Model.propertyName] as IntValue;
                if (ivalue == null)
                {
                    IntValue value = mIntPool.Get() as IntValue;
                    value.value = Model.intValue;
                    ivalue = value;
                }
                ivalue.value = Model.intValue;
                sharedState[Model.propertyName] = ivalue;
            }
        }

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
