/*
 * Holds a LIN speed and bus coupling pair and raises PropertyChanged when either is replaced. A
 * change reported by the current speed object is also relayed as a "Speed" change. Equality and
 * hash code are based on both values.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Belrilor.Lin.Contract;

namespace Belrilor.Lin
{
	public class LinSettings : ILinSettings, INotifyPropertyChanged
	{
		private ILinSpeed speed;
		
		private LinBusCoupling busCoupling;
		
		public ILinSpeed Speed
		{
			get
			{
				return this.speed;
			}
			set
			{
				if (value == this.speed)
				{
					return;
				}
				
				// Unsubscribing the old speed first stops a replaced speed from raising Speed
				// notifications here.
				if (this.speed != null)
				{
					this.speed.PropertyChanged -= this.OnSpeedPropertyChanged;
				}
				
				this.speed = value;
				if (this.speed != null)
				{
					this.speed.PropertyChanged += this.OnSpeedPropertyChanged;
				}
				
				this.OnPropertyChanged("Speed");
			}
		}

		public LinBusCoupling BusCoupling
		{
			get
			{
				return this.busCoupling;
			}
			set
			{
				if (value == this.busCoupling)
				{
					return;
				}
				
				this.busCoupling = value;
				this.OnPropertyChanged("BusCoupling");
			}
		}

		public LinSettings(ILinSpeed speed = null, LinBusCoupling busCoupling = 0)
		{
			// A null speed argument falls back to Standard19200Bits.
			this.Speed = speed ?? LinSpeed.Standard19200Bits;
			this.BusCoupling = busCoupling;
		}

		public override string ToString()
		{
			return string.Format("{0} {1}", this.BusCoupling, this.Speed);
		}

		protected bool Equals(LinSettings other)
		{
			return Equals(this.speed, other.Speed) && this.busCoupling == other.BusCoupling;
		}
		
		public override bool Equals(object obj)
		{
			if (obj == null)
			{
				return false;
			}
			
			if (this == obj)
			{
				return true;
			}
			
			// An exact type match is required, so a derived instance never equals a base
			// LinSettings.
			if (obj.GetType() != this.GetType())
			{
				return false;
			}
			
			return this.Equals((LinSettings)obj);
		}

		public override int GetHashCode()
		{
			unchecked
			{
				// Example: a speed hash of 1 and a coupling of 2 give 397 ^ 2 = 399.
				return ((this.speed != null ? this.speed.GetHashCode() : 0) * 397) ^ (int)this.busCoupling;
			}
		}

		private void OnSpeedPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			this.OnPropertyChanged("Speed");
		}

		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
		{
			// The handler is copied to a local, so an unsubscribe after the null check cannot
			// leave a null delegate to invoke.
			PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
			if (propertyChanged != null)
			{
				propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
