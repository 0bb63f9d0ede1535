using Belrilor.CodeIsolators.Gui;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents the interface of an options dialog that shows the option pages in a tree.
    /// </summary>
    public interface IOptionsDialog : IDialog
    {
        /// <summary>
        /// Gets or sets the distance of the splitter between the tree and the option page.
        /// </summary>
        int SplitterDistance { get; set; }
    }
}
