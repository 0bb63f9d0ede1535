using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Interface for generic option configuration controls.
    /// </summary>
    /// <remarks>
    /// This interface is used by the <see cref="ConfigurationForm"/>.
    /// </remarks>
    public interface IOptionConfigurationControl
    {
        /// <summary>
        /// Gets the category name of the options that are handled be this control.
        /// </summary>
        /// <remarks>This name is shown in the TreeView of the <see cref="ConfigurationForm"/>.</remarks>
        string Category { get; }

        /// <summary>
        /// Gets the name of the options that are handled by this control.
        /// </summary>
        /// <remarks>This name is shown in seperate tab in the <see cref="ConfigurationForm"/>.</remarks>
        string OptionsName { get; }

        /// <summary>
        /// Reads all configuration settings and sets the GUI state accordingly.
        /// </summary>
        void Load();

        /// <summary>
        /// Writes all configuration settings back into their storage. 
        /// </summary>
        /// <remarks>
        /// This method is called automatically by <see cref="ConfigurationForm"/> if the user
        /// presses the OK button.
        /// </remarks>
        void Save();

        /// <summary>
        /// Gets a value indicating wether the user configured settings are valid.
        /// </summary>
        /// <remarks>This value is used to check wether the OK button should be enabled or not.</remarks>
        bool Valid { get; }

        /// <summary>
        /// Gets a control that can be added to a <see cref="TabPage"/>. The user interface
        /// for configuring options should be located inside this control.
        /// </summary>
        /// <remarks>This property is used by the <see cref="ConfigurationForm"/> to add the GUI to the
        /// form.</remarks>
        Control Gui { get; }
    }
}
