using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using System.Windows.Forms;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Contract.Dialogs;
using Belrilor.Can.Controllers;
using Belrilor.Can.Controls;
using Belrilor.Can.Dialogs;
using Xunit;

namespace Belrilor.Tests
{
    public class CanDialogsTests
    {
        private static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).First(control => control is T);
        }

        /// <summary>
        /// Focuses the control as a user would before changing it: several handlers take only
        /// changes of the focused control.
        /// </summary>
        private static T Focused<T>(Control root, string name) where T : Control
        {
            var control = Find<T>(root, name);
            control.Focus();
            return control;
        }

        private static void Click(Control root, string name)
        {
            Find<Button>(root, name).PerformClick();
        }

        /// <summary>
        /// Shows the form modally and runs the steps once it is on screen.
        /// </summary>
        private static DialogResult Show(Form form, Action steps)
        {
            Exception error = null;
            form.Shown += (sender, e) =>
            {
                try
                {
                    steps();
                }
                catch (Exception ex)
                {
                    error = ex;
                    form.DialogResult = DialogResult.Abort;
                }
            };
            var result = form.ShowDialog();
            if (error != null)
            {
                ExceptionDispatchInfo.Capture(error).Throw();
            }
            return result;
        }

        /// <summary>
        /// Runs the steps on the next modal form of type T other than the owner once it is open
        /// (a dialog that the control opens itself).
        /// </summary>
        private static void OnNextForm<T>(Form owner, Action<T> steps) where T : Form
        {
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                var form = Application.OpenForms.OfType<T>().FirstOrDefault(f => f != owner && f.Visible);
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                steps(form);
            };
            timer.Start();
        }

        private static ICanControllerCapabilities Capabilities(bool fd)
        {
            return new CanControllerCapabilities(IfiCan.Instance, true, true, true, true, true, true,
                TimeSpan.FromMilliseconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(1),
                true, TimeSpan.FromMilliseconds(1), TimeSpan.FromSeconds(10), TimeSpan.FromMilliseconds(1), fd);
        }

        // job 1: the CAN settings dialog

        [Fact]
        public void CanSettingsFormReturnsTheChosenSettingsOnOkAndKeepsTheOldOnCancel()
        {
            var old = new CanSettings { Bitrate = CanBitrate.Cia500KBit, OperationMode = CanOperationModes.Standard, BitrateDetectTimeout = TimeSpan.FromSeconds(1), BusOffRecoveryTimeout = TimeSpan.FromMilliseconds(100) };
            Action choose = null;
            Func<CanSettingsForm> open = () =>
            {
                var form = new CanSettingsForm { BusName = "CAN 1", EnableListenOnly = true, EnableBusOffRecovery = true };
                form.Settings = old;
                choose = () =>
                {
                    Focused<ComboBox>(form, "mComboBitrates").SelectedItem = CanBitrate.Cia125KBit;
                    Focused<CheckBox>(form, "mCheckBox29bit").Checked = true;
                    Focused<CheckBox>(form, "mCheckBoxLowSpeed").Checked = true;
                    Focused<CheckBox>(form, "mCheckBoxListenOnly").Checked = true;
                    Focused<CheckBox>(form, "mCheckBoxBusOffRecovery").Checked = true;
                    Focused<NumericUpDown>(form, "mUpDownBusOffTimeout").Value = 250;
                };
                return form;
            };

            var ok = open();
            Assert.Equal(DialogResult.OK, Show(ok, () => { choose(); Click(ok, "mButtonOK"); }));
            Assert.Equal(CanBitrate.Cia125KBit, ok.Settings.Bitrate);
            Assert.Equal(CanOperationModes.Standard | CanOperationModes.Extended | CanOperationModes.LowSpeed | CanOperationModes.ListenOnly | CanOperationModes.BusOffRecovery, ok.Settings.OperationMode);
            Assert.Equal(TimeSpan.FromMilliseconds(250), ok.Settings.BusOffRecoveryTimeout);

            var cancel = open();
            Assert.Equal(DialogResult.Cancel, Show(cancel, () => { choose(); Click(cancel, "mButtonCancel"); }));
            Assert.Equal(old, cancel.Settings);
        }

        [Fact]
        public void CanSettingsFormTakesBitrateRegistersAndTheDetectionTimeout()
        {
            // 40:00 has the bit time of the auto-detect entry (00:00) but is a bitrate of its own
            Func<CanSettings, CanSettingsForm> open = settings => new CanSettingsForm
            {
                AllowUserDefinedBitrate = true,
                AllowBitrateDetection = true,
                BitrateDetectionTimeoutMin = TimeSpan.FromSeconds(1),
                BitrateDetectionTimeoutIncrement = TimeSpan.FromSeconds(1),
                Settings = settings
            };
            var form = open(new CanSettings { Bitrate = new CanBitrate(0x40, 0x00), OperationMode = CanOperationModes.Standard });
            Show(form, () =>
            {
                Assert.True(Find<Panel>(form, "mPanelBtrRegister").Visible);
                Assert.False(Find<Panel>(form, "mPanelAutoDetect").Visible);
                var btr1 = Focused<TextBox>(form, "mTextBoxBt1");
                Assert.Equal("00", btr1.Text);
                btr1.Text = "1c";
                form.ValidateChildren();
                Click(form, "mButtonOK");
            });
            Assert.Equal(new CanBitrate(0x40, 0x1C), form.Settings.Bitrate);

            form = open(form.Settings);
            Show(form, () =>
            {
                Focused<ComboBox>(form, "mComboBitrates").SelectedItem = CanBitrate.Empty;
                Assert.True(Find<Panel>(form, "mPanelAutoDetect").Visible);
                Focused<NumericUpDown>(form, "mUpDownTimeout").Value = 4500;
                Click(form, "mButtonOK");
            });
            Assert.Equal(CanBitrate.Empty, form.Settings.Bitrate);
            Assert.Equal(TimeSpan.FromSeconds(4), form.Settings.BitrateDetectTimeout);

            // picking the auto-detect entry shows and keeps the timeout handed in
            form = open(new CanSettings { Bitrate = CanBitrate.Cia500KBit, OperationMode = CanOperationModes.Standard, BitrateDetectTimeout = TimeSpan.FromSeconds(5) });
            Show(form, () =>
            {
                Focused<ComboBox>(form, "mComboBitrates").SelectedItem = CanBitrate.Empty;
                Assert.Equal(5000m, Find<NumericUpDown>(form, "mUpDownTimeout").Value);
                Click(form, "mButtonOK");
            });
            Assert.Equal(TimeSpan.FromSeconds(5), form.Settings.BitrateDetectTimeout);

            // the bitrate control loading with a fixed bitrate selected keeps the timeout handed in
            var bitrates = new CanBitrateCtrl { AutoDetectTimeout = TimeSpan.FromSeconds(5) };
            var host = new Form { ClientSize = bitrates.Size };
            host.Controls.Add(bitrates);
            Show(host, () =>
            {
                Assert.NotEqual(bitrates.AutoDetectBitrate, bitrates.SelectedBitrate);
                Assert.Equal(TimeSpan.FromSeconds(5), bitrates.AutoDetectTimeout);
                host.Close();
            });
        }

        [Fact]
        public void CanSettingsFormKeepsTheSupportedFrameFormatWhenConcurrencyIsTurnedOff()
        {
            var form = new CanSettingsForm { Settings = new CanSettings { Bitrate = CanBitrate.Cia500KBit, OperationMode = CanOperationModes.Standard | CanOperationModes.Extended } };
            form.EnableStandardFrameFormat = false;
            form.AllowConcurrentFrameFormat = false;
            Assert.Equal(CanOperationModes.Extended, form.Settings.OperationMode);
        }

        // job 2: the CAN FD settings dialog

        [Fact]
        public void CanFdSettingsFormReturnsTheEditedSettingsOnOkOnly()
        {
            var given = new CanFdSettings();
            ICanFdSettingsForm form = new CanFdSettingsForm();
            form.ControllerCapabilities = Capabilities(true);
            form.ViewMode = CanBitTimingViewMode.AutobaudList;
            form.Settings = given;
            ICanBitTiming fast = null;
            var result = Show((Form)form, () =>
            {
                var dialog = (Form)form;
                Focused<CheckBox>(dialog, "mCheckBoxEnableFd").Checked = true;
                var fastTimings = Focused<ComboBox>(Find<CanBitTimingCtrl>(dialog, "mFastTimingCtrl"), "mComboTimings");
                fastTimings.SelectedIndex = fastTimings.Items.Count - 1;
                fast = Find<CanBitTimingCtrl>(dialog, "mFastTimingCtrl").SelectedTiming;
                Focused<CheckBox>(dialog, "mCheckBoxExtFormat").Checked = true;
                Focused<CheckBox>(dialog, "mCheckBoxErrorFrameDetection").Checked = true;
                Focused<CheckBox>(dialog, "mCheckBoxBusOff").Checked = true;
                Focused<NumericUpDown>(Find<TimeoutCtrl>(dialog, "mTimeoutBusOffCtrl"), "mUpDownTimeout").Value = 2000;
                Click(dialog, "mButtonOK");
            });

            Assert.Equal(DialogResult.OK, result);
            Assert.NotSame(given, form.Settings);
            Assert.True(form.Settings.Timing.FlexibleDataRateEnabled);
            Assert.Same(fast, form.Settings.Timing.FastTiming);
            Assert.Equal(CanOperationModes.Standard | CanOperationModes.Extended | CanOperationModes.ErrorFrameDetection | CanOperationModes.BusOffRecovery, form.Settings.OperationMode);
            Assert.Equal(TimeSpan.FromSeconds(2), form.Settings.BusOffRecoveryTimeout);
            Assert.False(given.Timing.FlexibleDataRateEnabled);

            var cancelled = new CanFdSettingsForm { ControllerCapabilities = Capabilities(true), Settings = given };
            Show(cancelled, () =>
            {
                Focused<CheckBox>(cancelled, "mCheckBoxListenOnly").Checked = true;
                Click(cancelled, "mButtonCancel");
            });
            Assert.Same(given, cancelled.Settings);
            Assert.Equal(CanOperationModes.Standard, given.OperationMode);
        }

        [Fact]
        public void CanFdSettingsFormKeepsFdOffForAControllerWithoutFd()
        {
            var settings = new CanFdSettings();
            settings.Timing.FlexibleDataRateEnabled = true;
            settings.Timing.StandardTiming = PredefinedCanBitTimings.Instance.CiaFdNominal500KBit;
            var form = new CanFdSettingsForm { ControllerCapabilities = Capabilities(false), Settings = settings };
            Show(form, () =>
            {
                Assert.False(Find<CheckBox>(form, "mCheckBoxEnableFd").Enabled);
                Click(form, "mButtonOK");
            });
            Assert.False(form.Settings.Timing.FlexibleDataRateEnabled);

            // the bus-off timeout follows its group once the read-only flag is cleared
            var ctrl = new CanFdSettingsCtrl { BusOffRecoveryReadOnly = true, ControllerCapabilities = Capabilities(true) };
            ctrl.BusOffRecoveryReadOnly = false;
            Assert.True(Find<TimeoutCtrl>(ctrl, "mTimeoutBusOffCtrl").Enabled);
        }

        // job 3: the autobaud list and its item dialog

        [Fact]
        public void AutobaudListAddsEditsRemovesAndReordersWithinItsLimits()
        {
            var timings = new List<ICanFdBitTiming> { new CanFdBitTiming(), new CanFdBitTiming() };
            timings[1].StandardTiming = PredefinedCanBitTimings.Instance.Cia1000KBit;
            var list = new CanAutobaudListCtrl
            {
                MaxAutobaudTimings = 3,
                ControllerCapabilities = Capabilities(true),
                ControllerProperties = IfiCan.Instance,
                DefaultTiming = new CanFdBitTiming(),
                ValidationSettings = new CanFdSettings(),
                AutobaudTimings = timings
            };
            var host = new Form { ClientSize = list.Size };
            host.Controls.Add(list);
            var view = Find<ListView>(list, "mListViewAutobaudTimings");
            var toolStrip = Find<ToolStrip>(list, "mToolStripAutobaudList");
            Action<int, string> press = (row, button) =>
            {
                view.Items[row].Selected = true;
                toolStrip.Items[button].PerformClick();
            };
            // each row shows the timing it holds, in the order of AutobaudTimings
            Func<string> shown = () => string.Join("|", view.Items.Cast<ListViewItem>().Select(item => item.Text));
            Func<string> names = () => string.Join("|", timings.Select(t => t.StandardTiming.Name + (t.FlexibleDataRateEnabled ? " - " + t.FastTiming.Name : "")));
            string message = null;

            Show(host, () =>
            {
                Assert.Equal(names(), shown());
                press(0, "mToolStripButtonAdd");
                Assert.Equal(3, timings.Count);
                OnNextForm<Form>(host, box => { message = box.Text; box.Close(); });
                press(0, "mToolStripButtonAdd");
                Assert.Equal(3, timings.Count);

                OnNextForm<ConfigureAutobaudItemForm>(host, dialog =>
                {
                    Focused<CheckBox>(dialog, "mCheckBoxEnableFd").Checked = true;
                    Click(dialog, "mButtonOK");
                });
                press(0, "mToolStripButtonEdit");
                Assert.True(timings[0].FlexibleDataRateEnabled);
                Assert.Equal(names(), shown());

                press(0, "mToolStripButtonDown");
                Assert.Equal("1000 kbit/s", timings[0].StandardTiming.Name);
                Assert.Equal(names(), shown());
                press(2, "mToolStripButtonRemove");
                Assert.Equal(2, timings.Count);

                // drag the first row onto the second
                view.Items[0].Selected = true;
                var target = view.PointToScreen(new Point(view.Items[1].Bounds.X + 2, view.Items[1].Bounds.Y + 2));
                typeof(ListView).GetMethod("OnDragDrop", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(view, new object[] { new DragEventArgs(null, 0, target.X, target.Y, DragDropEffects.Move, DragDropEffects.Move) });
                Assert.Equal("1000 kbit/s", timings[1].StandardTiming.Name);
                Assert.Equal(names(), shown());
                host.Close();
            });
            Assert.Equal("Information", message);
        }

        // job 4: the timing editors

        [Fact]
        public void BitTimingCtrlEditsACopyOfAPredefinedTiming()
        {
            var ctrl = new CanBitTimingCtrl { ControllerProperties = IfiCan.Instance };
            var host = new Form { ClientSize = ctrl.Size };
            host.Controls.Add(ctrl);
            Show(host, () =>
            {
                var selects = 0;
                ctrl.SelectChanged += (sender, e) => selects++;
                var combo = Focused<ComboBox>(ctrl, "mComboTimings");
                combo.SelectedItem = combo.Items.Cast<object>().First(item => item.ToString() == "500 kbit/s");
                Assert.Equal(1, selects);
                Assert.False(Find<CanBitTimingGenericCtrl>(ctrl, "mTimingGeneric").Enabled);
                Click(ctrl, "mButtonEdit");
                var copy = (ICanBitTimingRaw)ctrl.SelectedTiming;
                Assert.Equal("500 kbit/s (customized)", copy.Name);
                Assert.Equal(500000.0, copy.CalculatedBitsPerSecond, 3);
                Assert.Contains(copy, ctrl.CustomTimings);
                var raw = Find<CanBitTimingRawCtrl>(ctrl, "mTimingRaw");
                Assert.True(raw.Visible && raw.Enabled);

                Focused<NumericUpDown>(raw, "mUpDownPrescaler").Value = copy.Prescaler * 2;
                Assert.Equal(250000.0, copy.CalculatedBitsPerSecond, 3);
                Assert.Equal(string.Format("{0:F}", 250000.0), Find<TextBox>(raw, "mTextBoxBitsPerSecond").Text);
                host.Close();
            });
        }

        [Fact]
        public void GenericEditCtrlAddsRenamesAndDeletesUserTimings()
        {
            var timings = new List<ICanBitTimingGeneric>();
            var ctrl = new CanBitTimingGenericEditCtrl { Timings = timings };
            var host = new Form { ClientSize = ctrl.Size };
            host.Controls.Add(ctrl);
            Show(host, () =>
            {
                Click(ctrl, "mButtonNew");
                Assert.Equal("New timing", Assert.Single(timings).Name);
                Assert.Equal(500000u, timings[0].BitsPerSecond);
                Focused<TextBox>(ctrl, "mNameTextBox").Text = "My timing";
                Focused<NumericUpDown>(ctrl, "mUpDownTs1").Value = 8;
                Focused<CheckBox>(ctrl, "mCanFdCompatibleCheckBox").Checked = true;
                Assert.Equal("My timing", timings[0].Name);
                Assert.Equal(8, (int)timings[0].TimeSegment1);
                Assert.True(timings[0].IsCanFdCompatible);
                Click(ctrl, "mButtonDelete");
                Assert.Empty(timings);

                // a read-only timing keeps its values when a spin arrow is pressed and the field left
                var locked = new CanBitTimingGeneric(500000, 8, 2, 2, true, false, "fixed");
                timings.Add(locked);
                ctrl.Timings = timings;
                Focused<ComboBox>(ctrl, "mComboTimings").SelectedItem = locked;
                var ts1 = Focused<NumericUpDown>(ctrl, "mUpDownTs1");
                ts1.UpButton();
                Focused<TextBox>(ctrl, "mNameTextBox");
                Assert.Equal(8, (int)locked.TimeSegment1);
                Assert.Equal(8m, ts1.Value);
                host.Close();
            });
        }

        [Fact]
        public void UserTimingsEditorValidatesTheChosenTimingsAsCanFd()
        {
            var editor = new PredefinedCanBitTimingsEditCtrl();
            var hints = Find<CanFdSettingsValidationControl>(editor, "mValidationResultsCtrl");
            // the 500 kbit/s template samples at 87.5 %, which CAN FD does not accept
            Assert.Single(hints.Nodes);
            editor.StandardTimings = new List<ICanBitTimingGeneric> { new CanBitTimingGeneric(500000, 8, 2, 2, false, true, "80 %") };
            Assert.Empty(hints.Nodes);
        }

        [Fact]
        public void TimeoutCtrlClampsToItsRange()
        {
            var ctrl = new TimeoutCtrl { TimeoutMin = TimeSpan.FromMilliseconds(10), TimeoutMax = TimeSpan.FromMilliseconds(5000) };
            var changes = 0;
            ctrl.TimeoutChanged += (sender, e) => changes++;
            ctrl.Timeout = TimeSpan.FromSeconds(8);
            Assert.Equal(TimeSpan.FromMilliseconds(5000), ctrl.Timeout);
            ctrl.Timeout = TimeSpan.Zero;
            Assert.Equal(TimeSpan.FromMilliseconds(10), ctrl.Timeout);
            Assert.Equal(2, changes);
        }
    }
}
