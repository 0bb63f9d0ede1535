/*
 * Runs a one-time upgrade of a caller's persisted user settings, gated by a private user-scoped
 * flag that defaults to true. Upgrade reads the flag, clears and saves it first, then calls
 * Upgrade, Reload and Save on the supplied settings and returns true; once the flag is false it
 * returns false.
 */
namespace Belrilor.System.Configuration
{
    using global::System.Configuration;
    using global::System.Runtime.CompilerServices;

    /// <inheritdoc/>
    public class UserSettingsUpgrader : IUserSettingsUpgrader
    {
        /// <inheritdoc/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Upgrade(ApplicationSettingsBase userSettings)
        {
            bool result = default;
            DoUpgradeUserSetting doUpgradeUsr = default;
            result = false;
            doUpgradeUsr = new DoUpgradeUserSetting();
            // Once a saved false exists, every later call returns false without touching the
            // supplied settings.
            if (!doUpgradeUsr.DoUpgrade)
            {
                return result;
            }

            // The flag is saved before upgrading, so if the upgrade throws it is not retried on
            // the next call.
            doUpgradeUsr.DoUpgrade = false;
            doUpgradeUsr.Save();

            // Try upgrading.
            userSettings.Upgrade();

            // Reload properties.
            userSettings.Reload();

            // Save persistence file.
            userSettings.Save();

            // Successfully upgraded.
            result = true;
            return result;
        }

        private class DoUpgradeUserSetting : ApplicationSettingsBase
        {
            [UserScopedSetting]
            [DefaultSettingValue("true")]
            public bool DoUpgrade
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get
                {
                    return (bool)this["DoUpgrade"];
                }

                [MethodImpl(MethodImplOptions.NoInlining)]
                set
                {
                    this["DoUpgrade"] = value;
                }
            }
        }
    }
}
