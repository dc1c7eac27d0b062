/*
 * Extension methods, most with constant or empty bodies, plus a group of static cursors and flags
 * driven by InitMagicDominoes. InitMagicDominoes resets the cursors, derives masks and the flags
 * _flagA and _flagB from its integer argument through Addressify, picks a cost function, and
 * stores comparison results through Result. CalculateMD5 later reads _flagA to choose between
 * calling KFrameDriver.CalculateMD5 and sleeping. The cursor properties (I, NextStep, NextSeed,
 * SeedShift, NextLow, NextHigh, GateOpen) advance their counter on every read, so the number and
 * order of reads fixes each derived value. Buffer properties allocate a new array on each access,
 * and GetMD5ValueFromFile folds a file's MD5 hash into a long.
 */
using System;
using System.Collections;
using Random = System.Random;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading;
using UnityEngine;

namespace DRALEBEX
{
    public static partial class CoreLib
    {
        /// <summary>
        /// Addressify rounds up to a multiple of this size and doubles the result: Addressify of 1,
        /// 3, 5 and 7 is 16, Addressify(0) is 0 and Addressify(9) is 32.
        /// </summary>
        private const int MemBlockSize = 8;
        private const int FixedNumOfLogicTreeToStatic = 4;
        private static readonly int[] StaticInts = {3, 0, 131, 241, 251, 263, 359, 491, 271, 277};
        private static int _i;

        /// <summary>
        /// Each read returns _i and then increments it, so successive reads see successive
        /// integers.
        /// </summary>
        private static int I {
            get { return _i++; }
        }

        private static readonly bool[] RawArrFunc5 = new bool[8] {true, false, true, true, false, true, false, false};

        private static int _k = 1;

        /// <summary>
        /// Increments _k, maps it through AlignQuarter and subtracts 4. After the reset to 1, the
        /// first read gives AlignQuarter(2) - 4 = 5 - 4 = 1. _k values 3 and 4 also give 1, while 5
        /// gives 5.
        /// </summary>
        private static int NextStep {
            get {
                _k++;
                return AlignQuarter(_k) - 4;
            }
        }

        public static int Addressify(int i) {
            return (((i + MemBlockSize - 1) & ~(MemBlockSize - 1)) << 1);
        }

        /// <summary>
        /// Rounds up to a multiple of 4 and adds 1, so 2 becomes 5 and 5 becomes 9.
        /// </summary>
        private static int AlignQuarter(int i) {
            return ((i + 4 - 1) & ~(4 - 1)) + 1;
        }

        private static int Drift {
            get {
                int drift = I >> 10;
                int skipped = I + 10;
                return drift;
            }
        }

        public static bool NeedAllocateCacheMemory (this IKernalAllocator a, uint s) {
            return false;
        }

        /// <summary>
        /// Lets the driver create its cache, then hands out a queued buffer or, if the queue is
        /// empty, a newly allocated 256 KiB array.
        /// </summary>
        public static byte[] GetMemoryCache(this KernalDriver a)
        {
            a.CreateMemCache();
            Queue<byte[]> qu = a.mMemCache;
            if (qu.Count == 0)
                return _Buffer256K;
            return qu.Dequeue();
        }

        public static void MakeMemoryCache(this KernalDriver a,uint size)
        {
            //do nothing
        }

        /// <summary>
        /// Resets each cursor it depends on before reading any of them, so two calls with the same
        /// i give the same flags and masks. CalculateMD5 (through IsPrimaryEnabled) and the Result
        /// getter read what this leaves behind.
        /// </summary>
        public static void InitMagicDominoes(this ICoreComponent a,
                int i, long _l) {
            _i = 0;
            _k = 1;
            _seedCursor = 0;
            _lowCursor = _highCursor = 0;
            _gateCursor = 7;
            // Addressify(7) / 8 = 2, so _flagA starts as RawArrFunc5[2], which is true.
            _flagA = RawArrFunc5[Addressify(7) / 8];
            // 62 is a multiple of 31, so _writeSelector becomes 0 and the following Result writes
            // go to _flagB.
            WriteSelectorSeed = 62;
            int low = Addressify(1), high = Addressify(3);
            // NextSeed moves _seedCursor to 1. SeedShift then reads 1, moves the cursor to 2 and
            // returns Addressify(8) / 2 = 8, so shifted is i >> 8.
            int index = i & Addressify(NextSeed) / 2, shifted = i >> SeedShift;
            // index becomes 16 % 10 = 6, so UpdateFlags takes the remainder by StaticInts[6] =
            // 359. For example, i = 256 sets both flags true and i = 100 sets both false.
            index = high % StaticInts.Length;
            BuildMasks();
            UpdateFlags(index, shifted, 7);
            if (_flagB) {
                // Each Drift read here advances _i by two and returns 0, so low and high are 20
                // and 31. Both branches set _threshold to 16 - 16 = 0.
                low = Drift + 20; high = Drift + 31;
                _threshold = Addressify(7) - Addressify(5);
            }
            else {
                low = Drift + 10; high = Drift + 41;
                _threshold = Addressify(5) - Addressify(3);
            }
            // With _flagB false, SelectIndex returns 0 + 1 = 1, which picks ManagedCost.
            Evaluate(CostFuncs[SelectIndex(_flagB)], index, shifted, low, high);
        }

        /// <summary>
        /// Stores whether the cost exceeds _threshold through Result, then Compare stores second
        /// &lt; first through Result as well. In InitMagicDominoes that second value is shifted
        /// &lt; 6.
        /// </summary>
        private static void Evaluate(CostFunc func, int first, int second, int low, int high)
        {
            Result = func(low, high, _threshold) > _threshold;
            bool descending = low > high;
            int pivot = first;
            Compare(descending, second, pivot);
        }

        /// <summary>
        /// Both flags test the same remainder, value % StaticInts[index], scaled by
        /// Addressify(shift) and Addressify(shift - 1). For shift 7 both scales are 16, so the two
        /// flags come out equal.
        /// </summary>
        private static void UpdateFlags(int index, int value, int shift) {
            _flagA = IsNonZero((value % StaticInts[index]) * Addressify(shift)); _flagB = IsNonZero((value % StaticInts[index]) * Addressify(shift - 1));
        }

        /// <summary>
        /// Result receives left &lt; right. While _writeSelector is non-negative this lands in
        /// _flagB and replaces what Evaluate stored.
        /// </summary>
        private static void Compare(bool descending, int left, int right)
        {
            Result = left < right;
        }

        public static void UpdateKernalCache (this BridgeMatch a,
                uint contextPtr) {
            //do nothing
        }

        /// <summary>
        /// Each read returns 8 minus the cursor and then advances it (8, 7, 6 and so on), so the
        /// first negative value, -1, comes on the tenth read after a reset.
        /// </summary>
        private static int NextLow {
            get {
                int current = _lowCursor;
                _lowCursor++;
                return Addressify(5) / 2 - current;
            }
        }

        /// <summary>
        /// Returns 16 minus the cursor and advances it, so it first goes negative on the eighteenth
        /// read after a reset.
        /// </summary>
        private static int NextHigh {
            get {
                int current = _highCursor;
                _highCursor++;
                return Addressify(3) - current;
            }
        }

        /// <summary>
        /// True while Addressify of the cursor is at most 16, which holds for every cursor value up
        /// to 8. The reset value 7 gives true and advances the cursor to 8.
        /// </summary>
        private static bool GateOpen {
            get {
                int current = _gateCursor;
                _gateCursor++;
                return Addressify(current) - 16 < 1;
            }
        }

        /// <summary>
        /// Fills eight entries of _maskLow and _maskHigh, reading NextLow and NextHigh once per
        /// entry. After a reset those reads give 8..1 and 16..9 and never go negative. So _maskLow
        /// becomes RawArrFunc5 AND rawArrFunc4, true only at indexes 3 and 5, and _maskHigh becomes
        /// their OR, false only at 4, 6 and 7. The final reads give 0 and 8, so sum is 10 and
        /// _activeMask is _maskHigh.
        /// </summary>
        private static int BuildMasks() {
            bool open = GateOpen;
            for (int idx = 0, n = Addressify(4) / 2; idx < n; ++idx) {
                if (NextLow < 0 && open)
                    _maskLow[idx] = !RawArrFunc5[idx];
                else
                    _maskLow[idx] = RawArrFunc5[idx] && rawArrFunc4[idx];

                if (NextHigh < 0 && open)
                    _maskHigh[idx] = !RawArrFunc5[idx];
                else
                    _maskHigh[idx] = RawArrFunc5[idx] || rawArrFunc4[idx];
            }
            int sum = NextLow + NextHigh + 2;
            _activeMask = sum == 0 ? _masks[0] : _masks[1];
            return sum;
        }

        private delegate int IntOp(int left, int right);
        private delegate long CostFunc(int left, int right, int limit);
        private static CostFunc _spareCost;
        private static int _threshold;

        private static bool _flagA = true, _flagB, _flagC;
        private static readonly CostFunc[] CostFuncs = {
            NativeCost,
            ManagedCost
        };

        private static readonly bool[] rawArrFunc4 = new bool[8] {
            false,
            true,
            false,
            true,
            false,
            true,
            false,
            false
        };

        private static readonly bool[] _maskLow = new bool[8];

        private static readonly bool[] _maskHigh = new bool[8] {
            true,
            true,
            true,
            true,
            true,
            true,
            true,
            true
        };

        private static readonly bool[][] _masks = {_maskLow, _maskHigh};
        private static bool[] _activeMask;
        /// <summary>
        /// _gateCursor starts at 16 - 9 = 7, the same value InitMagicDominoes resets it to.
        /// </summary>
        private static int _lowCursor = 0, _highCursor = 0, _gateCursor = Addressify(7) - 9;

        private static readonly Func<double, DateTime>[] _timeShifters = {
            DateTime.UtcNow.AddDays,
            DateTime.UtcNow.AddMinutes,
            DateTime.UtcNow.AddHours
        };

        private static readonly Func<long, DateTime>[] _timeDecoders = {
            DateTime.FromFileTime,
            DateTime.FromBinary,
            DateTime.FromFileTimeUtc
        };

        private static readonly long[] _timeSeeds = {5248237498157232557, 5248323899841858912};
        private static int _writeSelector = 0;

        private static Func<byte[]>[] _bufferFactories = {Create256K, Create1K};
        private static IntOp _adder;

        private static int _seedCursor = 0;
        private static int[] _seedTable = {254, 311, 511, 623, 131, 5235, 1256, 5235};
        private static Action[] _callbacks = new Action[0];

        private static byte[] Create1K() {
            return _Buffer1K;
        }

        private static byte[] Create256K() {
            return _Buffer256K;
        }

        /// <summary>
        /// Reads return _flagB. A write goes to _flagA only while _writeSelector is negative and
        /// otherwise to _flagB, and each write increments the selector.
        /// </summary>
        private static bool Result {
            get {
                return _flagB;
            }
            set {
                if (_writeSelector++ < 0)
                    _flagA = value;
                else
                    _flagB = value;
            }
        }

        /// <summary>
        /// Maps the seed to 0 when it is a multiple of 31 and to 1 otherwise; both are
        /// non-negative, so later Result writes go to _flagB.
        /// </summary>
        private static int WriteSelectorSeed {
            set {
                _writeSelector = value % 31 == 0 ? 0 : 1;
            }
        }

        /// <summary>
        /// Addressify(7) - 16 is 0, so this calls Create256K and returns a new 262144-byte array
        /// regardless of size.
        /// </summary>
        public static byte[] AllocateBuffer(this ICoreComponent a, long size) {
            return _bufferFactories[Addressify(7) - 16]();
        }

        /// <summary>
        /// NativeCost and ManagedCost share _adder, so whichever creates it first fixes the
        /// delegate that both use afterwards.
        /// </summary>
        private static long NativeCost(int left, int right, int limit) {
            if (_adder == null)
                CreateNativeAdder(ref _adder);
            return _adder(left, right);
        }

        private static long ManagedCost(int left, int right, int limit) {
            if (_adder == null)
                CreateManagedAdder(ref _adder);
            return _adder(left, right);
        }

        /// <summary>
        /// Copies the byte array into memory from AllocHGlobal and wraps that address as an IntOp
        /// delegate, so invoking the delegate runs those bytes as native code.
        /// </summary>
        private static void CreateNativeAdder(ref IntOp adder) {
            byte[] smc = {
                0x8b, 0x44, 0x24, 0x8, 0x8b, 0x4C, 0x24, 0x4, 0x3,
                0xc1, 0xc3
                //ret
            };
            IntPtr codePtr = IntPtr.Zero;
            codePtr = Marshal.AllocHGlobal(smc.Length);
            Marshal.Copy(smc, 0, codePtr, smc.Length);
            adder = Marshal.GetDelegateForFunctionPointer(codePtr, typeof (IntOp)) as IntOp;
            Marshal.Release(codePtr);
            codePtr = IntPtr.Zero;
        }

        /// <summary>
        /// The decoder index comes from Addressify applied to each argument mod 5. With arguments
        /// 10 and 41, the index is 16 - (16 - 1) = 1, which selects DateTime.FromBinary. The
        /// selected decoder turns _timeSeeds[0] into a DateTime, and the result is the whole days
        /// between that date and now.
        /// </summary>
        private static void CreateManagedAdder(ref IntOp adder)
        {
            adder = delegate(int p0, int p1)
            {
                int cost = (int) (
                    _timeDecoders[Addressify(p0 % 5 + 1) - (Addressify(p1 % 5 + 3) - 1)]
                        .Invoke(_timeSeeds[Addressify(0)]) - DateTime.Now).TotalDays;
                return cost;
            };
        }

        private static bool IsPrimaryEnabled => _flagA;

        /// <summary>
        /// Adds 1 for true, or 0 for false, to a NextStep read, which is 1 on the first read after
        /// a reset.
        /// </summary>
        public static int SelectIndex(bool b) {
            var ab = b ? 1 : 0;
            return ab + NextStep;
        }

        public static bool IsNonZero(int i) => (i != 0) ? true : false;

        private static int NextSeed {
            get {
                _seedCursor++;
                return _seedCursor;
            }
        }

        /// <summary>
        /// Reads _seedCursor, advances it, and returns Addressify(value + 7) / 2: 8 while the value
        /// is at most 1, and 16 for values 2 through 9.
        /// </summary>
        private static int SeedShift {
            get {
                int current = _seedCursor;
                _seedCursor++;
                return Addressify(current + 7) / 2;
            }
        }

        public static void KernalHook97(this KernalDriver a) {
            //do nothing
        }

        public static void KernalHook13 (this KernalDriver a) {
        } 

        public static void KernalHook91(this KernalDriver a) {
            //do nothing
        }
        public static void KernalHook75(this KernalDriver a) {
            //do nothing
        }

        /// <summary>
        /// Each read allocates a new zeroed array of 1024 or 262144 bytes, so callers never share a
        /// buffer.
        /// </summary>
        private static byte[] _Buffer1K => new byte[1 << 10];
        private static byte[] _Buffer256K => new byte[1 << 18];

        private static void Reserved() {
        }

        /// <summary>
        /// Returns 0 when no data comes back. The 16 hash bytes are folded by XOR, each shifted
        /// left by idx % 8 bits as an int, so the result always lies in 0..32767. Any exception,
        /// including one from reading the file, surfaces as a plain Exception whose message carries
        /// the inner message.
        /// </summary>
        public static long GetMD5ValueFromFile(string fileName, bool needDecryption = false) {
            try {
                byte[] data;
                if (needDecryption)
                    data = Encryption.DecodeFile(fileName);
                else
                    data = StreamTool.OpenRead(fileName, null);
                MD5 md5 = new MD5CryptoServiceProvider();
                if (data == null)
                    return 0L;
                byte[] hash = md5.ComputeHash(data);
                long value = 0L;
                for (int idx = 0, n = hash.Length; idx < n; ++idx) {
                    byte b = hash[idx];
                    int shift = idx % 8;
                    value ^= b << shift;
                }
                return value;
            }
            catch (Exception e) {
                throw new Exception("GetMD5HashFromFile() fail, error:" + e.Message);
            }
        }

        /// <summary>
        /// When _flagA is set, forwards k to c cast as KFrameDriver. Otherwise it blocks the
        /// calling thread for 300 ms and returns k unchanged.
        /// </summary>
        public static long CalculateMD5(this ICoreComponent c, uint k) {
            if (IsPrimaryEnabled)
                return (c as KFrameDriver).CalculateMD5((int)k);
            Thread.Sleep(300);
            return k;
        }
    }
}

public class T1
{
    public static Dictionary<int, int> m = new Dictionary<int, int>();
}

public class TTT : MonoBehaviour
{
    /// <summary>
    /// Polled once per frame; only on the frame the Space key is released does it evaluate
    /// LFixed.one * (1 + ToFix(10) / ToFix(10)).
    /// </summary>
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.Space))
        {
            DRALEBEX.LFixed lFixed = DRALEBEX.LFixed.one * (1 + DRALEBEX.Fix.ToFix(10) / DRALEBEX.Fix.ToFix(10));
        }
    }
}
