namespace Belrilor.System.Contract.Registry
{
    /// <summary>
    /// The view of the registry to read.
    /// </summary>
    public enum RegistryPart
    {
        /// <summary>
        /// The 32-bit view.
        /// </summary>
        Registry32,

        /// <summary>
        /// The 64-bit view.
        /// </summary>
        Registry64
    }
}
