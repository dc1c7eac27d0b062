/*
 * Holds the settings for a bullet that destroys other bullets: a radius and a string naming the
 * target bullet entity. Its single trigger, id 1, fires when it destroys another bullet and passes
 * parameter ids 7, 3 and 12 for its position and entity. OnSave only defers to the base save.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class DrogozAttackBulletInfo : EditorInfoNew
    {
        public DrogozAttackBulletInfo()
        {
            mId = 3038;
            explain = "攻击子弹";
        }

        #region 外部生成属性

        public override string[] opportunityExplain
        {
            get
            {
                string[] arr =
                {
                    "时机id:",
                    "   id = 1 : 打爆其他子弹时",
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
