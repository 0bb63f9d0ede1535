using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Belrilor.Lin;
using Belrilor.Lin.Contract;
using Belrilor.Lin.Contract.Dialogs;
using Belrilor.Lin.Controls;
using Belrilor.Lin.Dialogs;
using Xunit;

namespace Belrilor.Tests
{
    public class LinTests
    {
        [Fact]
        public void SpeedsAreStandardOrClampedUserDefinedAndCompareByBitrate()
        {
            Assert.Equal(new ushort[] { 2400, 9600, 19200 }, LinSpeed.StandardSpeeds.Select(s => s.Bitrate));
            Assert.True(LinSpeed.StandardSpeeds.All(s => s.IsReadOnly));
            Assert.Throws<InvalidOperationException>(() => LinSpeed.Standard9600Bits.Bitrate = 100);

            var user = new LinSpeed(0);
            Assert.Equal(1, user.Bitrate);
            user.Bitrate = 30000;
            Assert.Equal(20000, user.Bitrate);
            user.Bitrate = 9600;
            Assert.True(user == LinSpeed.Standard9600Bits);
            Assert.False(user.Equals(LinSpeed.Standard9600Bits));
            Assert.Equal(new LinSpeed(9600), user);
            Assert.True(LinSpeed.Standard2400Bits < user && user <= LinSpeed.Standard19200Bits);
        }

        [Fact]
        public void SettingsNotifyTheirAndTheSpeedsChangesAndCompareByValue()
        {
            var speed = new LinSpeed(1000);
            var settings = new LinSettings(speed, LinBusCoupling.Master);
            var changes = new List<string>();
            settings.PropertyChanged += (s, e) => changes.Add(e.PropertyName);

            settings.BusCoupling = LinBusCoupling.Slave;
            speed.Bitrate = 2000;
            settings.Speed = LinSpeed.Standard9600Bits;
            speed.Bitrate = 3000;
            Assert.Equal(new[] { "BusCoupling", "Speed", "Speed" }, changes);

            var other = new LinSettings(new LinSpeed(5000), LinBusCoupling.Slave);
            Assert.Equal(other, new LinSettings(new LinSpeed(5000), LinBusCoupling.Slave));
            Assert.Equal(other.GetHashCode(), new LinSettings(new LinSpeed(5000), LinBusCoupling.Slave).GetHashCode());
            Assert.NotEqual(other, new LinSettings(new LinSpeed(5000), LinBusCoupling.Master));
            Assert.Equal(LinBusCoupling.Slave, new LinSettings().BusCoupling);
        }

        private static DialogResult ShowDialog(ILinSettingsForm dialog, Action<Func<string, Control>> choose, string button)
        {
            var form = (Form)dialog;
            Func<string, Control> find = name => form.Controls.Find(name, true).Single();
            form.Shown += (s, e) =>
            {
                choose(find);
                ((Button)find(button)).PerformClick();
            };
            return dialog.ShowDialog();
        }

        [Fact]
        public void DialogGivesTheChosenSettingsOnOk()
        {
            using (var form = new LinSettingsForm())
            {
                ILinSettingsForm dialog = form;
                dialog.Settings = new LinSettings(LinSpeed.Standard19200Bits, LinBusCoupling.Master);
                var result = ShowDialog(dialog, find =>
                {
                    ((LinSpeedControl)find("mLinSpeed")).SelectedSpeed = LinSpeed.Standard9600Bits;
                    ((RadioButton)find("mRButtonSlave")).Checked = true;
                }, "mButtonOk");

                Assert.Equal(DialogResult.OK, result);
                Assert.Equal("SelectionChanged", TypeDescriptor.GetDefaultEvent(typeof(LinSpeedControl)).Name);
                Assert.Same(LinSpeed.Standard9600Bits, dialog.Settings.Speed);
                Assert.Equal(LinBusCoupling.Slave, dialog.Settings.BusCoupling);
            }
        }

        [Fact]
        public void DialogEditsAUserBitrateInItsOwnEntryAndCancelKeepsTheOld()
        {
            var speed = new LinSpeed(5000);
            var old = new LinSettings(speed, LinBusCoupling.Slave);
            using (var form = new LinSettingsForm())
            {
                ILinSettingsForm dialog = form;
                dialog.Settings = new LinSettings(old.Speed, old.BusCoupling);
                var result = ShowDialog(dialog, find =>
                {
                    var upDown = (NumericUpDown)find("mUpDown");
                    Assert.True(upDown.Enabled);
                    Assert.Equal(5000, upDown.Value);
                    upDown.Value = 6000;
                    ((RadioButton)find("mRButtonMaster")).Checked = true;
                }, "mButtonCancel");

                Assert.Equal(DialogResult.Cancel, result);
                Assert.Equal(6000, dialog.Settings.Speed.Bitrate);
                Assert.Equal(LinBusCoupling.Master, dialog.Settings.BusCoupling);
            }
            Assert.Equal(new LinSettings(new LinSpeed(5000), LinBusCoupling.Slave), old);
            Assert.Same(speed, old.Speed);
        }
    }
}
