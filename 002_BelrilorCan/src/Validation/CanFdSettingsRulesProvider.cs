using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Belrilor.Can.Contract.Validation;

namespace Belrilor.Can.Validation
{
  /// <summary>
  /// Provides access to CAN FD CAN network validation rules.
  /// </summary>
  public class CanFdSettingsRulesProvider : ICanFdSettingsRulesProvider
  {
    private readonly IList<ICanFdSettingsRule> _rules;

    /// <summary>
    /// Create a new instenace of <see cref="CanFdSettingsRulesProvider"/>.
    /// Rules are searched in executing assemebly.
    /// </summary>
    public CanFdSettingsRulesProvider()
        : this(Assembly.GetExecutingAssembly())
    {
    }

    /// <summary>
    /// Create a new instenace of <see cref="CanFdSettingsRulesProvider"/>.
    /// </summary>
    /// <param name="assembly">All IVE CAN FD networking rules in this assembly are loaded.</param>
    public CanFdSettingsRulesProvider(Assembly assembly)
    {
      // Rules are found once here; the list is frozen, so later calls to Rules never rescan the
      // assembly.
      _rules = LoadRules(assembly).AsReadOnly();
    }
    /// <summary>Returns list of CAN FD networking rules.</summary>
    private List<ICanFdSettingsRule> LoadRules(Assembly assembly)
    {
      // Any concrete type implementing ICanFdSettingsRule is instantiated, public or not, through
      // a parameterless constructor; a rule type without one makes Activator throw and the
      // provider fails to build.
      return assembly.GetTypes()
        .Where(type => !type.IsAbstract)
        .Where(type => type.GetInterfaces().Contains(typeof(ICanFdSettingsRule)))
        .Select(type => new { type, rule = Activator.CreateInstance(type) as ICanFdSettingsRule })
        .Where(e => e.rule != null)
        .Select(e => e.rule)
        .ToList();
    }

    /// <summary>
    /// Get a list of CAN FD networking rules. All are executed during settings validation,
    /// </summary>
    public IList<ICanFdSettingsRule> Rules
    {
      get { return _rules; }
    }
  }
}
