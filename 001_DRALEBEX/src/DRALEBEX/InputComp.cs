using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 操作逻辑处理接口
    /// 根据平台可扩展多种输入方式
    /// </summary>
    public abstract class InputComp
    {
        /// <summary>
        /// 用来统一分发Input事件
        /// </summary>
        protected IInputCollection mInputCollection;

        /// <summary>
        /// 组件的开始
        /// </summary>
        public abstract void OnStart();

        /// <summary>
        /// 组件的更新
        /// 返回true的时候直接结束输入事件 停止其他输入事件的更新
        /// </summary>
        public abstract bool OnUpdate();

        /// <summary>
        /// 组件的结束
        /// </summary>
        public abstract void OnEnd();

        /// <summary>
        /// Must be called before OnUpdate or any handler call, since subclasses use
        /// mInputCollection without a null check.
        /// </summary>
        public void SetInputCollect(IInputCollection inputCollection)
        { mInputCollection = inputCollection; }
    }
}
