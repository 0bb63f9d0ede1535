using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Belrilor.CodeIsolators.Gui;
using Belrilor.Windows.Forms;
using Belrilor.Windows.Forms.Wizard;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// The caller's message box and help for the options dialog.
        /// </summary>
        private class FormsMessageBox : IMessageBox, IOnlineHelpManager
        {
            public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                return MessageBox.Show(text, caption, buttons, icon);
            }

            public void ShowHelpFile(Control parent)
            {
                Console.WriteLine("help asked for {0}", parent.Name);
            }
        }

        /// <summary>
        /// An option page with one text box; it is valid when the text box is not empty.
        /// </summary>
        private class TextOption : IOptionConfigurationControl
        {
            private readonly TextBox mTextBox = new TextBox { Location = new Point(8, 8), Width = 200 };
            private readonly Panel mPanel = new Panel();

            public TextOption(string category, string name, string value)
            {
                Category = category;
                OptionsName = name;
                mTextBox.Text = value;
                mPanel.Controls.Add(mTextBox);
            }

            public string Category { get; private set; }
            public string OptionsName { get; private set; }
            public bool Valid { get { return mTextBox.Text.Length > 0; } }
            public Control Gui { get { return mPanel; } }
            public void Load() { }
            public void Save() { Console.WriteLine("{0}/{1} = {2}", Category, OptionsName, mTextBox.Text); }
        }

        /// <summary>
        /// A wizard page with a check box; Next is enabled when it is checked.
        /// </summary>
        private class CheckPage : IWizardPage
        {
            private readonly CheckBox mCheckBox = new CheckBox { Location = new Point(8, 8), AutoSize = true, Checked = true };
            private readonly Panel mPanel = new Panel();

            public event PropertyChangedEventHandler PropertyChanged;

            public CheckPage(string title)
            {
                Title = title;
                Subtitle = "Check the box to go on from " + title + ".";
                mCheckBox.Text = "Ready";
                mCheckBox.CheckedChanged += (sender, e) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("NextButtonEnabled"));
                mPanel.Controls.Add(mCheckBox);
            }

            public string Title { get; private set; }
            public string Subtitle { get; private set; }
            public Control Page { get { return mPanel; } }
            public bool NextButtonEnabled { get { return mCheckBox.Checked; } }
            public bool BackButtonEnabled { get { return true; } }
            public void OnEnterByNext(object sender, WizardOperationEventArgs e) { Console.WriteLine("enter {0}", Title); }
            public void OnEnterByBack(object sender, WizardOperationEventArgs e) { Console.WriteLine("back to {0}", Title); }
            public void OnCancel(object sender, WizardOperationEventArgs e) { }
            public void OnNext(object sender, WizardOperationEventArgs e) { Console.WriteLine("leave {0}", Title); }
            public void OnBack(object sender, WizardOperationEventArgs e) { }
        }

        private class CheckWizard : IWizard
        {
            public void AddPagesTo(IWizardSheet sheet)
            {
                sheet.Pages.Add(new CheckPage("Device"));
                sheet.Pages.Add(new CheckPage("Bus"));
                sheet.Pages.Add(new CheckPage("Summary"));
            }

            public void OnFinishing(object sender, WizardOperationEventArgs e) { Console.WriteLine("finished"); }
            public void OnCanceling(object sender, WizardOperationEventArgs e) { Console.WriteLine("canceled"); }
        }

        static partial void AddDialogJobs()
        {
            Add("about", "[ADDRESS]: opens the about box of this program with the support ADDRESS", args =>
            {
                using (var dialog = new AboutDialog(Assembly.GetEntryAssembly(), null, SystemColors.ControlText))
                {
                    dialog.SupportAddress = args.Length > 0 ? args[0] : "support@example.com";
                    dialog.ShowDialog();
                }
            });
            Add("legal", "[EULA OPENSOURCE]: opens the legal info of the LegalInfo folder beside the program, or of the two files", args =>
            {
                using (var form = new LegalInfoForm())
                {
                    if (args.Length > 1)
                    {
                        form.EulaPath = args[0];
                        form.OpenSourceAnnotationPath = args[1];
                    }
                    ((IDialog)form).ShowDialog();
                }
            });
            Add("options", "opens the options dialog with three pages and prints the saved values", args =>
            {
                var controls = new IOptionConfigurationControl[]
                {
                    new TextOption("Network", "Address", "127.0.0.1"),
                    new TextOption("General", "User", Environment.UserName),
                    new TextOption("General", "Log folder", "logs")
                };
                var messageBox = new FormsMessageBox();
                using (var dialog = new OptionsDialog(controls, messageBox, messageBox, new[] { "General", "Network" }))
                {
                    Console.WriteLine(dialog.ShowDialog());
                }
            });
            Add("wizard", "steps through a wizard of three pages and prints the result", args =>
            {
                using (var dialog = new WizardDialog(new CheckWizard()))
                {
                    Console.WriteLine(dialog.ShowDialog());
                }
            });
            Add("wait", "[SECONDS]: runs an action of SECONDS (3) behind the wait form", args =>
            {
                int seconds = args.Length > 0 ? int.Parse(args[0]) : 3;
                using (var form = new AsyncActionForm("Starting ...", state =>
                {
                    for (int i = 1; i <= seconds; i++)
                    {
                        Thread.Sleep(1000);
                        state.Message = string.Format("{0} of {1} seconds", i, seconds);
                    }
                }))
                {
                    Console.WriteLine("{0} {1}", form.ShowDialog(), form.ActionException);
                }
            });
            Add("splash", "[MILLISECONDS]: shows the splash screen for MILLISECONDS (2000)", args =>
            {
                var manager = new SplashScreenManager(new SplashScreen(new Bitmap(480, 360)), args.Length > 0 ? int.Parse(args[0]) : 2000, 0);
                manager.ShowSplashScreen();
                manager.HideSplashScreen();
            });
        }
    }
}
