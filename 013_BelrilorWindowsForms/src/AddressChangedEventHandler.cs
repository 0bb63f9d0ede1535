/*
 * Delegate signature for handlers receiving an IP address change with its event data.
 */
namespace Belrilor.Windows.Forms
{
   public delegate void AddressChangedEventHandler(object sender, IPAddressChangedEventArgs e);
}
