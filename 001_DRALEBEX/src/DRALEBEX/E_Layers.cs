/*
 * Gives fixed names to five Unity layer indices, 8 through 12, as integer constants.
 */
namespace DRALEBEX
{
	/// <summary>
	/// unity Layer的id，对应unity编辑器中的，有定义受意，不可更改
	/// </summary>
	public class E_Layers
	{
		public const int SceneObject = 8;
		public const int Entity = 9;
		public const int MISC = 10;
		public const int Effect = 11;
		public const int Dynamic = 12;
	}
}
