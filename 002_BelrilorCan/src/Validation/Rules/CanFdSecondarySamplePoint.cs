/*
 * Checks a CAN FD setting: when flexible data rate is on and the fast timing is raw, its
 * TransceiverDelayCompensationOffset must equal CalculateRecommendedTdo's value; any other case
 * passes.
 */
using Belrilor.Can.Contract;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Validation.Rules;

[CanFdValidationRule(typeof(Localization.CanFdSecondarySamplePoint_user), "Rule", "Resolution")]
internal class CanFdSecondarySamplePoint : CanFdValidationRuleBase
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override bool IsValid(ICanFdSettings settings)
	{
		ICanFdBitTiming canFdBitTiming = (ICanFdBitTiming)settings.Timing;
		ICanBitTimingRaw canBitTimingRaw = canFdBitTiming.FastTiming as ICanBitTimingRaw;
		if (canFdBitTiming.FlexibleDataRateEnabled)
		{
			// Fast timing that is null or not raw is not checked here and passes.
			if (canBitTimingRaw == null)
			{
				return true;
			}
			long num = CalculateRecommendedTdo(canBitTimingRaw);
			if (canBitTimingRaw.TransceiverDelayCompensationOffset != num)
			{
				return false;
			}
		}
		return true;
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	public long CalculateRecommendedTdo(ICanBitTimingRaw timing)
	{
		// Example: TimeSegment1 5 and Prescaler 2 give (5 + 1) * 2 = 12.
		return (long)(timing.TimeSegment1 + 1) * timing.Prescaler;
	}
}
