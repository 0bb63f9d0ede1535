/*
 * Holds the raw register-level settings of one CAN bit timing for a given controller: prescaler,
 * the two time segments, synchronization jump width, sampling mode and transceiver delay
 * compensation offset. Every value is checked against either the standard or the fast capability
 * ranges, chosen once at construction by the fast-data flag. Setters check read-only, validate,
 * store, then raise PropertyChanged for the value and for the derived values it affects. A change
 * to prescaler or segment 1 recomputes the compensation offset on fast timings, and a change to
 * segment 2 re-clamps the jump width. Bit rate, sample point and time quantum are computed on each
 * read. Equals compares every setting plus the name, while CompareTo and the comparison operators,
 * == and != included, look only at bit rate.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;

namespace Belrilor.Can
{
	[Serializable]
	public class CanBitTimingRaw : ICanBitTimingRaw, ICanBitTiming, INotifyPropertyChanged, IComparable<ICanBitTiming>, ICloneable
	{
		#region Fields

		/// <summary>
		/// Range source for every Assert method below; it is set in the protected constructor, so
		/// each public constructor validates only after it is available.
		/// </summary>
		private readonly ICanBitTimingRawCapabilities mTimingCapabilities;
		private readonly ICanControllerProperties mControllerProperties;
		private uint mPrescaler;
		private ushort mTransceiverDelayCompensationOffset;
		private BusSampling mSampling;
		private readonly bool mIsReadOnly;
		private ushort mTimeSegment1;
		private ushort mTimeSegment2;
		private ushort mSynchronizationJumpWidth;
		/// <summary>
		/// Not checked by any Assert method and not part of Equals or GetHashCode.
		/// </summary>
		private bool mIsCanFdCompatible;
		private readonly bool mIsFastDataTiming;
		/// <summary>
		/// Null or empty means the Name getter derives a name from the bit rate.
		/// </summary>
		private string mName;

		#endregion

		#region Ctors

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected CanBitTimingRaw(ICanControllerProperties controllerProperties, bool isFastDataTiming)
		{
			ParamAssert.ParameterNotNull("controllerProperties", controllerProperties);
			mControllerProperties = controllerProperties;
			mIsFastDataTiming = isFastDataTiming;
			// Goes through the setter, which checks read-only; mIsReadOnly is still false here
			// because the public constructors assign it last.
			IsCanFdCompatible = true;

			if (isFastDataTiming)
			{
				// Fast timings need fast capabilities, both for the range source below and for
				// RecalculateTdo.
				ParamAssert.ParameterNotNull("FastTimingCapabilities", controllerProperties.FastTimingCapabilities);
			}

			mTimingCapabilities = isFastDataTiming ? ControllerProperties.FastTimingCapabilities : ControllerProperties.StandardTimingCapabilities;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CanBitTimingRaw(ICanControllerProperties controllerProperties, bool isFastDataTiming, bool isReadOnly, string name = null) : this(controllerProperties, isFastDataTiming)
		{
			// Default values come from converting the predefined 1000 kbit/s generic timing for
			// this controller; a null result throws instead of leaving the settings at zero.
			CanBitTimingGenericConverter converter = new CanBitTimingGenericConverter();
			ICanBitTimingRaw defaultTiming = converter.ConvertToRaw(PredefinedCanBitTimings.Instance.Cia1000KBit as ICanBitTimingGeneric, controllerProperties, isFastDataTiming);

			if (defaultTiming == null)
			{
				throw new NullReferenceException("Failed to initialize raw bit timing with 1000kbit/s.");
			}

			// The converted values are checked like caller input, so a controller whose ranges
			// cannot hold them fails here.
			AssertPrescalerValue(defaultTiming.Prescaler);
			AssertTimeSegment1Value(defaultTiming.TimeSegment1);
			AssertTimeSegment2Value(defaultTiming.TimeSegment2);
			AssertSynchonizationJumpWidthValue(defaultTiming.SynchronizationJumpWidth);
			AssertSamplingValue(defaultTiming.Sampling);
			AssertTransceiverDelayCompensationOffsetValue(defaultTiming.TransceiverDelayCompensationOffset);
			mPrescaler = defaultTiming.Prescaler;
			mTimeSegment1 = defaultTiming.TimeSegment1;
			mTimeSegment2 = defaultTiming.TimeSegment2;
			mSynchronizationJumpWidth = defaultTiming.SynchronizationJumpWidth;
			mSampling = defaultTiming.Sampling;
			mTransceiverDelayCompensationOffset = defaultTiming.TransceiverDelayCompensationOffset;
			// Assigned before mIsReadOnly so the Name setter's read-only check passes even for
			// read-only instances.
			Name = name;
			mIsReadOnly = isReadOnly;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CanBitTimingRaw(ICanControllerProperties controllerProperties, bool isFastDataTiming, uint prescaler, ushort timeSegment1, ushort timeSegment2, ushort synchronizationJumpWidth, ushort transceiverDelayCompensationOffset, bool isReadOnly, BusSampling sampling = BusSampling.Single, string name = null) : this(controllerProperties, isFastDataTiming)
		{
			AssertPrescalerValue(prescaler);
			AssertTimeSegment1Value(timeSegment1);
			AssertTimeSegment2Value(timeSegment2);
			AssertSynchonizationJumpWidthValue(synchronizationJumpWidth);
			AssertSamplingValue(sampling);
			AssertTransceiverDelayCompensationOffsetValue(transceiverDelayCompensationOffset);
			mPrescaler = prescaler;
			mTimeSegment1 = timeSegment1;
			mTimeSegment2 = timeSegment2;
			mSynchronizationJumpWidth = synchronizationJumpWidth;
			mSampling = sampling;
			mTransceiverDelayCompensationOffset = transceiverDelayCompensationOffset;
			Name = name;
			mIsReadOnly = isReadOnly;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public CanBitTimingRaw(CanBitTimingRaw timing) : this(timing.ControllerProperties, timing.IsFastDataTiming, timing.Prescaler, timing.TimeSegment1, timing.TimeSegment2, timing.SynchronizationJumpWidth, timing.TransceiverDelayCompensationOffset, timing.IsReadOnly, timing.Sampling, timing.mName)
		{
			// Written straight to the field because the chained constructor has set it to true and
			// the setter would refuse if the source was read-only.
			mIsCanFdCompatible = timing.IsCanFdCompatible;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Only fast timings change here: the offset becomes Prescaler times (TimeSegment1 + 1),
		/// capped at the controller's fast maximum. Example: prescaler 1, segment 1 of 31 gives 32,
		/// kept if the maximum is at least 32. The result goes through the property setter, so it
		/// is range-checked and raises its own change event.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RecalculateTdo()
		{
			if (IsFastDataTiming == false)
			{
				return;
			}

			var prrescalerMaxClockCyles = (ushort) (Prescaler*(TimeSegment1 + 1));
			TransceiverDelayCompensationOffset = Math.Min(ControllerProperties.FastTimingCapabilities.TransceiverDelayCompensationOffsetMax, prrescalerMaxClockCyles);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override string ToString()
		{
			return Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override bool Equals(object obj)
		{
			// Any ICanBitTimingRaw implementation can match, not only this class.
			ICanBitTimingRaw val = obj as ICanBitTimingRaw;
			if (val == null)
			{
				return false;
			}
			if (Prescaler != val.Prescaler)
			{
				return false;
			}
			if (IsFastDataTiming != val.IsFastDataTiming)
			{
				return false;
			}
			// Interface operands, so this is a reference comparison of the controller objects.
			if (ControllerProperties != val.ControllerProperties)
			{
				return false;
			}
			if (SynchronizationJumpWidth != val.SynchronizationJumpWidth)
			{
				return false;
			}
			if (TimeSegment1 != val.TimeSegment1)
			{
				return false;
			}
			if (TimeSegment2 != val.TimeSegment2)
			{
				return false;
			}
			if (Sampling != val.Sampling)
			{
				return false;
			}
			if (TransceiverDelayCompensationOffset != val.TransceiverDelayCompensationOffset)
			{
				return false;
			}
			// Uses the Name getter, so two unnamed timings match when their derived names, and
			// therefore their rates, match. IsCanFdCompatible is not compared.
			return Name == val.Name;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int GetHashCode()
		{
			// Hash code is built from the same values that Equals compares.
			unchecked
			{
				int hash = ControllerProperties.GetHashCode();
				hash = hash * 31 + IsFastDataTiming.GetHashCode();
				hash = hash * 31 + Prescaler.GetHashCode();
				hash = hash * 31 + TimeSegment1;
				hash = hash * 31 + TimeSegment2;
				hash = hash * 31 + SynchronizationJumpWidth;
				hash = hash * 31 + Sampling.GetHashCode();
				hash = hash * 31 + TransceiverDelayCompensationOffset;
				// Name never yields null here because the getter falls back to a formatted rate.
				hash = hash * 31 + Name.GetHashCode();
				return hash;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertPrescalerValue(uint value)
		{
			ParamAssert.ParameterValue("Prescaler", value, (uint val) => val >= mTimingCapabilities.PrescalerMin && val <= mTimingCapabilities.PrescalerMax, string.Format("must be within range [{0};{1}]", mTimingCapabilities.PrescalerMin, mTimingCapabilities.PrescalerMax));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertTimeSegment1Value(ushort value)
		{
			ParamAssert.ParameterValue("TimeSegment1", value, (ushort val) => val >= mTimingCapabilities.TimeSegment1Min && val <= mTimingCapabilities.TimeSegment1Max, string.Format("must be within range [{0};{1}]", mTimingCapabilities.TimeSegment1Min, mTimingCapabilities.TimeSegment1Max));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertTimeSegment2Value(ushort value)
		{
			ParamAssert.ParameterValue("TimeSegment2", value, (ushort val) => val >= mTimingCapabilities.TimeSegment2Min && val <= mTimingCapabilities.TimeSegment2Max, string.Format("must be within range [{0};{1}]", mTimingCapabilities.TimeSegment2Min, mTimingCapabilities.TimeSegment2Max));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertSynchonizationJumpWidthValue(ushort value)
		{
			ParamAssert.ParameterValue("SynchronizationJumpWidth", value, (ushort val) => val >= mTimingCapabilities.SynchronizationJumpWidthMin && val <= mTimingCapabilities.SynchronizationJumpWidthMax, string.Format("must be within range [{0};{1}]", mTimingCapabilities.SynchronizationJumpWidthMin, mTimingCapabilities.SynchronizationJumpWidthMax));
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertSamplingValue(BusSampling value)
		{
			// Single sampling always passes; any other mode needs triple sampling support in the
			// chosen capabilities.
			ParamAssert.ParameterValue("Sampling", value, (BusSampling v) => mTimingCapabilities.TrippleSamplingSupported || v == BusSampling.Single, "tripple sampling is not supported.");
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void AssertTransceiverDelayCompensationOffsetValue(ushort value)
		{
			ParamAssert.ParameterValue("TransceiverDelayCompensationOffset", value, (ushort val) => val >= mTimingCapabilities.TransceiverDelayCompensationOffsetMin && val <= mTimingCapabilities.TransceiverDelayCompensationOffsetMax, string.Format("must be within range [{0};{1}]", mTimingCapabilities.TransceiverDelayCompensationOffsetMin, mTimingCapabilities.TransceiverDelayCompensationOffsetMax));
		}

		#endregion

		#region Properties

		public ICanControllerProperties ControllerProperties
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mControllerProperties;
			}
		}

		public uint Prescaler
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mPrescaler;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Read-only and range checks run before the equality check, so an out-of-range
				// value throws even on a read-only or unchanged instance.
				ParamAssert.NotReadOnly("Prescaler", IsReadOnly);
				AssertPrescalerValue(value);
				if (mPrescaler == value)
				{
					return;
				}
				mPrescaler = value;
				// Sample point does not depend on the prescaler, so only the rate notification is
				// added.
				OnPropertyChanged("Prescaler");
				OnPropertyChanged("CalculatedBitsPerSecond");
				RecalculateTdo();
			}
		}

		public double TimeQuanta
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// One quantum is the controller clock period scaled by the prescaler.
				return ControllerProperties.ClockCycle * Prescaler;
			}
		}

		public ushort TransceiverDelayCompensationOffset
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mTransceiverDelayCompensationOffset;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("TransceiverDelayCompensationOffset", IsReadOnly);
				AssertTransceiverDelayCompensationOffsetValue(value);
				if (mTransceiverDelayCompensationOffset == value)
				{
					return;
				}
				mTransceiverDelayCompensationOffset = value;
				OnPropertyChanged("TransceiverDelayCompensationOffset");
			}
		}

		public BusSampling Sampling
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mSampling;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("Sampling", IsReadOnly);
				AssertSamplingValue(value);
				if (mSampling == value)
				{
					return;
				}
				mSampling = value;
				OnPropertyChanged("Sampling");
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public double CalculateSamplePoint(ushort timeSegment1, ushort timeSegment2)
		{
			// Result is a percentage of the bit: sync segment plus segment 1, over the whole bit.
			// Example: segments 31 and 8 give (1+31)/40*100 = 80.
			return (1.0 + timeSegment1) / (1 + timeSegment1 + timeSegment2) * 100.0;
		}

		public bool IsReadOnly
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsReadOnly;
			}
		}

		public double CalculatedBitsPerSecond
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Returns 0 rather than dividing by a zero prescaler.
				if (0u >= Prescaler)
				{
					return 0.0;
				}
				// Bit time is 1 + TimeSegment1 + TimeSegment2 quanta. Example: 80000000 Hz clock,
				// prescaler 2, segments 31 and 8 give 80000000/2/40 = 1000000 bit/s.
				return (double)ControllerProperties.ClockFrequency / Prescaler / (1 + TimeSegment1 + TimeSegment2);
			}
		}

		public ushort TimeSegment1
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mTimeSegment1;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("TimeSegment1", IsReadOnly);
				AssertTimeSegment1Value(value);
				if (mTimeSegment1 == value)
				{
					return;
				}
				mTimeSegment1 = value;
				OnPropertyChanged("TimeSegment1");
				OnPropertyChanged("SamplePoint");
				OnPropertyChanged("CalculatedBitsPerSecond");
				// Segment 1 feeds the compensation offset formula, so the offset follows it on
				// fast timings.
				RecalculateTdo();
			}
		}

		public ushort TimeSegment2
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mTimeSegment2;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("TimeSegment2", IsReadOnly);
				AssertTimeSegment2Value(value);
				if (mTimeSegment2 == value)
				{
					return;
				}
				mTimeSegment2 = value;
				OnPropertyChanged("TimeSegment2");
				OnPropertyChanged("SamplePoint");
				OnPropertyChanged("CalculatedBitsPerSecond");
				// The jump width follows segment 2, clamped to the capability range. Example:
				// segment 2 of 5 with a jump width range of [1;4] gives 4; segment 2 of 3 gives 3.
				SynchronizationJumpWidth = Math.Min(mTimingCapabilities.SynchronizationJumpWidthMax, Math.Max(mTimingCapabilities.SynchronizationJumpWidthMin, TimeSegment2));
			}
		}

		public ushort SynchronizationJumpWidth
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mSynchronizationJumpWidth;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("SynchronizationJumpWidth", IsReadOnly);
				AssertSynchonizationJumpWidthValue(value);
				// No notification when the value is unchanged, which the TimeSegment2 setter
				// relies on when the clamp yields the current width.
				if (mSynchronizationJumpWidth != value)
				{
					mSynchronizationJumpWidth = value;
					OnPropertyChanged("SynchronizationJumpWidth");
				}
			}
		}

		public double SamplePoint
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return CalculateSamplePoint(TimeSegment1, TimeSegment2);
			}
		}

		public bool IsCanFdCompatible
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsCanFdCompatible;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("IsCanFdCompatible", IsReadOnly);
				if (mIsCanFdCompatible == value)
				{
					return;
				}
				mIsCanFdCompatible = value;
				OnPropertyChanged("IsCanFdCompatible");
			}
		}

		public bool IsStandardDataTiming
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return !IsFastDataTiming;
			}
		}

		public bool IsFastDataTiming
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return mIsFastDataTiming;
			}
		}

		public bool IsLowSpeedCompatible
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// True at or below 125000 bit/s, so a zero rate from a zero prescaler also counts.
				return 125000.0 >= CalculatedBitsPerSecond;
			}
		}

		public string Name
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				if (string.IsNullOrEmpty(mName))
				{
					// Example: 500000 bit/s gives "500 kbit/s"; the number is formatted with the
					// current culture.
					return string.Format("{0} kbit/s", CalculatedBitsPerSecond / 1000.0);
				}

				return mName;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				ParamAssert.NotReadOnly("Name", IsReadOnly);
				// Setting the same value raises no event; null and empty both switch back to the
				// derived name.
				if (mName != value)
				{
					mName = value;
					OnPropertyChanged("Name");
				}
			}
		}

		public event PropertyChangedEventHandler PropertyChanged;

		#endregion

		#region Events

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// Copying the delegate first keeps a handler removed between the null check and the
			// call from causing a null invocation.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion

		#region ICloneable Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public object Clone()
		{
			// A read-only instance cannot change, so the same reference is returned; writable ones
			// are copied, including the IsCanFdCompatible flag.
			if (IsReadOnly)
			{
				return this;
			}
			return new CanBitTimingRaw(this);
		}

		#endregion

		#region IComparable<ICanBitTiming> Members

		[MethodImpl(MethodImplOptions.NoInlining)]
		public int CompareTo(ICanBitTiming other)
		{
			// Anything that is not this class, null included, orders before this instance.
			CanBitTimingRaw val = other as CanBitTimingRaw;
			if (val == null)
			{
				return -1;
			}
			// Orders by bit rate only, lower rates first. The difference is truncated to int, so
			// two timings less than 1 bit/s apart compare as equal.
			return (int)(CalculatedBitsPerSecond - other.CalculatedBitsPerSecond);
		}

		#endregion

		#region Operators

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator <(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			// All four ordering operators reduce to CompareTo on lhs, so they share its
			// bit-rate-only ordering and its truncation.
			return 0 > lhs.CompareTo(rhs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator >(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			return 0 < lhs.CompareTo(rhs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator <=(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			return 0 >= lhs.CompareTo(rhs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator >=(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			return 0 <= lhs.CompareTo(rhs);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator ==(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			// Casting to object makes these plain reference null checks instead of calling this
			// operator again.
			bool flag = (object)lhs == null;
			bool flag2 = (object)rhs == null;
			if (flag && flag2)
			{
				return true;
			}
			if (flag)
			{
				return false;
			}
			if (flag2)
			{
				return false;
			}
			// Two non-null timings are == when their rates differ by less than 1 bit/s, even if
			// their settings and names differ, so == and Equals can disagree.
			return lhs.CompareTo(rhs) == 0;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public static bool operator !=(CanBitTimingRaw lhs, CanBitTimingRaw rhs)
		{
			bool flag = (object)lhs == null;
			bool flag2 = (object)rhs == null;
			if (flag && flag2)
			{
				return false;
			}
			if (flag)
			{
				return true;
			}
			if (flag2)
			{
				return true;
			}
			// Exact negation of the == operator for every combination of null and non-null
			// operands.
			return lhs.CompareTo(rhs) != 0;
		}

		#endregion
	}
}
