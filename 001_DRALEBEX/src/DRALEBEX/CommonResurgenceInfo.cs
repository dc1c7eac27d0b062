/*
 * Holds only the Target of a resurrection action. The help text defines trigger id 1 for a
 * finished resurrection and lists no parameter ids, and the class declares no OnSave of its own.
 */
using UnityEngine;
using System;

namespace DRALEBEX
{
    [Serializable]
    //一个复活逻辑相关的原子，复活某个人，还有时机可以提供触发
    public class CommonResurgenceInfo : EditorInfoNew
    {

        [ActionAttribute("复活目标", "designer", "Target", E_EditType.INPUT)]
        public string Target { get; set; }

        public CommonResurgenceInfo()
        {
            mId = 1053;
        }

        public override string[] opportunityExplain
        {
            get
            {
                string[] help = {
                    "时机id:",
                    "   1：复活完成",
                    "参数id:",
            	};
                return help;
            }
        }
    }
}
