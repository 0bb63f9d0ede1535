using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an object that contains a form that is displayed on startup
    /// of an application.
    /// </summary>
    public interface ISplashScreen
    {
        /// <summary>
        /// Gets the form that is displayed at the startup of an application.
        /// </summary>
        Form Gui { get; }
    }
}
