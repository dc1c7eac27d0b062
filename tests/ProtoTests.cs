/*
 * Checks that the client's protobuf serializer and the game's reflectors agree: a LoginRsp written
 * by the serializer comes back whole through PBReflectorZone once its id is registered; after
 * GlobalLogic.SetUpProtobufMsg, PBReflectorMatch maps the game-begin id to its own notice type;
 * and the serializer round-trips a listed MainSvrCmd but throws on an unlisted value.
 */
using System.IO;
using DRALEBEX;
using ProtoBuf;
using Xunit;

namespace Tests
{
	public class ProtoTests
	{
		[Fact]
		public void LoginRspWrittenBySerializerDecodesThroughZoneReflector()
		{
			// The id must be registered before MakeInstance can map it to LoginRsp.
			PBReflectorZone.Regist<proto.LoginRsp>(131073);
			var rsp = new proto.LoginRsp { ret = new proto.Ret { ret = 0 }, world_name = "zone-1" };
			rsp.role_info = new proto.PbRoleInfo { basic_info = new proto.PbRoleBasicInfo { gold = 250, level = 12 } };
			rsp.role_info.activity_info = new proto.PbRoleActivityInfo { red_point = 3 };
			rsp.role_info.activity_info.activity_operation.Add(new proto.PbRoleMission { id = 9, state = 2 });
			var ms = new MemoryStream();
			new client.serializer().Serialize(ms, rsp);
			// Rewinds the stream so the reflector reads from the first byte, not the end.
			ms.Position = 0;

			var back = Assert.IsType<proto.LoginRsp>(PBReflectorZone.MakeInstance(131073, ms));
			Assert.Equal("zone-1", back.world_name);
			Assert.Equal(250, back.role_info.basic_info.gold);
			Assert.Equal(12, back.role_info.basic_info.level);
			Assert.Equal(3u, back.role_info.activity_info.red_point);
			Assert.Equal(9u, back.role_info.activity_info.activity_operation[0].id);
		}

		// The game-begin notice keeps its own id on the match connection; the stat report, which shares it, does not take it over.
		[Fact]
		public void MatchReflectorDecodesTheGameBeginNoticeAsItself()
		{
			GlobalLogic.SetUpProtobufMsg();
			// An empty stream still yields an instance, so only the type is checked.
			Assert.IsType<proto.GameNotifyGameBegin>(PBReflectorMatch.MakeInstance(E_NetMatchCmd.GAME_NOTIFY_GAME_BEGIN, new MemoryStream()));
		}

		[Fact]
		public void SerializerRejectsAnUnlistedMainSvrCmd()
		{
			Assert.Throws<ProtoException>(() => new client.serializer().Serialize(new MemoryStream(), (proto.CMD.MainSvrCmd)131081));
		}

		[Fact]
		public void SerializerReadsBackAListedMainSvrCmd()
		{
			var model = new client.serializer();
			var ms = new MemoryStream();
			model.Serialize(ms, proto.CMD.MainSvrCmd.MAIN_LOGIN_RSP);
			ms.Position = 0;
			Assert.Equal(proto.CMD.MainSvrCmd.MAIN_LOGIN_RSP, model.Deserialize(ms, null, typeof(proto.CMD.MainSvrCmd)));
		}
	}
}
