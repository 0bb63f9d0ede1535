using Belrilor.Can.Contract;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using JetBrains.Annotations;

namespace Belrilor.Can
{
  [Serializable]
  public partial class CanBitTimingGeneric : ICanBitTimingGeneric
  {
    private uint mBitsPerSecond;
    private readonly bool mIsReadOnly;
    private ushort mTimeSegment1;
    private ushort mTimeSegment2;
    private ushort mSynchronizationJumpWidth;
    private bool mIsCanFdCompatible;
    private string mName;

    /// <summary>
    /// Initializes an instance of <see cref="CanBitTimingGeneric"/>.
    /// </summary>
    /// <param name="bitsPerSecond">CAN-Bus bitrate in bit/s.</param>
    /// <param name="timeSegment1">Time segment 1 in time quanta.</param>
    /// <param name="timeSegment2">Time segment 2 in time quanta.</param>
    /// <param name="synchronizationJumpWidth">Synchronization Jump Width in time quanta.</param>
    /// <param name="isReadOnly">Is this configuration read-only?</param>
    /// <param name="name">The name of this configuration (optional).</param>
    /// <param name="isCanFdCompatible">Can this configuration be used for working in CAN-FD mode as well (optional).</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CanBitTimingGeneric(uint bitsPerSecond, ushort timeSegment1, ushort timeSegment2, ushort synchronizationJumpWidth, bool isReadOnly, bool isCanFdCompatible = true, string name = null)
    {
      // The order matters: TimeSegment2 is set before SynchronizationJumpWidth because the jump
      // width setter rejects values above the current TimeSegment2, which is still zero until
      // then.
      BitsPerSecond = bitsPerSecond;
      TimeSegment1 = timeSegment1;
      TimeSegment2 = timeSegment2;
      SynchronizationJumpWidth = synchronizationJumpWidth;
      Name = name;
      IsCanFdCompatible = isCanFdCompatible;
      // The read-only flag is stored last so the setters above can still run; stored first, a
      // read-only instance would throw in its own constructor.
      this.mIsReadOnly = isReadOnly;
    }

    /// <summary>
    /// This override returns the name given to the bit timing upon construction or through the setter of the <see cref="Name"/> property.
    /// <para>
    /// See also remarks there.
    /// </para>
    /// </summary>
    /// <returns>
    /// If the name is null or empty, the bitrate in kbit/s will be returned.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override string ToString() => Name;

    /// <summary>
    /// This override checks <see cref="BitsPerSecond"/>, <see cref="TimeSegment1"/>, <see cref="TimeSegment2"/>, <see cref="SynchronizationJumpWidth"/>, and <see cref="Name"/> for equality.
    /// <para>
    /// See also remarks there.
    /// </para>
    /// </summary>
    /// <param name="obj">The bit timing to compare this instance with against.</param>
    /// <returns>
    /// Returns a value indicating whether the provided object is equal to this instance.
    /// </returns>
    [SuppressMessage("ReSharper", "*"), MethodImpl(MethodImplOptions.NoInlining)]
    public override bool Equals(object obj)
    {
      ICanBitTimingGeneric target = obj as ICanBitTimingGeneric;
      bool ret = false;
      if (target != null)
      {
        // Name is compared through its getter. An unnamed 500000 bit/s timing therefore equals one
        // explicitly named "500 kbit/s" with the same segments. IsCanFdCompatible and IsReadOnly
        // take no part in equality.
        ret = ((BitsPerSecond == target.BitsPerSecond) && (TimeSegment1 == target.TimeSegment1) && (TimeSegment2 == target.TimeSegment2) && (SynchronizationJumpWidth == target.SynchronizationJumpWidth) && (Name == target.Name));
      }
      return ret;
    }

    /// <summary>
    /// Computes the hash-code based on a call to the identical method of <see cref="string"/> for <see cref="Name"/>.
    /// </summary>
    /// <returns>
    /// The hash-code.
    /// </returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public override int GetHashCode() => this.Name.GetHashCode();

    #region ICanBitTiming Members

    /// <summary>
    /// CAN-Bus bitrate in bit/s.
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Thrown if this property is set and <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.</exception>
    /// <exception cref="System.ArgumentException">Thrown if this property is set and <paramref name="value"/> is set to zero (0).</exception>
    public uint BitsPerSecond
    {
      get => this.mBitsPerSecond;

      set
      {
        // The read-only check comes before value validation, so a read-only instance reports
        // read-only even for an invalid value.
        ParamAssert.NotReadOnly(nameof(BitsPerSecond), IsReadOnly);
        ParamAssert.ParameterValue(nameof(BitsPerSecond), value, val => val != 0, "must not be zero");
        // An event is raised only on a real change, so assigning the same bitrate again is silent.
        if (value != this.mBitsPerSecond)
        {
          this.mBitsPerSecond = value;
          OnPropertyChanged();
        }
      }
    }
    #region IBitTiming Members
    /// <summary>
    /// Is this bit timing read-only?
    /// <para>
    /// This is e.g. true if an attempt is made to change the baud-rate of a production-installed CAN-Bus.
    /// </para>
    /// </summary>
    public bool IsReadOnly => this.mIsReadOnly;

    /// <summary>
    /// Returns the baud-rate calculated from the current parameters.
    /// <para>
    /// This is just a duplicate to <see cref="BitsPerSecond"/>. However, some inheritant types might also have a calculation formula that may differ from the simplier formula applied here.
    /// </para>
    /// </summary>
    public double CalculatedBitsPerSecond => this.BitsPerSecond;
    #endregion

    /// <summary>
    /// Time segment 1 in time-quanta
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Thrown if this property is set and <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.</exception>
    /// <exception cref="System.ArgumentException">Thrown if this property is set and <paramref name="value"/> is set to zero (0).</exception>
    public ushort TimeSegment1
    {
      get => this.mTimeSegment1;

      set
      {
        ParamAssert.NotReadOnly(nameof(TimeSegment1), IsReadOnly);
        ParamAssert.ParameterValue(nameof(TimeSegment1), value, val => val > 0, "must not be zero");
        if (this.mTimeSegment1 != value)
        {
          this.mTimeSegment1 = value;
          OnPropertyChanged();
          // SamplePoint depends on both segments, so listeners are told it changed as well.
          OnPropertyChanged(nameof(SamplePoint));
        }
      }
    }

    /// <summary>
    /// Time segment 2 in time-quanta.
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// <para>
    /// If the new value of time segment 2 is lower than <see cref="ICanBitTiming{IBitTiming}.SynchronizationJumpWidth"/> then the latter is also set, too.
    /// </para>
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Thrown if this property is set and <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.</exception>
    /// <exception cref="System.ArgumentException">Thrown if this property is set and <paramref name="value"/> is set to zero (0).</exception>
    public ushort TimeSegment2
    {
      get => this.mTimeSegment2;

      set
      {
        ParamAssert.NotReadOnly(nameof(TimeSegment2), IsReadOnly);
        ParamAssert.ParameterValue(nameof(TimeSegment2), value, val => val > 0, "must not be zero");
        if (this.mTimeSegment2 != value)
        {
          this.mTimeSegment2 = value;
          OnPropertyChanged();
          OnPropertyChanged(nameof(SamplePoint));
        }
        // During construction the jump width is still zero here, so this is skipped. Afterwards it
        // clamps the jump width down to the new TimeSegment2, for example 4 becomes 2 when
        // TimeSegment2 drops to 2. It runs even when TimeSegment2 did not change, and it raises a
        // change event for the jump width only if clamping actually altered it.
        if (this.SynchronizationJumpWidth > 0)
          this.SynchronizationJumpWidth = Math.Min(this.SynchronizationJumpWidth, this.TimeSegment2);
      }
    }

    /// <summary>
    /// Synchronization Jump Width in time-quanta.
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// </summary>
    /// <exception cref="System.InvalidOperationException">Thrown if this property is set and <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.</exception>
    /// <exception cref="System.ArgumentException">Thrown if this property is set and <paramref name="value"/> is set to zero (0).</exception>
    public ushort SynchronizationJumpWidth
    {
      get => this.mSynchronizationJumpWidth;
      set
      {
        ParamAssert.NotReadOnly(nameof(SynchronizationJumpWidth), IsReadOnly);
        ParamAssert.ParameterValue(nameof(SynchronizationJumpWidth), value, val => val > 0, "must not be zero");
        ParamAssert.ParameterValue(nameof(SynchronizationJumpWidth), value, val => val <= this.TimeSegment2, $"must not be less or equal to {this.TimeSegment2}");
        if (this.mSynchronizationJumpWidth != value)
        {
          this.mSynchronizationJumpWidth = value;
          OnPropertyChanged();
        }
      }
    }

    /// <summary>
    /// Returns the CAN sample point in percent.
    /// </summary>
    public double SamplePoint => (double)TimeSegment1 / (TimeSegment1 + TimeSegment2) * 100.0;

    /// <summary>
    /// Specifies whether this configuration can be used for working in CAN-Bus FD mode as well.
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// </summary>
    public bool IsCanFdCompatible
    {
      get => this.mIsCanFdCompatible;
      set
      {
        ParamAssert.NotReadOnly(nameof(IsCanFdCompatible), IsReadOnly);
        if (this.mIsCanFdCompatible != value)
        {
          this.mIsCanFdCompatible = value;
          OnPropertyChanged();
        }
      }
    }

    /// <summary>
    /// Is this a standard data timing?
    /// </summary>
    public bool IsStandardDataTiming => this.CalculatedBitsPerSecond <= 1e6;

    /// <summary>
    /// Is this a fast data timing?
    /// </summary>
    public bool IsFastDataTiming => this.CalculatedBitsPerSecond >= 1e6;

    /// <summary>
    /// Is this bit-timing low-speed compatible?
    /// </summary>
    public bool IsLowSpeedCompatible => this.CalculatedBitsPerSecond <= 125000.0;
    #endregion

    #region ICanBitTimingGeneric Members
    /// <summary>
    /// If not already provided in the constructor a name can be set through this property.
    /// <para>
    /// Must not be set if property <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.
    /// </para>
    /// <para>
    /// If the name is not set the getter returns the bit timing's CAN-Bus bitrate with the unit <c>kbit/s</c>.
    /// </para>
    /// </summary>
    /// <exception cref="System.InvalidOperationException">If this property is set even though <see cref="ICanBitTiming{IBitTiming}.IsReadOnly"/> returns <c>true</c>.</exception>
    public string Name
    {
      get
      {
        // With no name set, the bitrate is shown in kbit/s. For example, 500000 bit/s gives "500
        // kbit/s" and 83333 gives "83.333 kbit/s".
        if (string.IsNullOrEmpty(this.mName))
          return ($"{this.CalculatedBitsPerSecond / 1000.0} kbit/s");
        return (this.mName);
      }
      set
      {
        ParamAssert.NotReadOnly(nameof(Name), IsReadOnly);
        if (this.mName != value)
        {
          this.mName = value;
          OnPropertyChanged();
        }
      }
    }

    /// <summary>
    /// Event that is raised when a baud-rate property of this object has been changed.
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    [NotifyPropertyChangedInvocator]
    [SuppressMessage("ReSharper", "*"), MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
    {
      // Copying the handler to a local keeps an unsubscribe between the null check and the call
      // from causing a null dereference.
      PropertyChangedEventHandler handler = this.PropertyChanged;
      handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }
    #endregion

    #region ICanBitTimingFactory Members
    /// <summary>
    /// Is called for sorting bit timings.
    /// <para>
    /// Compares <see cref="ICanBitTiming{IBitTiming}.CalculatedBitsPerSecond"/>.
    /// </para>
    /// </summary>
    /// <param name="other">The other bit timing.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public int CompareTo(ICanBitTiming other)
    {
      // Stays -1 for null and for any timing that is not a CanBitTimingGeneric, so such values
      // always sort as if this one came first.
      int ret = -1;
      CanBitTimingGeneric castOther = other as CanBitTimingGeneric;
      if (castOther != null)
      {
        // The result is negative when this bitrate is lower than the other's, so a sort puts
        // lower bitrates first. Example: this 125000 and other 500000 gives -375000.
        ret = (int)(this.CalculatedBitsPerSecond - other.CalculatedBitsPerSecond);
      }
      return (ret);
    }

    /// <summary>
    /// Returns a clone of an editable instance of this class or any inheritant type; a read-only instance is returned as it is.
    /// </summary>
    /// <returns>Returns a clone or this instance.</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public object Clone()
    {
      // A read-only instance cannot be altered, so the same reference is handed out instead of a
      // copy.
      if (!this.IsReadOnly)
        return (new CanBitTimingGeneric(this));
      return (this);
    }
    #endregion

    #region IComparable Members

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator <(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs) => lhs.CompareTo(rhs) < 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator >(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs) => lhs.CompareTo(rhs) > 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator <=(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs) => lhs.CompareTo(rhs) <= 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator >=(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs) => lhs.CompareTo(rhs) >= 0;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator ==(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs)
    {
      bool lhsNull = ReferenceEquals(lhs, null);
      bool rhsNull = ReferenceEquals(rhs, null);

      // These operators compare bitrate only, through CompareTo. Two timings with equal bitrate
      // but different segments or names are == here even though Equals returns false for them.
      if (!lhsNull && !rhsNull)
        return (lhs.CompareTo(rhs) == 0);
      if (lhsNull && rhsNull)
        return (true);
      return (false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool operator !=(CanBitTimingGeneric lhs, CanBitTimingGeneric rhs)
    {
      bool lhsNull = ReferenceEquals(lhs, null);
      bool rhsNull = ReferenceEquals(rhs, null);

      // Two nulls are equal, and one null is unequal to any instance. CompareTo is reached only
      // when both sides are non-null.
      if (lhsNull && rhsNull)
        return (false);
      if (lhsNull || rhsNull)
        return (true);

      int ret = lhs.CompareTo(rhs);
      return (ret != 0);
    }
    #endregion
  }
}
