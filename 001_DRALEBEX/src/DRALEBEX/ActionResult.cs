using DG.Tweening;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// 状态
    /// </summary>
    public enum ActionResult
    {
        /// <summary>
        /// The implicit values run 0 to 3 in this order, so stored or compared results break if
        /// members are reordered.
        /// </summary>
        FINISHED,//完成
        CONTINUE,//继续
        PAUSED,//暂停
        STOPPED,//停止
    }
}
