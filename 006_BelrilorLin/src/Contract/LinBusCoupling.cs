namespace Belrilor.Lin.Contract
{
    /// <summary>
    /// The coupling of a LIN bus; numbered as Belrilor.StandaloneConfig.LinBusCoupling.
    /// </summary>
    public enum LinBusCoupling : int
    {
        /// <summary>
        /// The bus is coupled as slave.
        /// </summary>
        Slave = 0,

        /// <summary>
        /// The bus is coupled as master.
        /// </summary>
        Master = 1,
    }
}
