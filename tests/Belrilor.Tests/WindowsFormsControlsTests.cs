using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Resources;
using System.Windows.Forms;
using System.Xml;
using Belrilor.CodeIsolators.Gui;
using Belrilor.Windows.Forms;
using Belrilor.Windows.Forms.DataBinding;
using Xunit;

namespace Belrilor.Tests
{
    public class WindowsFormsControlsTests
    {
        /// <summary>Resources from a dictionary, as a caller's resource file gives them.</summary>
        private class DictionaryResourceManager : ResourceManager
        {
            private readonly Dictionary<string, string> m_Texts;

            public DictionaryResourceManager(Dictionary<string, string> texts)
            {
                m_Texts = texts;
            }

            public override string GetString(string name, CultureInfo culture)
            {
                string text;
                return m_Texts.TryGetValue(name, out text) ? text : null;
            }
        }

        private class JoiningTextGenerator : IFilterTextGenerator
        {
            public string CreateFilterText(IFilterItemList items)
            {
                return string.Join(";", items.Select(item => item.Name + "=" + item.CurrentState));
            }
        }

        private class RecordingHelp : IHelp
        {
            public string Url;
            public HelpNavigator Navigator;

            public void ShowHelp(Control parent, string url, HelpNavigator navigator)
            {
                Url = url;
                Navigator = navigator;
            }
        }

        private class NodeSearcher : MultiSelectTreeNodeSearcher
        {
            public NodeSearcher(MultiSelectTreeView treeView)
            {
                TreeView = treeView;
            }
        }

        private class ClickableTabControl : AddRemoveTabPageTabControl
        {
            public void ClickAt(int index, bool closeButton)
            {
                Rectangle tab = GetTabRect(index);
                Cursor.Position = PointToScreen(closeButton ? new Point(tab.Right - 6, tab.Top + 6) : new Point(tab.Left + 3, tab.Bottom - 3));
                OnMouseUp(new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
            }
        }

        public class Device : INotifyPropertyChanged
        {
            private int m_Count;

            public event PropertyChangedEventHandler PropertyChanged;

            public int Count
            {
                get { return m_Count; }
                set
                {
                    m_Count = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Count"));
                }
            }

            public DayOfWeek Day { get; set; }
        }

        public class DeviceView : IViewModelBackend
        {
            public DeviceView(string name)
            {
                Name = name;
            }

            [DisplayName("Device name")]
            public string Name { get; private set; }

            public bool IsValid => true;

            public event PropertyChangedEventHandler PropertyChanged;

            public void Commit() { }

            public void Rollback() { }

            public void Validate() { }

            public IErrorNode CollectErrors() => null;

            public void Dispose() { }
        }

        private static Form Show(Control control)
        {
            var form = new Form { ClientSize = new Size(400, 300) };
            form.Controls.Add(control);
            form.Show();
            Application.DoEvents();
            return form;
        }

        [Fact]
        public void NumeralTextBoxShowsAndReadsValuesInEachRadixWithinItsRange()
        {
            using (var box = new NumeralSystemTextBox())
            {
                var input = box.Controls.OfType<TextBox>().Single();
                Assert.Equal(NumeralSystem.Decimal, box.NumberSystem);
                box.Value = 255;
                // the radix menu switches; a second click keeps the item ticked
                var items = box.Controls.OfType<LinkLabel>().Single().ContextMenuStrip.Items.OfType<ToolStripMenuItem>().ToDictionary(i => (NumeralSystem)i.Tag);
                items[NumeralSystem.Hexadecimal].PerformClick();
                Assert.Equal("FF", box.Text);
                items[NumeralSystem.Hexadecimal].PerformClick();
                Assert.True(items[NumeralSystem.Hexadecimal].Checked);
                Assert.False(items[NumeralSystem.Decimal].Checked);
                items[NumeralSystem.Binary].PerformClick();
                Assert.Equal("11111111", box.Text);
                box.NumberSystem = NumeralSystem.Octal;
                input.Text = "17";
                Assert.Equal(15UL, box.Value);

                box.NumberSystem = NumeralSystem.Hexadecimal;
                input.Text = "ffffffffffffffff";
                Assert.Equal(ulong.MaxValue, box.Value);
                input.Text = "10000000000000000";
                Assert.False(box.ValueIsValid);
                Assert.Throws<InvalidValueException>(() => box.Value);
                input.Text = "1G";
                Assert.False(box.ValueIsValid);

                input.Text = "64";
                box.MaxValue = 50;
                Assert.Equal(50UL, box.Value);
                Assert.Throws<ArgumentOutOfRangeException>(() => box.Value = 51);
                box.ThrowNoExceptionOnInvalidValue = true;
                box.Value = 51;
                Assert.False(box.ValueIsValid);
            }
        }

        [Fact]
        public void FilterControlBuildsComboBoxesFromItsItemsAndResets()
        {
            using (var filter = new FilterControl { TextGenerator = new JoiningTextGenerator() })
            using (Show(filter))
            {
                Assert.Equal(88, filter.DropDownHeight);
                filter.Items.Add("Bus", "All", new[] { "All", "CAN", "LIN" }, "The bus");
                filter.Items.Add("Dir", "Rx", new[] { "Rx", "Tx" }, "The direction");
                int changes = 0, resets = 0;
                filter.FilterTextChanged += (sender, e) => changes++;
                filter.ResetRequested += (sender, e) => resets++;
                filter.Update();
                Assert.Equal("Bus=All;Dir=Rx", filter.FilterText);

                var boxes = filter.Controls.Find("filterPanel", true).Single().Controls.OfType<ComboBox>().ToList();
                Assert.Equal(2, boxes.Count);
                boxes[0].SelectedIndex = 2;
                Assert.Equal("Bus=LIN;Dir=Rx", filter.FilterText);
                Assert.True(changes >= 2);

                ((Button)filter.Controls.Find("resetButton", true).Single()).PerformClick();
                Assert.Equal(1, resets);

                filter.ShowHeader = true;
                filter.Expand = true;
                Assert.Equal(28 + 88, filter.Height);
            }
        }

        [Fact]
        public void TabControlsAddAndCloseTabsWithCancelableEventsAndFindTabsByItem()
        {
            using (var tabs = new ClickableTabControl { Dock = DockStyle.Fill })
            using (Show(tabs))
            {
                tabs.TabPages.Add(new TabPage("first"));
                tabs.ShowAddTabPageButton();
                tabs.ShowAddTabPageButton();
                Assert.Equal(2, tabs.TabCount);
                var added = new List<TabPage>();
                tabs.CreateTabPage += (sender, e) => e.TabPage = new TabPage("created");
                tabs.AddedTabPage += (sender, e) => added.Add(e.TabPage);
                tabs.ClickAt(1, false);
                Assert.Equal(new[] { "first", "created", "" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
                Assert.Same(tabs.TabPages[1], added.Single());

                bool cancel = true;
                var removing = new List<int>();
                tabs.RemovingTabPage += (sender, e) => { removing.Add(e.Index); e.Cancel = cancel; };
                tabs.ClickAt(0, true);
                Assert.Equal(3, tabs.TabCount);
                cancel = false;
                tabs.ClickAt(0, true);
                Assert.Equal(new[] { 0, 0 }, removing);
                Assert.Equal(new[] { "created", "" }, tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
                tabs.HideAddTabPageButton();
                Assert.Equal(1, tabs.TabCount);
            }

            var buses = new[] { "CAN1", "LIN1" };
            using (var associative = new AssociativeTabControl<string>(buses))
            {
                Assert.Equal(2, associative.TabCount);
                Assert.Same(associative.TabPages[1], associative["LIN1"]);
                Assert.Null(associative["CAN2"]);
            }
        }

        [Fact]
        public void MultiSelectTreeSelectsLoadsDeferredChildrenAndSearches()
        {
            using (var tree = new MultiSelectTreeView())
            using (Show(tree))
            {
                var bus = new MultiSelectTreeNode("Bus");
                var can = new MultiSelectTreeNode("CAN channel");
                tree.Nodes.Add(bus);
                tree.Nodes.Add(can);
                bus.BeginDeferredVisualization("loading", -1);
                Assert.Throws<InvalidOperationException>(() => bus.BeginDeferredVisualization("loading", -1));
                var lin = new MultiSelectTreeNode("LIN");
                var replaced = new MultiSelectTreeNode("FlexRay");
                bus.Nodes.Add(replaced);
                bus.Nodes[0] = lin;
                Assert.Null(replaced.Parent);
                Assert.Same(bus, lin.Parent);
                Assert.Equal("loading", ((TreeNode)((TreeNodeCollection)((TreeNode)bus).Nodes)[0]).Text);

                bus.Expand();
                Assert.False(bus.IsVisualizationDeferred);
                Assert.Same(lin, bus.FirstNode);
                Assert.Equal(@"Bus\LIN", lin.FullPath);

                tree.SelectedNode = bus;
                tree.SelectedNode = can;
                Assert.Equal(new[] { can }, tree.SelectedNodes);
                Assert.Equal(SystemColors.Highlight, can.BackColor);
                Assert.NotEqual(SystemColors.Highlight, bus.BackColor);

                var itemSearcher = new MultiSelectTreeViewItemSearcher(tree);
                Assert.True(itemSearcher.SearchItem("lin", true));
                Assert.Same(lin, tree.SelectedNode);
                Assert.True(itemSearcher.SearchItem("chan", false));
                Assert.Same(can, tree.SelectedNode);
                Assert.False(itemSearcher.SearchItem("FlexRay", true));

                var nodeSearcher = new NodeSearcher(tree);
                Assert.True(nodeSearcher.Search("can channel", true));
                Assert.Same(can, tree.SelectedNode);
                // no exact match left, so the continued search takes the partial one in the first root
                Assert.True(nodeSearcher.Search("bu", false));
                Assert.Same(bus, tree.SelectedNode);
                Assert.True(nodeSearcher.Search("I", true));
                Assert.Same(lin, tree.SelectedNode);
            }
        }

        [Fact]
        public void RecentFilesMenuKeepsItsSizeMovesRepeatsToTheTopAndOpensFiles()
        {
            var stored = new StringCollection();
            stored.AddRange(new[] { "a.cfg", "b.cfg", "A.cfg", "c.cfg" });
            var menu = new ToolStripMenuItem("Recent");
            var manager = new RecentFilesManager(menu, () => stored, files => stored = files, 3);
            Assert.Equal(new[] { "a.cfg", "b.cfg", "c.cfg" }, stored.Cast<string>());
            Assert.Equal("&1 a.cfg", menu.DropDownItems[0].Text);

            manager.AddRecentFile("C.CFG");
            manager.AddRecentFile("d.cfg");
            Assert.Equal(new[] { "d.cfg", "C.CFG", "a.cfg" }, stored.Cast<string>());

            manager.RecentFileClick += (sender, e) => e.RemoveFromList = e.FileName == "C.CFG";
            menu.DropDownItems[1].PerformClick();
            Assert.Equal(new[] { "d.cfg", "a.cfg" }, stored.Cast<string>());
            Assert.Equal(2, menu.DropDownItems.Count);

            new RecentFilesManager(menu, () => stored, files => stored = files, 0);
            Assert.Empty(stored);
        }

        [Fact]
        public void OnlineHelpOpensTheHelpFileAtItsTableOfContents()
        {
            var help = new RecordingHelp();
            using (var parent = new Control())
            {
                new OnlineHelpManager(help, "manual.chm").ShowHelpFile(parent);
            }
            Assert.Equal("manual.chm", help.Url);
            Assert.Equal(HelpNavigator.TableOfContents, help.Navigator);
            Assert.Throws<ArgumentNullException>(() => new OnlineHelpManager(help, "manual.chm").ShowHelpFile(null));
        }

        [Fact]
        public void IpAddressesFollowFromSerialNumbersAndTheAddressListsRoundTripInXml()
        {
            var calculation = new IpAddressCalculation();
            Assert.Equal(IPAddress.Parse("169.254.1.2"), calculation.IpAddressFromSerialNumber("HW865791"));
            Assert.Equal("865791", calculation.IpAddressToSerialNumber(IPAddress.Parse("169.254.1.2")));
            Assert.Null(calculation.IpAddressToSerialNumber(IPAddress.Parse("10.0.0.1")));
            Assert.Throws<ArgumentOutOfRangeException>(() => calculation.IpAddressFromSerialNumber("930560"));

            var configuration = new DeviceIPAddressControlConfiguration { AddressClass = DeviceIPAddressControl.DeviceAddressClass.IpAddress };
            configuration.AddSerialNumber("HW865791");
            configuration.AddIpAddress("127.0.0.1");
            configuration.AddIpAddress("127.0.0.2");
            configuration.AddIpAddress("127.0.0.1");
            var text = new StringWriter();
            using (var writer = XmlWriter.Create(text))
            {
                writer.WriteStartElement("Device");
                configuration.ToXml(writer);
                writer.WriteEndElement();
            }
            var document = new XmlDocument();
            document.LoadXml(text.ToString());
            var read = DeviceIPAddressControlConfiguration.FromXml(document.DocumentElement);
            Assert.Equal(DeviceIPAddressControl.DeviceAddressClass.IpAddress, read.AddressClass);
            Assert.Equal(new[] { "127.0.0.1", "127.0.0.2" }, read.IpAddresses);
            Assert.Equal(new[] { "HW865791" }, read.SerialNums);

            using (var control = new DeviceIPAddressControl { Configuration = read })
            {
                Assert.Equal(IPAddress.Loopback, control.Address);
                read.AddressClass = DeviceIPAddressControl.DeviceAddressClass.SerialNumber;
                control.Configuration = read;
                Assert.Equal(IPAddress.Parse("169.254.1.2"), control.Address);
            }
        }

        [Fact]
        public void CodesEnumValuesAndListsTranslateThroughTheResources()
        {
            var resources = new DictionaryResourceManager(new Dictionary<string, string>
            {
                { "Error_001A", "Bus off" }, { "Error_default", "Unknown error" },
                { "Speeds", "0A;1F" }, { "Speeds_0A", "Slow" }, { "Speeds_1F", "Fast" },
                { "Monday", "Start of the week" }
            });
            var translator = new CodeTranslator(resources, "Error");
            Assert.Equal("Bus off", translator.Translate(0x1A));
            Assert.Equal("Unknown error", translator.Translate(0x1B));
            Assert.Null(new CodeTranslator(resources, "Warning").Translate(1));

            Assert.Equal("Start of the week", new ResourceEnumFormatter { ResourceManager = resources }.GetValueNameFromResource(DayOfWeek.Monday));
            Assert.Throws<NullReferenceException>(() => new ResourceEnumFormatter().GetValueNameFromResource(DayOfWeek.Monday));

            using (var box = new ComboBox())
            {
                box.Items.Add("old");
                ushort[] values;
                box.CreateFromResource(resources, "Speeds", out values);
                Assert.Equal(new object[] { "Slow", "Fast" }, box.Items.Cast<object>());
                Assert.Equal(new ushort[] { 10, 31 }, values);
            }
        }

        [Fact]
        public void OverlayIconsAreSetOnImageListsListViewItemsAndTreeNodes()
        {
            using (var images = new ImageList())
            using (var list = new ListView())
            using (var tree = new TreeView())
            {
                images.Images.Add(new Bitmap(16, 16));
                images.Images.Add(new Bitmap(16, 16));
                Assert.True(images.SetOverlayImage(1, 1));

                var item = new ListViewItem("CAN1");
                Assert.False(item.SetOverlayImageIndex(1));
                list.Items.Add(item);
                Assert.True(item.SetOverlayImageIndex(1));

                var node = tree.Nodes.Add("CAN1");
                Assert.True(node.SetOverlayImageIndex(1));
                Assert.False(((TreeNode)null).SetOverlayImageIndex(1));
            }
        }

        [Fact]
        public void ViewModelsBindPropertiesEnumerationsAndConstantsToControls()
        {
            var device = new Device { Count = 3, Day = DayOfWeek.Monday };
            var count = device.RepresentProperty(d => d.Count).WithDisplayName("Count")
                .WithValidationRule(value => value < 0 ? new[] { "negative" } : null).ByViewModel();
            using (var textBox = new TextBox())
            using (var errors = new ErrorProvider())
            using (Show(textBox))
            {
                var manager = new ViewModelRepresentationBindingManager(errors);
                manager.Bind(textBox.Property(t => t.Text).ToViewModel(count));
                Assert.Equal("3", textBox.Text);
                textBox.Text = "7";
                Assert.Equal(7, count.Value);
                textBox.Text = "-2";
                Assert.Equal("negative" + Environment.NewLine, errors.GetError(textBox));
                count.Value = -1;
                Assert.False(count.IsValid);
                Assert.Equal("negative" + Environment.NewLine, errors.GetError(textBox));
                Assert.Throws<InvalidOperationException>(() => count.Commit());
                count.Value = 7;
                Assert.Equal("", errors.GetError(textBox));
                count.Commit();
                Assert.Equal(7, device.Count);
                manager.ClearBindings();
                Assert.Empty(textBox.DataBindings);
            }

            var readOnly = device.RepresentProperty(d => d.Count).AsReadOnly.ByViewModel();
            readOnly.Value = 9;
            readOnly.Commit();
            Assert.Equal(7, device.Count);

            var names = new Dictionary<DayOfWeek, string> { { DayOfWeek.Monday, "Mon" }, { DayOfWeek.Friday, "Fri" } };
            var day = device.RepresentProperty(d => d.Day).WithEnumMap(names).ByViewModel();
            Assert.Equal(2, day.EnumValues.Count);
            Assert.Equal("Mon", day.Value.DisplayName);

            var constant = 5.RepresentConstant().WithDisplayName("Five").ByViewModel();
            Assert.Equal(5, constant.Value);
            Assert.True(constant.IsReadOnly);

            var views = new[] { "b", null, "a" }.RepresentEnumeration<string, DeviceView>((name, parent) => new DeviceView(name))
                .OnCommit((addedItems, removedItems) => { }).ByViewModel();
            views.ApplySort(TypeDescriptor.GetProperties(typeof(DeviceView))["Name"], ListSortDirection.Ascending);
            Assert.Equal(new[] { null, "a", "b" }, views.Select(view => view.Name));
            views.Dispose();
        }

        [Fact]
        public void SmallControlsDrawBordersDropDownAndScroll()
        {
            using (var borders = new Borders { Size = new Size(20, 20), BackColor = Color.White, BorderdEdges = BorderEdges.Top | BorderEdges.Bottom })
            using (var bitmap = new Bitmap(20, 20))
            {
                borders.DrawToBitmap(bitmap, new Rectangle(0, 0, 20, 20));
                Assert.Equal(SystemColors.ControlDark.ToArgb(), bitmap.GetPixel(10, 0).ToArgb());
                Assert.NotEqual(SystemColors.ControlDark.ToArgb(), bitmap.GetPixel(0, 10).ToArgb());
            }

            using (var content = new Label { Size = new Size(80, 40) })
            using (var area = new DropDownArea(content))
            using (var owner = new Button())
            using (Show(owner))
            {
                IDropDownArea dropDown = area;
                dropDown.Show(owner, new Point(0, owner.Height));
                Assert.True(dropDown.Visible);
                Assert.Equal(new Size(80, 40), area.Size);
                dropDown.Close();
                Assert.False(dropDown.Visible);
            }

            using (var panel = new Panel { Size = new Size(300, 100) })
            {
                var child = new Panel { MinimumSize = new Size(200, 0), Margin = new Padding(5) };
                panel.Controls.Add(child);
                new AutoHorizontalScrollResizer(panel, child);
                Assert.Equal(290, child.Width);
                panel.Width = 100;
                Assert.Equal(200, child.Width);
                Assert.True(panel.AutoScroll);
                // a child placed further right than its margin keeps its right margin inside the panel
                child.Left = 50;
                panel.Width = 300;
                Assert.Equal(245, child.Width);
            }
        }
    }
}
