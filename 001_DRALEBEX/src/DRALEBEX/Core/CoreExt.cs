/*
 * Looks up instance members by names held as ASCII byte arrays, then invokes those methods or sets
 * bool fields on them; it also has small array helpers. Inner holds the delegates that do the
 * lookup and invocation. Clock's static constructor assigns the delegates that Inner leaves unset:
 * _f12, _f13, _f14, _vf7, _vf8 and _vf12. Inner's static constructor reads Clock.sSeed, which runs
 * Clock's static constructor, so using Inner also sets up Clock. Encoder supplies rounding
 * functions for the index arithmetic. The _ class builds the delegate tables with array-returning
 * Select and Range.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;
using System.Reflection;

namespace DRALEBEX.Core
{
    public static partial class CoreExtImpl
    {
        /// <summary>
        /// Bits per byte; Encoder builds sizeByte + 1 = 9 functions from it.
        /// </summary>
        public const int sizeByte = 8;

        #region Bytes
        /// <summary>
        /// Decodes byteSet as ASCII, finds a parameterless instance method of that name (public or
        /// not) on c's runtime type, and invokes it. Nothing happens when no such method exists.
        /// </summary>
        public static void Call(this ICoreComponent c, byte[] byteSet)
        {
            var inner = new Inner();
            Inner._f4(c, byteSet);
        }

        /// <summary>
        /// Reads a long from the method named by keyChain on c and passes it with byteSet to F13.
        /// F12 then fills a buffer two bytes shorter than byteSet. The method on c named by that
        /// buffer's ASCII text is invoked. byteSet needs at least two bytes for the buffer length
        /// to be valid.
        /// </summary>
        public static void CallSafely(this ICoreComponent c, byte[] byteSet,byte[] keyChain)
        {
            var inner = new Inner();
            if (!inner.F13(byteSet, inner.F10(c, keyChain)) )
            {
            }

            byte[] vec = new byte[byteSet.Length - 2];
            inner.F12(byteSet, vec);
            var vec2 = inner.F3(c, vec);
            Call(vec2, c);
        }

        public static void Call(this MethodInfo m, object o)
        {
            m.Invoke(o, null);
        }

        /// <summary>
        /// Unboxes the returned value as exactly T, so an int result read as long throws
        /// InvalidCastException.
        /// </summary>
        public static T T_Call<T>(this MethodInfo m, object o)
        {
            var v = m.Invoke(o, null);
            return (T)v;
        }

        /// <summary>
        /// Single argument slot shared by both one-argument Call overloads; each call overwrites
        /// it.
        /// </summary>
        static object[] _1;
        public static void Call(this MethodInfo m, object o, int i)
        {
            if (null == _1) _1 = new object[1];
            _1[0] = i;
            var v = m.Invoke(o, _1);
        }

        /// <summary>
        /// Boxes a long, so the target method's parameter must accept a long.
        /// </summary>
        public static void Call(this MethodInfo m, object o, long i)
        {
            if (null == _1) _1 = new object[1];
            _1[0] = i;
            var v = m.Invoke(o, _1);
        }
        #endregion

        #region Etds

        /// <summary>
        /// With Inner's ASCII encoding, turns a member name stored as bytes into the lookup string.
        /// </summary>
        public static string S(this System.Text.Encoding e, byte[] data)
        {
            return e.GetString(data);
        }
        public static string S2(this System.Text.Encoding e, byte[] data, int s, int n)
        {
            return e.GetString(data, s, n);
        }
        #endregion

        #region More

        public static Type T(this object o)
        {
            return o.GetType();
        }

        /// <summary>
        /// Uses Inner.sFlag, so static methods are not found. Returns null when nothing matches;
        /// GetMethod throws AmbiguousMatchException when several overloads share the name.
        /// </summary>
        public static MethodInfo M(this object o, string s)
        {
            return o.T().GetMethod(s, Inner.sFlag);
        }

        /// <summary>
        /// Field counterpart of M with the same flags; returns null when no field matches.
        /// </summary>
        public static FieldInfo F(this object o, string s)
        {
            return o.T().GetField(s, Inner.sFlag);
        }

        static Encoder _e;
        static Encoder En
        {
            get
            {
                if (null == _e) _e = new Encoder();
                return _e;
            }
        }

        /// <summary>
        /// Truncates toward zero: 1.9 days gives 1, and -0.5 days gives 0.
        /// </summary>
        public static int D(this TimeSpan t)
        {
            return (int)t.TotalDays;
        }

        public static int M(this TimeSpan t)
        {
            return (int)t.TotalMinutes;
        }

        /// <summary>
        /// Returns the one process-wide value chosen in Clock's static constructor, the same for
        /// every component.
        /// </summary>
        public static int Seed(this ICoreComponent a)
        {
            return Clock.sSeed;
        }

        /// <summary>
        /// a must be a byte[] naming a field; the named field on o is set to true.
        /// </summary>
        public static void SetValue1(this ICoreComponent o, object a)
        {
            Inner._f15(a as byte[], o);
        }

        /// <summary>
        /// Same lookup as SetValue1 but stores false.
        /// </summary>
        public static void SetValue2(this ICoreComponent o, object a)
        {
            Inner._f16(a as byte[], o);
        }

        /// <summary>
        /// _out becomes context when context implements ICoreComponent, otherwise null.
        /// </summary>
        public static void Create(this ICoreComponent a,object context,ref ICoreComponent _out)
        {
            _out = context as ICoreComponent;
        }
        #endregion

        /// <summary>
        /// The instance properties return the same static delegates, so every Inner instance shares
        /// them.
        /// </summary>
        internal class Inner
        {
            internal static readonly byte[] _s = new byte[] { 5, 3, 2, 7, 11, 19, 17, 13 };
            static readonly System.Text.Encoding _e1 = System.Text.Encoding.ASCII;
            internal static readonly Func<byte[], string> _f1 = a => _e1.S(a);
            /// <summary>
            /// Same parameter shape as Buffer.BlockCopy (source, source offset, destination,
            /// destination offset, count); Clock assigns BlockCopy to _f14.
            /// </summary>
            public delegate void F14(byte[] a, int b, byte[] c, int d, int e);

            internal static readonly Func<object, Type> _f2 = CoreExtImpl.T;
            /// <summary>
            /// Decodes the name as ASCII and resolves an instance method on o; yields null when no
            /// method matches.
            /// </summary>
            internal static readonly Func<object, byte[], MethodInfo> _f3 = (o, a) => o.M(_f1(a));
            //动态调用传入的类的传入的方法
            internal static readonly Action<object, byte[]> _f4 = (o, a) =>
                {
                    var method = _f3(o, a);
                    if (null != method) CoreExtImpl.Call(method, o);
                };
            internal static Func<long, int>[] _vf7;
            internal static Func<long, bool>[] _vf8;

            //通过传入类，动态获取类中指定方法字符串名称的返回值
            internal static readonly Func<object, byte[],int> _f9 = (o, a) =>
                {
                    var vec = _f3(o, a);
                    if (null != vec) return CoreExtImpl.T_Call<int>(vec, o);
                    return 0;
                };
            //通过传入类，动态获取类中指定方法字符串名称的返回值
            internal static readonly Func<object, byte[],long> _f10 = (o, a) =>
            {
                var vec = _f3(o, a);
                if (null != vec) return CoreExtImpl.T_Call<long>(vec, o);
                return 0;
            };
            

            /// <summary>
            /// These delegates stay null until Clock's static constructor runs, except _f15 and
            /// _f16, which Inner's own static constructor sets.
            /// </summary>
            internal static Action<byte[], byte[]>[] _vf12;
            internal static Action<byte[], byte[]> _f12;
            internal static Func<byte[], long, bool> _f13;
            internal static F14 _f14;
            internal static Action<byte[], object> _f15;
            internal static Action<byte[], object> _f16;

            internal const BindingFlags sFlag = BindingFlags.Instance
                                            | BindingFlags.NonPublic
                                                | BindingFlags.Public;

            /// <summary>
            /// Clock's static constructor runs no later than the first read of Clock.sSeed, so the
            /// Clock-assigned delegates exist once this finishes.
            /// </summary>
            static Inner()
            {
                if (Clock.sSeed <= 0)
                {
                    var clock = new Clock();
                }
                _f15 = (a, o) => o.F(_e1.S(a)).SetValue(o, true);
                _f16 = (a, o) => o.F(_e1.S(a)).SetValue(o, false);
            }

            //用public类型修饰这个默认构造函数,表示可以再类的外部访问
            public Inner(int a = 0)
            {
            }

            #region Properties
            public Func<byte[], string> F1
            {
                get { return _f1; }
            }

            public Func<object, byte[], MethodInfo> F3
            {
                get { return _f3; }
            }

            public Action<byte[], byte[]> F12
            {
                get { return _f12; }
            }

            public Func<object, byte[], int> F9
            {
                get { return _f9; }
            }

            public Func<object, byte[], long> F10
            {
                get { return _f10; }
            }

            public Func<byte[], long, bool> F13
            {
                get { return _f13; }
            }

            public F14 F
            {
                get { return _f14; }
            }
            #endregion
        }

        /// <summary>
        /// Entry j (0..7) rounds x up to a multiple of 8 and subtracts j; entry 8 rounds up and
        /// doubles. For x = 13 the round-up gives 16, so _v[3] gives 13 and _v[8] gives 32.
        /// </summary>
        internal class Encoder
        {
            internal static readonly Func<int, int>[] _v;
            static Encoder()
            {
                Func<int, int> aEr = _i => ((_i + 8 - 1) & ~(8 - 1)) << 1;
                Func<int, int, int> _2 = (_i, _j) => ((_i + 8 - 1) & ~(8 - 1)) - _j;

                _v = @_.Select(@_.Range(sizeByte + 1), (i => new Func<int, int>(x => _2(x, i))));
                _v[8] = aEr;
            }

            //用public类型修饰这个默认构造函数,表示可以再类的外部访问
            public Encoder()
            {
            }

            #region Properties
            public Func<int, int>[] All { get { return _v; } }

            /// <summary>
            /// An out-of-range index falls back to the last entry, so en[-1] and en[20] both return
            /// the doubling function.
            /// </summary>
            public Func<int, int> this[int idx]
            {
                get
                {
                    if (idx < 0 || idx >= _v.Length) return _v[_v.Length - 1];
                    return _v[idx];
                }
            }
            #endregion
        }

        internal class SeedChecker
        {
            //用public类型修饰这个默认构造函数,表示可以再类的外部访问
            public SeedChecker()
            {
            }
        }

        public partial class Clock
        {
            internal static int sSeed;
            internal static Random sR;
            static Inner.F14 yd;

            public Func<long, bool>[] mVec;
            /// <summary>
            /// sSeed falls in 1..65534 because Next's upper bound is exclusive. Each replaced slot
            /// index is always 4: for _vf7, r % 8 / 2 + 3 is 3..6, which rounds up to 8, doubles to
            /// 16, and 16 / 4 = 4. The _vf8 index (2..5 before rounding) also ends at 4.
            /// </summary>
            static Clock()
            {
                var en = new Encoder();
                if (null == sR) sR = new Random();
                var r = sR;
                sSeed = r.Next(1, 65535);
                Inner._f14 = (Inner.F14)Buffer.BlockCopy;
                Inner._vf7 = @_.Select(@_.Range(8), (i => new Func<long, int>(l => (int)(i + l))));
                Inner._vf7[en[8].Invoke(r.Next(0, 65535) % 8 / 2 + 3) / 4] = l => (DateTime.FromBinary(l) - DateTime.Now).D();
                Inner._vf8 = @_.Select(@_.Range(8), (i => new Func<long, bool>(l => l / 2147483647L > 8L)));
                // This slot is true only when the date in l is at least one whole day after now.
                Inner._vf8[en[8].Invoke(r.Next(0, 65535) % 8 / 2 + 2) / 4] = l => (DateTime.FromBinary(l) - DateTime.Now).D() > 0;
                Inner._vf12 = @_.Select(@_.Range(4), (i =>
                                                      {
                                                          var step = new ce();
                                                          step.i = i;
                                                          return new Action<byte[], byte[]>(step.yo);
                                                      }));

                // Selects one of the four _vf12 actions by the first byte of a, e.g. a[0] = 6
                // picks entry 2.
                Inner._f12 = ((a, b) => Inner._vf12[a[0] % Inner._vf12.Length](a, b));
                Inner._f13 = (a, b) =>
                                 {
                                     while (b % a[Encoder._v[0].Invoke(sR.Next(0x01, 7)) - 7] != 0x0L) ;
                                     return true;
                                 };
            }

            /// <summary>
            /// mVec shares the static _vf8 array rather than copying it, so every Clock sees the
            /// same entries.
            /// </summary>
            public Clock(int a = 0)
            {
                mVec = Inner._vf8;
            }

            #region Properties
            public int Seed
            {
                get { return sSeed; }
            }

            /// <summary>
            /// len is always 1..7, so Encoder._v[0](len) is 8 and every check uses mVec[4], the
            /// date test. The method returns true with seed set to the last len drawn, once that
            /// test passes and L is divisible by its own low byte.
            /// </summary>
            public bool Ready(long L,out int seed)
            {
                var res = false;
                int len = sR.Next(1, Byte.MaxValue) % 7 + 1;
                while(!mVec[Encoder._v[0](len) / 2](L) ||0x0L != L % (byte)L)
                    len = sR.Next(1, Byte.MaxValue) % 7 + 1;
                res = true;
                seed = len;
                return res;
            }
            #endregion

            private sealed partial class ce
            {
                /// <summary>
                /// Set to 0..3 when _vf12 is built.
                /// </summary>
                internal int i;
            }
        }
    }

    public static class _
    {
        /// <summary>
        /// The result is sized by source.Count and filled in order; an empty source gives an empty
        /// array.
        /// </summary>
        public static TR[] Select<TS, TR>(this IList<TS> source,Func<TS, TR> selector)
        {
            var len = source.Count;
            TR[] ts = new TR[len];
            for (int i = 0, count = source.Count; i < count; ++i)
            {
                var o = source[i];
                ts[i] = selector(o);
            }
            return ts;
        }

        /// <summary>
        /// Matches are kept in source order in a new list.
        /// </summary>
        public static List<T> Where<T>(this IList<T> v,Func<T, bool> selector)
        {
            var vs = new List<T>();
            for (int i = 0, count = v.Count; i < count; ++i)
            {
                var o = v[i];
                if (selector(o)) vs.Add(o);
            }
            return vs;
        }

        /// <summary>
        /// Returns 0..n-1; n = 0 gives an empty array, and a negative n throws OverflowException at
        /// allocation.
        /// </summary>
        public static int[] Range(this int n)
        {
            int[] v = new int[n];
            for (int i = 0; i < n; ++i)
                v[i] = i;
            return v;
        }
    }
}
