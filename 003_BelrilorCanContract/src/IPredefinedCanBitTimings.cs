using System.Collections.Generic;

namespace Belrilor.Can.Contract
{
    /// <summary>
    /// Collection of well known predefined CAN bit rates.
    /// </summary>
    public interface IPredefinedCanBitTimings
    {
        /// <summary>
        /// Bit timing for standard 5 KBit/s.
        /// </summary>
        ICanBitTiming Can5KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 10 KBit/s.
        /// </summary>
        ICanBitTiming Cia10KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 20 KBit/s.
        /// </summary>
        ICanBitTiming Cia20KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 50 KBit/s.
        /// </summary>
        ICanBitTiming Cia50KBit { get; }

        /// <summary>
        /// Bit timing for standard 100 KBit/s.
        /// </summary>
        ICanBitTiming Can100KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 125 KBit/s.
        /// </summary>
        ICanBitTiming Cia125KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 250 KBit/s.
        /// </summary>
        ICanBitTiming Cia250KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 500 KBit/s.
        /// </summary>
        ICanBitTiming Cia500KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 800 KBit/s.
        /// </summary>
        ICanBitTiming Cia800KBit { get; }

        /// <summary>
        /// Bit timing for CiA DS-102 1000 KBit/s
        /// </summary>
        ICanBitTiming Cia1000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 250 KBit/s nominal.
        /// </summary>
        ICanBitTiming CiaFdNominal250KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 500 KBit/s nominal.
        /// </summary>
        ICanBitTiming CiaFdNominal500KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 800 KBit nominal.
        /// </summary>
        ICanBitTiming CiaFdNominal800KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 1000 KBit nominal.
        /// </summary>
        ICanBitTiming CiaFdNominal1000KBit { get; }

        /// <summary>
        /// List of predefined CiA standard CAN 2.0 bit rates.
        /// </summary>
        IList<ICanBitTiming> PredefinedCanTimings { get; }

        /// <summary>
        /// Bit timing for CiA FD 1000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd1000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 2000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd2000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 4000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd4000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 5000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd5000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 8000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd8000KBit { get; }

        /// <summary>
        /// Bit timing for CiA FD 10000 KBit/s data.
        /// </summary>
        ICanBitTiming CiaFd10000KBit { get; }

        /// <summary>
        /// List of predefined CiA FD extended CAN 2.0 bit rates.
        /// </summary>
        IList<ICanBitTiming> PredefinedCanFdTimings { get; }

        /// <summary>
        /// List of user predefined CAN 2.0 bit timings.
        /// </summary>
        IList<ICanBitTimingGeneric> UserPredefinedCanBitTimings { get; }

        /// <summary>
        /// List of user predefined CAN FD 2.0 bit timings.
        /// </summary>
        IList<ICanBitTimingGeneric> UserPredefinedCanFdBitTimings { get; }

        /// <summary>
        /// List of pre-installed CAN 2.0 bit timings.
        /// </summary>
        IList<ICanBitTimingGeneric> PreinstalledCanBitTimings { get; }

        /// <summary>
        /// List of pre-installed CAN FD 2.0 bit timings.
        /// </summary>
        IList<ICanBitTimingGeneric> PreinstalledCanFdBitTimings { get; }

        /// <summary>
        /// Loads the pre-installed predefined bit rates from the specified file.
        /// </summary>
        /// <param name="predefinesFile">The path to the pre-installed predefined bit rates file.</param>
        /// <param name="mandatory">
        /// Determines whether the file denotes a mandatory or optional file.
        /// If the file is mandatory and the file cannot be read, an exception is thrown.
        /// </param>
        void LoadPreinstalledBitTimings(string predefinesFile, bool mandatory);

        /// <summary>
        /// Loads the user predefined bit rates from the specified file.
        /// </summary>
        /// <param name="predefinesFile">The path to the user predefined bit rates file.</param>
        /// <param name="mandatory">
        /// Determines whether the file denotes a mandatory or optional file.
        /// If the file is mandatory and the file cannot be read, an exception is thrown.
        /// </param>
        void LoadUserPredefinedBitTimings(string predefinesFile, bool mandatory);

        /// <summary>
        /// Saves the user pre-defined bit rates to the specified file.
        /// </summary>
        /// <param name="userPredefineFile">The file path to save to.</param>
        /// <remarks>
        /// If there are no user pre-defined bit rates the file will be deleted.
        /// </remarks>
        void SaveUserPredefinedBitTimings(string userPredefineFile);
    }
}
