using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using Belrilor.Windows.Forms.Properties;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents a <see cref="T:System.Windows.Forms.UserControl" /> for an easy composition of several <see cref="T:System.Windows.Forms.ComboBox" />
    /// controls to one filter text.
    /// </summary>
    public class FilterControl : UserControl
    {
        /// <summary>
        /// Occurs when reset is requested.
        /// </summary>
        public event EventHandler ResetRequested;

        /// <summary>
        /// Occurs when filter text changed.
        /// </summary>
        public event EventHandler FilterTextChanged;

        private bool expand;

        private int dropDownHeight;

        private Button resetButton;

        private bool showHeader;

        private Padding dropDownMargins;

        private IFilterItemList items;

        private IFilterTextGenerator textGenerator;

        private IToolTipProvider toolTipProvider;

        private IContainer components;

        private Button expandButton;

        private TableLayoutPanel tableLayoutPanel;

        private TextBox filterTextBox;

        private ImageList imageList;

        private Panel filterPanel;

        private const string IMAGE_NAME_DOWN = "Down";

        private const string IMAGE_NAME_UP = "Up";

        /// <summary>
        /// Gets or sets a value indicating whether to expand or not.
        /// </summary>
        /// <value>
        /// A value indicating whether to expand or not.
        /// </value>
        [DefaultValue(false)]
        public bool Expand
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return expand;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Only an actual state change resizes the control and swaps the arrow image, so
                // repeated assignments of the same value do nothing.
                if (value != expand)
                {
                    expand = value;
                    if (expand)
                    {
                        lowerContainer();
                    }
                    else
                    {
                        upperContainer();
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the height of the drop down.
        /// </summary>
        /// <value>
        /// The height of the drop down.
        /// </value>
        [DefaultValue(88)]
        public int DropDownHeight
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dropDownHeight;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                dropDownHeight = value;
                // A new drop-down height is applied immediately only when expanded; while
                // collapsed it takes effect at the next expand.
                if (Expand)
                {
                    lowerContainer();
                }
            }
        }

        /// <summary>
        /// Gets the items.
        /// </summary>
        /// <value>
        /// The items.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterItemList Items
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return items;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            private set
            {
                if (items != value)
                {
                    items = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the text generator.
        /// </summary>
        /// <value>
        /// The text generator.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IFilterTextGenerator TextGenerator
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return textGenerator;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                textGenerator = value;
            }
        }

        /// <summary>
        /// Gets or sets the ToolTipProvider.
        /// </summary>
        /// <value>
        /// The ToolTipProvider.
        /// </value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IToolTipProvider ToolTipProvider
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return toolTipProvider;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (toolTipProvider != value)
                {
                    toolTipProvider = value;
                }
            }
        }

        /// <summary>
        /// Gets the filter text.
        /// </summary>
        /// <value>
        /// The filter text.
        /// </value>
        public string FilterText
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return filterTextBox.Text;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the header with the expand button and the filter text is shown.
        /// </summary>
        /// <value>
        /// A value indicating whether the header is shown.
        /// </value>
        public bool ShowHeader
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return showHeader;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                if (showHeader != value)
                {
                    showHeader = value;
                    if (showHeader)
                    {
                        expandButton.Visible = true;
                        filterTextBox.Visible = true;
                        // Showing the header while expanded recomputes the height so the header
                        // row gets its space back.
                        if (Expand)
                        {
                            lowerContainer();
                        }
                    }
                    else
                    {
                        expandButton.Visible = false;
                        filterTextBox.Visible = false;
                        // Hiding the header only changes the height when collapsed; when expanded,
                        // the expanded height keeps its old header allowance until the next expand
                        // or DropDownHeight change.
                        if (!Expand)
                        {
                            upperContainer();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the margins of the drop down area.
        /// </summary>
        /// <value>
        /// The margins of the drop down area.
        /// </value>
        public Padding DropDownMargins
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return dropDownMargins;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // Changing the margins relayouts the whole panel, which also regenerates the
                // filter text.
                if (dropDownMargins != value)
                {
                    dropDownMargins = value;
                    calculateFilterPanel();
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="T:Belrilor.Windows.Forms.FilterControl" /> class.
        /// </summary>
        public FilterControl()
        {
            InitializeComponent();
            dropDownHeight = 88;
            Items = new FilterItemList();
            Items.CurrentStateChanged += onFilterComboBoxItemListChanged;
            filterTextBox.VisibleChanged += onFilterTextBoxVisibleChanged;
            createResetButton();
            // Padding and size are set again after InitializeComponent, which left layout
            // suspended, before layout resumes.
            base.Padding = new Padding(0);
            base.Size = new Size(136, 177);
            ResumeLayout(false);
        }

        /// <summary>
        /// Updates the filter expression and controls.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Update()
        {
            // Relayout already regenerates the filter text, so calling createFilterText again
            // raises FilterTextChanged a second time.
            calculateFilterPanel();
            createFilterText();
            base.Update();
        }

        /// <summary>
        /// Creates the reset button.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createResetButton()
        {
            resetButton = new Button();
            resetButton.Name = "resetButton";
            resetButton.Text = Resources.FilterControl_ResetFilter;
            resetButton.AutoSize = false;
            resetButton.Click += onResetButtonClick;
        }

        /// <summary>
        /// Lower container.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void lowerContainer()
        {
            // The header height is the filter text box plus its vertical margins, or 0 when the
            // header is hidden; with the default margin of 4 and a text box 20 high this gives 28,
            // so the expanded height becomes 28 + DropDownHeight, e.g. 28 + 88 = 116.
            int headerHeight = ((!ShowHeader) ? 0 : (filterTextBox.Margin.Top + filterTextBox.Height + filterTextBox.Margin.Bottom));
            base.Height = headerHeight + DropDownHeight;
            filterPanel.Visible = true;
            expandButton.BackgroundImage = imageList.Images["Down"];
        }

        /// <summary>
        /// Upper container.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void upperContainer()
        {
            // Collapsing leaves only the header row visible; with the header hidden the control
            // shrinks to a height of 0, so a collapsed control without a header takes no space at
            // all.
            base.Height = ((!ShowHeader) ? 0 : (filterTextBox.Margin.Top + filterTextBox.Height + filterTextBox.Margin.Bottom));
            filterPanel.Visible = false;
            expandButton.BackgroundImage = imageList.Images["Up"];
        }

        /// <summary>
        /// Calculate the filter panel.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calculateFilterPanel()
        {
            // Tool tips for the old labels and combo boxes are cleared before the panel is
            // emptied, because the provider still references those controls after they are removed
            // from the panel.
            if (ToolTipProvider != null)
            {
                foreach (Control control in filterPanel.Controls)
                {
                    ToolTipProvider.SetToolTip(control, null);
                }
            }
            // The panel is rebuilt from scratch on every call, so labels are recreated each time
            // while reset button and combo boxes are reused and re-added.
            filterPanel.Controls.Clear();
            int width = 0;
            int height = 0;
            int left = 0;
            calcFilterPanelSize(out width, out height);
            // Layout starts 8 pixels below the top margin; the reset button goes in the first row
            // and every item row follows below it, each row advancing by the common row height
            // plus an 8 pixel gap.
            int top = 8 + dropDownMargins.Top;
            // The selector column starts right of the widest label plus an 8 pixel gap, so all
            // combo boxes and the reset button line up in one column.
            left = width + 8 + dropDownMargins.Left;
            placeObject(resetButton, width, height, top, left);
            top = top + 8 + height;
            for (int i = 0; i < Items.Count; i++)
            {
                placeLabel(width, height, top, i);
                // This cast requires every item in the list to be a FilterItem; any other
                // IFilterItem implementation fails here with an invalid cast.
                placeObject(((FilterItem)Items[i]).ComboBox, width, height, top, left);
                top = top + 8 + height;
            }
            // The filter text is regenerated after each relayout, so FilterTextChanged fires even
            // when only margins or visibility changed.
            createFilterText();
        }

        /// <summary>
        /// Calcs the size of the filter panel.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void calcFilterPanelSize(out int width, out int height)
        {
            width = 0;
            height = 0;
            // Measuring needs a window handle, so reading base.Handle forces handle creation if
            // none exists yet.
            using (Graphics g = Graphics.FromHwnd(base.Handle))
            {
                foreach (IFilterItem item in Items)
                {
                    // The widest label text sets the label column width, and the row height is the
                    // taller of the tallest text and the tallest combo box; with an empty item
                    // list both stay 0.
                    SizeF sizeF = g.MeasureString(item.Name, base.Font);
                    // Sizes are rounded up so a text measured at 40.2 pixels gets 41 and is never
                    // clipped.
                    int textWidth = (int)Math.Ceiling(sizeF.Width);
                    int textHeight = (int)Math.Ceiling(sizeF.Height);
                    int comboBoxHeight = ((FilterItem)item).ComboBox.Height;
                    width = ((textWidth > width) ? textWidth : width);
                    height = ((textHeight > height) ? textHeight : height);
                    height = ((comboBoxHeight > height) ? comboBoxHeight : height);
                }
            }
        }

        /// <summary>
        /// Places the object.
        /// </summary>
        /// <param name="c">The c.</param>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="h">The h.</param>
        /// <param name="s">The s.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void placeObject(Control c, int width, int height, int h, int s)
        {
            // Anchoring left and right keeps the selectors stretching with the panel after the
            // initial width is set.
            c.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            filterPanel.Controls.Add(c);
            c.Location = new Point(s, h);
            // The width stretches to the panel's client width less 24 pixels, the left offset and
            // the right margin; with a client width of 200, left 60 and right margin 0 the control
            // is 116 wide. A negative result is possible on a narrow panel.
            c.Size = new Size(filterPanel.ClientSize.Width - 24 - s - dropDownMargins.Right, height);
        }

        /// <summary>
        /// Places the label of an item.
        /// </summary>
        /// <param name="width">The width.</param>
        /// <param name="height">The height.</param>
        /// <param name="h">The h.</param>
        /// <param name="i">The i.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void placeLabel(int width, int height, int h, int i)
        {
            Label label = new Label();
            label.Text = Items[i].Name;
            if (ToolTipProvider != null)
            {
                ToolTipProvider.SetToolTip(label, Items[i].ToolTip);
            }
            label.AutoSize = false;
            label.TextAlign = ContentAlignment.MiddleLeft;
            // Labels sit at the left margin in the same row as their combo box, using the common
            // row height so text is vertically centred against it.
            label.Location = new Point(dropDownMargins.Left, h);
            label.Size = new Size(width, height);
            filterPanel.Controls.Add(label);
        }

        /// <summary>
        /// Creates the filter text.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void createFilterText()
        {
            if (TextGenerator != null)
            {
                // Without a text generator the filter text is left unchanged and no
                // FilterTextChanged event is raised.
                filterTextBox.Text = TextGenerator.CreateFilterText(Items);
                OnFilterTextChanged(new EventArgs());
            }
        }

        /// <summary>
        /// Handles the Click event of the <see cref="T:System.Windows.Forms.Button" />. Expand or collapse depending on current state.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onExpandButton_Click(object sender, EventArgs e)
        {
            Expand = !Expand;
        }

        /// <summary>
        /// Recalculates the filter panel and the filter text.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onFilterTextBoxVisibleChanged(object sender, EventArgs e)
        {
            calculateFilterPanel();
            createFilterText();
        }

        /// <summary>
        /// Handles the ItemListChanged event of the item list.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="T:Belrilor.Windows.Forms.FilterItemListEventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onFilterComboBoxItemListChanged(object sender, FilterItemListEventArgs e)
        {
            createFilterText();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onResetButtonClick(object sender, EventArgs e)
        {
            OnResetRequested(new EventArgs());
        }

        /// <summary>
        /// Raises the <see cref="E:ResetRequested" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnResetRequested(EventArgs e)
        {
            OnEvent(this.ResetRequested, e);
        }

        /// <summary>
        /// Raises the <see cref="E:FilterTextChanged" /> event.
        /// </summary>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnFilterTextChanged(EventArgs e)
        {
            OnEvent(this.FilterTextChanged, e);
        }

        /// <summary>
        /// Raises an event.
        /// </summary>
        /// <param name="eventHandler">The event handler.</param>
        /// <param name="e">The <see cref="T:System.EventArgs" /> instance containing the event data.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnEvent(EventHandler eventHandler, EventArgs e)
        {
            // With no subscribers the delegate is null and nothing is raised.
            if (eventHandler != null)
            {
                eventHandler(this, e);
            }
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.UserControl" /> and its child controls and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Inits the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(FilterControl));
            expandButton = new System.Windows.Forms.Button();
            tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            filterPanel = new System.Windows.Forms.Panel();
            filterTextBox = new System.Windows.Forms.TextBox();
            imageList = new System.Windows.Forms.ImageList(components);
            tableLayoutPanel.SuspendLayout();
            base.SuspendLayout();
            expandButton.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            expandButton.Dock = System.Windows.Forms.DockStyle.Fill;
            expandButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 12f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            expandButton.Location = new System.Drawing.Point(4, 4);
            expandButton.Margin = new System.Windows.Forms.Padding(4);
            expandButton.Name = "expandButton";
            expandButton.Size = new System.Drawing.Size(21, 21);
            expandButton.TabIndex = 0;
            expandButton.UseVisualStyleBackColor = true;
            expandButton.Click += new System.EventHandler(onExpandButton_Click);
            tableLayoutPanel.ColumnCount = 2;
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100f));
            tableLayoutPanel.Controls.Add(filterPanel, 1, 1);
            tableLayoutPanel.Controls.Add(expandButton, 0, 0);
            tableLayoutPanel.Controls.Add(filterTextBox, 1, 0);
            tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            tableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
            tableLayoutPanel.Name = "tableLayoutPanel";
            tableLayoutPanel.RowCount = 2;
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
            tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
            tableLayoutPanel.Size = new System.Drawing.Size(136, 177);
            tableLayoutPanel.TabIndex = 0;
            filterPanel.AutoScroll = true;
            filterPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            filterPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            filterPanel.Location = new System.Drawing.Point(29, 29);
            filterPanel.Margin = new System.Windows.Forms.Padding(0);
            filterPanel.Name = "filterPanel";
            filterPanel.Size = new System.Drawing.Size(107, 148);
            filterPanel.TabIndex = 2;
            filterTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            filterTextBox.Location = new System.Drawing.Point(33, 4);
            filterTextBox.Margin = new System.Windows.Forms.Padding(4);
            filterTextBox.Name = "filterTextBox";
            filterTextBox.ReadOnly = true;
            filterTextBox.Size = new System.Drawing.Size(99, 20);
            filterTextBox.TabIndex = 1;
            imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject("imageList.ImageStream");
            imageList.TransparentColor = System.Drawing.Color.White;
            imageList.Images.SetKeyName(0, "Down");
            imageList.Images.SetKeyName(1, "Up");
            base.AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            base.Controls.Add(tableLayoutPanel);
            base.Margin = new System.Windows.Forms.Padding(0);
            base.Name = "FilterControl";
            base.Size = new System.Drawing.Size(136, 177);
            tableLayoutPanel.ResumeLayout(false);
            tableLayoutPanel.PerformLayout();
            base.ResumeLayout(false);
        }
    }
}
