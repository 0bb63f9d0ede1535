/*
 * Represents CAN bus timing as two packed register bytes and decodes their bit fields into
 * prescaler, time segments, jump width and sampling mode. The derived Bittime, in clock cycles per
 * bit, feeds CalculateBitrate, IsLowSpeed and the ordering operators, while Equals compares the
 * raw bytes instead. A static constructor builds ten named presets. The CiaBitrates and
 * PredefinedBitrates properties gather these on first access into cached read-only lists, ordered
 * from slowest to fastest.
 */
using System;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;

namespace Belrilor.Can {
    [Serializable]
    public struct CanBitrate : IComparable<CanBitrate>, Belrilor.Can.Contract.ICanBitrate {
        /// <summary>
        /// Bits 7-6 hold jump width minus one; bits 5-0 hold half the prescaler minus one.
        /// </summary>
        private byte mBtr0;
        /// <summary>
        /// Bits 3-0 hold segment 1 minus one, bits 6-4 hold segment 2 minus one, and bit 7 holds
        /// the sampling mode.
        /// </summary>
        private byte mBtr1;
        /// <summary>
        /// Stays null until Name is read or set; the getter then fills it with a hex form of the
        /// bytes.
        /// </summary>
        private string mName;
        [NonSerialized]
        private static ReadOnlyCollection<CanBitrate> mCiaBitRates;
        [NonSerialized]
        private static ReadOnlyCollection<CanBitrate> mPredefBitRates;
        /// <summary>
        /// Both bytes are zero and there is no name, so it decodes to prescaler 2 and segments 1
        /// and 1, giving a Bittime of 6 and the Name 00:00.
        /// </summary>
        public static readonly CanBitrate Empty;
        public static readonly CanBitrate Can5KBit;
        public static readonly CanBitrate Cia10KBit;
        public static readonly CanBitrate Cia20KBit;
        public static readonly CanBitrate Cia50KBit;
        public static readonly CanBitrate Can100KBit;
        public static readonly CanBitrate Cia125KBit;
        public static readonly CanBitrate Cia250KBit;
        public static readonly CanBitrate Cia500KBit;
        public static readonly CanBitrate Cia800KBit;
        public static readonly CanBitrate Cia1000KBit;

        public byte Btr0 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mBtr0; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr0 = value;
            }
        }
        public byte Btr1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mBtr1; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr1 = value;
            }
        }
        /// <summary>
        /// Places Btr1 in the high byte; the cast to short makes any Btr1 of 128 or more negative,
        /// e.g. bytes 0x00 and 0x80 give -32768.
        /// </summary>
        public short AsInt16 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (short)(this.mBtr1 << 8 | this.mBtr0); }
        }
        /// <summary>
        /// Clock cycles per bit: the prescaler times both segments plus one sync cycle. For
        /// Cia500KBit (0, 28) this is 2 * (13 + 2 + 1) = 32. The decoded minimums keep it at 6 or
        /// more, so it is never zero.
        /// </summary>
        public int Bittime {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.BaudRatePrescaler * (this.TimeSegment1 + this.TimeSegment2 + 1); }
        }
        /// <summary>
        /// Decodes to 1..4. The setter clears bits 7-6 and stores the value minus one masked to two
        /// bits, so out-of-range input wraps: 0 reads back as 4 and 5 reads back as 1.
        /// </summary>
        public byte SynchronizationJumpWidth {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (byte)(((this.mBtr0 & 192) >> 6) + 1); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr0 =
                  (byte)(this.mBtr0 & -193 | value - 1 << 6 &
                                 192);
            }
        }
        /// <summary>
        /// Always even, from 2 to 128. The setter halves the value first, so an odd 5 stores 1 and
        /// reads back as 4. An input of 0 or 1 becomes -1 masked to 63, which reads back as 128.
        /// </summary>
        public byte BaudRatePrescaler {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (byte)(2 * ((this.mBtr0 & 63) + 1)); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr0 =
                  (byte)(this.mBtr0 & -64 | value / 2 - 1 & 63);
            }
        }
        /// <summary>
        /// Decodes to 1..16 from the low nibble; the setter keeps the other bits and wraps values
        /// outside that range modulo 16, e.g. 17 reads back as 1.
        /// </summary>
        public byte TimeSegment1 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (byte)((this.mBtr1 & 15) + 1); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr1 =
                  (byte)(this.mBtr1 & -16 | value - 1 & 15);
            }
        }
        /// <summary>
        /// Decodes to 1..8 from bits 6-4; -113 clears exactly those bits before the new value minus
        /// one is shifted in.
        /// </summary>
        public byte TimeSegment2 {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (byte)(((this.mBtr1 & 112) >> 4) + 1); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr1 =
                  (byte)(this.mBtr1 & -113 | value - 1 << 4 &
                                 112);
            }
        }
        /// <summary>
        /// Bit 7 of Btr1 is cast to the enum, so only the values 0 and 1 are reachable; the setter
        /// keeps only the low bit of the enum value.
        /// </summary>
        public Belrilor.Can.Contract.BusSampling Sampling {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return (Belrilor.Can.Contract.BusSampling)((this.mBtr1 & 128) >> 7); }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mBtr1 =
                  (byte)(this.mBtr1 & -129 | (int)value << 7 &
                                 128);
            }
        }
        public string Name {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Lazily fills the name with both bytes in hex, e.g. bytes 0 and 28 give 00:1C;
                // because this is a struct, the cache lives only in the copy the getter ran on.
                if (this.mName == null)
                    this.mName = string.Format("{0:X2}:{1:X2}", this.mBtr0, this.mBtr1);
                return this.mName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set {
                this.mName = value;
            }
        }

        public static ReadOnlyCollection<CanBitrate> CiaBitrates {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Built on first read and then cached; holds eight presets, leaving out Can5KBit
                // and Can100KBit.
                if (CanBitrate.mCiaBitRates == null)
                    CanBitrate.mCiaBitRates =
                      new ReadOnlyCollection<CanBitrate>(new CanBitrate[8] {
                                                           Belrilor.Can.CanBitrate.Cia10KBit,
                                                           Belrilor.Can.CanBitrate.Cia20KBit,
                                                           Belrilor.Can.CanBitrate.Cia50KBit,
                                                           Belrilor.Can.CanBitrate.Cia125KBit,
                                                           Belrilor.Can.CanBitrate.Cia250KBit,
                                                           Belrilor.Can.CanBitrate.Cia500KBit,
                                                           Belrilor.Can.CanBitrate.Cia800KBit,
                                                           Belrilor.Can.CanBitrate.Cia1000KBit
                                                       });
                return CanBitrate.mCiaBitRates;
            }
        }
        public static ReadOnlyCollection<CanBitrate> PredefinedBitrates {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Follows the same lazy pattern with all ten presets. The static constructor has
                // filled every preset before either list can be built.
                if (CanBitrate.mPredefBitRates == null)
                    CanBitrate.mPredefBitRates =
                      new ReadOnlyCollection<CanBitrate>(new CanBitrate[10] {
                                                           Belrilor.Can.CanBitrate.Can5KBit,
                                                           Belrilor.Can.CanBitrate.Cia10KBit,
                                                           Belrilor.Can.CanBitrate.Cia20KBit,
                                                           Belrilor.Can.CanBitrate.Cia50KBit,
                                                           Belrilor.Can.CanBitrate.Can100KBit,
                                                           Belrilor.Can.CanBitrate.Cia125KBit,
                                                           Belrilor.Can.CanBitrate.Cia250KBit,
                                                           Belrilor.Can.CanBitrate.Cia500KBit,
                                                           Belrilor.Can.CanBitrate.Cia800KBit,
                                                           Belrilor.Can.CanBitrate.Cia1000KBit
                                                       });
                return CanBitrate.mPredefBitRates;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanBitrate(byte btr0, byte btr1) {
            this.mBtr0 = btr0;
            this.mBtr1 = btr1;
            this.mName = null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanBitrate(byte btr0, byte btr1, string name) {
            this.mBtr0 = btr0;
            this.mBtr1 = btr1;
            this.mName = name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double CalculateBitrate(int clockFrequency) {
            // Divides the clock by cycles per bit, e.g. 16000000 / 32 = 500000 for Cia500KBit.
            return (double)clockFrequency / (double)this.Bittime;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsLowSpeed(int clockFrequency) {
            // The bound is inclusive. Cia125KBit has a Bittime of 8 * 16 = 128, and a clock of
            // 16000000 gives exactly 125000, which counts as low speed.
            return this.CalculateBitrate(clockFrequency) <= 125000.0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return this.Name;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(object obj) {
            // Compares the packed bytes only, so the name is ignored. Two values with different
            // bytes but the same Bittime are unequal here, though == calls them equal.
            if (!(obj is CanBitrate))
                return false;
            else
                return this.AsInt16 == ((CanBitrate)obj).AsInt16;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode() {
            return base.GetHashCode();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(CanBitrate other) {
            // Positive when other has the longer bit time, so a slower bitrate compares as smaller
            // and an ascending sort lists the slowest first. The subtraction cannot overflow,
            // since Bittime is at most 128 * 25 = 3200.
            return other.Bittime - this.Bittime;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <(CanBitrate lhs, CanBitrate rhs) {
            return lhs.CompareTo(rhs) < 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >(CanBitrate lhs, CanBitrate rhs) {
            return lhs.CompareTo(rhs) > 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator <=(CanBitrate lhs, CanBitrate rhs) {
            return lhs.CompareTo(rhs) <= 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator >=(CanBitrate lhs, CanBitrate rhs) {
            return lhs.CompareTo(rhs) >= 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator ==(CanBitrate lhs, CanBitrate rhs) {
            // Equality by Bittime alone, unlike Equals: jump width, sampling, and how the cycles
            // split between prescaler and segments are all ignored.
            return lhs.CompareTo(rhs) == 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool operator !=(CanBitrate lhs, CanBitrate rhs) {
            return lhs.CompareTo(rhs) != 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static CanBitrate() {
            CanBitrate.Empty = default(CanBitrate);
            // Bytes 63 and 127 give the largest possible bit time, 128 * (16 + 8 + 1) = 3200
            // cycles.
            CanBitrate.Can5KBit = new CanBitrate((byte)63, (byte)127, "5 kbit/s");
            CanBitrate.Cia10KBit = new CanBitrate((byte)49, (byte)28, "10 kbit/s");
            CanBitrate.Cia20KBit = new CanBitrate((byte)24, (byte)28, "20 kbit/s");
            CanBitrate.Cia50KBit = new CanBitrate((byte)9, (byte)28, "50 kbit/s");
            CanBitrate.Can100KBit = new CanBitrate((byte)4, (byte)28, "100 kbit/s");
            CanBitrate.Cia125KBit = new CanBitrate((byte)3, (byte)28, "125 kbit/s");
            CanBitrate.Cia250KBit = new CanBitrate((byte)1, (byte)28, "250 kbit/s");
            CanBitrate.Cia500KBit = new CanBitrate((byte)0, (byte)28, "500 kbit/s");
            // Shares prescaler 2 with the next preset but uses shorter segments. Here 22 gives 7 +
            // 2 + 1 = 10 cycles, times 2 = 20; the next preset's 20 gives 5 + 2 + 1, times 2 = 16.
            CanBitrate.Cia800KBit = new CanBitrate((byte)0, (byte)22, "800 kbit/s");
            CanBitrate.Cia1000KBit = new CanBitrate((byte)0, (byte)20, "1000 kbit/s");
            // Left null so the list properties build their collections on first access.
            CanBitrate.mCiaBitRates = null;
            CanBitrate.mPredefBitRates = null;
        }
    }
}
