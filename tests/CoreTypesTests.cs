using DRALEBEX;
using Xunit;

namespace Tests
{
	public class CoreTypesTests
	{
		[Fact]
		public void RandomRangeFloatDoesFixedPointArithmetic()
		{
			// The seed's upper half gives 8192 of 16384, a factor of one half: 2 + (6 - 2) * 0.5.
			var random = new XRandom(0x20000000);
			LFixed v = random.RangeFloat(Fix.ToFix(2), Fix.ToFix(6.0));
			// Fixed point with 14 fraction bits: 4 is held as 4 << 14 = 65536.
			Assert.Equal(4L << 14, v.L);
			Assert.Equal(4, (int)v);
			Assert.Equal(4.0, (double)v);
			// 1.72 doubled in fixed point must still read back as exactly 3.44f.
			Assert.Equal(3.44f, Fix.RoundFix2(Fix.ToFix(1.72) * 2));
		}

		[Fact]
		public void RotTurnsForwardToTheHeadingTrReads()
		{
			// The heading 135 and the vector made from it must agree both ways: as whole degrees
			// through Tr and as fixed point through Rot.
			Vec3 dir = new Rot(135) * Vec3.forward;
			Assert.Equal(135, Tr.Angle(dir.x, dir.z));
			Assert.Equal(Fix.ToFix(135), new Rot(dir.x, dir.z).Angle);
			Assert.True(MathX.Abs(dir.fastMagnitude - LFixed.one) < LFixed._01);
			// A full turn back reads the table as no turn.
			Assert.Equal(Tr.Sin(0).L, Tr.Sin(-360).L);
			Assert.Equal(Tr.Cos(0).L, Tr.Cos(-720).L);
		}

		[Fact]
		public void RemovedEntryLeavesAGapUntilFlush()
		{
			var map = new XDictionaryFragmentList<int, string>();
			map.Add(1, "a");
			map.Add(2, "b");
			map.Add(3, "c");
			map.Remove(2);
			XFragmentList<KeyValue<int, string>> list = map.GetList();
			Assert.Equal(3, list.Count);
			Assert.Null(list[1]);
			Assert.Equal(1, list.DeleteCount);
			map.Flush();
			Assert.Equal(2, list.Count);
			Assert.Equal("c", list[1].value);
			Assert.Equal(0, list.DeleteCount);
		}
	}
}
