/*
 * Watches power recovery. Timing 1 fires when power recovers from unable to fire to able, timing 2
 * when it goes from able to unable, and timing 3 when power is empty. An optional marker buff
 * suppresses the timings.
 */
using System;

namespace DRALEBEX
{
    /// <summary>
    /// 检测子弹回复
    /// </summary>
    [Serializable]
    public class CheckPowerRecoverInfo : EditorInfoNew
    {
        public CheckPowerRecoverInfo()
        {
            mId = 4012;
            BuffID = 0;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] explain = new string[]
                {
                    "时机:",
                    "id == 1: 能量从不能开枪回复到可以开枪",
                    "id == 2: 能量从能开枪回复到不可以开枪",
                    "id == 3: 能量为空",
                };
                return explain;
            }
        }

        /// <summary>
        /// Starts at 0. The label says that while this buff is present the timings are not handled,
        /// and that the field may be left empty.
        /// </summary>
        [Action("检测的标记buff，存在则不处理该原子时机(可不填)", "coder")]
        public int BuffID { get; set; }

        public override void OnSave()
        {
            base.OnSave();
        }

    }
}
