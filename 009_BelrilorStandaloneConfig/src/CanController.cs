using System;
using Belrilor.Can;
using Belrilor.Can.Contract;

namespace Belrilor.StandaloneConfig
{
    /// <summary>Implements the CAN controller configuration.</summary>
    public class CanController : FieldBusController
    {
        private ICanFdSettings mSettings;

        /// <summary>
        /// Initializes a new instance of the <see cref="CanController" /> class with default settings.
        /// </summary>
        public CanController()
        {
            this.mBusType = "CAN";
            this.mSettings = new CanFdSettings();
        }

        /// <summary>Gets or sets the CAN settings: timing, operation mode and bus off recovery.</summary>
        public ICanFdSettings Settings
        {
            get { return this.mSettings; }
            set { this.mSettings = value; OnPropertyChanged("Settings"); }
        }

        /// <summary>Gets a value indicating whether this controller is equal to a specified object.</summary>
        public override bool Equals(object obj)
        {
            CanController ctrl = obj as CanController;
            return base.Equals(obj) && ctrl != null && this.Settings.Equals(ctrl.Settings);
        }

        /// <summary>Gets the value for the hash code.</summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Clones the object instance.</summary>
        public override object Clone()
        {
            CanController clone = new CanController();
            clone.Enabled = this.Enabled;
            clone.Number = this.Number;
            clone.Name = this.Name;
            clone.Settings = (ICanFdSettings)this.Settings.Clone();
            return clone;
        }
    }
}
