/*
 * Checks CAN FD timing: with flexible data rate enabled and raw controller properties available,
 * both timings are converted to raw form and must share one prescaler; otherwise the settings
 * pass.
 */
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Validation;
using Belrilor.Can.Localization;

namespace Belrilor.Can.Validation.Rules
{
  [CanFdValidationRule(typeof(CanFdConsistentPrescaler_user), "Rule", "Resolution")]
  class CanFdConsistentPrescaler : CanFdValidationRuleBase
  {
    protected override bool IsValid(Contract.ICanFdSettings settings)
    {
      var result = true;

      var standardRaw = settings.Timing.StandardTiming as Contract.ICanBitTimingRaw;
      var fastRaw = settings.Timing.FastTiming as Contract.ICanBitTimingRaw;
      // Properties come from the standard timing when it is raw, otherwise from the fast timing;
      // null when neither is raw, which skips the check.
      var controllerProperties = (standardRaw != null ? standardRaw.ControllerProperties : null) ?? (fastRaw != null ? fastRaw.ControllerProperties : null);

      if (settings.Timing.FlexibleDataRateEnabled && controllerProperties != null)
      {
        var standardTiming = this.GetAsRawTiming(settings.Timing.StandardTiming, controllerProperties, false);

        var fastTiming = GetAsRawTiming(settings.Timing.FastTiming, controllerProperties, true);

        result = standardTiming.Prescaler == fastTiming.Prescaler;
      }

      return result;
    }
  }
}
