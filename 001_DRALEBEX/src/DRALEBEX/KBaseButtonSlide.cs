namespace DRALEBEX
{
    /// <summary>
    /// Where the finger is on a skill button (CmdSkillCtrl.DragState, one bit): InnerButtonDown
    /// is still on the button, not dragged out to aim.
    /// </summary>
    public static class KBaseButtonSlide
    {
        public const byte InnerButtonDown = 0;
    }
}
