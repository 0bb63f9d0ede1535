/*
 * Represents a USB gadget Ethernet interface whose type and name are fixed, so callers supply only
 * an address index.
 */
namespace Belrilor.StandaloneConfig
{
    public class UsbGadgetInterface : EthernetInterface
    {
        public UsbGadgetInterface(uint addressIndex) : base(EthernetInterface.EthernetInterfaceType.UsbGadget, "USB-Gadget", addressIndex)
        {
        }

        public override object Clone()
        {
            // The copy is rebuilt from AddressIndex alone, and the constructor sets the type and
            // name again.
            return new UsbGadgetInterface(AddressIndex);
        }
    }
}
