using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.Xml;
using Belrilor.CodeIsolators.Gui;
using Belrilor.Windows.Forms;
using Belrilor.Windows.Forms.DataBinding;

namespace Belrilor.Example
{
    internal static partial class Program
    {
        /// <summary>
        /// The caller's filter text: the item names with their states.
        /// </summary>
        private class FilterText : IFilterTextGenerator
        {
            public string CreateFilterText(IFilterItemList items)
            {
                return string.Join("; ", items.Select(item => item.Name + " = " + item.CurrentState));
            }
        }

        /// <summary>
        /// The caller's help system: Windows Forms' own.
        /// </summary>
        private class WindowsHelp : IHelp
        {
            public void ShowHelp(Control parent, string url, HelpNavigator navigator)
            {
                if (!File.Exists(url))
                    throw new FileNotFoundException("No help file", url);
                Help.ShowHelp(parent, url, navigator);
            }
        }

        /// <summary>
        /// A device setting to bind to.
        /// </summary>
        private class BusSettings : INotifyPropertyChanged
        {
            private int m_Bitrate = 500000;

            public event PropertyChangedEventHandler PropertyChanged;

            public int Bitrate
            {
                get { return m_Bitrate; }
                set
                {
                    m_Bitrate = value;
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs("Bitrate"));
                }
            }

            public DayOfWeek Day { get; set; }
        }

        /// <summary>
        /// Shows the controls in a window until it is closed.
        /// </summary>
        private static void ShowControls(string title, params Control[] controls)
        {
            using (var form = new Form { Text = title, ClientSize = new Size(420, 300) })
            {
                var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown, WrapContents = false, AutoScroll = true };
                panel.Controls.AddRange(controls);
                form.Controls.Add(panel);
                Application.Run(form);
            }
        }

        static partial void AddControlJobs()
        {
            Add("numeral-textbox", "VALUE: shows VALUE in a numeral text box (click the radix letter to switch) and prints the value entered", args =>
            {
                var box = new NumeralSystemTextBox { Value = ulong.Parse(args[0]), Width = 200 };
                ShowControls("Numeral text box", box);
                Console.WriteLine(box.ValueIsValid ? box.Value.ToString() : "invalid: " + box.Text);
            });

            Add("filter-control", "shows a filter control and prints the filter text at each change", args =>
            {
                var filter = new FilterControl { TextGenerator = new FilterText(), ShowHeader = true, Width = 400 };
                filter.Items.Add("Bus", "All", new[] { "All", "CAN", "LIN" }, "Bus of the messages");
                filter.Items.Add("Direction", "Rx", new[] { "Rx", "Tx" }, "Received or sent");
                filter.FilterTextChanged += (sender, e) => Console.WriteLine(filter.FilterText);
                filter.ResetRequested += (sender, e) => Console.WriteLine("reset");
                filter.Expand = true;
                filter.Update();
                ShowControls("Filter control", filter);
            });

            Add("tab-controls", "shows a tab control with add and close buttons, one with a tab per bus and one without headers", args =>
            {
                var tabs = new AddRemoveTabPageTabControl { Size = new Size(400, 120) };
                tabs.TabPages.Add(new TabPage("CAN1"));
                tabs.ShowAddTabPageButton();
                tabs.AddedTabPage += (sender, e) => Console.WriteLine("added");
                tabs.RemovedTabPage += (sender, e) => Console.WriteLine("removed " + e.TabPage.Text);
                var buses = new AssociativeTabControl<string>(new[] { "CAN1", "CAN2", "LIN1" }) { Size = new Size(400, 120) };
                buses["LIN1"].Controls.Add(new Label { Text = "the page of LIN1" });
                var pages = new Belrilor.Windows.Forms.Wizard.HeaderlessTabControl { Size = new Size(400, 60) };
                pages.TabPages.Add(new TabPage("page 1"));
                pages.TabPages[0].Controls.Add(new Label { Text = "a page without a header", AutoSize = true });
                ShowControls("Tab controls", tabs, buses, pages);
            });

            Add("multiselect-tree", "shows a multi-select tree with a node that loads its children when expanded, and a search box", args =>
            {
                var tree = new MultiSelectTreeView { Size = new Size(400, 200) };
                var device = new MultiSelectTreeNode("Device");
                tree.Nodes.Add(device);
                tree.Nodes.Add(new MultiSelectTreeNode("Logger"));
                device.BeginDeferredVisualization("loading...", -1);
                foreach (var name in new[] { "CAN channel 1", "CAN channel 2", "LIN channel 1" })
                    device.Nodes.Add(new MultiSelectTreeNode(name));
                var searcher = new MultiSelectTreeViewItemSearcher(tree);
                var search = new TextBox { Width = 400 };
                search.KeyDown += (sender, e) =>
                {
                    if (e.KeyCode == Keys.Enter)
                        Console.WriteLine(searcher.SearchItem(search.Text, search.Text != searcher.LastSearchPattern) ? tree.SelectedNode.Text : "not found");
                };
                ShowControls("Multi-select tree (Ctrl+click selects more, Enter searches)", search, tree);
            });

            Add("recent-files", "FILE...: adds the files to a recent files menu of size 4 and shows it", args =>
            {
                var stored = new StringCollection();
                var recent = new ToolStripMenuItem("Recent files");
                var manager = new RecentFilesManager(recent, () => stored, files => stored = files, 4);
                foreach (var file in args)
                    manager.AddRecentFile(file);
                manager.RecentFileClick += (sender, e) => Console.WriteLine("open " + e.FileName);
                var menu = new MenuStrip();
                menu.Items.Add(new ToolStripMenuItem("File", null, recent));
                ShowControls("Recent files", menu);
                Console.WriteLine(string.Join(Environment.NewLine, stored.Cast<string>()));
            });

            Add("help", "FILE: opens the help file FILE at its table of contents", args =>
            {
                try
                {
                    new OnlineHelpManager(new WindowsHelp(), args[0]).ShowHelpFile(new Form());
                    Console.WriteLine("help shown");
                }
                catch (FileNotFoundException exception)
                {
                    Console.WriteLine(exception.Message + ": " + exception.FileName);
                }
            });

            Add("device-address", "FILE SERIAL|IP: prints the IP address of a device serial number (or the serial number of an IP address) and adds it to the address lists in the XML file FILE", args =>
            {
                var calculation = new IpAddressCalculation();
                var configuration = File.Exists(args[0])
                    ? DeviceIPAddressControlConfiguration.FromXml(new XmlDocument { InnerXml = File.ReadAllText(args[0]) }.DocumentElement)
                    : new DeviceIPAddressControlConfiguration();
                IPAddress address;
                if (args[1].Contains(".") && IPAddress.TryParse(args[1], out address))
                {
                    Console.WriteLine(calculation.IpAddressToSerialNumber(address) ?? "no serial number");
                    configuration.AddIpAddress(args[1]);
                }
                else
                {
                    Console.WriteLine(calculation.IpAddressFromSerialNumber(args[1]));
                    configuration.AddSerialNumber(args[1]);
                }
                using (var writer = XmlWriter.Create(args[0], new XmlWriterSettings { Indent = true }))
                {
                    writer.WriteStartElement("DeviceAddresses");
                    configuration.ToXml(writer);
                    writer.WriteEndElement();
                }
            });

            Add("device-address-control", "FILE: shows the device address control with the address lists of the XML file FILE", args =>
            {
                var control = new DeviceIPAddressControl { Width = 400 };
                if (File.Exists(args[0]))
                    control.Configuration = DeviceIPAddressControlConfiguration.FromXml(new XmlDocument { InnerXml = File.ReadAllText(args[0]) }.DocumentElement);
                control.AddressChanged += (sender, e) => Console.WriteLine(e.Address?.ToString() ?? "no address");
                ShowControls("Device address", control);
            });

            Add("overlays", "shows a list view and a tree view whose items carry an overlay icon", args =>
            {
                var images = new ImageList();
                images.Images.Add(new Bitmap(16, 16));
                images.Images.Add(new Bitmap(16, 16));
                Console.WriteLine("image list: " + images.SetOverlayImage(1, 1));
                var list = new ListView { SmallImageList = images, View = View.SmallIcon, Size = new Size(400, 100) };
                var item = list.Items.Add("CAN1", 0);
                var tree = new TreeView { ImageList = images, Size = new Size(400, 100) };
                var node = tree.Nodes.Add("CAN1");
                Console.WriteLine("list view item: " + item.SetOverlayImageIndex(1));
                Console.WriteLine("tree node: " + node.SetOverlayImageIndex(1));
                ShowControls("Overlays", list, tree);
            });

            Add("data-binding", "shows a text box and a combo box bound to view models, with errors in an error provider, and prints the committed values", args =>
            {
                var settings = new BusSettings { Day = DayOfWeek.Monday };
                var bitrate = settings.RepresentProperty(s => s.Bitrate).WithDisplayName("Bitrate")
                    .WithValidationRule(value => value <= 0 ? new[] { "The bitrate must be positive." } : null).ByViewModel();
                var day = settings.RepresentProperty(s => s.Day)
                    .WithEnumMap(Enum.GetValues(typeof(DayOfWeek)).Cast<DayOfWeek>().ToDictionary(d => d, d => d.ToString())).ByViewModel();
                var textBox = new TextBox { Width = 200 };
                var comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 200 };
                var commit = new Button { Text = "Commit" };
                var errors = new ErrorProvider();
                var manager = new ViewModelRepresentationBindingManager(errors);
                manager.Bind(textBox.Property(t => t.Text).ToViewModel(bitrate));
                manager.Bind(comboBox.Property(c => c.SelectedItem).WithDataSourceProperty(c => c.DataSource).ToViewModel(day));
                commit.Click += (sender, e) =>
                {
                    if (bitrate.IsValid)
                        bitrate.Commit();
                    day.Commit();
                    Console.WriteLine("{0} {1}", settings.Bitrate, settings.Day);
                };
                ShowControls("Data binding", textBox, comboBox, commit);
            });

            Add("small-controls", "shows a bordered panel, a drop-down area, a tool strip with a spring text box and a resized scrolling panel", args =>
            {
                var borders = new Borders { Size = new Size(400, 30), BorderdEdges = BorderEdges.Top | BorderEdges.Bottom };
                var dropDownButton = new Button { Text = "Drop down", AutoSize = true };
                IDropDownArea area = new DropDownArea(new Label { Text = "the drop-down area", Size = new Size(150, 40), BackColor = Color.LightYellow });
                dropDownButton.Click += (sender, e) => area.Show(dropDownButton, new Point(0, dropDownButton.Height));
                var strip = new ToolStrip { Dock = DockStyle.None, Width = 400 };
                strip.Items.Add(new ToolStripLabel("Find"));
                strip.Items.Add(new ToolStripSpringTextBox());
                var container = new Panel { Size = new Size(400, 80), BorderStyle = BorderStyle.FixedSingle };
                var wide = new Label { Text = "a child that keeps at least 600 pixels", BackColor = Color.LightBlue, MinimumSize = new Size(600, 0) };
                container.Controls.Add(wide);
                new AutoHorizontalScrollResizer(container, wide);
                ShowControls("Small controls", borders, dropDownButton, strip, container);
            });
        }
    }
}
