namespace Belrilor.Can
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using Belrilor.Can.Contract;

	/// <summary>
	/// CAN-FD settings
	/// </summary>
	[Serializable]
	public class CanFdSettings : ICanFdSettings, INotifyPropertyChanged, ICloneable
	{
		private ICanFdBitTiming mTiming;
		private CanOperationModes mOperationMode;
		private TimeSpan mBusOffRecoveryTimeout;
		private IList<ICanFdBitTiming> mAutobaudTimings = new List<ICanFdBitTiming>();

		/// <summary>
		/// Initializes a new instance of the <see cref="CanFdSettings"/> class.
		/// </summary>
		public CanFdSettings()
		{
			mTiming = new CanFdBitTiming();
			mOperationMode = CanOperationModes.Standard;
			mBusOffRecoveryTimeout = TimeSpan.Zero;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="CanFdSettings"/> class as a copy of the given settings.
		/// </summary>
		/// <param name="settings">The settings to copy.</param>
		public CanFdSettings(CanFdSettings settings)
		{
			// Deep copy: the timing must implement ICloneable or the cast throws, and a null
			// argument throws before any field is set.
			mTiming = ((ICloneable)settings.Timing).Clone() as ICanFdBitTiming;
			mOperationMode = settings.OperationMode;
			mBusOffRecoveryTimeout = settings.BusOffRecoveryTimeout;
			mAutobaudTimings = new List<ICanFdBitTiming>();
			foreach (ICanFdBitTiming timing in settings.AutobaudTimings)
			{
				// Each autobaud timing is cloned so the copy shares no timing objects with the
				// source list.
				mAutobaudTimings.Add((ICanFdBitTiming)((ICloneable)timing).Clone());
			}
		}

		/// <summary>
		/// Returns a <see cref="System.String"/> that represents this instance.
		/// </summary>
		/// <returns>A <see cref="System.String"/> that represents this instance.</returns>
		public override string ToString()
		{
			// Autobaud timings and the recovery timeout are not shown in the text form.
			return string.Format("{0} [{1}]", Timing, OperationMode);
		}

		/// <summary>
		/// Determines whether the specified <see cref="System.Object" />, is equal to this instance.
		/// </summary>
		/// <param name="obj">The <see cref="System.Object"/> to compare with this instance.</param>
		/// <returns>
		///   <c>true</c> if the specified <see cref="System.Object" /> is equal to this instance; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			bool result;
			ICanFdSettings canFdSettings = obj as ICanFdSettings;
			if (null != canFdSettings)
			{
				if (Timing.Equals(canFdSettings.Timing))
				{
					if (OperationMode.Equals(canFdSettings.OperationMode))
					{
						// The bus-off recovery timeout only takes part in equality when bus-off
						// recovery is set in this instance's mode; the autobaud timings always
						// take part, in order.
						if ((((CanOperationModes.BusOffRecovery & OperationMode) == 0) || (BusOffRecoveryTimeout.Equals(canFdSettings.BusOffRecoveryTimeout)))
							&& AutobaudTimings.SequenceEqual(canFdSettings.AutobaudTimings))
						{
							result = true;
						}
						else
						{
							result = false;
						}
					}
					else
					{
						result = false;
					}
				}
				else
				{
					result = false;
				}
			}
			else
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Returns a hash code for this instance.
		/// </summary>
		/// <returns>
		/// A hash code for this instance, suitable for use in hashing algorithms and data structures like a hash table. 
		/// </returns>
		public override int GetHashCode()
		{
			// Only the operation mode is hashed, which keeps equal instances on equal hashes
			// because Equals requires equal modes.
			return OperationMode.GetHashCode();
		}

		/// <summary>
		/// Configures the baudrate.
		/// </summary>
		/// <value>The timing.</value>
		public ICanFdBitTiming Timing
		{
			get
			{
				return this.mTiming;
			}
			set
			{
				ParamAssert.ParameterNotNull("Timing", value);
				// Reference comparison, so assigning the same instance raises no event, and an
				// equal but distinct timing still does.
				if (mTiming != value)
				{
					mTiming = value;
					OnPropertyChanged("Timing");
				}
			}
		}

		/// <summary>
		/// Gets or sets the bit timings used for the automatic detection of baud rate. 
		/// </summary>
		/// <value>The automatic detection of baud rate.</value>
		public IList<ICanFdBitTiming> AutobaudTimings
		{
			get
			{
				return this.mAutobaudTimings;
			}
			set
			{
				// The list is stored by reference without a null check or change notification;
				// callers mutating it bypass PropertyChanged.
				this.mAutobaudTimings = value;
			}
		}

		/// <summary>
		/// Configures the CAN operation mode.
		/// </summary>
		/// <value>The operation mode.</value>
		public CanOperationModes OperationMode
		{
			get
			{
				return this.mOperationMode;
			}
			set
			{
				if (mOperationMode != value)
				{
					CanOperationModes canOperationModes = value;
					if (canOperationModes == CanOperationModes.None)
					{
						// This tests the current mode, before assignment, so None toggles the
						// frame format: a mode without the Standard bit becomes Standard, one with
						// it becomes Extended.
						if ((OperationMode & CanOperationModes.Standard) == 0)
						{
							canOperationModes = CanOperationModes.Standard;
						}
						else
						{
							canOperationModes = CanOperationModes.Extended;
						}
					}
					mOperationMode = canOperationModes;
					OnPropertyChanged("OperationMode");
				}
			}
		}

		/// <summary>
		/// Gets or sets the timeout for the automatic bus-off recovery. 
		/// It is disabled by setting it to <see cref="TimeSpan.Zero"/> (default) and 
		/// enabled by a value different from zero.
		///  </summary>
		public TimeSpan BusOffRecoveryTimeout
		{
			get
			{
				return this.mBusOffRecoveryTimeout;
			}
			set
			{
				// Setting TimeSpan.Zero disables recovery; an unchanged value raises no event.
				if (mBusOffRecoveryTimeout != value)
				{
					mBusOffRecoveryTimeout = value;
					OnPropertyChanged("BusOffRecoveryTimeout");
				}
			}
		}

		/// <summary>
		/// Occurs when the value of one of the properties has changed.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Called when one of the property values has changed.
		/// </summary>
		/// <param name="propertyName">Name of the property.</param>
		protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
		{
			// Copying the delegate first keeps a handler removed on another thread from leaving a
			// null between the check and the call.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (null != propertyChanged)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#region ICloneable Members

		/// <summary>
		/// Creates a new object that is a copy of the current instance.
		/// </summary>
		/// <returns>
		/// A new object that is a copy of this instance.
		/// </returns>
		public object Clone()
		{
			return new CanFdSettings(this);
		}

		#endregion
	}
}
