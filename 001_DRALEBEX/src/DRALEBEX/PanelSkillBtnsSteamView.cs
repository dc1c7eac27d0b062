/*
 * Loads the shared skill-button prefab but reports the PC skill-buttons panel ID. Init always
 * narrows the "SKillBtns" rect by GameConfig.IphonexOffsetX on each side, with no device check.
 * When the panel hides, the current skill sender, if it is a PCSkillSender, gets a lost-focus
 * notice with empty event arguments.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelSkillBtnsSteamView : BasePanel
    {
        public PanelSkillBtnsSteamView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SKILL_BTNS);
        }
        public override int GetPanelID()
        {
            return (int)EPanelType.PCSkillBtns;
        }

        public override void Init()
        {
            var rt = FindChildObj("SKillBtns").GetRectTransform();
            // offsetMax.x moves left and offsetMin.x moves right by the same amount, so the rect
            // loses twice the offset in width and stays centred. For example, an offset of 40
            // takes 80 off the width.
            rt.offsetMax = new Vector2(rt.offsetMax.x - GameConfig.IphonexOffsetX, rt.offsetMax.y);
            rt.offsetMin = new Vector2(rt.offsetMin.x + GameConfig.IphonexOffsetX, rt.offsetMin.y);
        }

        public override void InitEvent()
        {

        }

        public override void OnBack()
        {
        }


        public override void OnDestroy()
        {

        }

        public override void OnHide()
        {
            // The "as" cast gives null for any other sender type or for no sender, and then
            // nothing is sent.
            var sender = SkillSenderBase.Current as PCSkillSender;
            if (sender != null && sender != null)
            {
                EventArguments e = new EventArguments();
                sender.OnApplicationLostFocus(ref e);
            }
        }

        public override void OnShow()
        {

        }

        public override void Update()
        {


        }
    }

}
