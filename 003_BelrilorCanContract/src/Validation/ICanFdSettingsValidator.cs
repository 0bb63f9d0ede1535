using System.Collections.Generic;

namespace Belrilor.Can.Contract.Validation
{
    /// <summary>
    /// Validates <see cref="ICanFdSettings"/>.
    /// </summary>
    public interface ICanFdSettingsValidator
    {
        /// <summary>
        /// The rules to check for in <see cref="ICanFdSettings"/>.
        /// </summary>
        IList<ICanFdSettingsRule> Rules { get; }

        /// <summary>
        /// Validates the specified <see cref="ICanFdSettings"/> against the <see cref="Rules"/>.
        /// </summary>
        /// <param name="settings">The source settings to validate.</param>
        /// <returns>Non empty aggregates bit timing violations against rules.</returns>
        IList<CanFdRuleViolation> Validate(ICanFdSettings settings);
    }
}
