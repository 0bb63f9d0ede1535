using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using System.Windows.Forms;
using Label = System.Windows.Forms.Label;
using Belrilor.CodeIsolators.Gui;
using Belrilor.Windows.Forms;
using Belrilor.Windows.Forms.Wizard;
using Xunit;

namespace Belrilor.Tests
{
    public class WindowsFormsDialogsTests
    {
        private static IEnumerable<T> Find<T>(Control root) where T : Control
        {
            foreach (Control child in root.Controls)
            {
                if (child is T)
                    yield return (T)child;
                foreach (T found in Find<T>(child))
                    yield return found;
            }
        }

        private static Button Button(Control root, string text)
        {
            return Find<Button>(root).Single(b => b.Text == text);
        }

        private static void Pump(Func<bool> done)
        {
            for (int i = 0; i < 200 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void AboutDialogListsEachLoadedAssemblyOnceSortedAndCopiesThem()
        {
            using (var dialog = new AboutDialog(typeof(AboutDialog).Assembly, null, Color.Black))
            {
                dialog.SupportAddress = "support@example.com";
                dialog.Show();
                Assert.StartsWith("About ", dialog.Text);
                Assert.Contains(Find<Label>(dialog), l => l.Text.Contains(Environment.NewLine + "Version "));

                ListView list = Find<ListView>(dialog).Single();
                var names = list.Items.Cast<ListViewItem>().Select(i => i.SubItems[0].Text + i.SubItems[1].Text + i.SubItems[2].Text).ToList();
                Assert.Contains(list.Items.Cast<ListViewItem>(), i => i.Text == "Belrilor.Windows.Forms" && i.SubItems[2].Text == typeof(AboutDialog).Assembly.Location);
                Assert.Equal(names.Distinct().OrderBy(n => n, StringComparer.CurrentCulture), names);

                Button(dialog, "Copy").PerformClick();
                Assert.Contains("Belrilor.Windows.Forms " + typeof(AboutDialog).Assembly.GetName().Version + " ", Clipboard.GetText());

                // An empty address hides the link but keeps the last address.
                dialog.SupportAddress = null;
                Assert.False(Find<LinkLabel>(dialog).Single().Visible);
                Assert.Equal("support@example.com", dialog.SupportAddress);
            }
        }

        /// <summary>
        /// Runs in the domain of <see cref="LegalInfoTexts"/>: opens the form and hands back the texts of its tabs.
        /// </summary>
        public static void ShowLegalInfoForm()
        {
            using (var form = new LegalInfoForm())
            {
                ((IDialog)form).Show();
                AppDomain.CurrentDomain.SetData("texts", Find<TextBox>(form).Select(t => t.Text).ToArray());
            }
        }

        /// <summary>
        /// LegalInfoForm reads the LegalInfo folder beside the program, and a test runner has no
        /// program: a small one is written to the folder and run in a domain of its own.
        /// </summary>
        private static string[] LegalInfoTexts(string folder)
        {
            AssemblyBuilder builder = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("LegalInfoHost"), AssemblyBuilderAccess.Save, folder);
            TypeBuilder type = builder.DefineDynamicModule("LegalInfoHost.exe", "LegalInfoHost.exe").DefineType("Host", TypeAttributes.Public);
            MethodBuilder main = type.DefineMethod("Main", MethodAttributes.Public | MethodAttributes.Static, typeof(void), new[] { typeof(string[]) });
            main.GetILGenerator().Emit(OpCodes.Call, typeof(WindowsFormsDialogsTests).GetMethod("ShowLegalInfoForm"));
            main.GetILGenerator().Emit(OpCodes.Ret);
            type.CreateType();
            builder.SetEntryPoint(main);
            builder.Save("LegalInfoHost.exe");

            AppDomain domain = AppDomain.CreateDomain("LegalInfo", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory });
            try
            {
                domain.ExecuteAssembly(Path.Combine(folder, "LegalInfoHost.exe"));
                return (string[])domain.GetData("texts");
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        [Fact]
        public void LegalInfoFormShowsEachFileOfTheLegalInfoFolderInItsTabAndTheErrorOfAMissingOne()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(folder, "LegalInfo"));
            File.WriteAllText(Path.Combine(folder, "LegalInfo", "EULA TORRELIO Networks AB.txt"), "first\nsecond\nthird");
            try
            {
                string[] texts = LegalInfoTexts(folder);
                Assert.Equal(string.Join(Environment.NewLine, "first", "second", "third"), texts[0]);
                Assert.StartsWith("Error loading '" + Path.Combine(folder, "LegalInfo", "OpenSource.txt") + "'", texts[1]);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        private class OptionPage : IOptionConfigurationControl
        {
            public string Category { get; set; }
            public string OptionsName { get; set; }
            public bool Valid { get; set; }
            public Control Gui { get; set; }
            public int Loaded;
            public int Saved;

            public void Load() { Loaded++; }
            public void Save() { Saved++; }
        }

        private class MessageBoxAnswers : IMessageBox
        {
            public Queue<DialogResult> Answers = new Queue<DialogResult>();
            public List<string> Texts = new List<string>();

            public DialogResult Show(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
            {
                Texts.Add(text);
                return Answers.Dequeue();
            }
        }

        private class NoHelp : IOnlineHelpManager
        {
            public void ShowHelpFile(Control parent) { }
        }

        [Fact]
        public void OptionsDialogOrdersCategoriesAndSavesAfterTheUserAcceptsInvalidPages()
        {
            var extra = new OptionPage { Category = "Advanced", OptionsName = "Logging", Valid = true, Gui = new Panel() };
            var address = new OptionPage { Category = "Network", OptionsName = "Address", Valid = false, Gui = new Panel() };
            var display = new OptionPage { Category = "General", OptionsName = "Display", Valid = true, Gui = new Panel() };
            var messageBox = new MessageBoxAnswers();
            messageBox.Answers.Enqueue(DialogResult.Cancel);
            messageBox.Answers.Enqueue(DialogResult.OK);

            using (var dialog = new OptionsDialog(new IOptionConfigurationControl[] { extra, address, display }, new NoHelp(), messageBox, new[] { "General", "network" }))
            {
                dialog.Show();
                Assert.Equal(1, address.Loaded);

                TreeView tree = Find<TreeView>(dialog).Single();
                Assert.Equal(new[] { "General", "Network", "Advanced" }, tree.Nodes.Cast<TreeNode>().Select(n => n.Text));
                Assert.Same(display.Gui, Find<Panel>(dialog).Single(p => p.Controls.Contains(display.Gui)).Controls[0]);

                // The first answer keeps the dialog open and saves nothing, the second saves every page.
                ((IButtonControl)dialog.AcceptButton).PerformClick();
                Assert.Equal(0, address.Saved + display.Saved + extra.Saved);
                Assert.Contains("Address", messageBox.Texts[0]);
                Assert.DoesNotContain("Display", messageBox.Texts[0]);

                ((IButtonControl)dialog.AcceptButton).PerformClick();
                Assert.Equal(3, address.Saved + display.Saved + extra.Saved);
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
            }

            using (var empty = new OptionsDialog(new IOptionConfigurationControl[0], new NoHelp(), messageBox, new string[0]))
            {
                empty.Show();
                Assert.True(empty.Visible);
            }
        }

        private class StepPage : IWizardPage
        {
            public event PropertyChangedEventHandler PropertyChanged;
            public string Title { get; set; }
            public string Subtitle { get; set; }
            public Control Page { get; } = new Panel();
            public bool NextButtonEnabled { get; set; } = true;
            public bool BackButtonEnabled { get; set; } = true;
            public bool VetoEnterByNext;
            public List<string> Calls = new List<string>();

            public void OnEnterByNext(object sender, WizardOperationEventArgs e) { Calls.Add("EnterByNext"); e.Cancel = VetoEnterByNext; }
            public void OnEnterByBack(object sender, WizardOperationEventArgs e) { Calls.Add("EnterByBack"); }
            public void OnCancel(object sender, WizardOperationEventArgs e) { Calls.Add("Cancel"); }
            public void OnNext(object sender, WizardOperationEventArgs e) { Calls.Add("Next"); }
            public void OnBack(object sender, WizardOperationEventArgs e) { Calls.Add("Back"); }

            public void Change(string name)
            {
                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
            }
        }

        private class ThreePageWizard : IWizard
        {
            public StepPage[] Pages = Enumerable.Range(1, 3).Select(i => new StepPage { Title = "Step " + i, Subtitle = "About step " + i }).ToArray();
            public int Finished;

            public void AddPagesTo(IWizardSheet sheet)
            {
                foreach (StepPage page in Pages)
                    sheet.Pages.Add(page);
            }

            public void OnFinishing(object sender, WizardOperationEventArgs e) { Finished++; }
            public void OnCanceling(object sender, WizardOperationEventArgs e) { }
        }

        [Fact]
        public void WizardDialogStepsThroughThePagesAndFinishes()
        {
            var wizard = new ThreePageWizard();
            using (var dialog = new WizardDialog(wizard))
            {
                dialog.Show();
                TabControl tabs = Find<TabControl>(dialog).Single();
                ListView list = Find<ListView>(dialog).Single();
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.Equal("Step 1", Find<Label>(dialog).First(l => l.Text.StartsWith("Step")).Text);
                Assert.False(Button(dialog, "< Back").Enabled);

                Button(dialog, "Next >").PerformClick();
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Equal(new[] { "EnterByNext", "Next" }, wizard.Pages[0].Calls);
                Assert.Equal(new[] { 2, 1, 0 }, list.Items.Cast<ListViewItem>().Select(i => i.ImageIndex));

                Button(dialog, "< Back").PerformClick();
                Assert.Equal(0, tabs.SelectedIndex);
                Assert.Equal(new[] { "EnterByNext", "Back" }, wizard.Pages[1].Calls);

                // Finish needs every page from the current one on to allow Next.
                wizard.Pages[2].NextButtonEnabled = false;
                wizard.Pages[0].Change("NextButtonEnabled");
                Assert.False(Button(dialog, "Finish").Enabled);
                wizard.Pages[2].NextButtonEnabled = true;
                wizard.Pages[0].Change("NextButtonEnabled");

                Button(dialog, "Finish").PerformClick();
                Assert.Equal(DialogResult.OK, dialog.DialogResult);
                Assert.Equal(1, wizard.Finished);
                Assert.Equal(new[] { "EnterByNext", "Next" }, wizard.Pages[2].Calls);
            }
        }

        [Fact]
        public void WizardDialogStaysOnAPageWhoseNextPageVetoesAndKeepsThePageListInStep()
        {
            var wizard = new ThreePageWizard();
            wizard.Pages[1].VetoEnterByNext = true;
            using (var dialog = new WizardDialog(wizard))
            {
                dialog.Show();
                TabControl tabs = Find<TabControl>(dialog).Single();
                Button(dialog, "Next >").PerformClick();
                Assert.Equal(0, tabs.SelectedIndex);

                dialog.Pages.RemoveAt(1);
                Assert.Equal(new[] { "Step 1", "Step 3" }, Find<ListView>(dialog).Single().Items.Cast<ListViewItem>().Select(i => i.Text));
                Assert.Equal(new[] { "Step 1", "Step 3" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
                Assert.False(wizard.Pages[1].Page.IsDisposed);

                Button(dialog, "Next >").PerformClick();
                Assert.Equal(1, tabs.SelectedIndex);
                Assert.Same(wizard.Pages[2].Page, tabs.SelectedTab.Controls[0]);
            }
        }

        [Fact]
        public void AsyncActionFormRunsTheActionShowsItsMessageAndKeepsItsException()
        {
            var failure = new InvalidOperationException("broken");
            using (var form = new AsyncActionForm("Starting", state =>
            {
                state.Message = "Halfway";
                Thread.Sleep(500);
                throw failure;
            }))
            {
                Assert.Equal(DialogResult.Abort, form.ShowDialog());
                Assert.Same(failure, form.ActionException);
                Assert.Equal("Halfway", form.Message);
            }

            int runs = 0;
            using (var form = new AsyncActionForm("Working", () => runs++))
            {
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Null(form.ActionException);
                Assert.Equal(1, runs);
            }

            // Not caught, the exception leaves the closed form on the UI thread (Mono's timer
            // hands it out of ShowDialog) instead of ending the process from a pool thread.
            using (var form = new AsyncActionForm("Failing", state => { throw failure; }, false))
            {
                Assert.Same(failure, Record.Exception(() => form.ShowDialog()));
                Assert.Equal(DialogResult.Abort, form.DialogResult);
            }
        }

        /// <summary>
        /// A splash whose own thread takes a while before it gets the form.
        /// </summary>
        private class SlowSplash : ISplashScreen
        {
            public readonly Form Form = new SplashScreen(new Bitmap(48, 36));
            private readonly Thread creator = Thread.CurrentThread;

            public Form Gui
            {
                get
                {
                    if (Thread.CurrentThread != creator)
                        Thread.Sleep(300);
                    return Form;
                }
            }
        }

        [Fact]
        public void SplashScreenManagerShowsTheSplashOnItsOwnThreadAndHidesIt()
        {
            var splash = new SplashScreen(new Bitmap(48, 36));
            var manager = new SplashScreenManager(splash, 300, 0);

            manager.ShowSplashScreen();
            Pump(() => splash.Created);
            Assert.True(splash.Created);
            Assert.True(splash.InvokeRequired);

            manager.HideSplashScreen();
            Pump(() => splash.IsDisposed);
            Assert.True(splash.IsDisposed);

            // hidden at once, before the splash thread has made the form
            var slow = new SlowSplash();
            var slowManager = new SplashScreenManager(slow, 0, 0);
            slowManager.ShowSplashScreen();
            slowManager.HideSplashScreen();
            Pump(() => slow.Form.IsDisposed);
            Assert.True(slow.Form.IsDisposed);
        }
    }
}
