using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrilor.Lin.Contract;

namespace Belrilor.Lin
{
    /// <summary>
    /// Implementation of interface <see cref="ILinSpeed"/>.
    /// </summary>
    [Serializable]
    public class LinSpeed : ILinSpeed, IComparable<ILinSpeed>, INotifyPropertyChanged
    {
        #region private values
        private string mName;
        private ushort mBitrate;
        private readonly bool mIsReadOnly;
        /// <summary>
        /// This is assigned only in the static constructor, after the three standard instances
        /// exist.
        /// </summary>
        private static readonly IList<LinSpeed> standardValues;
        #endregion

        #region public properties

        /// <summary>
        /// Get minimum bus configuration value in bits/s.
        /// </summary>
        public ushort MinBitrate
        {
            get { return 1; }
        }

        /// <summary>
        /// Get maximum bus configuration value in bits/s.
        /// </summary>
        public ushort MaxBitrate
        {
            get { return 20000; }
        }

        /// <summary>
        /// Gets or sets the name of the speed.
        /// </summary>
        /// <exception cref="InvalidOperationException">If instance is read-only.</exception>
        /// <seealso cref="IsReadOnly" />
        public string Name
        {
            // With no explicit name the display text comes from the bitrate, for example 19200
            // gives "19.2 kbit/s" and 2400 gives "2.4 kbit/s". The number is formatted with the
            // current culture, so the decimal separator may differ.
            get { return (mName ?? string.Format("{0} kbit/s", Bitrate / 1000.0)); }
            set
            {
                if (IsReadOnly) throw new InvalidOperationException(string.Format("Property {0} cannot be set for a read-only instance of {1}.", "Name", "LinSpeed"));
                // Assigning the same name raises no notification. Assigning null clears the
                // explicit name, so the getter falls back to the bitrate text.
                if (value == mName) return;
                mName = value;
                OnPropertyChanged("Name");
            }
        }

        /// <summary>
        /// Gets or sets the bitrate of the speed in bits/s.
        /// </summary>
        /// <exception cref="InvalidOperationException">If instance is read-only.</exception>
        /// <seealso cref="IsReadOnly" />
        public ushort Bitrate
        {
            get { return mBitrate; }
            set
            {
                if (IsReadOnly) throw new InvalidOperationException(string.Format("Property {0} cannot be set for a read-only instance of {1}.", "Bitrate", "LinSpeed"));
                // A raw 0 equals the unset field, so it goes on to be clamped like any value out of range.
                if (value == mBitrate && value >= MinBitrate) return;
                // Clamps to MinBitrate..MaxBitrate, so 0 is stored as 1 and 30000 as 20000. The
                // equality check above compares the raw value, so setting 30000 twice clamps and
                // raises the notification both times.
                mBitrate = Math.Max(MinBitrate, value);
                mBitrate = Math.Min(MaxBitrate, mBitrate);
                OnPropertyChanged("Bitrate");
            }
        }

        /// <summary>
        /// Gets a value indicating whether the control is read-only.
        /// </summary>
        /// <seealso cref="Name"/>
        /// <seealso cref="Bitrate"/>
        public bool IsReadOnly
        {
            get { return mIsReadOnly; }
        }

        /// <summary>
        /// Contains all standard speed constants equal or betwenn <see cref="Standard2400Bits"/> and <see cref="Standard19200Bits"/>.
        /// </summary>
        public static IList<LinSpeed> StandardSpeeds
        {
            get { return standardValues; }
        }


        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LinSpeed"/> class.
        /// </summary>
        /// <param name="bitrate">The bitrate indexe.</param>
        /// <param name="name">The name.</param>
        /// <param name="isReadOnly">if set to <c>true</c> the instance is read-only.</param>
        public LinSpeed(ushort bitrate = 19200, string name = null, bool isReadOnly = false)
        {
            // Goes through the setter so the bitrate is clamped to 1..20000; a bitrate of 0
            // becomes 1 and 25000 becomes 20000. No handler can be attached yet, so the change
            // notification reaches nobody.
            Bitrate = bitrate;
            Name = name;
            // Must stay after the two property assignments, because both setters throw once the
            // flag is true.
            mIsReadOnly = isReadOnly;
        }

        #endregion


        #region ToString, Equals, GetHashCode, CompareTo and operators

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Determines whether the specified <see cref="LinSpeed" />, is equal to this instance.
        /// </summary>
        /// <param name="other">The <see cref="LinSpeed" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="LinSpeed" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        protected bool Equals(LinSpeed other)
        {
            // Equals also compares the read-only flag, so a user instance at 9600 is not Equals to
            // Standard9600Bits. The == operator compares only the bitrate through CompareTo and
            // treats the two as equal.
            return mBitrate == other.mBitrate && IsReadOnly == other.IsReadOnly;
        }

        /// <summary>
        /// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
        /// </summary>
        /// <param name="obj">The <see cref="System.Object" /> to compare with this instance.</param>
        /// <returns>
        ///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (ReferenceEquals(null, obj)) return false;
            if (ReferenceEquals(this, obj)) return true;
            return obj.GetType() == this.GetType() && Equals((LinSpeed) obj);
        }

        /// <summary>
        /// Returns the hash code of this instance.
        /// </summary>
        /// <returns>
        /// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
        /// </returns>
        public override int GetHashCode()
        {
            // The hash uses only the bitrate, which stays consistent with Equals because instances
            // that are Equals always share a bitrate.
            return mBitrate.GetHashCode();
        }

        /// <summary>
        /// Compares the current instance with another object of the same type and returns an integer that indicates whether the current instance precedes, follows, or occurs in the same position in the sort order as the other object.
        /// </summary>
        /// <param name="other">An object to compare with this instance.</param>
        /// <returns>
        /// A value that indicates the relative order of the objects being compared. The return value has the following meanings: Value Meaning Less than zero This instance precedes <paramref name="other" /> in the sort order. Zero This instance occurs in the same position in the sort order as <paramref name="other" />. Greater than zero This instance follows <paramref name="other" /> in the sort order.
        /// </returns>
        public int CompareTo(ILinSpeed other)
        {
            // Both bitrates are ushort and are widened to int before the subtraction, so the
            // difference cannot overflow, for example 2400 - 19200 gives -16800. A null argument
            // throws NullReferenceException.
            return Bitrate - other.Bitrate;
        }

        /// <summary>
        /// Implements the operator "smaller".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator <(LinSpeed lhs, LinSpeed rhs)
        {
            // The ordering operators have no null check, so a null lhs or rhs throws
            // NullReferenceException.
            return 0 > lhs.CompareTo(rhs);
        }

        /// <summary>
        /// Implements the operator "greater".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator >(LinSpeed lhs, LinSpeed rhs)
        {
            return 0 < lhs.CompareTo(rhs);
        }

        /// <summary>
        /// Implements the operator "smaller or equal".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator <=(LinSpeed lhs, LinSpeed rhs)
        {
            return 0 >= lhs.CompareTo(rhs);
        }

        /// <summary>
        /// Implements the operator "greater or equal".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator >=(LinSpeed lhs, LinSpeed rhs)
        {
            return 0 <= lhs.CompareTo(rhs);
        }

        /// <summary>
        /// Implements the operator "equal".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator ==(LinSpeed lhs, LinSpeed rhs)
        {
            // A reference check first lets two null operands compare equal without calling
            // CompareTo on null.
            if (ReferenceEquals(lhs, rhs)) return true;
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null)) return false;
            return lhs.CompareTo(rhs) == 0;
        }

        /// <summary>
        /// Implements the operator "unequal".
        /// </summary>
        /// <param name="lhs">Left value.</param>
        /// <param name="rhs">Right value.</param>
        /// <returns>Result.</returns>
        public static bool operator !=(LinSpeed lhs, LinSpeed rhs)
        {
            // Kept as the exact negation of operator ==, with the same null handling.
            if (ReferenceEquals(lhs, rhs)) return false;
            if (ReferenceEquals(lhs, null) || ReferenceEquals(rhs, null)) return true;
            return lhs.CompareTo(rhs) != 0;
        }

        #endregion

        #region inotifyproperty

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// CallerMemberName supplies the caller's name when the argument is omitted; the setters
        /// pass the name explicitly.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            // Copies the delegate to a local so that a handler removed on another thread between
            // the check and the call cannot cause a null invocation.
            var handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        #region static values

        /// <summary>
        /// Gets the standard speed "2400 bit/s".
        /// </summary>
        public static readonly LinSpeed Standard2400Bits;

        /// <summary>
        /// Get the standard speed "9600 bit/s".
        /// </summary>
        public static readonly LinSpeed Standard9600Bits;

        /// <summary>
        /// Gets the standard speed "19200 bit/s".
        /// </summary>
        public static readonly LinSpeed Standard19200Bits;

        /// <summary>
        /// Initializes the <see cref="LinSpeed"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static LinSpeed()
        {
            // The constructor sets Bitrate and Name before the read-only flag, so these read-only
            // instances can still be initialized through the guarded setters. Assigning the flag
            // first would make the setters throw here.
            Standard2400Bits = new LinSpeed(2400, null, true);
            Standard9600Bits = new LinSpeed(9600, null, true);
            Standard19200Bits = new LinSpeed(19200, null, true);
            // The list is wrapped with AsReadOnly, so callers cannot add or remove entries. Its
            // order, ascending by bitrate, follows the order of initialization here.
            standardValues = new List<LinSpeed>()
                                 {
                                     Standard2400Bits, Standard9600Bits, Standard19200Bits
                                 }.AsReadOnly();
        }

        #endregion
    }
}
