/*
 * Queues one typed event on a target entity when the action starts, then finishes on its first
 * update. Start resolves the target from the configured descriptor and takes a pooled event node
 * from the shared data pool. It fills in the target's id and the skill owner's team, then appends
 * the node to the target's event cache.
 */
namespace DRALEBEX
{
    public class KOpMaeveCameraEffect : KBaseAction
    {
        public MaeveCameraEffectActionInfo Model;

        //Model初始化
        public KOpMaeveCameraEffect()
        {
            Model = new MaeveCameraEffectActionInfo();
            SetEditorInfo(Model);
        }

        //行动名创建注册
        public static void SetUp(KActionReflector R)
        {
            R.Regist<KOpMaeveCameraEffect>(E_KActionType.KOpMaeveCameraEffect, "OpMaeveCameraEffect阶段");
        }

        //初始化
        protected override void Start(KBaseAction parent)
        {
            base.Start(parent);
            if (StringExt.Filled(Model.TargetDesc))
            {
                KernalEntity target = null;
                this.SetParamValue(parent, Model.TargetDesc, out target);
                // If the descriptor is empty or names no entity, nothing is queued, but UpdateSelf
                // still ends the action on its first update.
                if (target == null)
                    return;

                KVDataPool dp = KernalCache.Instance.DataPool;
                var evt = dp.MaeveCameraEffectPool.GetNode();
                evt.SetType(14);
                evt.SetEntityId(target.Model.ID);
                evt.AttackerTeamID = (byte)SkillInfo.Parent.TeamID;
                // The node goes into the target's event cache, so whatever drains that cache reads
                // the event later, not during this call.
                target.Model.EventCache.Add(evt);
            }
        }

        //重置
        protected override void Reset()
        {           
            base.Reset();
        }

        //行动执行
        protected override KActionResult UpdateSelf()
        {
            return KActionResult.FINISHED;
        }

        protected override void OnEditorInfoChange()
        {
            // With `as`, editor info of any other type leaves Model null.
            Model = EditorInfo as MaeveCameraEffectActionInfo;
        }
    }
}
