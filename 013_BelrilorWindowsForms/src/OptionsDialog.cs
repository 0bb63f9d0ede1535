using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;

using Belrilor.CodeIsolators.Gui;

namespace Belrilor.Windows.Forms
{
    public class OptionsDialog : Form, IOptionsDialog
    {
        private IOnlineHelpManager m_help;
        private IMessageBox m_messageBox;
        /// <summary>
        /// see IOptionsDialog.OptionControls
        /// </summary>
        private readonly IOptionConfigurationControl[] m_controls;

        /// <summary>
        /// see IOptionsDialog.SplitterDistance
        /// </summary>
        public int SplitterDistance
        {
            get
            {
                return m_Splitter.SplitterDistance;
            }
            set
            {
                m_Splitter.SplitterDistance = value;
            }
        }

        /// <summary>
        /// controls, help and messageBox must not be null. categoryOrdering may be null, and then
        /// categories sort alphabetically.
        /// </summary>
        public OptionsDialog(IOptionConfigurationControl[] controls, IOnlineHelpManager help, IMessageBox messageBox, string[] categoryOrdering)
        {
            if (controls == null)
                throw new ArgumentNullException("controls");
            if (help == null)
                throw new ArgumentNullException("help");
            if (messageBox == null)
                throw new ArgumentNullException("messageBox");
            m_messageBox = messageBox;
            m_controls = controls;
            // The tree and panel must exist before BuildCategoryTree runs, so InitializeComponent
            // has to come before it.
            this.InitializeComponent();
            m_help = help;
            this.BuildCategoryTree(categoryOrdering);
        }

        /// <summary>
        /// see IDialog.Show()
        /// </summary>
        public new void Show()
        {
            // Force all controls and the dialog to load.
            foreach (IOptionConfigurationControl c in m_controls)
                c.Load();
            // Every page is loaded before the size is worked out, so each page's MinimumSize is
            // final when ResizeDialog reads it.
            this.ResizeDialog();
            base.Show();
        }

        /// <summary>
        /// see IDialog.Show(System.Windows.Forms.IWin32Window)
        /// </summary>
        public new void Show(IWin32Window owner)
        {
            // Force all controls and the dialog to load.
            foreach (IOptionConfigurationControl c in m_controls)
                c.Load();
            this.ResizeDialog();
            base.Show(owner);
        }

        /// <summary>
        /// see IDialog.ShowDialog()
        /// </summary>
        public new DialogResult ShowDialog()
        {
            // Force all controls and the dialog to load.
            foreach (IOptionConfigurationControl c in m_controls)
                c.Load();
            this.ResizeDialog();
            return base.ShowDialog();
        }

        /// <summary>
        /// see IDialog.ShowDialog(System.Windows.Forms.IWin32Window)
        /// </summary>
        public new DialogResult ShowDialog(IWin32Window owner)
        {
            // Force all controls and the dialog to load.
            foreach (IOptionConfigurationControl c in m_controls)
                c.Load();
            this.ResizeDialog();
            return base.ShowDialog(owner);
        }

        /// <summary>
        /// Builds a tree of the categories of available IOptionConfigurationControl
        /// instances.
        /// </summary>
        /// <param name="c">Category sorting order </param>
        private void BuildCategoryTree(string[] c)
        {
            // Each category is turned into its index in categoryOrdering, zero-padded to four
            // digits and followed by its name, so a plain string sort follows the given order.
            // Categories missing from the list sort after every listed one, alphabetically among
            // themselves. Within a category, pages sort by OptionsName.
            IOrderedEnumerable<IOptionConfigurationControl> categoryOrderedControls = m_controls.OrderBy(x => FormatCat(c, x.Category), StringComparer.CurrentCulture);
            IOrderedEnumerable<IOptionConfigurationControl> optionOrderedControls = categoryOrderedControls.ThenBy(x => x.OptionsName, StringComparer.CurrentCulture);
            IEnumerable<IOptionConfigurationControl> controls = optionOrderedControls.Select(x => x);

            string lastCategory = null;
            TreeNode nameNode = null;
            TreeNode firstNode = null;

            foreach (IOptionConfigurationControl o in controls)
            {
                // Find the category node.
                if (string.Compare(lastCategory, o.Category) != 0)
                {
                    nameNode = new TreeNode(o.Category);
                    m_tree.Nodes.Add(nameNode);
                    lastCategory = o.Category;
                    // The category node is tagged with its first page, so selecting the category
                    // shows that page.
                    nameNode.Tag = o;
                }

                // Add the option node to the category node.
                TreeNode optionNode = new TreeNode(o.OptionsName);
                nameNode.Nodes.Add(optionNode);
                optionNode.Tag = o;

                // firstNode is a category node, not an option node. Selecting it shows the first
                // page in sort order. When there are no controls it stays null and nothing is
                // selected.
                if (firstNode == null)
                    firstNode = nameNode;
            }

            // Select the first category/option. This is necessary since the
            // logic above does not set the SelectedNode tree property.
            m_tree.SelectedNode = firstNode;
        }

        /// <summary>
        /// This method prefixes a category with a zero-padded index so the sort action can order them properly
        /// with the precedence given. 
        /// </summary>
        /// <param name="c">Category sorting order </param>
        /// <param name="e">Category to format </param>
        /// <returns>Returns a properly formatted string for the category to sort on</returns>
        string FormatCat(string[] c, string e)
        {
            string sPaddedStr = null;
            bool bFound = false;

            // If the category is in the list then we will use the index position as a prefix
            // that should cause the sorting logic to work as desired
            if (c != null)
            {
                for (int t = 0; t < c.Length; t++)
                {
                    if (string.Compare(c[t], e, true) == 0)
                    {
                        // Example: with ordering {"General", "Network"}, "network" becomes
                        // "0001network". The lookup ignores case, but the original spelling is
                        // kept after the prefix.
                        sPaddedStr = string.Format("{0:D4}{1}", t, e);
                        bFound = true;
                        break;
                    }
                }
            }

            // If the category was not found then it must have something like a 'new' category 
            // so we will place it after the default list
            if (!bFound)
                sPaddedStr = string.Format("{0:D4}{1}", c != null ? c.Length : 0, e);



            return sPaddedStr;
        }

        /// <summary>
        /// Performs steps when a tree node selection changes.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.TreeViewEventArgs"/> instance containing the event data.</param>
        private void MTreeViewAfterSelect(object sender, TreeViewEventArgs e)
        {
            IOptionConfigurationControl selectedControl;

            // Remove any pre-existing controls
            m_panel.Controls.Clear();

            // Setting SelectedNode to null during the build can raise this handler with no
            // selection.
            if (m_tree.SelectedNode == null)
                return;

            // Retrieve the selected option control.
            selectedControl = ((IOptionConfigurationControl)m_tree.SelectedNode.Tag);

            // The page is not docked. It is placed at the panel origin at the panel's current size
            // and anchored on all sides, so it then follows the panel as the panel resizes.
            selectedControl.Gui.Margin = new Padding(0);
            selectedControl.Gui.Dock = DockStyle.None;
            selectedControl.Gui.Location = new Point(0, 0);
            selectedControl.Gui.Size = m_panel.Size;
            selectedControl.Gui.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;

            // Insert the new control.
            m_panel.Controls.Add(selectedControl.Gui);
        }

        /// <summary>
        /// Handles saving of controls.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void MOkButtonClick(object sender, EventArgs e)
        {
            bool save = true;

            StringBuilder errors = new StringBuilder();

            // Every page is checked, not only the one on screen, so invalid pages the user never
            // opened are still listed.
            foreach (IOptionConfigurationControl c in m_controls)
            {
                if (!c.Valid)
                {
                    errors.Append(c.OptionsName);
                    errors.Append(Environment.NewLine);
                }
            }

            if (errors.Length > 0)
            {
                // Choosing OK on the warning saves all pages, invalid ones included. Any other
                // answer keeps the dialog open and saves nothing.
                if (m_messageBox.Show(string.Format(Belrilor.Windows.Forms.Properties.Resources.Error_OptionNotValid,
                    errors.ToString()), Belrilor.Windows.Forms.Properties.Resources.Caption_Options,
                    MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
                {
                    save = false;
                }
            }

            if (save)
            {
                // Force all controls to save.
                foreach (IOptionConfigurationControl c in m_controls)
                    c.Save();

                // DialogResult is set before Close so ShowDialog returns OK. Cancel gets its
                // result from the button's own DialogResult.
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// Resizes the OptionsDialog.
        /// </summary>
        /// <remarks>
        /// Resizing the OptionsDialog window to accomodate the individual
        /// IOptionConfigurationControl instances if they are larger than the desired
        /// minimum this dialog may be required to dispaly controls larger than normal
        /// (like a scilab or excel sheet).
        /// </remarks>
        private void ResizeDialog()
        {
            // Resizing the form can move the splitter, so its position is saved first and restored
            // at the end.
            int distance = m_Splitter.SplitterDistance;

            // The following code is not very elegent. The point of this method was to size
            // the OptionsDialog such that it would be able to accomodate the largest
            // IOptionConfigurationControl instance with ease. To achieve this the correct
            // method in the Windows Forms framework is to set the OptionsDialog.AutoSize
            // property to true and OptionsDialog.AutoSizeMode to GrowAndShrink. However
            // during testing (the first AutoSize run) we noticed obnoxious rendering issues
            // so we took the approach of auto-sizing ourselves.
            int maxWidth = m_controls.Select(c => c.Gui.MinimumSize.Width).DefaultIfEmpty(0).Max();
            int maxHeight = m_controls.Select(c => c.Gui.MinimumSize.Height).DefaultIfEmpty(0).Max();

            Size panel = m_panel.Size;

            if (panel.Width < maxWidth || panel.Height < maxHeight)
            {
                Size dialog = this.Size;

                // The dialog grows only by the amount the panel falls short in each direction, and
                // it never shrinks. Example: a 400x300 panel and a largest page minimum of 500x280
                // add 100 to the width and nothing to the height.
                this.Size = new Size(dialog.Width + Math.Max(maxWidth - panel.Width, 0),
                    dialog.Height + Math.Max(maxHeight - panel.Height, 0));
            }

            // The user can never resize the dialog below the size that fits the largest page.
            this.MinimumSize = this.Size;

            // Restore the splitter position.
            m_Splitter.SplitterDistance = distance;
        }

        /// <summary>
        /// Handles actions when the help button is pressed.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Forms.HelpEventArgs"/> instance containing the event data.</param>
        private void OptionsDialogHelpRequested(object sender, HelpEventArgs e)
        {
            try
            {
                // Retrieve the topmost child window.
                Control control = m_panel.Controls.Cast<Control>().FirstOrDefault<Control>();

                m_help.ShowHelpFile(control ?? this);
            }
            catch (Exception)
            {
                m_messageBox.Show(Belrilor.Windows.Forms.Properties.Resources.Error_HelpFileNotFound,
                    Belrilor.Windows.Forms.Properties.Resources.Caption_Options, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// Handles the Load event of the OptionsDialog.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void OptionsDialogLoad(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// <c>true</c> if managed resources should be disposed; otherwise, <c>false</c>.
        /// </param>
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDialog));
            this.m_Splitter = new System.Windows.Forms.SplitContainer();
            this.m_tree = new System.Windows.Forms.TreeView();
            this.m_panel = new System.Windows.Forms.Panel();
            this.m_okButton = new System.Windows.Forms.Button();
            this.m_cancelButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.m_Splitter)).BeginInit();
            this.m_Splitter.Panel1.SuspendLayout();
            this.m_Splitter.Panel2.SuspendLayout();
            this.m_Splitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // m_Splitter
            // 
            resources.ApplyResources(this.m_Splitter, "mSplitter");
            this.m_Splitter.Name = "mSplitter";
            // 
            // m_Splitter.Panel1
            // 
            this.m_Splitter.Panel1.Controls.Add(this.m_tree);
            // 
            // m_Splitter.Panel2
            // 
            this.m_Splitter.Panel2.Controls.Add(this.m_panel);
            // 
            // m_tree
            // 
            resources.ApplyResources(this.m_tree, "mOptionsTreeView");
            this.m_tree.HideSelection = false;
            this.m_tree.Name = "mOptionsTreeView";
            this.m_tree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.MTreeViewAfterSelect);
            // 
            // m_panel
            // 
            resources.ApplyResources(this.m_panel, "mOptionPanel");
            this.m_panel.Name = "mOptionPanel";
            // 
            // m_okButton
            // 
            resources.ApplyResources(this.m_okButton, "mOkButton");
            this.m_okButton.Name = "mOkButton";
            this.m_okButton.UseVisualStyleBackColor = true;
            this.m_okButton.Click += new System.EventHandler(this.MOkButtonClick);
            // 
            // m_cancelButton
            // 
            resources.ApplyResources(this.m_cancelButton, "mCancelButton");
            this.m_cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.m_cancelButton.Name = "mCancelButton";
            this.m_cancelButton.UseVisualStyleBackColor = true;
            // 
            // OptionsDialog
            // 
            this.AcceptButton = this.m_okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.m_cancelButton;
            this.Controls.Add(this.m_Splitter);
            this.Controls.Add(this.m_cancelButton);
            this.Controls.Add(this.m_okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OptionsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.OptionsDialogHelpRequested);
            this.Load += new System.EventHandler(this.OptionsDialogLoad);
            this.m_Splitter.Panel1.ResumeLayout(false);
            this.m_Splitter.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.m_Splitter)).EndInit();
            this.m_Splitter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        /// <summary>
        ///   Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button m_okButton;
        private System.Windows.Forms.Panel m_panel;
        private System.Windows.Forms.TreeView m_tree;
        private System.Windows.Forms.Button m_cancelButton;
        private System.Windows.Forms.SplitContainer m_Splitter;
    }
}
