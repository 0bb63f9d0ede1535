using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Windows.Forms;
using Belrilor.CodeIsolators.Gui;
using Belrilor.Windows.Forms.Properties;

namespace Belrilor.Windows.Forms
{
   /// <summary>
   ///   The <see cref="AboutDialog"/> class implements the <see cref="IAboutDialog"/> interface and uses a <see cref="Form"/>.
   /// </summary>
   /// <seealso cref="IAboutDialog"/>
   public class AboutDialog : Form, IAboutDialog
   {
      #region Constructors and destructor

      /// <summary>
      ///   Initializes a new instance of the <see cref="AboutDialog"/> class.
      /// </summary>
      /// 
      /// <param name="rootAssembly">
      ///   The <see cref="System.Reflection.Assembly">root assembly</see>.
      /// </param>
      /// <param name="backgroundImage">
      ///   The about dialog background <see cref="Image"/>.
      /// </param>
      /// <param name="textColor">
      ///   The about dialog default text <see cref="Color"/>.
      /// </param>
      /// 
      /// <exception cref="ArgumentNullException">
      ///   <paramref name="rootAssembly"/> is a null reference.
      /// </exception>
      public AboutDialog(System.Reflection.Assembly rootAssembly, Image backgroundImage, Color textColor)
      {
         // Checked before InitializeComponent, so no controls are created for a null assembly.
         if (rootAssembly == null)
            throw new ArgumentNullException("rootAssembly");

         // Creates the labels and link, so it must run before any of them are set below.
         InitializeComponent();

         var txtCopyright = "";

         // Get a collection of all 'AssemblyCopyrightAttribute' attributes applied 
         // (through an 'AssemblyCopyrightAttribute' attribute) to the root assembly.
         var attributes = rootAssembly.GetCustomAttributes(typeof(System.Reflection.AssemblyCopyrightAttribute), false);

         // Does the root assembly have a 'AssemblyCopyrightAttribute' attribute applied?
         if ((attributes != null) && (attributes.Length != 0) && (attributes[0] is System.Reflection.AssemblyCopyrightAttribute))
         {
            // Only the first attribute is read, and inherit is false, so only attributes on the
            // assembly itself count.
            txtCopyright = ((System.Reflection.AssemblyCopyrightAttribute)attributes[0]).Copyright;
         }

         // Set the dialog title.
         Text = string.Format(CultureInfo.CurrentCulture, Resources.AboutDialogCaption, Application.ProductName);

         // Set the application version text.
         lblAppVersion.Text = string.Format(CultureInfo.CurrentCulture, Resources.AboutDialogText, Application.ProductName, Application.ProductVersion, txtCopyright);
         // The link also gets LinkColor, so it matches the plain text instead of the default link
         // colour.
         lblAppVersion.ForeColor = textColor;
         linkSupportAddress.ForeColor = textColor;
         linkSupportAddress.LinkColor = textColor;
         lblSupportAddress.ForeColor = textColor;

         // A null image keeps whatever background the resources applied.
         if (backgroundImage != null)
         {
            this.BackgroundImage = backgroundImage;
         }
      }

      #endregion

      #region Events, delegates

      /// <summary>
      /// The mailto: prefix hands SupportAddress to the system's mail handler, and any exception
      /// from Process.Start is ignored, so a failed launch leaves the dialog open.
      /// </summary>
      private void sendMailLinkLabel_LinkClicked(object c, LinkLabelLinkClickedEventArgs e)
      {
         try
         {
            System.Diagnostics.Process.Start("mailto:" + SupportAddress);
         }
         catch (Exception)
         {
         }
      }

      /// <summary>
      /// okButton is both AcceptButton and CancelButton with DialogResult Cancel, so Enter and
      /// Escape also close the form, and a modal ShowDialog returns Cancel.
      /// </summary>
      private void okButton_Click(object c, EventArgs e)
      {
         Close();
      }

      private void copyButton_Click(object c, EventArgs e)
      {
         CopyToClipboard();
      }

      #endregion

      #region Methods

      private void CopyToClipboard()
      {
         var t = new System.Text.StringBuilder();
         foreach (ListViewItem item in lstAssemblies.Items)
         {
            t.Append(string.Format(CultureInfo.CurrentCulture, "{0} {1} {2}\r\n",
            item.SubItems[0].Text, item.SubItems[1].Text, item.SubItems[2].Text));
         }
         Clipboard.SetText(t.ToString());
      }

      /// <summary>
      /// Each AssemblyData becomes one row whose three sub-items line up with the name, version and
      /// path columns.
      /// </summary>
      private void FillAssemblyListView()
      {
         foreach (AssemblyData data in GetAssemblies())
         {
            ListViewItem item = new ListViewItem();
            ListViewItem.ListViewSubItem subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = data.Name;
            // A new ListViewItem already holds one sub-item, so the name replaces it instead of
            // being added, and the row keeps exactly three.
            item.SubItems[0] = subItem;

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = data.Version;
            item.SubItems.Add(subItem);

            subItem = new ListViewItem.ListViewSubItem();
            subItem.Text = data.Location;
            item.SubItems.Add(subItem);
            lstAssemblies.Items.Add(item);
         }
      }

      /// <summary>
      /// Collects the loaded assemblies, drops those without a file location, removes duplicates
      /// and sorts. Contains and Sort use AssemblyData's own equality and ordering.
      /// </summary>
      private static List<AssemblyData> GetAssemblies()
      {
         System.Reflection.Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
         var names = new List<AssemblyData>();
         foreach (System.Reflection.Assembly assembly in assemblies)
         {
            // A failure while reading one assembly skips only that assembly, so the loop keeps
            // going.
            try
            {
               System.Reflection.AssemblyName name = assembly.GetName();
               var data = new AssemblyData(); 
               data.Name = name.Name;
               data.Version = name.Version.ToString();
               data.Location = assembly.Location;
               // Assemblies with no location, such as those loaded from bytes, are left out.
               if (string.IsNullOrEmpty(data.Location))
                  continue;

               if (!names.Contains(data))
                  names.Add(data);
            }
            catch
            {
            }
         }
         names.Sort();
         return names;
      }

      #endregion

      #region IAboutDialog implementation

      #region Properties and indexers

      /// <summary>
      ///   Gets or sets the support email address.
      /// </summary>
      public string SupportAddress
      {
         // Returns the link text even while the link is hidden, so after an empty value is set it
         // still holds the earlier text.
         get 
         { 
            return linkSupportAddress.Text; 
         }

         set
         {
            // Null or empty hides both the label and the link but leaves the link text as it was.
            bool supportAddressDefined = !string.IsNullOrEmpty(value);
            lblSupportAddress.Visible = supportAddressDefined;
            linkSupportAddress.Visible = supportAddressDefined;
            if (supportAddressDefined)
            {
               linkSupportAddress.Text = value;
            }
         }
      }

      #endregion

      #region Members

      #region IAboutDialog Members

      /// <summary>
      ///   Shows the dialog.
      /// </summary>
      public void Show()
      {
         // The list is filled before the form appears, so it lists the assemblies loaded at that
         // moment.
         FillAssemblyListView();
         base.Show();
      }

      /// <summary>
      ///   Shows the dialog with the specified <paramref name="owner"/>.
      /// </summary>
      /// <param name="owner">
      ///   The owner window.
      /// </param>
      public void Show(IWin32Window owner)
      {
         FillAssemblyListView();
         base.Show(owner);
      }

      #endregion

      #region IDialog Members

      /// <summary>
      ///   Shows the dialog as a modal dialog box.
      /// </summary>
      /// <returns>
      ///   One of the <see cref="DialogResult"/> values.
      /// </returns>
      public new DialogResult ShowDialog()
      {
         // Declared with new, so this overload hides Form.ShowDialog, and a call through a Form
         // reference skips the list fill.
         FillAssemblyListView();
         return base.ShowDialog();
      }

      /// <summary>
      ///   Shows the dialog as a modal dialog box with the specified <paramref name="owner"/>.
      /// </summary>
      /// <param name="owner">
      ///   The owner window.
      /// </param>
      /// <returns>
      ///   One of the <see cref="DialogResult"/> values.
      /// </returns>
      public new DialogResult ShowDialog(IWin32Window owner)
      {
         FillAssemblyListView();
         return base.ShowDialog(owner);
      }

      #endregion

      #endregion

      #endregion

      #region Overrides

      /// <summary>
      ///   Releases the unmanaged resources used by the <see cref="AboutDialog"/> and optionally releases the managed resources.
      /// </summary>
      /// 
      /// <param name="disposing">
      ///   <b>true</b> to release both managed and unmanaged resources;
      ///   <b>false</b> to release only unmanaged resources.
      /// </param>
      protected override void Dispose(bool disposing)
      {
         // components is disposed only on the disposing path, and base.Dispose runs in both cases.
         if (disposing)
         {
            if (components != null) components.Dispose();
         }
         base.Dispose(disposing);
      }

      #endregion

      #region Fields

      /// <summary>
      /// Controls created in InitializeComponent, and the components container that Dispose
      /// releases.
      /// </summary>
      private IContainer components;
      private Label lblAppVersion;
      private Button okButton;
      private ListView lstAssemblies;
      private ColumnHeader columnHeader1;
      private HelpProvider helpProvider1;
      private ColumnHeader columnHeader2;
      private ColumnHeader columnHeader3;
      private Button copyButton;
      private LinkLabel linkSupportAddress;
      private Label lblSupportAddress;

      #endregion

      #region Private methods

      /// <summary>
      /// Text, layout and help flags come from the form's resources through ApplyResources. The
      /// resource keys are the strings given here, such as "appLabel", not the field names. Layout
      /// is suspended while the controls are configured and resumed at the end.
      /// </summary>
      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(AboutDialog));
         this.lblAppVersion = new System.Windows.Forms.Label();
         this.okButton = new System.Windows.Forms.Button();
         this.lstAssemblies = new System.Windows.Forms.ListView();
         this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
         this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
         this.helpProvider1 = new System.Windows.Forms.HelpProvider();
         this.copyButton = new System.Windows.Forms.Button();
         this.lblSupportAddress = new System.Windows.Forms.Label();
         this.linkSupportAddress = new System.Windows.Forms.LinkLabel();
         this.SuspendLayout();
         // 
         // lblAppVersion
         // 
         resources.ApplyResources(this.lblAppVersion, "appLabel");
         this.lblAppVersion.BackColor = System.Drawing.Color.Transparent;
         this.lblAppVersion.Name = "appLabel";
         this.helpProvider1.SetShowHelp(this.lblAppVersion, ((bool)(resources.GetObject("appLabel.ShowHelp"))));
         // 
         // okButton
         // 
         resources.ApplyResources(this.okButton, "oKButton");
         this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
         this.okButton.Name = "oKButton";
         this.helpProvider1.SetShowHelp(this.okButton, ((bool)(resources.GetObject("oKButton.ShowHelp"))));
         this.okButton.Click += new System.EventHandler(this.okButton_Click);
         // 
         // lstAssemblies
         // 
         resources.ApplyResources(this.lstAssemblies, "pluginListView");
         this.lstAssemblies.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3});
         this.lstAssemblies.FullRowSelect = true;
         this.lstAssemblies.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
         this.lstAssemblies.MultiSelect = false;
         this.lstAssemblies.Name = "pluginListView";
         this.helpProvider1.SetShowHelp(this.lstAssemblies, ((bool)(resources.GetObject("pluginListView.ShowHelp"))));
         this.lstAssemblies.UseCompatibleStateImageBehavior = false;
         this.lstAssemblies.View = System.Windows.Forms.View.Details;
         // 
         // columnHeader1
         // 
         resources.ApplyResources(this.columnHeader1, "nameHeader");
         // 
         // columnHeader2
         // 
         resources.ApplyResources(this.columnHeader2, "versionHeader");
         // 
         // columnHeader3
         // 
         resources.ApplyResources(this.columnHeader3, "pathHeader");
         // 
         // helpProvider1
         // 
         resources.ApplyResources(this.helpProvider1, "helpProvider");
         // 
         // copyButton
         // 
         resources.ApplyResources(this.copyButton, "button1");
         this.copyButton.Name = "button1";
         this.helpProvider1.SetShowHelp(this.copyButton, ((bool)(resources.GetObject("button1.ShowHelp"))));
         this.copyButton.UseVisualStyleBackColor = true;
         this.copyButton.Click += new System.EventHandler(this.copyButton_Click);
         // 
         // lblSupportAddress
         // 
         resources.ApplyResources(this.lblSupportAddress, "mLabelSupport");
         this.lblSupportAddress.BackColor = System.Drawing.Color.Transparent;
         this.lblSupportAddress.Name = "mLabelSupport";
         this.helpProvider1.SetShowHelp(this.lblSupportAddress, ((bool)(resources.GetObject("mLabelSupport.ShowHelp"))));
         // 
         // linkSupportAddress
         // 
         resources.ApplyResources(this.linkSupportAddress, "mLabelSupportLink");
         this.linkSupportAddress.BackColor = System.Drawing.Color.Transparent;
         this.linkSupportAddress.Name = "mLabelSupportLink";
         this.linkSupportAddress.TabStop = true;
         this.linkSupportAddress.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.sendMailLinkLabel_LinkClicked);
         // 
         // AboutDialog
         // 
         this.AcceptButton = this.okButton;
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
         resources.ApplyResources(this, "$this");
         this.CancelButton = this.okButton;
         this.Controls.Add(this.linkSupportAddress);
         this.Controls.Add(this.lblSupportAddress);
         this.Controls.Add(this.lblAppVersion);
         this.Controls.Add(this.copyButton);
         this.Controls.Add(this.lstAssemblies);
         this.Controls.Add(this.okButton);
         this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "AboutDialog";
         this.helpProvider1.SetShowHelp(this, ((bool)(resources.GetObject("$this.ShowHelp"))));
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.ResumeLayout(false);
         this.PerformLayout();

      }

      #endregion
   }
}
