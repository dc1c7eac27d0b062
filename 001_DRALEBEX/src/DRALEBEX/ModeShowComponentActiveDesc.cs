/*
 * Holds inspector-set timers that show and hide groups of GameObjects while a named Animator
 * animation plays. Each animation record lists component groups, and each group carries any number
 * of show and hide delay pairs. GetRecords returns the group set of the first record whose trimmed
 * name matches, and destroying the component disposes the records.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRALEBEX
{
    /**组件显示与隐藏时长描述**/
    public class ModeShowComponentActiveDesc : MonoBehaviour, System.IDisposable
    {
        #region 嵌套类

        [System.Serializable]
        public class AnimationRecords
        {
            [Header("动画名称（Animator中的动画名称）")]
            public string AnimtionName;                  //动画名称
            [Header("播放该动画期间的定时器")]
            public TimeHanlderRecords[] Records;         //时间回调记录集
        }

        [System.Serializable]
        public class TimeHanlderRecords
        {    //(组件)
            [Header("定时器需要操作的组件")]
            public GameObject[] Components;                //说要延迟处理的组件集
                                                           //(定时器)
            [Header("针对该组件的所有定时器")]
            public TimerRecord[] TimerCount;            //延迟处理累，比如去显示和隐藏组件时的倒计时（可以多次显示与隐藏）
        }

        [System.Serializable]
        public class TimerRecord
        {
            [Header("显示该组件的延迟时间：-1无效，0立即执行")]
            public float ShowTimeDelay;         //设置多长时间后显示该组件，-1：忽略该设置，0：立即执行
            [Header("隐藏该组件的延迟时间：-1无效，0立即执行")]
            public float UnShowTimeDelay;       //设置多长时间后隐藏该组件，-1：忽略该设置，0：立即执行
        }

        #endregion

        #region 成员变量

        [Header("所有定时器，以动画名称分组")]
        public AnimationRecords[] TimerRecords;    //某动画的定时器集合

        #endregion

        #region 成员方法

        public void OnDestroy()
        {
            Dispose();
        }

        /// <summary>
        /// 根据动画名称  获取动画信息
        /// </summary>
        /// <param name="aniName"></param>
        /// <returns></returns>
        public TimeHanlderRecords[] GetRecords(string aniName)
        {
            // A null or empty name, or an empty record array, yields null rather than an empty
            // array.
            if (string.IsNullOrEmpty(aniName) || TimerRecords.Length == 0)
            {
                return null;
            }
            List<TimeHanlderRecords> used = new List<TimeHanlderRecords>();

            for (int i = 0; i < TimerRecords.Length; i++)
            {
                AnimationRecords record = TimerRecords[i];
                if (record == null)
                {
                    continue;
                }
                // Only the stored name is trimmed, so " idle " set in the inspector matches
                // "idle", while a query of " idle" matches nothing; the comparison is ordinal and
                // case-sensitive.
                string aName = record.AnimtionName.Trim();
                if (aName.Equals(aniName))
                {
                    // The first matching record wins; later records with the same name are never
                    // reached.
                    return record.Records;
                }
            }
            return null;
        }

        public void Dispose()
        {
            // TryDispose's result replaces the field, so the array reference can change after
            // disposal.
            TimerRecords = TimerRecords.TryDispose();
        }

        #endregion
    }
}
