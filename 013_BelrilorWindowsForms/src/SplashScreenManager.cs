/*
 * Shows a splash form on its own thread with its own message loop, and closes it later from the
 * calling thread. ShowSplashScreen starts that thread and pauses the caller for the load delay.
 * HideSplashScreen blocks until the form's Load event has signalled the shared reset event, then
 * hands the close to the splash thread, which waits the close delay before closing. Both delays
 * are in milliseconds.
 */
#region Using Directives

using System.Threading;
using System.Windows.Forms;

#endregion Using Directives

namespace Belrilor.Windows.Forms
{
    public class SplashScreenManager : ISplashScreenManager
    {
        #region Constructors

        public SplashScreenManager(ISplashScreen splashScreen, int loadDelay, int closeDelay)
        {
            _splashScreen = splashScreen;
            _loadDelay = loadDelay;
            _closeDelay = closeDelay;
        }

        #endregion Constructors

        #region Methods

        private delegate void ClosingDelegate();

        public void ShowSplashScreen()
        {
            Thread thread = new Thread(new ThreadStart(InternalLoadSplashScreen));
            // Set before the thread starts, so a later HideSplashScreen knows to wait for the load
            // signal.
            _started = true;
            thread.Start();
            Thread.Sleep(_loadDelay);
            Application.DoEvents();
        }

        public void HideSplashScreen()
        {
            if (_splashScreen != null)
            {
                // Waits until the splash thread has loaded the form, so the close can be queued.
                if (_started)
                {
                    _loadedEvent.WaitOne();
                }
                if (_splashScreen.Gui.Created)
                {
                    ClosingDelegate closeSplashScreenDelegate = new ClosingDelegate(InternalCloseSplashScreen);
                    // BeginInvoke returns at once, so the close delay is spent on the splash
                    // thread and not on the caller.
                    _splashScreen.Gui.BeginInvoke(closeSplashScreenDelegate);
                }
            }
        }

        private void InternalLoadSplashScreen()
        {
            Form form = (Form)_splashScreen.Gui;
            form.Load += delegate { _loadedEvent.Set(); };
            // Runs a message loop for the form on this thread until the form closes.
            Application.Run(form);
        }

        private void InternalCloseSplashScreen()
        {
            Thread.Sleep(_closeDelay);
            _splashScreen.Gui.Close();
        }

        #endregion Methods

        #region Fields

        private ISplashScreen _splashScreen;
        private int _loadDelay;
        private int _closeDelay;
        private volatile bool _started;
        private ManualResetEvent _loadedEvent = new ManualResetEvent(false);

        #endregion Fields
    }
}
