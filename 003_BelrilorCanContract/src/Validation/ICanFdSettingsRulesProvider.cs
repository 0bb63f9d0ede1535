using System.Collections.Generic;

namespace Belrilor.Can.Contract.Validation
{
    /// <summary>
    /// Provides validation rules for <see cref="ICanFdSettings"/>.
    /// </summary>
    public interface ICanFdSettingsRulesProvider
    {
        /// <summary>
        /// The rules which determines whether the <see cref="CanFdRuleViolation"/> could be validated.
        /// </summary>
        IList<ICanFdSettingsRule> Rules { get; }
    }
}
