/*
 * Configures a volley of bullets sent to random target points. It sets the bullet count, the
 * minimum spacing between landing points, the launch interval, a range of flight times, the picked
 * target position and a list of target entities. For each bullet, trigger 1 reports that bullet's
 * target position, index, flight time and targeted entity as parameter ids 1 to 4.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class DrogozMultiBulletActionInfo : EditorInfoNew
    {
        /// <summary>
        /// Every number starts at zero and TargetPos starts empty; EntityList is not initialised
        /// here.
        /// </summary>
        public DrogozMultiBulletActionInfo()
        {
            mId = 3042;
            explain = "多个弹道 随机位置目标位置";
            BulletCount = 0;
            Distance = LFixed.zero;
            InternalTime = LFixed.zero;
            TargetPos = string.Empty;
            MaxFlyTime = LFixed.zero;
            MinFlyTime = LFixed.zero;
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 生成子弹目标位置时",
                    "",
                    "参数id:",
                    "   id = 1 : 当前索引子弹目标的位置(vec3)",
                    "   id = 2 : 当前子弹下标",
                    "   id = 3 : 飞行时间",
                    "   id = 4 : 当前索引的目标角色(KernalEntity)",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("目标角色列表[List<KernalEntity>]", "designer")]
        public string EntityList { get; set; }

        [ActionAttribute("子弹数", "designer")]
        public int BulletCount { get; set; }

        [ActionAttribute("每个炮弹的落点的最小的间隔", "designer")]
        public LFixed Distance { get; set; }

        /// <summary>
        /// The label requires a non-zero launch interval.
        /// </summary>
        [ActionAttribute("每个炮弹发射的间隔(不为0)", "designer")]
        public LFixed InternalTime { get; set; }

        [ActionAttribute("最大飞行时间", "designer")]
        public LFixed MaxFlyTime { get; set; }

        [ActionAttribute("最小飞行时间", "designer")]
        public LFixed MinFlyTime { get; set; }

        [ActionAttribute("技能点选的位置", "coder")]
        public string TargetPos { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
