/*
 * Touch-screen version of the skill-button panel, using the same prefab under the SkillBtns panel
 * ID. Its only work is done in Init. It does nothing unless GameConfig.IsIphonex is set. Then it
 * moves the move joystick right by GameConfig.IphonexOffsetX and narrows the skill-button rect by
 * that offset on both sides. Every other lifecycle override is empty.
 */
using UnityEngine;
using UnityEngine.UI;

namespace DRALEBEX
{
    public class PanelSkillBtnsView : BasePanel
    {
        public PanelSkillBtnsView()
        {
            SetPanelPrefabPath(UIPanelPrefabPathConfig.UI_PANEL_SKILL_BTNS);
        }
        public override int GetPanelID()
        {
            return (int)EPanelType.SkillBtns;
        }


        public override void Init()
        {
            // Without this flag, the prefab layout is used exactly as authored.
            if (GameConfig.IsIphonex)
            {
                var leftJoyStick = FindChildObj("MoveJoyStick").GetRectTransform();
                // Only the joystick's anchored x changes, so it shifts inward from the left edge
                // and keeps its size.
                leftJoyStick.SetAnchoredPosX(leftJoyStick.anchoredPosition.x + GameConfig.IphonexOffsetX);

                var rt = FindChildObj("SKillBtns").GetRectTransform();
                // Narrows the rect from both sides by the offset, as the PC panel does, so the
                // buttons keep clear of the screen edges.
                rt.offsetMax = new Vector2(rt.offsetMax.x - GameConfig.IphonexOffsetX, rt.offsetMax.y);
                rt.offsetMin = new Vector2(rt.offsetMin.x + GameConfig.IphonexOffsetX, rt.offsetMin.y);
            }
        }

        public override void InitEvent()
        {

        }


        public override void OnShow()
        {

        }


        public override void OnHide()
        {

        }

        public override void OnBack()
        {
        }


        public override void OnDestroy()
        {

        }

        public override void Update()
        {


        }
    }

}
