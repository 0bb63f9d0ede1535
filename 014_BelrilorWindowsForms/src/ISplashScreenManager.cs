namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an class that manages a splash screen form.
    /// </summary>
    public interface ISplashScreenManager
    {
        /// <summary>
        /// Shows the splash screen with a progress.
        /// </summary>
        void ShowSplashScreen();

        /// <summary>
        /// Hides the splash screen if it is shown.
        /// </summary>
        void HideSplashScreen();
    }
}
