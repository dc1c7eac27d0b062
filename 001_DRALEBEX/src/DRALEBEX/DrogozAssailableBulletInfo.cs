/*
 * Holds the settings for a bullet that can be shot down: its hit radius and which entity counts as
 * the attacked bullet. opportunityExplain lists one trigger, fired when the bullet is destroyed,
 * with parameter ids 7, 3 and 12 for its position and entity. OnSave only runs the base save.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class DrogozAssailableBulletInfo : EditorInfoNew
    {
        public DrogozAssailableBulletInfo()
        {
            mId = 3037;
            explain = "被攻击子弹";
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 被打爆时",
                    "",
                    "参数id:",
                    "   id = 7 : 当前子弹的位置",
                    "   id = 3 : 当前子弹实体",
                    "   id = 12 : 当前子弹实体（特殊用途保留）",
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("被打爆子弹半径", "designer")] public LFixed Radius { get; set; }

        [ActionAttribute("受攻击的子弹", "designer")] public string assailableEntity { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
