using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Validation;

namespace Belrilor.Can.Validation
{
  /// <summary>
  /// Validates CAN FD communictaion settings using rules provided by CAN FD setting rule providers.
  /// </summary>
  public class CanFdSettingsValidator : ICanFdSettingsValidator
  {
    private readonly IList<ICanFdSettingsRule> _rules;

    /// <summary>Create a new instance of <see cref="CanFdSettingsValidator"/>.</summary>
    /// <param name="rulesProvider">Provider of <see cref="ICanFdSettingsRule"/></param>
    public CanFdSettingsValidator(ICanFdSettingsRulesProvider rulesProvider)
    {
      // Wraps the provider's list, so rules added to it later by the provider are seen here too,
      // while callers cannot change them through this property.
      _rules = new ReadOnlyCollection<ICanFdSettingsRule>(rulesProvider.Rules);
    }

    /// <summary>
    /// Get a list of all <see cref="ICanFdSettingsRule"/> that are considered during settings validation.
    /// </summary>
    public IList<ICanFdSettingsRule> Rules
    {
      get { return _rules; }
    }

    /// <summary>
    /// Validates CAN FD communictaion settings using provided rules.
    /// </summary>
    /// <param name="settings">CAN FD communictaion settings to be validated</param>
    /// <returns>A list of settings rule violations</returns>
    public IList<CanFdRuleViolation> Validate(ICanFdSettings settings)
    {
      // A null settings object filters out every rule, so an empty list is returned instead of
      // passing null to the rules.
      return
          Rules
          .Where(e => settings != null)
          .Select(e => new
            {
              rule = e,
              resolution = e.Validate(settings)
            })
          .Where(e => !string.IsNullOrEmpty(e.resolution))
          .Select(e => new CanFdRuleViolation(e.rule.Rule, e.resolution))
          .ToList();
    }
  }
}
