/// <summary>
/// CS生成，禁止修改
/// </summary>
/// 
namespace DRALEBEX
{
	/// <summary>
	/// Module name constants, such as the folder segment in Module/SignIn script paths.
	/// </summary>
	public class LuaModuleConst
	{
		public const string TEST = "Test";
		public const string SIGN_IN = "SignIn";
		public const string ACTIVITY = "Activity";
		
	}
}
