/// <summary>
/// CS生成，禁止修改
/// </summary>
/// 
namespace DRALEBEX
{
	/// <summary>
	/// View file name constants; PanelSignIn matches the SignIn module's Lua script file name.
	/// </summary>
	public class LuaViewConst
	{
		public const string TEST_LUA_VIEW = "TestLuaView";
		public const string PANEL_SIGN_IN = "PanelSignIn";
		public const string PANEL_ACTIVITY = "PanelActivity";
		
	}
}
