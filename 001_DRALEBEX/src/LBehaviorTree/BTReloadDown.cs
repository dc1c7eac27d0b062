/*
 * Action leaf that triggers a reload on the main entity. It takes a CmdReload command from
 * VMCache's data pool and fills in the message type and hero ID. It then calls DoReload on the
 * result of GetPowerInfo(2) and puts the command back into the pool.
 */
using LBehaviorTree;
using DRALEBEX;
using System;

namespace LBehaviorTree
{
    [Serializable]
    [BehaviourNodeAttribute("装弹", "Command/ReloadDown", BTCategory.Action)]
    public class BTReloadDown : BTLeaf
    {
        public BTReloadDown()
        {
        }

        public override BTResult Tick(BTree tree)
        {
            base.Tick(tree);
            KernalEntity entity = tree.GetValue<KernalEntity>((int)EnumBehaviorTreeVariableID.MainEntityID).value;
            // Failure is returned when the data pool or its reload pool is absent, or when Get
            // yields null. These results, like Success, are returned directly without ChangeState.
            if (VMCache.Instance.DataPool == null || VMCache.Instance.DataPool.CmdReload_Pool == null)
            {
                return BTResult.Failure;
            }
            var pool = VMCache.Instance.DataPool.CmdReload_Pool;
            var cmd = pool.Get();
            if (cmd == null)
            {
                return BTResult.Failure;
            }

            cmd.MsgType = E_NetMatchCmd.REQ_RELOAD;
            cmd.HeroId = entity.Model.ID;

            entity.Model.SkillStatusInfo.GetPowerInfo(2).DoReload();
            pool.Put(cmd);
            return BTResult.Success;
        }

        protected override void OnReset(BTree tree)
        {
        }
    }
}
