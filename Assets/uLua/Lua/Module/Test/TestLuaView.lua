-- The Lua test view: the main view's LuaTest button opens it (LuaEntrance.OpenPanel("Test", "TestLuaView", layer)),
-- and ZmLuaTest001 runs this file on a bare Lua state.

function TestLuaView_InitView(go)
	print("TestLuaView_InitView " .. go.name)
end
