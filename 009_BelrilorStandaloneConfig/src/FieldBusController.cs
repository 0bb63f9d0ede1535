using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// Base of the bus controllers of an application: the bus type, the controller's number and name
    /// and whether it is used.
    /// </summary>
    public abstract class FieldBusController : DataObject, ICloneable
    {
        /// <summary>
        /// The bus type ("CAN", "LIN", "FlexRay", "EtherCAT"), set by the derived class.
        /// </summary>
        protected string mBusType;

        private uint mNumber;
        private string mName;
        private bool mEnabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="FieldBusController"/> class.
        /// </summary>
        protected FieldBusController()
        {
            this.mBusType = String.Empty;
            this.mName = String.Empty;
        }

        /// <summary>Gets the bus type of the controller.</summary>
        public string BusType
        {
            get { return this.mBusType; }
        }

        /// <summary>Gets or sets the number of the controller.</summary>
        public uint Number
        {
            get { return this.mNumber; }
            set { this.mNumber = value; OnPropertyChanged("Number"); }
        }

        /// <summary>Gets or sets the name of the controller.</summary>
        public string Name
        {
            get { return this.mName; }
            set { this.mName = value ?? String.Empty; OnPropertyChanged("Name"); }
        }

        /// <summary>Gets or sets a value indicating whether the controller is used.</summary>
        public bool Enabled
        {
            get { return this.mEnabled; }
            set { this.mEnabled = value; OnPropertyChanged("Enabled"); }
        }

        /// <summary>Gets a value indicating whether this controller is equal to a specified object.</summary>
        public override bool Equals(object obj)
        {
            FieldBusController ctrl = obj as FieldBusController;
            return ctrl != null && this.BusType.Equals(ctrl.BusType) && this.Number == ctrl.Number
                && this.Name.Equals(ctrl.Name) && this.Enabled == ctrl.Enabled;
        }

        /// <summary>Gets the value for the hash code.</summary>
        public override int GetHashCode()
        {
            return this.BusType.GetHashCode() ^ this.Number.GetHashCode();
        }

        /// <summary>Gets the bus type and number, such as "CAN 1".</summary>
        public override string ToString()
        {
            return String.Format("{0} {1}", this.BusType, this.Number);
        }

        /// <summary>Clones the object instance.</summary>
        public abstract object Clone();
    }
}
