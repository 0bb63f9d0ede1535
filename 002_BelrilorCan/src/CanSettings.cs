/*
 * Holds a set of CAN settings as a serializable value: a bitrate, a bitrate-detection timeout, an
 * operation mode and a bus-off recovery timeout, each a plain property over a private field. As a
 * struct, it is copied on assignment, and a default instance has both timeouts at TimeSpan.Zero.
 * Equality compares all four fields, and ToString shows the bitrate name followed by the mode.
 */
using System;
using Belrilor.Can.Contract;
using System.Runtime.CompilerServices;

namespace Belrilor.Can
{
    [Serializable()]
    public struct CanSettings
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override String ToString()
        {
            // The bitrate name comes first and the mode follows in square brackets, so a bitrate
            // named X in mode M prints as "X [M]".
            return string.Format("{0} [{1}]", this.Bitrate.Name, this.OperationMode);
        }

        public CanBitrate Bitrate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mBitrate; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mBitrate = value; }
        }

        private CanBitrate mBitrate;

        public TimeSpan BitrateDetectTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mBitrateDetectTimeout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mBitrateDetectTimeout = value; }
        }

        private TimeSpan mBitrateDetectTimeout;

        public CanOperationModes OperationMode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mOperationMode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mOperationMode = value; }
        }
        private CanOperationModes mOperationMode;

        public TimeSpan BusOffRecoveryTimeout
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this.mBusOffRecoveryTimeout; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this.mBusOffRecoveryTimeout = value; }
        }

        private TimeSpan mBusOffRecoveryTimeout;

        #region Overrides

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool Equals(Object obj)
        {
            // Starts false, so null, any other type or any mismatched field falls through to the
            // single return.
            bool lResult = false;

            if (obj is CanSettings)
            {
                CanSettings lBalSettings = (CanSettings)obj;
                // Fields are checked in nested order and the first mismatch ends the check, so
                // true needs all four to match.
                if (this.mBitrate.Equals(lBalSettings.Bitrate))
                {
                    if (this.mBitrateDetectTimeout.Equals(lBalSettings.mBitrateDetectTimeout))
                    {
                        if (this.mOperationMode == lBalSettings.OperationMode)
                        {
                            if (this.mBusOffRecoveryTimeout.Equals(lBalSettings.BusOffRecoveryTimeout))
                            {
                                lResult = true;
                            }
                        }
                    }
                }
            }
            return lResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override int GetHashCode()
        {
            // Uses the default value-type hash instead of combining the four compared fields.
            return base.GetHashCode();
        }

        #endregion
    }
}
