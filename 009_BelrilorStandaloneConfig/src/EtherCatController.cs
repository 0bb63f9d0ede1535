using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>Implements the EtherCAT controller configuration.</summary>
    public class EtherCatController : FieldBusController
    {
        private EtherCatControllerType mControllerType;

        /// <summary>
        /// Initializes a new instance of the <see cref="EtherCatController" /> class with default values.
        /// </summary>
        public EtherCatController()
        {
            this.mBusType = "EtherCAT";
        }

        /// <summary>Gets or sets the type of the EtherCAT controller.</summary>
        public EtherCatControllerType ControllerType
        {
            get { return this.mControllerType; }
            set { this.mControllerType = value; OnPropertyChanged("ControllerType"); }
        }

        /// <summary>Gets a value indicating whether this controller is equal to a specified object.</summary>
        public override bool Equals(object obj)
        {
            EtherCatController ctrl = obj as EtherCatController;
            return base.Equals(obj) && ctrl != null && this.ControllerType == ctrl.ControllerType;
        }

        /// <summary>Gets the value for the hash code.</summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>Clones the object instance.</summary>
        public override object Clone()
        {
            return new EtherCatController { Enabled = this.Enabled, Number = this.Number, Name = this.Name, ControllerType = this.ControllerType };
        }
    }
}
