/*
 * Two plain data holders passed when a panel opens: one with text ids, a parent panel, a sibling
 * index and a pre-close check, the other with a loosely typed payload.
 */
using System;
using UnityEngine;

namespace DRALEBEX
{
    //界面打开传递参数类
    public class OpenTopViewParam
    {
        public int panelTitleTextId; //界面的title（LocalizationNumber）
        public int panelHelpContentId;//帮助内容
        public int panelHelpTitleId;//帮助title
        public int panelId;//界面ID
        public int param;
        public BasePanel parentPanel;
        public int localUISibling;
        public Func<bool> preCallbackBeforClose;
    }

    //界面打开传递参数类
    public class AffiliatedPanelParam
    {
        public int IntParam = int.MinValue;
        public int ModelId;
        public string PanelName;
        public object Params;
    }
}
