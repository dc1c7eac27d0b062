/*
 * Names a state key and an entity to be cleared. The help lists one trigger, id 1, on destroying
 * another bullet, with the current bullet position as parameter 7. OnSave only runs the base save.
 */
namespace DRALEBEX
{
    using System;

    [Serializable]
    public class DrogozShutdownActionInfo : EditorInfoNew
    {
        public DrogozShutdownActionInfo()
        {
            mId = 3039;
            explain = "清空状态原子";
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
                };
                return arr;
            }
        }

        #endregion

        #region 内部生成属性

        [ActionAttribute("需要清空的键值", "designer")]
        public string ClearKey { get; set; }

        [ActionAttribute("需要清空的对象", "designer")]
        public string ClearEntity { get; set; }

        #endregion

        public override void OnSave()
        {
            base.OnSave();
        }
    }
}
