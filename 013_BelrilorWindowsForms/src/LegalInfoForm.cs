namespace Belrilor.Windows.Forms
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Windows.Forms;
    using Belrilor.CodeIsolators.Gui;

    /// <summary>
    /// Dialog showing the license agreement and the open source annotations.
    /// </summary>
    public class LegalInfoForm : Form, ILegalInfoForm, IDialog
    {
        /// <summary>
        /// Button Ok
        /// </summary>
        private System.Windows.Forms.Button mButtonOK;

        /// <summary>
        /// Group box
        /// </summary>
        private System.Windows.Forms.GroupBox mGroupBox;

        /// <summary>
        /// Tab control
        /// </summary>
        private System.Windows.Forms.TabControl mTabCtrl;

        /// <summary>
        /// Tab page eula
        /// </summary>
        private System.Windows.Forms.TabPage mTabPageEula;

        /// <summary>
        /// Text box eula
        /// </summary>
        private System.Windows.Forms.TextBox mTextBoxEula;

        /// <summary>
        /// Tab page open source
        /// </summary>
        private System.Windows.Forms.TabPage mTabPageOpenSource;

        /// <summary>
        /// Text box open source
        /// </summary>
        private System.Windows.Forms.TextBox mTextBoxOpenSource;

        /// <summary>
        /// Eula file path
        /// </summary>
        private String mEulaPath;

        /// <summary>
        /// Open source annotation file path
        /// </summary>
        private String mOpenSourceAnnotationPath;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private IContainer components;

        /// <summary>
        /// Gets or sets the eula file path
        /// </summary>
        public String EulaPath
        {
            get
            {
                return this.mEulaPath;
            }

            set
            {
                this.mEulaPath = value;
            }
        }

        /// <summary>
        /// Gets or sets the file path to the open source file.
        /// </summary>
        public String OpenSourceAnnotationPath
        {
            get
            {
                return this.mOpenSourceAnnotationPath;
            }

            set
            {
                this.mOpenSourceAnnotationPath = value;
            }
        }

        //----------------------------------------------------------
        /// <summary>
        /// Creates the form with the paths of the files in the LegalInfo folder beside the program.
        /// </summary>
        public LegalInfoForm()
        {
            this.InitializeComponent();
            this.InitializePaths();
        }

        //----------------------------------------------------------
        /// <summary>
        /// Event handler, to be called when this form is loaded
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event args</param>
        void LegalInfoForm_Load(Object sender, EventArgs e)
        {
            // Each load catches its own errors, so an unreadable EULA never stops the open source
            // notices from loading. Both run on Load, so the paths must be set before the form is
            // first shown.
            this.LoadEulaFile();
            this.LoadOpenSourceFile();
        }

        //----------------------------------------------------------
        /// <summary>
        /// Initializes all path fields.
        /// </summary>
        void InitializePaths()
        {
            // The "??" covers GetDirectoryName returning null for a root path. In that case the
            // paths below stay relative ("LegalInfo\...") and resolve against the current
            // directory, not the application folder.
            String applicationDirectory = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) ?? String.Empty;
            applicationDirectory = Path.Combine(applicationDirectory, "LegalInfo");
            this.OpenSourceAnnotationPath = Path.Combine(applicationDirectory, "OpenSource.txt");
            // The file name must match the file shipped in the LegalInfo folder exactly, spaces
            // included.
            this.EulaPath = Path.Combine(applicationDirectory, "EULA TORRELIO Networks AB.txt");
        }

        //----------------------------------------------------------
        /// <summary>
        /// Loads file content and add platform specific line endings.
        /// </summary>
        /// 
        /// <param name="fileName">Filename of a file, of which the text should be loaded.</param>
        /// 
        /// <returns>Content of a file including platform specific line endings.</returns>
        String LoadFileContent(String fileName)
        {
            String content = String.Empty;
            try
            {
                // Encoding.Default is the system ANSI code page and is used only when the file has
                // no byte order mark. A file with a BOM is still decoded by the encoding its BOM
                // names.
                content = File.ReadAllText(fileName, Encoding.Default);
                content = this.AdjustLineEndings(content);
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file, no access or a null path, is caught here.
                // The message is shown in the tab instead of the text, so the dialog still opens.
                // The message is built with Environment.NewLine and needs no line ending
                // adjustment.
                content = String.Format("Error loading '{0}':{1}{2}", fileName, Environment.NewLine, ex.Message);
            }
            return content;
        }

        //----------------------------------------------------------
        /// <summary>
        /// Adds line endings, also kills old line endings if neccessary.
        /// </summary>
        /// 
        /// <param name="text">Text to handle.</param>
        /// 
        /// <returns>Text with new line endings.</returns>
        String AdjustLineEndings(String text)
        {
            // Collapse CRLF to LF first so the next step never doubles an existing pair. Doing
            // only the second replace would turn "a\r\nb" into "a\r\r\nb". With both steps,
            // "a\r\nb\nc" becomes "a\nb\nc" and then "a\r\nb\r\nc". A lone "\r" is left as it is.
            text = text.Replace(Environment.NewLine, "\n");
            text = text.Replace("\n", Environment.NewLine);
            return text;
        }

        //----------------------------------------------------------
        /// <summary>
        /// Loads a legal info file into the corresponding tab view.
        /// </summary>
        /// 
        /// <param name="fileName">File to load in to specific tab view.</param>
        /// <param name="tabView">Tab view to load the file into.</param>
        void LoadLegalInfoFile(String fileName, TextBox tabView)
        {
            String content = this.LoadFileContent(fileName);
            // Replaces the whole text of the box. Calling this again reloads the file rather than
            // appending to it.
            tabView.Text = content;
        }

        //----------------------------------------------------------
        /// <summary>
        /// Loads the open source file into the corresponding tab view.
        /// </summary>
        void LoadOpenSourceFile()
        {
            this.LoadLegalInfoFile(this.OpenSourceAnnotationPath, this.mTextBoxOpenSource);
        }

        //----------------------------------------------------------
        /// <summary>
        /// Loads the eula file into the corresponding tab view.
        /// </summary>
        void LoadEulaFile()
        {
            this.LoadLegalInfoFile(this.EulaPath, this.mTextBoxEula);
        }

        //----------------------------------------------------------
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The designer creates components only when the form holds non-control components, so
            // it may be null.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Windows Form Designer generated code
        
        /// <summary>
        /// Required method for Designer support - do not modify the contents
        /// of this method with the code editor.
        /// </summary>
        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LegalInfoForm));
            this.mButtonOK = new System.Windows.Forms.Button();
            this.mGroupBox = new System.Windows.Forms.GroupBox();
            this.mTabCtrl = new System.Windows.Forms.TabControl();
            this.mTabPageEula = new System.Windows.Forms.TabPage();
            this.mTextBoxEula = new System.Windows.Forms.TextBox();
            this.mTabPageOpenSource = new System.Windows.Forms.TabPage();
            this.mTextBoxOpenSource = new System.Windows.Forms.TextBox();
            this.mGroupBox.SuspendLayout();
            this.mTabCtrl.SuspendLayout();
            this.mTabPageEula.SuspendLayout();
            this.mTabPageOpenSource.SuspendLayout();
            this.SuspendLayout();
            // 
            // mButtonOK
            // 
            resources.ApplyResources(this.mButtonOK, "mButtonOK");
            this.mButtonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.mButtonOK.Name = "mButtonOK";
            this.mButtonOK.UseVisualStyleBackColor = true;
            // 
            // mGroupBox
            // 
            resources.ApplyResources(this.mGroupBox, "mGroupBox");
            this.mGroupBox.Controls.Add(this.mTabCtrl);
            this.mGroupBox.Name = "mGroupBox";
            this.mGroupBox.TabStop = false;
            // 
            // mTabCtrl
            // 
            resources.ApplyResources(this.mTabCtrl, "mTabCtrl");
            this.mTabCtrl.Controls.Add(this.mTabPageEula);
            this.mTabCtrl.Controls.Add(this.mTabPageOpenSource);
            this.mTabCtrl.Name = "mTabCtrl";
            this.mTabCtrl.SelectedIndex = 0;
            // 
            // mTabPageEula
            // 
            this.mTabPageEula.BackColor = System.Drawing.SystemColors.Control;
            this.mTabPageEula.Controls.Add(this.mTextBoxEula);
            resources.ApplyResources(this.mTabPageEula, "mTabPageEula");
            this.mTabPageEula.Name = "mTabPageEula";
            // 
            // mTextBoxEula
            // 
            resources.ApplyResources(this.mTextBoxEula, "mTextBoxEula");
            this.mTextBoxEula.Name = "mTextBoxEula";
            this.mTextBoxEula.ReadOnly = true;
            // 
            // mTabPageOpenSource
            // 
            this.mTabPageOpenSource.BackColor = System.Drawing.SystemColors.Control;
            this.mTabPageOpenSource.Controls.Add(this.mTextBoxOpenSource);
            resources.ApplyResources(this.mTabPageOpenSource, "mTabPageOpenSource");
            this.mTabPageOpenSource.Name = "mTabPageOpenSource";
            // 
            // mTextBoxOpenSource
            // 
            resources.ApplyResources(this.mTextBoxOpenSource, "mTextBoxOpenSource");
            this.mTextBoxOpenSource.Name = "mTextBoxOpenSource";
            this.mTextBoxOpenSource.ReadOnly = true;
            // 
            // LegalInfoForm
            // 
            this.AcceptButton = this.mButtonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.mGroupBox);
            this.Controls.Add(this.mButtonOK);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LegalInfoForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.LegalInfoForm_Load);
            this.mGroupBox.ResumeLayout(false);
            this.mTabCtrl.ResumeLayout(false);
            this.mTabPageEula.ResumeLayout(false);
            this.mTabPageEula.PerformLayout();
            this.mTabPageOpenSource.ResumeLayout(false);
            this.mTabPageOpenSource.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
        #region IDialog Members
        //----------------------------------------------------------
        /// <summary>
        /// Shows the dialog.
        /// </summary>
        void IDialog.Show()
        {
            // Returns at once and does not wait for the user. The tabs are filled by the Load
            // event when the form first shows.
            this.Show();
        }

        //----------------------------------------------------------
        /// <summary>
        /// Shows the dialog modal with a specific owner.
        /// </summary>
        ///
        /// <param name="owner">Owner dialog.</param>
        void IDialog.Show(IWin32Window owner)
        {
            this.Show(owner);
        }

        //----------------------------------------------------------
        /// <summary>
        /// Shows the dialog modal or non-modal. (like dotnet Form.ShowDialog())
        /// </summary>
        ///
        /// <returns>Dialog result.</returns>
        DialogResult IDialog.ShowDialog()
        {
            // Blocks until the form closes. The OK button is the accept button and has
            // DialogResult.OK, so pressing it or Enter closes the form with that result.
            return this.ShowDialog();
        }

        //----------------------------------------------------------
        /// <summary>
        /// Shows the dialog modal or non-modal with a specific owner. (like dotnet Form.ShowDialog())
        /// </summary>
        ///
        /// <param name="owner">Owner dialog.</param>
        ///
        /// <returns>Dialog result.</returns>
        DialogResult IDialog.ShowDialog(IWin32Window owner)
        {
            // The owner keeps this dialog on top of its window while it is open.
            return this.ShowDialog(owner);
        }
        #endregion
    }
}
