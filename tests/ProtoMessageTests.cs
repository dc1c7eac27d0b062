using System.IO;
using ProtoBuf;
using Xunit;

namespace Tests
{
	public class ProtoMessageTests
	{
		[Fact]
		public void MessageWrittenAndReadBackKeepsItsFields()
		{
			var req = new proto.GMAddMysteryBoxGroupReq { id = 7, group_id = 3, special_item_price = -1, start_time_dt = 4000000000u };
			var ms = new MemoryStream();
			Serializer.Serialize(ms, req);
			ms.Position = 0;
			var back = Serializer.Deserialize<proto.GMAddMysteryBoxGroupReq>(ms);
			Assert.Equal(7, back.id);
			Assert.Equal(3, back.group_id);
			Assert.Equal(-1, back.special_item_price);
			Assert.Equal(4000000000u, back.start_time_dt);
		}
	}
}
