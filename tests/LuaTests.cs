// Lua activities: the shipped scripts, unpacked from the shipped packs as the client unpacks them, run in the client's
// LuaEntrance; an activity notify that arrives from the server reaches them and they refresh the activity red dot.
using System;
using System.IO;
using DRALEBEX;
using ProtoBuf;
using Xunit;

// The engine stand-in, the game's singletons and its static tables are one per process: one test of them at a time.
[Collection("Tables")]
public class LuaTests : IDisposable
{
	readonly string mUnpacked = Path.Combine(Path.GetTempPath(), "lua-test-" + Guid.NewGuid().ToString("N"));

	public void Dispose()
	{
		LuaEntrance.Dispose();
		Directory.Delete(mUnpacked, true);
		Directory.Delete(DirTool.PersistantPath + "/Lua", true);
	}

	[Fact]
	public void ActivityNotifyReachesTheScripts()
	{
		GlobalLogic.SetUpProtobufMsg();
		Directory.CreateDirectory(mUnpacked);
		for (int i = 1; File.Exists(DirTool.StreamingPath + "/" + i + ".bytes"); i++)
			MergeLogic.Record.Unpack(File.ReadAllBytes(DirTool.StreamingPath + "/" + i + ".bytes"), mUnpacked);
		LuaEntrance.Init();
		bool refreshed = false;
		MsgPipe.MsgPipeHandler onRefresh = delegate (MsgPipe sender, string type, object data) { refreshed = true; };
		LuaMsgPipe.m_MsgPipe.Regist("REFRESH_ACTIVITY_POINT", onRefresh);

		proto_lua.OperationActivityNotify activities = new proto_lua.OperationActivityNotify();
		proto_lua.OperationActivityNotify.Mission mission = new proto_lua.OperationActivityNotify.Mission();
		mission.id = 7;
		mission.progress = 300;
		activities.activity_operation.Add(mission);
		MemoryStream body = new MemoryStream();
		Serializer.Serialize(body, activities);
		proto_lua.LuaNotify notify = new proto_lua.LuaNotify();
		notify.lua_cmd = 16648;
		notify.data = body.ToArray();
		MemoryStream message = new MemoryStream();
		Serializer.Serialize(message, notify);
		BridgeZone.Instance.Invoke(12301, new StreamTool(message.ToArray()));
		LuaMsgPipe.m_MsgPipe.Remove("REFRESH_ACTIVITY_POINT", onRefresh);

		Assert.True(refreshed);
		object[] got = LuaEntrance.GetLuaScriptMgr().DoString("local m = ActivityCache.list.missions[1] return m.id, m.progress");
		Assert.Equal(new object[] { 7.0, 300.0 }, got);
	}
}
