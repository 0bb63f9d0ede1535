using System.Windows.Forms;
namespace Belrilor.Windows.Forms
{
   /// <summary>
   /// Interface exposing public GUI methods
   /// </summary>
   interface IGuiExtensions
   {
      /// <summary>
      /// Create the selction elements of a combo box from a resource file entry
      /// </summary>
      /// <param name="container">combo box container</param>
      /// <param name="resource">name of the resource file container</param>
      /// <param name="listName">entry of the strings list</param>
      /// <param name="valueMap">corresponding enumeration values</param>
      void CreateFromResource(ComboBox container, System.Resources.ResourceManager resource, string listName, out ushort[] valueMap);

      /// <summary>
      /// Create list of string from the identified resource container
      /// </summary>
      /// <param name="resource">hosting resource file</param>
      /// <param name="resourceListName">list string identifier</param>
      /// <param name="items">set of string parsed</param>
      /// <param name="valueMap">corresponding enumeration values</param>
      void ListFromResource(System.Resources.ResourceManager resource, string resourceListName, out string[] items, out ushort[] valueMap);

      /// <summary>
      /// creates a persistence key
      /// </summary>
      /// <param name="control">control for which the key is generated</param>
      /// <returns>the created persistence key</returns>
      string MakePersistenceKey(Control control);

      /// <summary>
      /// determine needed drop down menu width and set it accordingly.
      /// </summary>
      /// <param name="container">combo box to handle</param>
      /// <param name="padding">space adjustment to add to that values.</param>
      void SetRequiredDropDownWidth(ComboBox container, int padding);

      /// <summary>
      /// Synchronics a control non blocking.
      /// </summary>
      /// <param name="control">The control</param>
      /// <param name="action">The action</param>
      void SynchronizeNonBlocking(Control control, System.Action action);

      /// <summary>
      /// Synchronics a control blocking.
      /// </summary>
      /// <param name="control">The control</param>
      /// <param name="action">The action</param>
      void SynchronizeBlocking(Control control, System.Action action);
   }
}
