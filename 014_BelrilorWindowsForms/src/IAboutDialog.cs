using Belrilor.CodeIsolators.Gui;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents the interface of a generic about form.
    /// </summary>
    public interface IAboutDialog : IDialog
    {
        /// <summary>
        /// Gets or sets the support address that is shown in the about form.
        /// </summary>
        string SupportAddress { get; set; }
    }
}
