namespace Belrilor.Can.Contract.Validation
{
    /// <summary>
    /// Describes a validation rule.
    /// </summary>
    public interface ICanFdSettingsRule
    {
        /// <summary>
        /// The rule.
        /// </summary>
        string Rule { get; }

        /// <summary>
        /// Validates the specified bit timing against <see cref="Rule"/>.
        /// </summary>
        /// <param name="settings">The bit timing to validate.</param>
        /// <returns>Resolution to rule violation if any, otherwise null.</returns>
        string Validate(ICanFdSettings settings);
    }
}
