-- The Lua entrance: LuaEntrance runs it once and takes Fn_SendToLua, Fn_Update and Fn_LateUpdate from it.

-- Lua sub-commands (proto CMD_LUA.EnumLuaCmd)
OPERATION_ACTIVITY_NOTIFY = 16648
LUA_GET_OPERATION_ACTIVITY_CONF_LIST_REQ = 16650
OPERATION_ACTIVITY_EX_NOTIFY = 16656
LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ = 16657

LuaResLoader.ImportLuaScript("Module/Activity/ActivityCache")

-- Sends one Lua sub-command with its encoded body through LuaEntrance.SendPBMsg.
function SendToServer(cmd, body)
	LuaPbCache.mCurReqCMD = cmd
	LuaPbCache.mMsgSend = body
	LuaEntrance.SendPBMsg()
end

local handlers = {}

handlers["LOAD_ACTIVITY_CFG"] = function(data)
	SendToServer(LUA_GET_OPERATION_ACTIVITY_CONF_LIST_REQ, "")
end

handlers["LOAD_ACTIVITY_EX_CFG"] = function(data)
	SendToServer(LUA_GET_OPERATION_ACTIVITY_EX_CONF_LIST_REQ, "")
end

-- A message from the server: its sub-command and body wait in LuaPbCache.
handlers["LUA_NET_MSG_CMD"] = function(data)
	local cmd = LuaPbCache.mCurRspCMD
	if cmd == OPERATION_ACTIVITY_NOTIFY then
		ActivityCache.SetActivities(ActivityCache.list, LuaPbCache.mMsgReceived)
	elseif cmd == OPERATION_ACTIVITY_EX_NOTIFY then
		ActivityCache.SetActivities(ActivityCache.exList, LuaPbCache.mMsgReceived)
	else
		return
	end
	LuaMsgPipe.SendToCSharp("REFRESH_ACTIVITY_POINT", nil)
	if PanelActivity_Refresh ~= nil then
		PanelActivity_Refresh()
	end
end

-- The main view's sign-in step: no sign-in to show, so the next step runs.
handlers["OPEN_MAIN_VIEW"] = function(data)
	LuaMsgPipe.SendToCSharp("ExcuteNextStep", nil)
end

handlers["UPDATE_PLAYER_INFO"] = function(data)
	LuaMsgPipe.SendToCSharp("REFRESH_ACTIVITY_POINT", nil)
end

function Fn_SendToLua(type, data)
	local fn = handlers[type]
	if fn ~= nil then
		fn(data)
	end
end

function Fn_Update(t)
end

function Fn_LateUpdate(t)
end
