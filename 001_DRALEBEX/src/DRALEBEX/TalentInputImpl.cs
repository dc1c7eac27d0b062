/*
 * Sends the local player's talent level-up choices through the scene's VSendKernalMsgComponent,
 * which SetUp fetches from a VGameScene context. Clicked fills a pooled command with the player's
 * Uid, selection and level, queues it, and puts it back in the pool.
 */
namespace DRALEBEX
{
    public class TalentInputImpl : ITalentInput, IBaseCom
    {
        VSendKernalMsgComponent SendKernalMsgComponent;

        VGameScene scene;


        public TalentInputImpl()
        {
        }

        public void Dispose()
        {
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

        public void Clicked(int selection, int level)
        {
            XPool<CmdLevelUp> pool = SimpleSingleton<VMCache>.Instance.DataPool.CmdLevelUp_Pool; // 对象池
            CmdLevelUp pBody = pool.Get();// 从对象池拿取有序类实例

            pBody.MsgType = E_NetMatchCmd.LEVEL_UP;
            pBody.HeroIndex = SimpleSingleton<VMCache>.Instance.GetPlayer().Uid;
            // The byte casts keep only the low eight bits, so 257 would become 1.
            pBody.Selection = (byte)selection;
            pBody.Level = (byte)level;

            SendKernalMsgComponent.AddLevelUpCmd(pBody);
            pool.Put(pBody);// 将有序类实例重新加入对象池
        }
    }
}
