using System;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;

namespace Belrilor.Can {
	/// <summary>
	/// Read-only snapshot of raw bit timing limits; every field is readonly, so values stay fixed
	/// after construction and can be shared between callers.
	/// </summary>
	public class CanBitTimingRawCapabilities : ICanBitTimingRawCapabilities {
		/// <summary>
		/// Tells whether the hardware can sample each bit three times instead of once.
		/// </summary>
		private readonly bool trippleSamplingSupported;
		/// <summary>
		/// Prescaler bounds are uint while segment, jump width and delay compensation bounds are
		/// ushort, so the prescaler range may be wider.
		/// </summary>
		private readonly uint prescalerMin;
		private readonly uint prescalerMax;
		private readonly ushort timeSegment1Min;
		private readonly ushort timeSegment1Max;
		private readonly ushort timeSegment2Min;
		private readonly ushort timeSegment2Max;
		private readonly ushort synchronizationJumpWidthMin;
		private readonly ushort synchronizationJumpWidthMax;
		private readonly ushort transceiverDelayCompensationOffsetMin;
		private readonly ushort transceiverDelayCompensationOffsetMax;
		/// <summary>
		/// Initializes a new instance of the <see cref="CanBitTimingRawCapabilities"/> class.
		/// </summary>
		/// <param name="standardTimingMinTSeg1">Minimum time segment 1 value.</param>
		/// <param name="standardTimingMaxTSeg1">Maximum time segment 1 value.</param>
		/// <param name="standardTimingMinTSeg2">Minimum time segment 2 value.</param>
		/// <param name="standardTimingMaxTSeg2">Maximum time segment 2 value.</param>
		/// <param name="standardTimingMinSJW">Minimum synchronization jump width value.</param>
		/// <param name="standardTimingMaxSJW">Maximum synchronization jump width value.</param>
		/// <param name="standardTimingMinBRP">Minimum prescaler value.</param>
		/// <param name="standardTimingMaxBRP">Maximum prescaler value.</param>
		/// <param name="brpInfoOrZeroToDisableBTRE">Prescaler information of the controller; not used by these limits.</param>
		/// <param name="timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable">Sample point information of the controller; not used by these limits.</param>
		/// <param name="supportsThreeSamples">True if triple sampling is supported.</param>
		/// <remarks>
		/// The transceiver delay compensation offset counts clock cycles up to the sample point, so
		/// it ranges from 0 to the most cycles the prescaler and time segment 1 allow, i.e.
		/// maximum prescaler * (maximum time segment 1 + 1), capped at <see cref="ushort.MaxValue"/>.
		/// </remarks>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public CanBitTimingRawCapabilities(ushort standardTimingMinTSeg1, ushort standardTimingMaxTSeg1, ushort standardTimingMinTSeg2, ushort standardTimingMaxTSeg2, ushort standardTimingMinSJW, ushort standardTimingMaxSJW, uint standardTimingMinBRP, uint standardTimingMaxBRP, uint brpInfoOrZeroToDisableBTRE, uint timeSegment2WhereToSetSamplePoint75PercentOrZeroIfNotConfigurable, bool supportsThreeSamples) {
			trippleSamplingSupported = supportsThreeSamples;
			prescalerMin = standardTimingMinBRP;
			prescalerMax = standardTimingMaxBRP;
			timeSegment1Min = standardTimingMinTSeg1;
			timeSegment1Max = standardTimingMaxTSeg1;
			timeSegment2Min = standardTimingMinTSeg2;
			timeSegment2Max = standardTimingMaxTSeg2;
			synchronizationJumpWidthMin = standardTimingMinSJW;
			synchronizationJumpWidthMax = standardTimingMaxSJW;
			transceiverDelayCompensationOffsetMin = 0;
			transceiverDelayCompensationOffsetMax = (ushort)Math.Min(ushort.MaxValue, (ulong)standardTimingMaxBRP * (standardTimingMaxTSeg1 + 1u));
		}
		public bool TrippleSamplingSupported {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return trippleSamplingSupported;
			}
		}
		public uint PrescalerMin {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return prescalerMin;
			}
		}
		public uint PrescalerMax {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return prescalerMax;
			}
		}
		public ushort TimeSegment1Min {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return timeSegment1Min;
			}
		}
		public ushort TimeSegment1Max {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return timeSegment1Max;
			}
		}
		public ushort TimeSegment2Min {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return timeSegment2Min;
			}
		}
		public ushort TimeSegment2Max {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return timeSegment2Max;
			}
		}
		public ushort SynchronizationJumpWidthMin {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return synchronizationJumpWidthMin;
			}
		}
		public ushort SynchronizationJumpWidthMax {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return synchronizationJumpWidthMax;
			}
		}
		public ushort TransceiverDelayCompensationOffsetMin {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return transceiverDelayCompensationOffsetMin;
			}
		}
		public ushort TransceiverDelayCompensationOffsetMax {
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return transceiverDelayCompensationOffsetMax;
			}
		}
		/// <summary>
		/// Static slot read by IsInstanceNull and GetInstance; nothing in this class assigns it, so
		/// both report null until it is set elsewhere.
		/// </summary>
		private static CanBitTimingRawCapabilities instance;
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static bool IsInstanceNull() {
			return instance == null;
		}
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static CanBitTimingRawCapabilities GetInstance() {
			return instance;
		}
	}
}
