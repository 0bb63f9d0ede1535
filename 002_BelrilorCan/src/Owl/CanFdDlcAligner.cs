using System;
using System.Runtime.CompilerServices;
using Belrilor.Can.Contract;
#if CiaOwl
namespace Belrilor.Can.Owl     {
#else
namespace Belrilor.Can     {
#endif
	
    /// <summary>
    /// DLC handler for CAN FD.
    /// </summary>
    public class CanFdDlcAligner : ICanFdDlcAligner {

        /// <summary>
        /// Initializes a new instance of the <see cref="CanFdDlcAligner"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanFdDlcAligner() {
        }

        /// <summary>
        /// Retrieves the number of data bytes for a specific DLC.
        /// </summary>
        /// <param name="dlc">The DLC value, range is <c>[0; 64]</c>.</param>
        /// <returns>A valid value to be used as frame DLC.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Align(int dlc) {
            switch (dlc) {
                    case 0: case 1: case 2: case 3:
                    case 4: case 5: case 6: case 7:
                    case 8:
                    return dlc;

                    case 9: case 10: case 11: case 12:
                    return 12;

                    case 13: case 14: case 15: case 16:
                    return 16;

                    case 17: case 18: case 19: case 20:
                    return 20;

                    case 21: case 22: case 23: case 24:
                    return 24;

                    case 25: case 26: case 27: case 28:
                    case 29: case 30: case 31: case 32:
                    return 32;

                    case 33: case 34: case 35: case 36:
                    case 37: case 38: case 39: case 40:
                    case 41: case 42: case 43: case 44:
                    case 45: case 46: case 47: case 48:
                    return 48;

                    case 49: case 50: case 51: case 52:
                    case 53: case 54: case 55: case 56:
                    case 57: case 58: case 59: case 60:
                    case 61: case 62: case 63: case 64:
                    return 64;

                    default:
                    throw new ArgumentOutOfRangeException("dlc", dlc, "Valid range is [0; 64].");
            }
        }
    }
}
