using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// A digital or analog input or output port of the device.
    /// </summary>
    public class IoPort : DataObject, ICloneable
    {
        private uint m_Number;
        private bool m_Enabled;
        private string m_Name;
        private IoPortType m_PortType;
        private IoPortDirection m_Direction;
        private TimeSpan m_SampleRate;

        /// <summary>
        /// Initializes a new instance of the <see cref="IoPort"/> class.
        /// </summary>
        public IoPort()
        {
            m_Name = String.Empty;
        }

        /// <summary>
        /// Gets or sets the number of the port.
        /// </summary>
        public uint Number
        {
            get { return m_Number; }
            set { m_Number = value; OnPropertyChanged("Number"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the port is used.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; OnPropertyChanged("Enabled"); }
        }

        /// <summary>
        /// Gets or sets the name of the port.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value ?? String.Empty; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Gets or sets the type of the port.
        /// </summary>
        public IoPortType PortType
        {
            get { return m_PortType; }
            set { m_PortType = value; OnPropertyChanged("PortType"); }
        }

        /// <summary>
        /// Gets or sets the direction of the port.
        /// </summary>
        public IoPortDirection Direction
        {
            get { return m_Direction; }
            set { m_Direction = value; OnPropertyChanged("Direction"); }
        }

        /// <summary>
        /// Gets or sets the interval at which the port is sampled.
        /// </summary>
        public TimeSpan SampleRate
        {
            get { return m_SampleRate; }
            set { m_SampleRate = value; OnPropertyChanged("SampleRate"); }
        }

        /// <summary>
        /// Tests if this port is equal to another.
        /// </summary>
        public override bool Equals(object obj)
        {
            IoPort other = obj as IoPort;
            return other != null && Number == other.Number && Enabled == other.Enabled && Name.Equals(other.Name)
                && PortType == other.PortType && Direction == other.Direction && SampleRate == other.SampleRate;
        }

        /// <summary>
        /// Gets the hash code of the port.
        /// </summary>
        public override int GetHashCode()
        {
            return Number.GetHashCode();
        }

        /// <summary>
        /// Creates a copy of the port.
        /// </summary>
        public virtual object Clone()
        {
            return new IoPort { Number = Number, Enabled = Enabled, Name = Name, PortType = PortType, Direction = Direction, SampleRate = SampleRate };
        }
    }
}
