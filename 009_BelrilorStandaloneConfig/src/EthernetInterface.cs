using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// Base of the ethernet interfaces of an application: the interface type, its name and the index
    /// of its address.
    /// </summary>
    public abstract class EthernetInterface : DataObject, ICloneable
    {
        /// <summary>
        /// The kinds of ethernet interface.
        /// </summary>
        public enum EthernetInterfaceType
        {
            /// <summary>Wired LAN.</summary>
            Lan,
            /// <summary>Wireless LAN.</summary>
            Wlan,
            /// <summary>Ethernet over the USB gadget port.</summary>
            UsbGadget,
        }

        private readonly EthernetInterfaceType m_InterfaceType;
        private readonly string m_Name;
        private uint m_AddressIndex;

        /// <summary>
        /// Initializes a new instance of the <see cref="EthernetInterface"/> class.
        /// </summary>
        protected EthernetInterface(EthernetInterfaceType interfaceType, string name, uint addressIndex)
        {
            m_InterfaceType = interfaceType;
            m_Name = name;
            m_AddressIndex = addressIndex;
        }

        /// <summary>
        /// Gets the type of the interface.
        /// </summary>
        public EthernetInterfaceType InterfaceType
        {
            get { return m_InterfaceType; }
        }

        /// <summary>
        /// Gets the name of the interface.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
        }

        /// <summary>
        /// Gets or sets the index of the interface's address.
        /// </summary>
        public uint AddressIndex
        {
            get { return m_AddressIndex; }
            set { m_AddressIndex = value; OnPropertyChanged("AddressIndex"); }
        }

        /// <summary>
        /// Tests if this interface is equal to another.
        /// </summary>
        public override bool Equals(object obj)
        {
            EthernetInterface other = obj as EthernetInterface;
            return other != null && InterfaceType == other.InterfaceType && AddressIndex == other.AddressIndex;
        }

        /// <summary>
        /// Gets the hash code of the interface.
        /// </summary>
        public override int GetHashCode()
        {
            return InterfaceType.GetHashCode() ^ AddressIndex.GetHashCode();
        }

        /// <summary>
        /// Gets the name of the interface.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Creates a copy of the interface.
        /// </summary>
        public abstract object Clone();
    }
}
