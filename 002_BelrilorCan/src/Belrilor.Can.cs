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
