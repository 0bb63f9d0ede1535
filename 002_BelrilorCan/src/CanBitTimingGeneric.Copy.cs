using System.Runtime.CompilerServices;

namespace Belrilor.Can
{
  public partial class CanBitTimingGeneric
  {
    /// <summary>
    /// Initializes an instance of <see cref="CanBitTimingGeneric"/> as a copy of the given bit timing.
    /// </summary>
    /// <param name="timing">The bit timing to copy.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CanBitTimingGeneric(CanBitTimingGeneric timing)
      : this(timing.BitsPerSecond, timing.TimeSegment1, timing.TimeSegment2, timing.SynchronizationJumpWidth, timing.IsReadOnly, timing.IsCanFdCompatible, timing.mName)
    {
    }
  }
}
