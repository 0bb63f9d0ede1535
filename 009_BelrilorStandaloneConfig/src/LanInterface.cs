/*
 * Represents a LAN Ethernet interface: the base gets a fixed LAN type and name, plus the given
 * address index.
 */
namespace Belrilor.StandaloneConfig
{
    public class LanInterface : EthernetInterface
    {
        public LanInterface(uint addressIndex)
            :
            base(EthernetInterfaceType.Lan, "LAN", addressIndex)
        {
        }

        public override object Clone()
        {
            // The copy is built through the constructor, so it keeps the fixed LAN type and name.
            return new LanInterface(AddressIndex);
        }
    }
}
