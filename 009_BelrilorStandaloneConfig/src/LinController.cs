using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>Implements the LIN controller configuration.</summary>
    public class LinController : FieldBusController
    {
        private ushort mBitrate;
        private LinBusCoupling mBusCoupling;

        /// <summary>
        /// Initializes a new instance of the <see cref="LinController" /> class with default values.
        /// </summary>
        public LinController()
        {
            this.mBusType = "LIN";
        }

        /// <summary>Gets or sets the bit rate in bit/s.</summary>
        public ushort Bitrate
        {
            get { return this.mBitrate; }
            set { this.mBitrate = value; OnPropertyChanged("Bitrate"); }
        }

        /// <summary>Gets or sets whether the controller is master or slave.</summary>
        public LinBusCoupling BusCoupling
        {
            get { return this.mBusCoupling; }
            set { this.mBusCoupling = value; OnPropertyChanged("BusCoupling"); }
        }

        /// <summary>Gets a value indicating whether this controller is equal to a specified object.</summary>
        public override bool Equals(object obj)
        {
            LinController ctrl = obj as LinController;
            return base.Equals(obj) && ctrl != null && this.Bitrate == ctrl.Bitrate && this.BusCoupling == ctrl.BusCoupling;
        }

        /// <summary>Gets the value for the hash code.</summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Clones the object instance.</summary>
        public override object Clone()
        {
            return new LinController { Enabled = this.Enabled, Number = this.Number, Name = this.Name, Bitrate = this.Bitrate, BusCoupling = this.BusCoupling };
        }
    }
}
