namespace Belrilor.Logging
{
    /// <summary>
    /// Level of a logging event, from the lowest to the highest.
    /// </summary>
    public enum Level
    {
        /// <summary>Debugging information.</summary>
        Debug,

        /// <summary>Information.</summary>
        Info,

        /// <summary>Warning.</summary>
        Warn,

        /// <summary>Error.</summary>
        Error,

        /// <summary>Fatal error.</summary>
        Fatal
    }
}
