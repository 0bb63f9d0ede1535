namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// The standalone devices an application can be made for, stored by name.
    /// </summary>
    public enum DeviceType
    {
        /// <summary>FlexRay-CCM.</summary>
        FlexRay_CCM,
        /// <summary>FRC-EP150.</summary>
        FRC_EP150,
    }
}
