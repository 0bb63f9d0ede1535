using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Belrilor.Windows.Forms.Utility;

namespace Belrilor.Windows.Forms.Wizard
{
  /// <summary>
  /// Provides a WizardDialog which hosts a wizard
  /// </summary>
  public class WizardDialog : Form, IWizardSheet
  {
    #region Private members
    #region Private constants
    /// <summary>
    /// Contains all image indices, used in <see cref="mImageListPages"/>
    /// </summary>
    private enum ImageIndecies
    {
      /// <summary>
      /// The pending image, shown in the <see cref="mListViewPages"/>
      /// </summary>
      Pending = 0
      ,
      /// <summary>
      /// The input image, shown in the <see cref="mListViewPages"/>
      /// </summary>
      Input = 1
      ,
      /// <summary>
      /// The done image, shown in the <see cref="mListViewPages"/>
      /// </summary>
      Done = 2
    };
    #endregion

    #region Private fields
    /// <summary>
    /// The current displayed wizard
    /// </summary>
    private IWizard mWizard;
    /// <summary>
    /// The pages of the dialog
    /// </summary>
    private BindingList<IWizardPage> mPages;
    #endregion

    #region Designer fields
    /// <summary>
    /// Required designer variable
    /// </summary>
    private IContainer components;
    private Panel mPanelBanner;
    private Panel mPanelButtons;
    private Button mButtonBack;
    private Button mButtonNext;
    private Button mButtonCancel;
    private Panel mPanelPages;
    private Label mLabelSubtitle;
    private Label mLabelTitle;
    private Borders mBordersBanner;
    private Borders mBordersButtons;
    private HeaderlessTabControl mTabControlPages;
    private HelpProvider mHelpProvider;
    private TableLayoutPanel mPagePanelButtons;
    private Button mButtonFinish;
    private Panel mPanelPageList;
    private Borders mBordersPageList;
    private ListView mListViewPages;
    private ImageList mImageListPages;
    #endregion

    #region Private properties
    /// <summary>
    /// Gets the current selected page
    /// </summary>
    private IWizardPage CurrentPage
    {
      get
      {
        WizardTabPage wizardTabPage = mTabControlPages.SelectedTab as WizardTabPage;

        return wizardTabPage != null ? wizardTabPage.WizardPage : null;
      }
    }

    /// <summary>
    /// Gets or sets the current page index
    /// </summary>
    /// <value>
    /// A <see cref="System.Int32"/> that represents the current page index
    /// </value>
    private int PageIndex
    {
      get
      {
        return this.mTabControlPages.SelectedIndex;
      }
      set
      {
        this.mTabControlPages.SelectedIndex = value;
      }
    }

    /// <summary>
    /// Gets the page count
    /// </summary>
    /// <value>
    /// A <see cref="System.Int32"/> that represents the page count
    /// </value>
    private int PageCount
    {
      get
      {
        return this.mTabControlPages.TabPages.Count;
      }
    }

    /// <summary>
    /// Gets the wizard pages
    /// </summary>
    public IList<IWizardPage> Pages
    {
      get
      {
        return this.mPages;
      }
    }

    /// <summary>
    /// Gets the help provider of the dialog
    /// </summary>
    public HelpProvider HelpProvider
    {
      get
      {
        return this.mHelpProvider;
      }
    }
    #endregion

    #region Private methods
    /// <summary>
    /// Handles the list changed event of the <see cref="mPages"/>
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param>
    private void MPages_ListChanged(object sender, ListChangedEventArgs e)
    {
      // The index is kept because inserting or removing a tab can change the selection, and the
      // wizard position must not jump when pages are added.
      int index = PageIndex;

      switch (e.ListChangedType)
      {
        // Item added
        case ListChangedType.ItemAdded:
          this.mTabControlPages.TabPages.Insert(e.NewIndex, new WizardTabPage(Pages[e.NewIndex]));
          PageIndex = index;
          break;

        // Item deleted
        case ListChangedType.ItemDeleted:
          ListChangedEventArgs listChangedEventArgs = e;
          // The tab is taken before RemoveAt so it can still be disposed after it leaves the
          // collection.
          object disposeable = this.mTabControlPages.TabPages[listChangedEventArgs.NewIndex];
          this.mTabControlPages.TabPages.RemoveAt(listChangedEventArgs.NewIndex);
          (disposeable as IDisposable).Dispose();
          // After a removal the selection is clamped to the last remaining tab. For example,
          // current index 4 with 4 tabs left becomes 3.
          PageIndex = Math.Min(index, this.mTabControlPages.TabPages.Count - 1);
          break;
      }

      UpdatePagesList();
      UpdateControls();
    }

    /// <summary>
    /// Handles the page changed event of the <see cref="mTabControlPages"/>
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param> 
    private void MTabControlWizard_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdatePages();
      UpdatePagesListImages();
    }

    /// <summary>
    /// Cancels the dialog
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param>
    private void MButtonCancel_Click(object sender, EventArgs e)
    {
      this.DialogResult = DialogResult.Cancel;
      Close();
    }

    /// <summary>
    /// Calls the <see cref="IWizardPage.OnNext"/> method of the current page
    /// and moves to the next page or closes the dialog on the last page
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param>
    private void MButtonNext_Click(object sender, EventArgs e)
    {
      // Next, Finish and Back can re-enter through Application.DoEvents inside the page callbacks,
      // so a second click while a callback runs is dropped instead of stepping twice.
      if (false == RecursionProtector.TryEnter())
      {
        return;
      }

      try
      {
        bool cancel = false;
        IWizardPage wizard = CurrentPage;

        if (wizard != null)
        {
          cancel = OnNext(wizard);
        }

        if (false == cancel)
        {
          // On the last page a Next that is not vetoed closes with OK, and the FormClosing handler
          // then asks the wizard through OnFinishing.
          if (PageIndex == PageCount - 1)
          {
            this.DialogResult = DialogResult.OK;
            Close();
          }
          else
          {
            // The handler is removed before the index moves and added again afterwards, so only
            // the page that ends up selected raises button updates. If OnEnterByNext cancels, the
            // same page is attached again.
            DetachCurrentPage();

            IWizardPage wizardPage = GetPage(PageIndex + 1);
            if (wizardPage != null)
            {
              cancel = OnEnterByNext(wizardPage);
            }

            if (false == cancel)
            {
              PageIndex = PageIndex + 1;
            }

            AttachCurrentPage();
          }
        }

        UpdateControls();
      }
      finally
      {
        RecursionProtector.Exit();
      }
    }

    /// <summary>
    /// Runs through all remaining pages and closes the dialog
    /// if none of them cancels
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param>
    private void MButtonFinish_Click(object sender, EventArgs e)
    {
      if (false == RecursionProtector.TryEnter())
      {
        return;
      }

      try
      {
        bool cancel = false;
        IWizardPage wizard = CurrentPage;

        if (wizard != null)
        {
          // If there is no current page, the loop is skipped and the dialog closes with OK without
          // calling any page.
          DetachCurrentPage();

          int pageIndex = PageIndex;

          // Each remaining page is left through OnNext and the following page is entered through
          // OnEnterByNext. A page whose NextButtonEnabled is false stops the run on that page, so
          // Finish never skips a page that is not ready.
          while ((false == cancel) && (pageIndex <= PageCount - 1))
          {
            wizard = GetPage(pageIndex);
            cancel = OnNext(wizard);

            if (false == cancel)
            {
              // The last page is only left, never entered beyond. Incrementing past it ends the
              // loop with cancel still false.
              if (pageIndex < PageCount - 1)
              {
                IWizardPage nextPage = GetPage(pageIndex + 1);
                cancel = OnEnterByNext(nextPage);

                if (false == cancel)
                {
                  cancel = !nextPage.NextButtonEnabled;

                  if (false == cancel)
                  {
                    pageIndex++;
                  }
                }
              }
              else
              {
                pageIndex++;
              }
            }
          }

          // When a page vetoes, the dialog shows the page where the run stopped, not the page
          // where Finish was pressed.
          if (cancel)
          {
            PageIndex = pageIndex;
            AttachCurrentPage();
            UpdateControls();
          }
        }

        if (false == cancel)
        {
          this.DialogResult = DialogResult.OK;
          Close();
        }
      }
      finally
      {
        RecursionProtector.Exit();
      }
    }

    /// <summary>
    /// Calls the <see cref="IWizardPage.OnBack"/> method of the current page
    /// and moves to the previous page
    /// </summary>
    /// <param name="sender">The caller</param>
    /// <param name="e">The eventdata</param>
    private void MButtonBack_Click(object sender, EventArgs e)
    {
      if (false == RecursionProtector.TryEnter())
      {
        return;
      }

      try
      {
        bool cancel = false;
        IWizardPage wizard = CurrentPage;

        if (wizard != null)
        {
          cancel = OnBack(wizard);
        }

        if (false == cancel)
        {
          DetachCurrentPage();

          // This relies on Back being disabled at index 0. At index 0 the tab indexer would throw
          // before the null check.
          IWizardPage previousPage = GetPage(PageIndex - 1);
          if (previousPage != null)
          {
            cancel = OnEnterByBack(previousPage);
          }

          if (false == cancel)
          {
            PageIndex = PageIndex - 1;
          }

          AttachCurrentPage();
        }

        UpdateControls();
      }
      finally
      {
        RecursionProtector.Exit();
      }
    }

    /// <summary>
    /// Updates the state of the control when 
    /// the selected page has been changed
    /// </summary>
    private void UpdateControls()
    {
      int pageIndex = PageIndex;
      int pageCount = PageCount;
      IWizardPage wizard = CurrentPage;
      bool isNextEnabled = wizard != null ? wizard.NextButtonEnabled : false;

      mButtonNext.Enabled = isNextEnabled;

      if (pageIndex == (pageCount - 1))
      {
        mButtonFinish.Enabled = isNextEnabled;
      }
      else
      {
        bool isFinishEnabled = false;

        // Finish is enabled only when the current page and every later one report
        // NextButtonEnabled. For example, if page 3 of 5 is current and page 4 reports false,
        // Finish stays disabled. Math.Max covers the -1 index used before the first page is
        // entered.
        for (int i = Math.Max(pageIndex, 0); i < pageCount; i++)
        {
          isFinishEnabled = GetPage(i).NextButtonEnabled;

          if (false == isFinishEnabled)
          {
            break;
          }
        }

        mButtonFinish.Enabled = isFinishEnabled;
      }

      // Back is always disabled on the first page, whatever that page reports.
      mButtonBack.Enabled = (pageIndex > 0) && (wizard != null) ? wizard.BackButtonEnabled : false;
    }

    /// <summary>
    /// Stops listening to property changes of the current page
    /// </summary>
    private void DetachCurrentPage()
    {
      IWizardPage wizard = CurrentPage;

      if (null != wizard)
      {
        wizard.PropertyChanged -= MPage_PropertyChanged;
      }
    }

    /// <summary>
    /// Starts listening to property changes of the current page
    /// </summary>
    private void AttachCurrentPage()
    {
      IWizardPage wizard = CurrentPage;

      if (null != wizard)
      {
        wizard.PropertyChanged += MPage_PropertyChanged;
      }
    }

    /// <summary>
    /// Updates the banner and the dialog size for the current page
    /// </summary>
    private void UpdatePages()
    {
      WizardTabPage wizardTabPage = mTabControlPages.SelectedTab as WizardTabPage;

      if (null == wizardTabPage)
      {
        return;
      }

      IWizardPage currentPage = wizardTabPage.WizardPage;

      this.mLabelTitle.Text = currentPage.Title;
      this.mLabelSubtitle.Text = currentPage.Subtitle;

      Size minimumSize = currentPage.Page.MinimumSize;

      // The form only grows by how much the page area is too small in each direction. For example,
      // a tab area 400 wide for a page needing 450 adds 50 to the form width.
      if ((wizardTabPage.Size.Width < minimumSize.Width) || (wizardTabPage.Size.Height < minimumSize.Height))
      {
        int newWidth = this.Size.Width + Math.Max((minimumSize.Width - wizardTabPage.Size.Width), 0);
        int newHeight = this.Size.Height + Math.Max((minimumSize.Height - wizardTabPage.Size.Height), 0);

        this.Size = new Size(newWidth, newHeight);
      }

      // Setting MinimumSize to the current size means the dialog never shrinks below the largest
      // page shown so far.
      this.MinimumSize = this.Size;
    }

    /// <summary>
    /// Updates the pagelist
    /// </summary>
    private void UpdatePagesList()
    {
      mListViewPages.Items.Clear();

      mListViewPages.Items.AddRange(
        this.Pages
            .Select(wizardPage => new ListViewItem(wizardPage.Title)).ToArray());

      UpdatePagesListImages();
    }

    /// <summary>
    /// Updates the images of the <see cref="WizardDialog"/>
    /// </summary>
    private void UpdatePagesListImages()
    {
      // The name says count, but this holds the current index. Items before it show Done, the item
      // at it shows Input, and items after it show Pending.
      int pageCount = PageIndex;

      foreach (ListViewItem item in this.mListViewPages.Items)
      {
        if (item.Index > pageCount)
        {
          item.ImageIndex = (int)ImageIndecies.Pending;
        }
        else if (item.Index < pageCount)
        {
          item.ImageIndex = (int)ImageIndecies.Done;
        }
        else
        {
          item.ImageIndex = (int)ImageIndecies.Input;
        }
      }
    }

    /// <summary>
    /// Gets the wizardpage by index
    /// </summary>
    /// <param name="index">The index</param>
    /// <returns>The wizardpage</returns>
    private IWizardPage GetPage(int index)
    {
      return ((WizardTabPage)this.mTabControlPages.TabPages[index]).WizardPage;
    }

    /// <summary>
    /// Invokes the <see cref="IWizardPage.OnNext"/> method of the
    /// specified page
    /// </summary>
    /// <param name="wizardPage">The wizard page</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnNext(IWizardPage wizardPage)
    {
      // Pending messages are processed before the wait cursor is set, so earlier input and
      // repaints are handled before a possibly long page callback.
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      // The cursor is reset in finally, so an exception from the page does not leave the wait
      // cursor on.
      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizardPage.OnNext(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizardPage.OnBack"/> method of the
    /// specified page
    /// </summary>
    /// <param name="wizardPage">The wizard page</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnBack(IWizardPage wizardPage)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizardPage.OnBack(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizardPage.OnCancel"/> method of the
    /// specified page
    /// </summary>
    /// <param name="wizardPage">The wizard page</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnCancel(IWizardPage wizardPage)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizardPage.OnCancel(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizardPage.OnEnterByNext"/> method of the
    /// specified page
    /// </summary>
    /// <param name="wizardPage">The wizard page</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnEnterByNext(IWizardPage wizardPage)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizardPage.OnEnterByNext(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizardPage.OnEnterByBack"/> method of the
    /// specified page
    /// </summary>
    /// <param name="wizardPage">The wizard page</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnEnterByBack(IWizardPage wizardPage)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizardPage.OnEnterByBack(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizard.OnFinishing"/> method of the
    /// wizard
    /// </summary>
    /// <param name="wizard">The wizard</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnFinishing(IWizard wizard)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizard.OnFinishing(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Invokes the <see cref="IWizard.OnCanceling"/> method of the
    /// wizard
    /// </summary>
    /// <param name="wizard">The wizard</param>
    /// <returns>true if wizard should be cancel</returns>
    private bool OnCanceling(IWizard wizard)
    {
      Application.DoEvents();

      WizardOperationEventArgs wizardOperationEventArgs = new WizardOperationEventArgs();

      this.Cursor = Cursors.WaitCursor;
      try
      {
        wizard.OnCanceling(this, wizardOperationEventArgs);
      }
      finally
      {
        this.Cursor = Cursors.Default;
      }

      return wizardOperationEventArgs.Cancel;
    }

    /// <summary>
    /// Handles the page changed event fo the current page
    /// </summary>
    /// <param name="sender">The current page</param>
    /// <param name="e">The eventdata</param>
    private void MPage_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // Only the two button flags refresh the buttons. Other page property changes are ignored.
      if (new string[] { "NextButtonEnabled", "BackButtonEnabled" }.Contains(e.PropertyName))
      {
        UpdateControls();
      }
    }
    
    /// <summary>
    /// Selects a page when clicking on an item
    /// in the select page list control
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The eventdata</param>
    private void MListViewPages_MouseDown(object sender, MouseEventArgs e)
    {
      if (MouseButtons.Left != e.Button)
      {
        return;
      }

      ListViewItem selectedItem = this.mListViewPages.GetItemAt(e.X, e.Y);

      if (null == selectedItem)
      {
        return;
      }

      int currentIndex = selectedItem.Index;
      int pageIndex = PageIndex;

      // Clicking the current page does nothing, so no leave or enter callbacks run.
      if (pageIndex == currentIndex)
      {
        return;
      }

      bool cancel = false;
      IWizardPage wizard = CurrentPage;

      DetachCurrentPage();

      if (pageIndex < currentIndex)
      {
        // A click on the page list walks one page at a time through the same OnNext/OnEnterByNext
        // or OnBack/OnEnterByBack calls as the buttons. It stops at the first page that vetoes or
        // has its button disabled, and shows that page.
        while ((false == cancel) && (pageIndex != currentIndex))
        {
          cancel = !wizard.NextButtonEnabled;

          if (false == cancel)
          {
            cancel = OnNext(wizard);

            if (false == cancel)
            {
              IWizardPage nextPage = GetPage(pageIndex + 1);
              cancel = OnEnterByNext(nextPage);

              if (false == cancel)
              {
                pageIndex++;
                wizard = nextPage;
              }
            }
          }
        }
      }
      else
      {
        while ((false == cancel) && (pageIndex != currentIndex))
        {
          cancel = !wizard.BackButtonEnabled;

          if (false == cancel)
          {
            cancel = OnBack(wizard);

            if (false == cancel)
            {
              IWizardPage previousPage = GetPage(pageIndex - 1);
              cancel = OnEnterByBack(previousPage);

              if (false == cancel)
              {
                pageIndex--;
                wizard = previousPage;
              }
            }
          }
        }
      }

      PageIndex = pageIndex;
      AttachCurrentPage();
      UpdateControls();
    }

    /// <summary>
    /// Clears the selection after each MouseUp event
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The eventdata</param>
    private void MListViewPages_MouseUp(object sender, MouseEventArgs e)
    {
      // Clearing the selection keeps the list from showing a highlighted item, because the icons
      // alone mark the current page.
      mListViewPages.SelectedIndices.Clear();
    }

    /// <summary>
    /// Adds the pages of the wizard and enters the first page
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The eventargs</param>
    private void WizardDialog_Load(object sender, EventArgs e)
    {
      mWizard.AddPagesTo(this);

      // Starting at -1 lets the following Next click run OnEnterByNext for page 0 and select it.
      // No page is current yet, so no OnNext is called, and an empty page list closes the dialog
      // with OK straight away.
      PageIndex = -1;

      // This goes through the same path as a user click, so the first page can veto its entry like
      // any other page.
      MButtonNext_Click(this, new EventArgs());
    }

    /// <summary>
    /// Asks the wizard and the current page whether the dialog may be closed
    /// </summary>
    /// <param name="sender">The sender</param>
    /// <param name="e">The eventargs</param>
    private void WizardDialog_FormClosing(object sender, FormClosingEventArgs e)
    {
      IWizardPage wizard = CurrentPage;
      bool cancel = false;

      // OK is set only by Next on the last page or by Finish, and only then is the wizard asked to
      // finish. Any other close, including the window close box, first asks the current page
      // through OnCancel and then the wizard through OnCanceling. Either one can keep the dialog
      // open.
      if (DialogResult.OK == DialogResult)
      {
        cancel = OnFinishing(mWizard);
      }
      else
      {
        if (wizard != null)
        {
          cancel = OnCancel(wizard);
        }

        if (false == cancel)
        {
          cancel = OnCanceling(mWizard);
        }
      }

      // Set cancel
      e.Cancel = cancel;
    }
    #endregion
    #endregion

    #region Protected methods
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
    #endregion

    #region Designer methods
    /// <summary>
    /// Required method for Designer support
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new Container();
      ComponentResourceManager resources = new ComponentResourceManager(typeof(WizardDialog));
      this.mPanelBanner = new Panel();
      this.mLabelSubtitle = new Label();
      this.mLabelTitle = new Label();
      this.mPanelButtons = new Panel();
      this.mPagePanelButtons = new TableLayoutPanel();
      this.mButtonCancel = new Button();
      this.mButtonFinish = new Button();
      this.mButtonNext = new Button();
      this.mButtonBack = new Button();
      this.mPanelPages = new Panel();
      this.mHelpProvider = new HelpProvider();
      this.mPanelPageList = new Panel();
      this.mListViewPages = new ListView();
      this.mImageListPages = new ImageList(this.components);
      this.mBordersBanner = new Borders();
      this.mBordersButtons = new Borders();
      this.mTabControlPages = new HeaderlessTabControl();
      this.mBordersPageList = new Borders();
      this.mPanelBanner.SuspendLayout();
      this.mPanelButtons.SuspendLayout();
      this.mPagePanelButtons.SuspendLayout();
      this.mPanelPages.SuspendLayout();
      this.mPanelPageList.SuspendLayout();
      this.SuspendLayout();
      // 
      // mPanelBanner
      // 
      resources.ApplyResources(this.mPanelBanner, "mPanelBanner");
      this.mPanelBanner.BackColor = SystemColors.Window;
      this.mPanelBanner.Controls.Add(this.mLabelSubtitle);
      this.mPanelBanner.Controls.Add(this.mLabelTitle);
      this.mPanelBanner.Controls.Add(this.mBordersBanner);
      this.mPanelBanner.Name = "mPanelBanner";
      this.mHelpProvider.SetShowHelp(this.mPanelBanner, (bool)resources.GetObject("mPanelBanner.ShowHelp"));
      // 
      // mLabelSubtitle
      // 
      resources.ApplyResources(this.mLabelSubtitle, "mLabelSubtitle");
      this.mLabelSubtitle.Name = "mLabelSubtitle";
      this.mHelpProvider.SetShowHelp(this.mLabelSubtitle, (bool)resources.GetObject("mLabelSubtitle.ShowHelp"));
      // 
      // mLabelTitle
      // 
      resources.ApplyResources(this.mLabelTitle, "mLabelTitle");
      this.mLabelTitle.Name = "mLabelTitle";
      this.mHelpProvider.SetShowHelp(this.mLabelTitle, (bool)resources.GetObject("mLabelTitle.ShowHelp"));
      // 
      // mPanelButtons
      // 
      resources.ApplyResources(this.mPanelButtons, "mPanelButtons");
      this.mPanelButtons.Controls.Add(this.mPagePanelButtons);
      this.mPanelButtons.Controls.Add(this.mBordersButtons);
      this.mPanelButtons.Name = "mPanelButtons";
      this.mHelpProvider.SetShowHelp(this.mPanelButtons, (bool)resources.GetObject("mPanelButtons.ShowHelp"));
      // 
      // mPagePanelButtons
      // 
      resources.ApplyResources(this.mPagePanelButtons, "mPagePanelButtons");
      this.mPagePanelButtons.Controls.Add(this.mButtonCancel, 0, 0);
      this.mPagePanelButtons.Controls.Add(this.mButtonFinish, 3, 0);
      this.mPagePanelButtons.Controls.Add(this.mButtonNext, 2, 0);
      this.mPagePanelButtons.Controls.Add(this.mButtonBack, 1, 0);
      this.mPagePanelButtons.Name = "mPagePanelButtons";
      this.mHelpProvider.SetShowHelp(this.mPagePanelButtons, (bool)resources.GetObject("mPagePanelButtons.ShowHelp"));
      // 
      // mButtonCancel
      // 
      resources.ApplyResources(this.mButtonCancel, "mButtonCancel");
      this.mButtonCancel.Name = "mButtonCancel";
      this.mHelpProvider.SetShowHelp(this.mButtonCancel, (bool)resources.GetObject("mButtonCancel.ShowHelp"));
      this.mButtonCancel.UseVisualStyleBackColor = true;
      this.mButtonCancel.Click += new EventHandler(this.MButtonCancel_Click);
      // 
      // mButtonFinish
      // 
      resources.ApplyResources(this.mButtonFinish, "mButtonFinish");
      this.mButtonFinish.Name = "mButtonFinish";
      this.mHelpProvider.SetShowHelp(this.mButtonFinish, (bool)resources.GetObject("mButtonFinish.ShowHelp"));
      this.mButtonFinish.UseVisualStyleBackColor = true;
      this.mButtonFinish.Click += new EventHandler(this.MButtonFinish_Click);
      // 
      // mButtonNext
      // 
      resources.ApplyResources(this.mButtonNext, "mButtonNext");
      this.mButtonNext.Name = "mButtonNext";
      this.mHelpProvider.SetShowHelp(this.mButtonNext, (bool)resources.GetObject("mButtonNext.ShowHelp"));
      this.mButtonNext.UseVisualStyleBackColor = true;
      this.mButtonNext.Click += new EventHandler(this.MButtonNext_Click);
      // 
      // mButtonBack
      // 
      resources.ApplyResources(this.mButtonBack, "mButtonBack");
      this.mButtonBack.Name = "mButtonBack";
      this.mHelpProvider.SetShowHelp(this.mButtonBack, (bool)resources.GetObject("mButtonBack.ShowHelp"));
      this.mButtonBack.UseVisualStyleBackColor = true;
      this.mButtonBack.Click += new EventHandler(this.MButtonBack_Click);
      // 
      // mPanelPages
      // 
      resources.ApplyResources(this.mPanelPages, "mPanelPages");
      this.mPanelPages.Controls.Add(this.mTabControlPages);
      this.mPanelPages.Name = "mPanelPages";
      this.mHelpProvider.SetShowHelp(this.mPanelPages, (bool)resources.GetObject("mPanelPages.ShowHelp"));
      // 
      // mPanelPageList
      // 
      resources.ApplyResources(this.mPanelPageList, "mPanelPageList");
      this.mPanelPageList.BackColor = SystemColors.Window;
      this.mPanelPageList.Controls.Add(this.mListViewPages);
      this.mPanelPageList.Controls.Add(this.mBordersPageList);
      this.mPanelPageList.Name = "mPanelPageList";
      this.mHelpProvider.SetShowHelp(this.mPanelPageList, (bool)resources.GetObject("mPanelPageList.ShowHelp"));
      // 
      // mListViewPages
      // 
      resources.ApplyResources(this.mListViewPages, "mListViewPages");
      this.mListViewPages.BorderStyle = BorderStyle.None;
      this.mListViewPages.MultiSelect = false;
      this.mListViewPages.Name = "mListViewPages";
      this.mHelpProvider.SetShowHelp(this.mListViewPages, (bool)resources.GetObject("mListViewPages.ShowHelp"));
      this.mListViewPages.SmallImageList = this.mImageListPages;
      this.mListViewPages.UseCompatibleStateImageBehavior = false;
      this.mListViewPages.View = View.List;
      this.mListViewPages.MouseUp += new MouseEventHandler(this.MListViewPages_MouseUp);
      this.mListViewPages.MouseDown += new MouseEventHandler(this.MListViewPages_MouseDown);
      // 
      // mImageListPages
      // 
      this.mImageListPages.ImageStream = (ImageListStreamer)resources.GetObject("mImageListPages.ImageStream");
      this.mImageListPages.TransparentColor = Color.Transparent;
      this.mImageListPages.Images.SetKeyName(0, "Pending.png");
      this.mImageListPages.Images.SetKeyName(1, "Input.png");
      this.mImageListPages.Images.SetKeyName(2, "Done.png");
      // 
      // mBordersBanner
      // 
      this.mBordersBanner.BorderdEdges = BorderEdges.Bottom;
      resources.ApplyResources(this.mBordersBanner, "mBordersBanner");
      this.mBordersBanner.Name = "mBordersBanner";
      this.mHelpProvider.SetShowHelp(this.mBordersBanner, (bool)resources.GetObject("mBordersBanner.ShowHelp"));
      // 
      // mBordersButtons
      // 
      resources.ApplyResources(this.mBordersButtons, "mBordersButtons");
      this.mBordersButtons.BorderdEdges = BorderEdges.Top;
      this.mBordersButtons.Name = "mBordersButtons";
      this.mHelpProvider.SetShowHelp(this.mBordersButtons, (bool)resources.GetObject("mBordersButtons.ShowHelp"));
      // 
      // mTabControlPages
      // 
      resources.ApplyResources(this.mTabControlPages, "mTabControlPages");
      this.mTabControlPages.Name = "mTabControlPages";
      this.mTabControlPages.SelectedIndex = 0;
      this.mHelpProvider.SetShowHelp(this.mTabControlPages, (bool)resources.GetObject("mTabControlPages.ShowHelp"));
      this.mTabControlPages.SelectedIndexChanged += new EventHandler(this.MTabControlWizard_SelectedIndexChanged);
      // 
      // mBordersPageList
      // 
      this.mBordersPageList.BorderdEdges = BorderEdges.Right;
      resources.ApplyResources(this.mBordersPageList, "mBordersPageList");
      this.mBordersPageList.Name = "mBordersPageList";
      this.mHelpProvider.SetShowHelp(this.mBordersPageList, (bool)resources.GetObject("mBordersPageList.ShowHelp"));
      // 
      // WizardDialog
      // 
      resources.ApplyResources(this, "$this");
      this.AutoScaleMode = AutoScaleMode.Font;
      this.Controls.Add(this.mPanelPageList);
      this.Controls.Add(this.mPanelPages);
      this.Controls.Add(this.mPanelButtons);
      this.Controls.Add(this.mPanelBanner);
      this.Name = "WizardDialog";
      this.mHelpProvider.SetShowHelp(this, (bool)resources.GetObject("$this.ShowHelp"));
      this.Load += new EventHandler(this.WizardDialog_Load);
      this.FormClosing += new FormClosingEventHandler(this.WizardDialog_FormClosing);
      this.mPanelBanner.ResumeLayout(false);
      this.mPanelBanner.PerformLayout();
      this.mPanelButtons.ResumeLayout(false);
      this.mPanelButtons.PerformLayout();
      this.mPagePanelButtons.ResumeLayout(false);
      this.mPanelPages.ResumeLayout(false);
      this.mPanelPageList.ResumeLayout(false);
      this.ResumeLayout(false);
    }
    #endregion

    #region Constructors
    /// <summary>
    /// Initializes a new instance of the <see cref="WizardDialog"/> class.
    /// </summary>
    /// <param name="wizard">The wizard.</param>
    public WizardDialog(IWizard wizard)
      : base()
    {
      mWizard = wizard;
      mPages = new BindingList<IWizardPage>();

      this.InitializeComponent();
      // The handler is attached after InitializeComponent because it adds tabs to
      // mTabControlPages, which only exists from then on.
      mPages.ListChanged += new ListChangedEventHandler(MPages_ListChanged);
    }
    #endregion
  }

}
