using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /// <summary>
    /// Show动画特效列表
    /// </summary>
    public class ModeShowEffectsDesc : MonoBehaviour
    {

        /// <summary>
        /// 入场动画
        /// </summary>
        [Header("入场动画 特效")]
        public List<GameObject> ShowEffect = new List<GameObject>();

        /// <summary>
        /// 第一次展示动画
        /// </summary>
        [Header("待机动画1 特效")]
        public List<GameObject> Idle1Effect = new List<GameObject>();

        /// <summary>
        /// 第二次展示动画
        /// </summary>
        [Header("待机动画2 特效")]
        public List<GameObject> Idle2Effect = new List<GameObject>();

        /// <summary>
        /// 第三次展示动画
        /// </summary>
        [Header("待机动画3 特效")]
        public List<GameObject> Idle3Effect = new List<GameObject>();

        /// <summary>
        /// 公共的
        /// </summary>
        [Header("公共动画--所有动画都用到的特效")]
        public List<GameObject> CommonEffect = new List<GameObject>();
    }
}
