/*
 * Checks synchronization jump widths: in standard timing it must equal TimeSegment2 or
 * TimeSegment2 − 1, and in fast timing, when present, exactly TimeSegment2.
 */
using Belrilor.Can.Contract;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Validation.Rules;

[CanFdValidationRule(typeof(Localization.CanSynchronizationJumpWidth_user), "Rule", "Resolution")]
internal class CanSynchronizationJumpWidth : CanFdValidationRuleBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override bool IsValid(ICanFdSettings settings)
	{
		ICanBitTiming standardTiming = ((ICanFdBitTiming)settings.Timing).StandardTiming;
		// Example: TimeSegment2 4 accepts a standard width of 4 or 3, but a fast width of only 4.
		bool flag = standardTiming.SynchronizationJumpWidth == standardTiming.TimeSegment2 || standardTiming.SynchronizationJumpWidth == standardTiming.TimeSegment2 - 1;
		bool num;
		// Without fast timing only the standard check decides the result.
		if (((ICanFdBitTiming)settings.Timing).FastTiming == null)
		{
			num = true;
		}
		else
		{
			ICanBitTiming fastTiming = settings.Timing.FastTiming;
			num = fastTiming.SynchronizationJumpWidth == fastTiming.TimeSegment2;
		}
		return flag & num;
	}
}
