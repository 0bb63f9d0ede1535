/*
 * A user control for editing an ordered list of CAN FD bit timings. It keeps the list in
 * AutobaudTimings and shows one ListViewItemTiming row per entry, and each row holds a reference
 * to its entry. The toolbar buttons and a double-click edit, add, remove and move entries. Each
 * action updates both the list and the rows so that row index i stays in step with list index i.
 * Dragging rows in ListViewWithReordering reorders them, and the owner's list is then rebuilt from
 * the new row order. Adding clones DefaultTiming, and editing needs ValidationSettings, so both
 * must be set before those actions are used.
 */
namespace Belrilor.Can.Controls
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using Belrilor.Can.Contract.Controllers;
    using Belrilor.Can.Contract;
    using Belrilor.Can.Dialogs;
    using Belrilor.Can.Localization;
    using Belrilor.Can.Properties;

    public partial class CanAutobaudListCtrl : UserControl
    {
        #region Fields

        /// <summary>
        /// Upper bound for AddAutobaudTimingToList, which refuses to add once the count reaches
        /// this value.
        /// </summary>
        private int _maxAutobaudTimings = 32;
        /// <summary>
        /// Lower bound for RemoveAutobaudTimingFromList, which refuses to remove while the count is
        /// at or below this value.
        /// </summary>
        private int _minAutobaudTimings = 1;
        private ICanControllerProperties _controllerProperties;
        private ICanControllerCapabilities _controllerCapabilities;
        private bool _flexibleDataRateSwitchReadOnly;
        
        /// <summary>
        /// Shared settings object handed to the edit dialog, with its Timing pointed at the copy
        /// being edited.
        /// </summary>
        private ICanFdSettings _validationSettings;
        /// <summary>
        /// Template that is cloned for each entry added through the Add button; the entry created
        /// in the constructor does not use it.
        /// </summary>
        private ICanFdBitTiming _defaultTiming;
        /// <summary>
        /// Kept in the same order as the list view rows.
        /// </summary>
        private IList<ICanFdBitTiming> _autobaudTimings = new List<ICanFdBitTiming>();

        private IContainer components;
        private ToolStrip mToolStripAutobaudList;
        private ListViewWithReordering mListViewAutobaudTimings;
        private ToolStripButton mToolStripButtonEdit;
        private ToolStripButton mToolStripButtonAdd;
        private ToolStripButton mToolStripButtonRemove;
        private ColumnHeader mColumnHeaderTiming;
        private ToolStripButton mToolStripButtonUp;
        private ToolStripButton mToolStripButtonDown;

        #endregion

        #region Constructors

        public CanAutobaudListCtrl()
        {
            InitializeComponent();
            InitializeControlElements();
        }
        
        #endregion
        #region Methods

        private void InitializeControlElements()
        {
            // The list is still the empty field list here, so a new CanFdBitTiming is always added
            // and the control starts with one row before any property is set.
            AddDefaultTimingIfEmpty();
            UpdateListViewItems();
        }

        private void AddDefaultTimingIfEmpty()
        {
            if (AutobaudTimings.Count > 0)
            {
                return;
            }

            var timing = new CanFdBitTiming();
            AutobaudTimings.Add(timing);
        }

        /// <summary>
        /// Rebuilds every row from the list in list order, so row index i shows list entry i;
        /// MoveAutobaudTimingUp and MoveAutobaudTimingDown rely on this match.
        /// </summary>
        private void UpdateListViewItems()
        {
            mListViewAutobaudTimings.Items.Clear();

            using (var enumerator = _autobaudTimings.GetEnumerator())
            {
                ListViewItemTiming item;
                while (enumerator.MoveNext())
                {
                    item = new ListViewItemTiming(enumerator.Current);
                    mListViewAutobaudTimings.Items.Add(item);
                }
            }    
        }
        
        public int MaxAutobaudTimings
        {
            get
            {
                return _maxAutobaudTimings;
            }
            set
            {
                _maxAutobaudTimings = value;
            }
        }

        public int MinAutobaudTimings
        {
            get
            {
                return _minAutobaudTimings;
            }
            set
            {
                _minAutobaudTimings = value;
            }
        }

        public ICanControllerProperties ControllerProperties
        {
            get
            {
                return _controllerProperties;
            }
            set
            {
                _controllerProperties = value;
            }
        }

        public ICanControllerCapabilities ControllerCapabilities
        {
            get
            {
                return _controllerCapabilities;
            }
            set
            {
                _controllerCapabilities = value;
            }
        }

        public bool FlexibleDataRateSwitchReadOnly
        {
            get
            {
                return _flexibleDataRateSwitchReadOnly;
            }
            set
            {
                if (_flexibleDataRateSwitchReadOnly == value)
                {
                    return;
                }

                _flexibleDataRateSwitchReadOnly = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICanFdSettings ValidationSettings
        {
            get
            {
                return _validationSettings;
            }
            set
            {
                _validationSettings = value;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IList<ICanFdBitTiming> AutobaudTimings
        {
            get
            {
                return _autobaudTimings;
            }
            set
            {
                // The caller's list object itself is kept, so later add, remove and reorder
                // actions change that list in place. It must not be null, because the rows are
                // rebuilt from it right away.
                _autobaudTimings = value;
                UpdateListViewItems();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICanFdBitTiming DefaultTiming
        {
            get
            {
                return _defaultTiming;
            }
            set
            {
                _defaultTiming = value;
            }
        }

        #region Handlers

        /// <summary>
        /// The dialog works on a clone of the row's timing, so cancelling leaves the entry
        /// unchanged.
        /// </summary>
        private void EditAutobaudTiming(ListViewItemTiming item)
        {
            var configureForm = new ConfigureAutobaudItemForm()
            {
                ControllerProperties = ControllerProperties,
                ControllerCapabilities = ControllerCapabilities,
                FlexibleDataRateSwitchReadOnly = FlexibleDataRateSwitchReadOnly,
                Timing = (ICanFdBitTiming)item.Timing.Clone(),
            };

            // The shared ValidationSettings keeps pointing at this copy after the dialog closes,
            // on cancel as well.
            ValidationSettings.Timing = configureForm.Timing;
            configureForm.ValidationSettings = ValidationSettings;

            if (configureForm.ShowDialog() != DialogResult.OK)
            {
                return;
            }

            // The five values are copied into the existing timing object rather than replacing it,
            // so the entry in AutobaudTimings and the row still refer to the same object and no
            // reindexing is needed.
            item.Timing.AutoDetectEnabled = configureForm.Timing.AutoDetectEnabled;
            item.Timing.AutoDetectTimeout = configureForm.Timing.AutoDetectTimeout;
            item.Timing.FlexibleDataRateEnabled = configureForm.Timing.FlexibleDataRateEnabled;
            item.Timing.StandardTiming = configureForm.Timing.StandardTiming;
            item.Timing.FastTiming = configureForm.Timing.FastTiming;

            // Refreshes the row text and tooltip from the updated values.
            item.AttachName();
        }

        private void AddAutobaudTimingToList()
        {
            // With the default maximum of 32 and 32 entries, a 33rd add only shows the message.
            if (AutobaudTimings.Count >= MaxAutobaudTimings)
            {
                MessageBox.Show(string.Format(CanAutobaudListCtrl_user.MaxAutobaudEntriesReached), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                
                return;
            }

            // DefaultTiming must be set before this runs. Cloning it gives each entry its own
            // object, so editing one entry does not change another.
            AutobaudTimings.Add((ICanFdBitTiming)DefaultTiming.Clone());

            // List Add appends, so the last element is the clone just added and the new row lands
            // at the matching end position.
            var listItem = new ListViewItemTiming(AutobaudTimings.ToList().Last());            
            
            mListViewAutobaudTimings.Items.Add(listItem);
        }

        private void RemoveAutobaudTimingFromList(ListViewItemTiming item)
        {
            // With the default minimum of 1 and a single entry, removal only shows the message, so
            // the button never takes the list below the minimum.
            if (AutobaudTimings.Count <= MinAutobaudTimings)
            {
                MessageBox.Show(string.Format(CanAutobaudListCtrl_user.MinAutobaudEntriesReached), "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            mListViewAutobaudTimings.Items.Remove(item);
            // Removes by reference the same timing object that the row holds.
            AutobaudTimings.Remove(item.Timing);
        }

        private void MoveAutobaudTimingUp(ListViewItemTiming item)
        {
            // The row index is also used as the list index, which relies on the two staying in the
            // same order. Example: index 2 is removed from both and reinserted at 1 in both,
            // swapping it with the entry above.
            var index = item.Index;
            if (index <= 0)
            {
                return;
            }

            if (mListViewAutobaudTimings.Items.Count < 2)
            {
                return;
            }

            AutobaudTimings.RemoveAt(index);
            mListViewAutobaudTimings.Items.RemoveAt(index);
            
            AutobaudTimings.Insert(index - 1, item.Timing);
            // The same row object is reinserted after being removed, so its selection and Timing
            // reference are kept.
            mListViewAutobaudTimings.Items.Insert(index - 1, item);
        }

        private void MoveAutobaudTimingDown(ListViewItemTiming item)
        {
            var index = item.Index;
            // The last row cannot move down. Example: with 3 rows, index 1 is removed and
            // reinserted at 2, while index 2 returns here.
            if (index >= mListViewAutobaudTimings.Items.Count - 1)
            {
                return;
            }

            if (mListViewAutobaudTimings.Items.Count < 2)
            {
                return;
            }

            AutobaudTimings.RemoveAt(index);
            mListViewAutobaudTimings.Items.RemoveAt(index);

            AutobaudTimings.Insert(index + 1, item.Timing);
            mListViewAutobaudTimings.Items.Insert(index + 1, item);
        }

        #endregion

        #region Events        
        /// <summary>
        /// Wired to Load rather than layout. It adds an entry only when the list is empty, for
        /// example when an empty list was assigned before loading, and then it needs DefaultTiming.
        /// </summary>
        private void OnLayOut(object sender, EventArgs e)
        {
            if (AutobaudTimings.Any())
            {
                return;
            }

            AddAutobaudTimingToList();
        }

        private void OnListViewMouseDoubleClick(object sender, MouseEventArgs e)
        {
            // MultiSelect is off, so SelectedItems[0] is the only selected row.
            if (mListViewAutobaudTimings.SelectedItems.Count <= 0)
            {
                return;
            }

            EditAutobaudTiming((ListViewItemTiming)mListViewAutobaudTimings.SelectedItems[0]);
        }

        private void OnAddButtonClick(object sender, EventArgs e)
        {
            AddAutobaudTimingToList();
        }

        private void OnEditButtonClick(object sender, EventArgs e)
        {
            if (mListViewAutobaudTimings.SelectedItems.Count <= 0)
            {
                return;
            }

            EditAutobaudTiming((ListViewItemTiming)mListViewAutobaudTimings.SelectedItems[0]);
        }

        private void OnRemoveButtonClick(object sender, EventArgs e)
        {
            if (mListViewAutobaudTimings.SelectedItems.Count <= 0)
            {
                return;
            }

            RemoveAutobaudTimingFromList((ListViewItemTiming)mListViewAutobaudTimings.SelectedItems[0]);
        }

        private void OnMoveUpButtonClick(object sender, EventArgs e)
        {
            if (mListViewAutobaudTimings.SelectedItems.Count <= 0)
            {
                return;
            }

            MoveAutobaudTimingUp((ListViewItemTiming)mListViewAutobaudTimings.SelectedItems[0]);
        }

        private void OnMoveDownButtonClick(object sender, EventArgs e)
        {
            if (mListViewAutobaudTimings.SelectedItems.Count <= 0)
            {
                return;
            }

            MoveAutobaudTimingDown((ListViewItemTiming)mListViewAutobaudTimings.SelectedItems[0]);
        }
        #endregion

        #region Designer

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the toolbar and list, hooks each button's Click to its handler, the list's
        /// double-click to editing and Load to OnLayOut.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ComponentResourceManager(typeof(CanAutobaudListCtrl));
            this.mToolStripAutobaudList = new ToolStrip();
            this.mToolStripButtonEdit = new ToolStripButton();
            this.mToolStripButtonAdd = new ToolStripButton();
            this.mToolStripButtonRemove = new ToolStripButton();
            this.mToolStripButtonUp = new ToolStripButton();
            this.mToolStripButtonDown = new ToolStripButton();
            this.mListViewAutobaudTimings = new ListViewWithReordering();
            this.mColumnHeaderTiming = new ColumnHeader();
            this.mToolStripAutobaudList.SuspendLayout();
            this.SuspendLayout();
            // 
            // mToolStripAutobaudList
            // 
            this.mToolStripAutobaudList.ImageScalingSize = new Size(19, 19);
            this.mToolStripAutobaudList.Items.AddRange(new ToolStripItem[]
            {
                this.mToolStripButtonEdit,
                this.mToolStripButtonAdd,
                this.mToolStripButtonRemove,
                this.mToolStripButtonUp,
                this.mToolStripButtonDown
            });
            resources.ApplyResources(this.mToolStripAutobaudList, "mToolStripAutobaudList");
            this.mToolStripAutobaudList.Name = "mToolStripAutobaudList";
            // 
            // mToolStripButtonEdit
            // 
            this.mToolStripButtonEdit.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mToolStripButtonEdit.Image = (Image)Resources.Property_16x;
            resources.ApplyResources(this.mToolStripButtonEdit, "mToolStripButtonEdit");
            this.mToolStripButtonEdit.Name = "mToolStripButtonEdit";
            this.mToolStripButtonEdit.Click += new EventHandler(this.OnEditButtonClick);
            // 
            // mToolStripButtonAdd
            // 
            this.mToolStripButtonAdd.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mToolStripButtonAdd.Image = (Image)Resources.AddCommand;
            resources.ApplyResources(this.mToolStripButtonAdd, "mToolStripButtonAdd");
            this.mToolStripButtonAdd.Name = "mToolStripButtonAdd";
            this.mToolStripButtonAdd.Click += new EventHandler(this.OnAddButtonClick);
            // 
            // mToolStripButtonRemove
            // 
            this.mToolStripButtonRemove.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mToolStripButtonRemove.Image = (Image)Resources.RemoveCommand_16x;
            resources.ApplyResources(this.mToolStripButtonRemove, "mToolStripButtonRemove");
            this.mToolStripButtonRemove.Name = "mToolStripButtonRemove";
            this.mToolStripButtonRemove.Click += new EventHandler(this.OnRemoveButtonClick);
            // 
            // mToolStripButtonUp
            // 
            this.mToolStripButtonUp.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mToolStripButtonUp.Image = (Image)Resources.Upload_gray_16x;
            resources.ApplyResources(this.mToolStripButtonUp, "mToolStripButtonUp");
            this.mToolStripButtonUp.Name = "mToolStripButtonUp";
            this.mToolStripButtonUp.Click += new EventHandler(this.OnMoveUpButtonClick);
            // 
            // mToolStripButtonDown
            // 
            this.mToolStripButtonDown.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.mToolStripButtonDown.Image = (Image)Resources.Download_grey_16x;
            resources.ApplyResources(this.mToolStripButtonDown, "mToolStripButtonDown");
            this.mToolStripButtonDown.Name = "mToolStripButtonDown";
            this.mToolStripButtonDown.Click += new EventHandler(this.OnMoveDownButtonClick);
            // 
            // mListViewAutobaudTimings
            // 
            this.mListViewAutobaudTimings.AllowDrop = true;
            this.mListViewAutobaudTimings.Columns.AddRange(new ColumnHeader[]
            {
                this.mColumnHeaderTiming
            });
            resources.ApplyResources(this.mListViewAutobaudTimings, "mListViewAutobaudTimings");
            this.mListViewAutobaudTimings.FullRowSelect = true;
            this.mListViewAutobaudTimings.HideSelection = false;
            this.mListViewAutobaudTimings.MultiSelect = false;
            this.mListViewAutobaudTimings.Name = "mListViewAutobaudTimings";
            this.mListViewAutobaudTimings.ShowItemToolTips = true;
            this.mListViewAutobaudTimings.UseCompatibleStateImageBehavior = false;
            this.mListViewAutobaudTimings.View = View.Details;
            this.mListViewAutobaudTimings.MouseDoubleClick += new MouseEventHandler(this.OnListViewMouseDoubleClick);
            // 
            // mColumnHeaderTiming
            // 
            resources.ApplyResources(this.mColumnHeaderTiming, "mColumnHeaderTiming");
            // 
            // CanAutobaudListCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.mListViewAutobaudTimings);
            this.Controls.Add(this.mToolStripAutobaudList);
            this.Name = "CanAutobaudListCtrl";
            this.Load += new EventHandler(this.OnLayOut);
            this.mToolStripAutobaudList.ResumeLayout(false);
            this.mToolStripAutobaudList.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
        #endregion

        #region Classes

        internal partial class ListViewItemTiming : ListViewItem
        {
            #region Fields

            /// <summary>
            /// Reference to the entry in the owner's AutobaudTimings, not a copy.
            /// </summary>
            private ICanFdBitTiming _timing;

            #endregion

            #region Constructors

            /// <summary>
            /// The row keeps the timing and shows its name, so callers add it without setting the
            /// text.
            /// </summary>
            public ListViewItemTiming(ICanFdBitTiming timing)
            {
                _timing = timing;
                AttachName();
            }

            #endregion

            #region Properties

            public ICanFdBitTiming Timing
            {
                get
                {
                    return _timing;
                }
                set
                {
                    _timing = value;
                }
            }

            #endregion
            #region Methods

            /// <summary>
            /// The new row shares the same Timing object, so a cloned row still stands for the same
            /// list entry; OnDragDrop relies on this when it rebuilds the owner's list.
            /// </summary>
            public override object Clone()
            {
                return new ListViewItemTiming(Timing);
            }

            /// <summary>
            /// The row text is the standard timing name, followed by " - " and the fast timing name
            /// when flexible data rate is on. Example: names A and B give "A - B".
            /// </summary>
            public void AttachName()
            {
                Text = Timing.StandardTiming.Name;

                if (Timing.FlexibleDataRateEnabled)
                {
                    Text = Text + " - " + Timing.FastTiming.Name;
                }

                AttachTooltip();
            }

            /// <summary>
            /// The first tooltip line shows the standard timing's name and sample point. A second
            /// line for the fast timing is added only when flexible data rate is on.
            /// </summary>
            public void AttachTooltip()
            {
                ToolTipText = Timing.StandardTiming.Name + " - Sample Point: " + Timing.StandardTiming.SamplePoint;

                if (!Timing.FlexibleDataRateEnabled)
                {
                    return;
                }

                ToolTipText = ToolTipText + "\n" + Timing.FastTiming.Name + " - Sample Point: " + Timing.FastTiming.SamplePoint;
            }
            #endregion


        }

        /// <summary>
        /// List view that supports reordering its rows by dragging them within itself.
        /// </summary>
        public sealed class ListViewWithReordering : ListView
        {
            #region Constructors

            public ListViewWithReordering()
            {
                AllowDrop = true;
            }
            
            #endregion
            #region Events

            protected override void OnItemDrag(ItemDragEventArgs e)
            {
                base.OnItemDrag(e);
                // The selected rows collection itself is the drag data, which OnDragEnter
                // recognises by its type name.
                DoDragDrop(SelectedItems, DragDropEffects.Move);
            }

            protected override void OnDragEnter(DragEventArgs dragevent)
            {
                base.OnDragEnter(dragevent);

                // The Move effect is set only when the data offers the selected-items format.
                // Other data keeps the effect it had, so drops from elsewhere are not accepted as
                // moves.
                for (var pos = 0; pos <= ((string[])dragevent.Data.GetFormats()).Length - 1; pos++)
                {
                    if (((string[])dragevent.Data.GetFormats())[pos].Equals("System.Windows.Forms.ListView+SelectedListViewItemCollection"))
                    {
                        dragevent.Effect = DragDropEffects.Move;
                    }
                }
            }

            protected override void OnDragDrop(DragEventArgs dragevent)
            {
                base.OnDragDrop(dragevent);

                if (SelectedItems.Count == 0)
                {
                    return;
                }

                // Drop coordinates arrive in screen space and are mapped to client space to find
                // the row under the cursor. A drop below the last row finds no item and changes
                // nothing.
                var cursorPos = PointToClient(new Point(dragevent.X, dragevent.Y));
                var destinationItem = (ListViewItem)(GetItemAt(cursorPos.X, cursorPos.Y));

                if (destinationItem == null)
                {
                    return;
                }

                var index = destinationItem.Index;

                // The selection is copied first because inserting and removing rows during the
                // loop changes SelectedItems.
                var selectedItems = new ListViewItem[SelectedItems.Count];
                for (var x = 0; x < SelectedItems.Count; x++)
                {
                    selectedItems[x] = SelectedItems[x];
                }

                // Each selected item is moved on its own. The check below returns as soon as an item is
                // dropped on itself, so no later items are moved.
                for (var g = 0; g < selectedItems.GetLength(0); g++)
                {
                    var draggedItem = selectedItems[g];
                    var insertIndex = index;
                    if (draggedItem.Index == insertIndex)
                    {
                        return;
                    }

                    // Example with rows A, B, C and A dragged onto C: insertIndex becomes 3, the
                    // clone goes after C, and removing A gives B, C, A. With C dragged onto A, the
                    // clone goes to index 0 and removing C gives C, A, B.
                    if (draggedItem.Index < insertIndex)
                    {
                        insertIndex++;
                    }
                    else
                    {
                        insertIndex = index + g;
                    }

                    // A clone is inserted and the original removed, so the same row object is
                    // never in the collection twice.
                    var draggedClone = (ListViewItem)draggedItem.Clone();
                    Items.Insert(insertIndex, draggedClone);
                    Items.Remove(draggedItem);
                }

                // The owner's AutobaudTimings follow the new row order, so the saved order is the
                // one shown and the Up and Down buttons keep working on matching indexes.
                var owner = Parent as CanAutobaudListCtrl;
                if (owner != null)
                {
                    // The owner's list object is cleared and refilled in place, so a list that was
                    // passed in through AutobaudTimings also gets the new order. Each row must be
                    // a ListViewItemTiming for the cast in the loop to succeed.
                    owner.AutobaudTimings.Clear();
                    foreach (ListViewItemTiming item in Items)
                    {
                        owner.AutobaudTimings.Add(item.Timing);
                    }
                }
            }
            #endregion
        }
        #endregion

    }
}
