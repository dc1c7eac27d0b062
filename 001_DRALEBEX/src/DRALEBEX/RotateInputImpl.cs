/*
 * Sends the local player's rotation requests through the scene's VSendKernalMsgComponent, which
 * SetUp takes from a VGameScene context. Rotate returns without sending until that component is
 * set, and again after Dispose. Otherwise it fills a pooled command with the message type, the
 * player's Uid and the angle, queues it, and puts it back in the pool.
 */
namespace DRALEBEX
{
    public class RotateInputImpl : IRotateInput, IBaseCom
    {
        VSendKernalMsgComponent SendKernalMsgComponent;

        VGameScene scene;


        public RotateInputImpl()
        {
        }

        public void Rotate(short angle)
        {
            if (SendKernalMsgComponent == null)
            {
                return;
            }

            ViewEntity player = SimpleSingleton<VMCache>.Instance.GetPlayer();

            XPool<CmdRotate> pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdRotate_Pool; // 对象池
            CmdRotate pBody = pool.Get();// 从对象池拿取有序类实例

            pBody.MsgType = E_NetMatchCmd.REQ_ROTATE;
            pBody.HeroId = player.Uid;
            pBody.RotationY = angle;

            SendKernalMsgComponent.AddRotate(pBody);
            pool.Put(pBody);// 将有序类实例重新加入对象池
        }

        public void SetUp(object context)
        {
            scene = (VGameScene) context;
            if (scene != null)
            {
                SendKernalMsgComponent =
                    scene.Get<VSendKernalMsgComponent>(E_VGameSceneComponent.VSendKernalMsgComponent);
            }
        }

        public void Dispose()
        {
            scene = null;
            SendKernalMsgComponent = null;
        }
    }
}
