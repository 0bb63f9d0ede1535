namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Provides a way for generating filter information for file open/save dialogs.
    /// </summary>
    public interface IFilterTextGenerator
    {
        /// <summary>
        /// Generates the filter text for a file dialog from the information that is
        /// stored in the IFilterItemList.
        /// </summary>
        /// <param name="items">Information used for filter text generation.</param>
        /// <returns>The filter string to be used in the <see cref="OpenFileDialog.Filter"/>
        /// and <see cref="SaveFileDialog.Filter"/> properties.</returns>
        string CreateFilterText(IFilterItemList items);
    }
}
