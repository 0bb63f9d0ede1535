/*
 * Provides a borderless, always-on-top splash window that stretches its background image over a
 * fixed 480 by 360 client area centred on the screen. The constructor applies the window settings
 * before assigning the image. The Gui property exposes the form itself, so a manager can run and
 * close it through the ISplashScreen interface.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion Using Directives

namespace Belrilor.Windows.Forms
{
    public class SplashScreen : Form, ISplashScreen
    {
        #region Constructors

        public SplashScreen(Image backgroundImage)
        {
            // A null image is rejected up front, so every instance has a picture to stretch.
            if (backgroundImage == null)
            {
                throw new ArgumentNullException("backgroundImage");
            }

            InitializeComponents();
            BackgroundImage = backgroundImage;
        }

        #endregion Constructors

        #region Methods

        private void InitializeComponents()
        {
            SuspendLayout();

            // Scaling is off, so the client area stays at exactly 480 by 360 rather than being
            // rescaled by font or DPI settings.
            AutoScaleMode = AutoScaleMode.None;
            BackgroundImageLayout = ImageLayout.Stretch;
            ClientSize = new Size(480, 360);
            FormBorderStyle = FormBorderStyle.None;
            Name = "SplashScreen";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "SplashScreen";
            TopMost = true;

            ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion Methods

        #region Properties

        public Form Gui
        {
            get { return this; }
        }

        #endregion Properties

        #region Fields

        private IContainer components;

        #endregion Fields
    }
}
