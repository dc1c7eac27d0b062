/*
 * Declares static delegate slots that other code assigns to receive frame, progress, calculation,
 * game-over and data notifications. Each slot is null until assigned, so invoking it unchecked
 * throws.
 */
using System;
namespace DRALEBEX
{
    /**
     * 指令发送(Main-->VM)回调及接收(VM-->Main)Action定义
    **/
    public static class VMReceiver
    {
        //绑定帧就绪事件(VM-->Main)
        public static Action<int> OnFrameReady;

        //绑定反馈进度事件(VM-->Main)
        public static Action<int> OnCalculationFinshed;

        //绑定计算开始通知(VM-->Main)
        public static Action OnStartCalculation;

        //绑定计算完成通知(VM-->Main)
        public static Action OnFinishedCalculation;

        //绑定游戏结束通知(VM-->Main)
        public static Action OnGameOver;

        //如果数据填充了以后主线程会进行释放
        public static Action<byte[], int, bool, bool> OnPushData;

        /// <summary>
        /// Has the same four-argument signature as OnPushData, so one handler method can be
        /// assigned to either.
        /// </summary>
        public static Action<byte[], int, bool, bool> OnPushAsyncEvent;
    }

    public delegate void WWWAsyncCallback(UnityEngine.WWW www);
}
