/*
 * Records the current frame as the skill's PointDownFrame and always returns true, with no checks
 * or aiming.
 */
namespace DRALEBEX {
    public class KWritePointDownFrame : IKCommonAction {
        public KWritePointDownFrame() {
        }

        public bool Execute(KBaseSkillAction action, CmdSkillCtrl cmd) {
            KSkillInfo info = action.mSkillInfo;
            info.PointDownFrame = FrameInfo.CurFrame;
            return true;
        }

        public static KWritePointDownFrame Make() {
            KWritePointDownFrame me = new KWritePointDownFrame();
            return me;
        }
    }
}
