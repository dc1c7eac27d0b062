/*
 * Sets up mobile touch input. Run stores the input collection; SetUp then marks the session as
 * non-PC, reloads the key settings and builds an InputMoudle with four components that all receive
 * that collection, so Run must come first. Dispose releases the collection and the module.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class InputUIModuleMobile : IInputUIModule, IBaseCom
    {
        public IInputCollection mInputCollection;//输入服务
        //输入模块
        InputMoudle inputMoudle;

        /// <summary>
        /// 销毁
        /// </summary>
        public void Dispose()
        {
            mInputCollection = mInputCollection.TryDispose();

            if (inputMoudle != null)
            {
                inputMoudle.Dispose();
                inputMoudle = null;
            }
        }

        public InputMoudle GetInputMoudle()
        {
            return inputMoudle;
        }

        /// <summary>
        /// 运行
        /// </summary>
        public void Run(IInputCollection inputCollection)
        {
            this.mInputCollection = inputCollection;
        }

        public void SetUp(object context)
        {
            //设置是否是Pc模式
            InputHelper.Init(false);
            inputMoudle = InputMoudle.CreateInputMoudle();
            // The components are updated each frame in this same order.
            inputMoudle.Add<MobileMoveComp>(mInputCollection);
            inputMoudle.Add<MobileSkillComp>(mInputCollection);
            inputMoudle.Add<MobileNormalDownAtkComp>(mInputCollection);
            inputMoudle.Add<TalentComp>(mInputCollection);
        }
    }
}
