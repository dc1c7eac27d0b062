using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ProtoBuf;
using Xunit;

namespace Tests
{
	public class ProtoMessageTests
	{
		[Fact]
		public void MessageWrittenAndReadBackKeepsItsFields()
		{
			// 4000000000 does not fit an int and -1 is negative; both must come back unchanged.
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

		// Every message that the client's serializer lists, each field set, is written by it and read back equal.
		[Fact]
		public void EveryListedMessageWrittenBySerializerIsReadBackEqual()
		{
			var model = new client.serializer();
			var failed = new List<string>();
			foreach (Type type in typeof(proto.LoginRsp).Assembly.GetTypes().Where(t => typeof(IExtensible).IsAssignableFrom(t) && !t.IsAbstract && model.IsDefined(t)))
			{
				try
				{
					object msg = Activator.CreateInstance(type);
					Fill(msg, 0);
					var ms = new MemoryStream();
					model.Serialize(ms, msg);
					byte[] first = ms.ToArray();
					ms.Position = 0;
					object back = model.Deserialize(ms, null, type);
					var again = new MemoryStream();
					model.Serialize(again, back);
					// The check compares bytes after a second write rather than field by field, so
					// a member lost on reading shows up as a different buffer.
					if (!first.SequenceEqual(again.ToArray()))
						failed.Add(type.FullName + ": read back differs");
				}
				catch (Exception e)
				{
					// Failures are collected, not thrown, so one run lists every broken message.
					failed.Add(type.FullName + ": " + e.GetType().Name + " " + e.Message);
				}
			}
			Assert.True(failed.Count == 0, string.Join("\n", failed));
		}

		// Sets each scalar, string and enum member to a value other than its default, and one element in each list.
		static void Fill(object msg, int depth)
		{
			foreach (var p in msg.GetType().GetProperties().Where(p => p.GetIndexParameters().Length == 0 && Attribute.IsDefined(p, typeof(ProtoMemberAttribute))))
			{
				Type t = p.PropertyType;
				// A List<T> member gets one element of T. The list is read from the message and
				// added to, so a null list ends up in the catch as a failure.
				Type item = t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
				object v = Sample(item ?? t, depth);
				if (v == null)
					continue;
				if (item != null)
					((System.Collections.IList)p.GetValue(msg)).Add(v);
				else if (p.CanWrite)
					p.SetValue(msg, v);
			}
		}

		static object Sample(Type t, int depth)
		{
			if (t == typeof(string)) return "s";
			if (t == typeof(bool)) return true;
			if (t == typeof(byte[])) return new byte[] { 1, 2 };
			// GetValue(1) is the second value in numeric order. An enum with fewer than two values
			// leaves the member unset.
			if (t.IsEnum) { Array values = Enum.GetValues(t); return values.Length > 1 ? values.GetValue(1) : null; }
			// The number 3 is converted to the member's own type, so every numeric width gets a
			// non-zero value.
			if (t.IsPrimitive) return Convert.ChangeType(3, t);
			// Nested messages are filled only down to depth 3, which stops message types that
			// contain themselves from recursing forever.
			if (typeof(IExtensible).IsAssignableFrom(t) && depth < 3)
			{
				object m = Activator.CreateInstance(t);
				Fill(m, depth + 1);
				return m;
			}
			return null;
		}
	}
}
