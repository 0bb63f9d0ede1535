/*
 * Models a WLAN network interface as an Ethernet interface with a fixed type and label, and keeps
 * one shared static instance that is read through two accessors.
 */
namespace Belrilor.StandaloneConfig
{
    public class WlanInterface : EthernetInterface
    {
        internal static WlanInterface instance;

        public WlanInterface(uint addressIndex)
            : base(EthernetInterfaceType.Wlan, "WLAN", addressIndex)
        {
        }

        public override object Clone()
        {
            // The clone carries over only AddressIndex; type and label come from the constructor.
            return new WlanInterface(AddressIndex);
        }

        internal static bool IsInstanceNull()
        {
            return instance == null;
        }

        internal static WlanInterface GetInstance()
        {
            // Returns null until instance is assigned.
            return instance;
        }
    }
}
