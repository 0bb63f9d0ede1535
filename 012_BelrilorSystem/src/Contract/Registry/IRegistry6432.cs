namespace Belrilor.System.Contract.Registry
{
    /// <summary>
    /// Reads the registry in the 32-bit or the 64-bit view, whatever the bitness of the process.
    /// </summary>
    public interface IRegistry6432
    {
        /// <summary>
        /// Gets the names of the sub-keys of a key.
        /// </summary>
        /// <param name="registryPart">The view of the registry to read.</param>
        /// <param name="hive">The hive that holds the key.</param>
        /// <param name="keyName">The path of the key below the hive.</param>
        /// <returns>The names of the sub-keys; an empty array when the key cannot be opened.</returns>
        string[] QuerySubKeyNames(RegistryPart registryPart, RegistryHive hive, string keyName);

        /// <summary>
        /// Reads a string value of a key.
        /// </summary>
        /// <param name="registryPart">The view of the registry to read.</param>
        /// <param name="hive">The hive that holds the key.</param>
        /// <param name="keyName">The path of the key below the hive.</param>
        /// <param name="valueName">The name of the value.</param>
        /// <returns>The string; null when the key cannot be opened, an empty string when the value
        /// is missing or not a string.</returns>
        string QueryStringValue(RegistryPart registryPart, RegistryHive hive, string keyName, string valueName);
    }
}
