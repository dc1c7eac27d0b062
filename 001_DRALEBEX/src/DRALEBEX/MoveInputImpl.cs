/*
 * Sends the local player's move and stop requests through the scene's VSendKernalMsgComponent.
 * SetUp has to find that component in a VGameScene first; until then, and after Dispose, Move and
 * Stop return without sending. Each request borrows a command object from the VMCache pool and
 * fills in the message type, the player's Uid and, for moves, the angle. It then queues the
 * command and puts it straight back in the pool.
 */
namespace DRALEBEX
{
    public class MoveInputImpl : IMoveInput, IBaseCom
    {
        VSendKernalMsgComponent SendKernalMsgComponent;

        VGameScene scene;

        public MoveInputImpl()
        {
        }

        public void Dispose()
        {
            SendKernalMsgComponent = null;
            scene = null;
        }

        public void Move(int angle)
        {
            if (SendKernalMsgComponent == null)
            {
                return;
            }

            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();

            XPool<CmdMove> pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdMove_Pool; // 对象池
            CmdMove pBody = pool.Get();// 从对象池拿取有序类实例
            pBody.MsgType = E_NetMatchCmd.REQ_MOVE;

            pBody.HeroId = player.Uid;
            // The int angle is narrowed to short for the command.
            pBody.RotationY = (short)angle;

            SendKernalMsgComponent.AddMoveCmd(pBody);
            pool.Put(pBody);// 将有序类实例重新加入对象池
        }

        public void SetUp(object context)
        {
            // A context that is not a VGameScene makes this cast throw; a null context leaves the
            // sender unset.
            scene = (VGameScene) context;
            if (scene != null)
            {
                SendKernalMsgComponent =
                    scene.Get<VSendKernalMsgComponent>(E_VGameSceneComponent.VSendKernalMsgComponent);
            }
        }

        public void Stop()
        {
            if (SendKernalMsgComponent == null)
            {
                return;
            }

            XPool<CmdStop> pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdStop_Pool; // 对象池
            CmdStop pBody = pool.Get();// 从对象池拿取有序类实例
            pBody.MsgType = E_NetMatchCmd.REQ_STOP;

            pBody.HeroId = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            SendKernalMsgComponent.AddStopCmd(pBody);
            pool.Put(pBody);// 将有序类实例重新加入对象池
        }
    }
}
