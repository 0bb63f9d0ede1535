namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Aligns a CAN FD DLC to the next higher valid native DLC or leaves the DLC unmodified,
    /// if there is no higher native DLC value.
    /// </summary>
    public interface ICanFdDlcAligner
    {
        /// <summary>
        /// Alig the dlc.
        /// </summary>
        /// <param name="dlc">The DLC to align.</param>
        /// <returns>The aligned DLC.</returns>
        int Align(int dlc);
    }
}
