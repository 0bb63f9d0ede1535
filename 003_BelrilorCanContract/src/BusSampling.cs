namespace Belrilor.Can.Contract
{
    /// <summary>
    /// The bit timing methods.
    /// </summary>
    public enum BusSampling
    {
        /// <summary>
        /// Every bus state is read once at the sample point.
        /// </summary>
        Single = 0,
        /// <summary>
        /// Every bus state is read three times and the majority defines the bus state.
        /// </summary>
        Triple = 1,
    }
}
