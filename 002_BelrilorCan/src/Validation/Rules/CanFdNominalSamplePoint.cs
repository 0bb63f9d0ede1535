/*
 * With flexible data rate enabled, the nominal sample point must equal 80; otherwise settings
 * pass.
 */
namespace Belrilor.Can.Validation.Rules
{
  [Belrilor.Can.Validation.CanFdValidationRule(typeof(Belrilor.Can.Localization.CanFdNominalSamplePoint_user), "Rule", "Resolution")]
  class CanFdNominalSamplePoint : CanFdValidationRuleBase
  {
    protected override bool IsValid(Belrilor.Can.Contract.ICanFdSettings settings)
    {
      if (settings.Timing.FlexibleDataRateEnabled)
      {
        // Exact double comparison, so 80.0 passes but 79.9 fails.
        return 80d == settings.Timing.StandardTiming.SamplePoint;
      }

      return true;
    }
  }
}
