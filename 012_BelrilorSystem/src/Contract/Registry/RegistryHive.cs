namespace Belrilor.System.Contract.Registry
{
    /// <summary>
    /// The top-level keys of the registry; each value is the predefined handle of that key.
    /// </summary>
    public enum RegistryHive
    {
        /// <summary>
        /// HKEY_CLASSES_ROOT.
        /// </summary>
        ClassesRoot = unchecked((int)0x80000000),

        /// <summary>
        /// HKEY_CURRENT_USER.
        /// </summary>
        CurrentUser = unchecked((int)0x80000001),

        /// <summary>
        /// HKEY_LOCAL_MACHINE.
        /// </summary>
        LocalMachine = unchecked((int)0x80000002),

        /// <summary>
        /// HKEY_USERS.
        /// </summary>
        Users = unchecked((int)0x80000003),

        /// <summary>
        /// HKEY_CURRENT_CONFIG.
        /// </summary>
        CurrentConfig = unchecked((int)0x80000005)
    }
}
