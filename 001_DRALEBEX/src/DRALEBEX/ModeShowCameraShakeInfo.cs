/****相机抖动信息描述（挂在相机上）****/

using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Inspector data naming which shake to play, and after what delay, during the entry animation
    /// and the three idle animations; the class only holds these values.
    /// </summary>
    public class ModeShowCameraShakeInfo : MonoBehaviour
    {
        #region 嵌套类

        /**动画播放期间的震动信息**/
        [System.Serializable]
        public class ShakeInfo
        {
            //震动设定
            [Header("延迟时长")]
            public float Delay;                     //延迟时间
            /// <summary>
            /// ShakeType is the id looked up in X_CarmaAnimation, the same kind of id PlayShake
            /// takes.
            /// </summary>
            [Header("抖动类型，对应X_CarmaAnimation中的id")]
            public int ShakeType;                   //抖动类型
        }

        #endregion

        #region 成员变量

        //入场动画播放期间震动信息
        [Header("入场动画，相机抖动信息")]
         public ShakeInfo Show;

        //idel1动画播放期间震动信息
        [Header("Idel1动画，相机抖动信息")]
        public ShakeInfo Idel1;

        //idel2动画播放期间震动信息
        [Header("Idel2动画，相机抖动信息")]
        public ShakeInfo Idel2;

        //idel3动画播放期间震动信息
        [Header("Idel3动画，相机抖动信息")]
        public ShakeInfo Idel3;

        #endregion
    }
}
