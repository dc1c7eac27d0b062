/*
 * Maps each skill handler call onto SkillUtil.SendSkillCtrlCMD with the matching control state and
 * passes index, angle and ratio through. The last argument is 0 for Down and Cancel, 1 for Move,
 * and the caller's dragState for Up.
 */
namespace DRALEBEX
{
	public class SkillInputImpl : ISkillInput, IBaseCom
	{
		public void Cancel(byte idx)
		{
			SkillUtil.SendSkillCtrlCMD(E_CmdSkillCtrlState.CANCEL, 0, idx, 0, 0);
		}

		public void Dispose()
		{
		}

		public void Down(byte idx, short originAngle, byte ratio)
		{
			SkillUtil.SendSkillCtrlCMD(E_CmdSkillCtrlState.DOWN, originAngle, idx, ratio, 0);
		}

		public void Move(byte idx, short angle, byte ratio)
		{
			SkillUtil.SendSkillCtrlCMD(E_CmdSkillCtrlState.MOVE, angle, idx, ratio, 1);
		}

		public void SetUp(object context)
		{
		}

		public void Up(byte idx, short angle, byte ratio, byte dragState)
		{
			SkillUtil.SendSkillCtrlCMD(E_CmdSkillCtrlState.UP, angle, idx, ratio, dragState);
		}
	}
}
