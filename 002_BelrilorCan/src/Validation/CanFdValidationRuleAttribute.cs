using System;
using Belrilor.Contract;

namespace Belrilor.Can.Validation
{
  /// <summary>
  /// Specifies CAN FD networking rules validation rules.
  /// </summary>
  [AttributeUsage(AttributeTargets.All, Inherited = false) ]
  public class CanFdValidationRuleAttribute : ResourceBoundAttribute
  {
    /// <summary>
    /// Texts are resolved on each read, not stored, so they follow the current UI culture of the
    /// resources.
    /// </summary>
    private readonly Func<string> _rule;
    private readonly Func<string> _resolution;

    /// <summary>A CAN FD networking rule</summary>
    public string Rule { get { return _rule(); } }
    /// <summary>A suggested solution or a description how to resolve rule violation if one occurres.</summary>
    public string Resolution { get { return _resolution(); } }

    /// <summary>
    /// Create a new instance of <see cref="CanFdValidationRuleAttribute"/>.
    /// </summary>
    /// <param name="resourceManager">Type of .the resource manager</param>
    /// <param name="ruleResourceName">Name of rule description resource</param>
    /// <param name="resolutionResourceName">Name of rule resolution resource</param>
    public CanFdValidationRuleAttribute(Type resourceManager, string ruleResourceName, string resolutionResourceName)
    {
      if (resourceManager == null)
        throw new ArgumentNullException("resourceManager");
      // Empty names are rejected here so a bad resource name fails when the attribute is built,
      // not when the text is first shown.
      if (string.IsNullOrEmpty(ruleResourceName))
        throw new ArgumentException("ruleResourceName");
      if (string.IsNullOrEmpty(resolutionResourceName))
        throw new ArgumentException("resolutionResourceName");

      // Both lookups are bound eagerly; the same resource manager type supplies the rule and the
      // resolution text.
      _rule = BindResourceProperty<string>(resourceManager, ruleResourceName);
      _resolution = BindResourceProperty<string>(resourceManager, resolutionResourceName);
    }
  }
}
