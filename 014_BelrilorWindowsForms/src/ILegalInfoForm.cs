using Belrilor.CodeIsolators.Gui;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents the interface of a legal info form that displays EULA and open source annotations.
    /// </summary>
    public interface ILegalInfoForm : IDialog
    {
        /// <summary>
        /// Path of the EULA file.
        /// </summary>
        string EulaPath { get; set; }

        /// <summary>
        /// Path of the open source annotation file.
        /// </summary>
        string OpenSourceAnnotationPath { get; set; }
    }
}
