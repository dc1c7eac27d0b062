/*
 * Sets up PC keyboard and mouse input. Run stores the input collection; SetUp then marks the
 * session as PC, reloads the key bindings and builds an InputMoudle whose components all receive
 * that collection, so Run must come first or they get whatever value the field holds at that
 * moment. Dispose releases the collection and tears the module down.
 */
using UnityEngine;

namespace DRALEBEX
{
    public class InputUIModulePC : IInputUIModule, IBaseCom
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
        /// <summary>
        /// 获取输入模块
        /// </summary>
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
            //设置是Pc模式
            InputHelper.Init(true);
            inputMoudle = InputMoudle.CreateInputMoudle();
            // Nine components are added; each frame they run in this order, movement first and
            // talents last.
            inputMoudle.Add<PCMoveComp>(mInputCollection);
            inputMoudle.Add<PCSkillNormalAtkComp>(mInputCollection);
            inputMoudle.Add<PCSkillNoTargetComp>(mInputCollection);
            inputMoudle.Add<PCSkillSelectDirComp>(mInputCollection);
            inputMoudle.Add<PCSkillSelectRangeComp>(mInputCollection);
            inputMoudle.Add<PCSkillDragComp>(mInputCollection);
            inputMoudle.Add<PCMouseRotateComp>(mInputCollection);
            inputMoudle.Add<PCSkillNormalDownAtkComp>(mInputCollection);
            inputMoudle.Add<TalentComp>(mInputCollection);
        }
    }
}
