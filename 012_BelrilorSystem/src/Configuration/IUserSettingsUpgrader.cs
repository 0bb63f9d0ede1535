namespace Belrilor.System.Configuration
{
    using global::System.Configuration;

    /// <summary>
    /// Upgrades a program's user settings from the previous version once per version.
    /// </summary>
    public interface IUserSettingsUpgrader
    {
        /// <summary>
        /// Upgrades the user settings if this version has not done so yet.
        /// </summary>
        /// <param name="userSettings">The user settings to upgrade.</param>
        /// <returns>true when the upgrade ran; false when it had run before for this version.</returns>
        bool Upgrade(ApplicationSettingsBase userSettings);
    }
}
