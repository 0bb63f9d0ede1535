using System;
using System.Drawing;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
  /// <summary>
  /// A <see cref="TabControl"/> extension by adding new tab pages and removing existing tab pages.
  /// </summary>
  public class AddRemoveTabPageTabControl : TabControl
  {
    #region constructors
    /// <summary>
    /// Construct a new instance.
    /// </summary>
    public AddRemoveTabPageTabControl()
    {
      // Owner drawing is required, otherwise OnDrawItem is never raised and neither icon is
      // painted.
      this.DrawMode = TabDrawMode.OwnerDrawFixed;
    }
    #endregion

    #region add button handling
    /// <summary>
    /// Makes the add button visible. 
    ///
    /// The add button will not be shown if it is already shown.
    /// </summary>
    public void ShowAddTabPageButton()
    {
      // Guarding on the field keeps at most one add tab in TabPages.
      if (addButtonTab == null)
      {
        // Empty text keeps the tab showing only the add icon drawn in OnDrawItem.
        addButtonTab = new TabPage("");
        TabPages.Add(addButtonTab);
      }
    }

    /// <summary>
    /// Hides the add button. 
    /// 
    /// The add button will not be hidden if it is already hidden.
    /// </summary>
    public void HideAddTabPageButton()
    {
      if (addButtonTab != null)
      {
        TabPages.Remove(addButtonTab);
        // The control created this page, so it disposes it once it is removed.
        addButtonTab.Dispose();
        // Null marks the add button as hidden, and the other methods test for it.
        addButtonTab = null;
      }
    }
    #endregion

    #region tab page close button handling
    /// <summary>
    /// The index of the tab page the mouse pointer is over, or -1.
    /// </summary>
    int showCloseButtonTabIndex = -1;

    /// <summary>
    /// Gets the tab page to show close button on.
    /// 
    /// Returns null if no tab page has the mouse pointer over it.
    /// </summary>
    /// <returns>See description.</returns>
    TabPage getTabPage()
    {
      // Hit-tests each tab against the current pointer position, and returns the first tab whose
      // rectangle contains it.
      foreach (TabPage tabPage in TabPages)
      {
        if (isMouseOver(tabPage))
        {
          return tabPage;
        }
      }
      return null;
    }

    /// <summary>
    /// Gets the index of the tab page with the mouse pointer over.
    /// </summary>
    /// <returns>The index of the tabpage or -1.</returns>
    int getTabPageIndex()
    {
      TabPage tabPage = getTabPage();
      if (null != tabPage)
      {
        return TabPages.IndexOf(tabPage);
      }
      else
      {
        return -1;
      }
    }

    /// <summary>
    /// Gets the rectangle of the close button based on the rectangle of the tab.
    /// </summary>
    /// <param name="tabRect">Rectangle of the tab.</param>
    /// <param name="offset">Offset from the top of the tab.</param>
    /// <returns>The rectangle of the close button.</returns>
    Rectangle getCloseButtonRect(Rectangle tabRect, int offset)
    {
      // Places the close image in the tab's top-right corner, 1 px in. For example, tab Right 100,
      // image width 16, Top 0, offset 3 gives location (83, 2).
      return new Rectangle(
        new Point(
          tabRect.Right - Properties.Resources.Close.Size.Width - 1, 
          tabRect.Top + offset - 1),
          Properties.Resources.Close.Size);
    }

    /// <summary>
    /// <see cref="E:System.Windows.Forms.Control.MouseEnter"/>
    /// </summary>
    protected override void OnMouseEnter(EventArgs e)
    {
      // Entering the control may place the pointer straight over a tab, so the icons are
      // recomputed immediately.
      showCloseButtonTabIndex = getTabPageIndex();
      this.Invalidate();
      base.OnMouseEnter(e);
    }

    /// <summary>
    /// <see cref="E:System.Windows.Forms.Control.MouseMove"/>
    /// </summary>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      // If the mouse is hovering over another tab, then we need to redraw.
      int previousTabIndex = showCloseButtonTabIndex;
      // The hovered index is remembered so that a repaint happens only when the pointer moves onto
      // a different tab, not on every move.
      showCloseButtonTabIndex = getTabPageIndex();
      if (previousTabIndex != showCloseButtonTabIndex)
      {
        this.Invalidate();
      }
      base.OnMouseMove(e);
    }

    /// <summary>
    /// <see cref="E:System.Windows.Forms.Control.MouseLeave"/>
    /// </summary>
    protected override void OnMouseLeave(EventArgs e)
    {
      // Clears the hovered index so no close icon stays drawn after the pointer leaves.
      this.showCloseButtonTabIndex = -1;
      this.Invalidate();
      base.OnMouseLeave(e);
    }
    #endregion

    #region draw tab pages
    /// <summary>
    /// <see cref="E:System.Windows.Forms.TabControl.DrawItem"/>
    /// </summary>
    protected override void OnDrawItem(DrawItemEventArgs e)
    {
      // DrawItem can be raised with an index outside the current pages, so drawing happens only
      // for a valid index.
      if (-1 < e.Index && e.Index < this.TabCount)
      {
        #region classic appearance tabs

        // Text inset from the tab's top-left corner. The selected Normal-appearance tab uses 2
        // instead of 3.
        int offset = 3;
        if (this.Appearance == TabAppearance.Normal && e.Index == this.SelectedIndex)
        {
          offset = 2;
        }

        // Draw tab page background.
        // Default drawMode TabControl draws differently
        Rectangle tabRect = this.GetTabRect(e.Index);
        if (e.Index == this.SelectedIndex)
        {
          e.Graphics.FillRectangle(SystemBrushes.Window, tabRect);
        }
        else
        {
          Brush normalBrush;
          if (this.Appearance == TabAppearance.Normal)
          { //Gradient
            normalBrush = new System.Drawing.Drawing2D.LinearGradientBrush(
                tabRect, 
                SystemColors.ControlLightLight, 
                SystemColors.ControlDark, 
                System.Drawing.Drawing2D.LinearGradientMode.Vertical);
          }
          else
          {
            normalBrush = SystemBrushes.Control;
          }
          e.Graphics.FillRectangle(normalBrush, tabRect);
        }

        // Draw tab page text
        e.Graphics.DrawString(
          TabPages[e.Index].Text,
          this.Font,
          new SolidBrush(this.ForeColor),
          new PointF((float)(tabRect.X + offset), (float)(tabRect.Y + offset)));

        #endregion

        // Avoid painting problems when running in design mode on the form. 
        if (!this.DesignMode)
        {
          // The add tab gets only the add icon and never a close icon.
          if (addButtonTab != null && e.Index == TabPages.IndexOf(addButtonTab))
          {
            // Draw the add icon centered on the add tab page.
            int addButtonLeft = tabRect.Left + tabRect.Width / 2;
            Size addButtonImageSize = Properties.Resources.Add.Size;
            Point addButtonImageLocation =
              new Point(addButtonLeft - addButtonImageSize.Width / 2, tabRect.Top + 2);
            e.Graphics.DrawImage(Properties.Resources.Add, addButtonImageLocation);
          }
          else
          {
            // Draw close button on tab page.
            Point pos = this.PointToClient(Control.MousePosition);
            // Returns true when the close icon may be shown. It is drawn only on the tab under the
            // pointer, so hovering over another tab needs a repaint (see OnMouseMove).
            if (cancelShowingCloseButtonOfTabPage(e.Index) && tabRect.Contains(pos))
            {
              // Cross
              Rectangle crossRect = getCloseButtonRect(tabRect, offset);
              e.Graphics.DrawImage(Properties.Resources.Close, crossRect.Location);
            }
          }
        }
      }
      base.OnDrawItem(e);
    }
    #endregion

    #region mouse handling
    /// <summary>
    /// <see cref="E:System.Windows.Forms.Control.MouseUp"/>
    /// </summary>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (!this.DesignMode && e.Button == MouseButtons.Left)
      {
        // The tab under the pointer is looked up again on release, so the press and the release
        // may be on different tabs.
        int tabPageIndex = getTabPageIndex();
        if (-1 < tabPageIndex && tabPageIndex < TabCount)
        {
          if (addButtonTab != null && tabPageIndex == TabPages.IndexOf(addButtonTab))
          { // Add tab page
            // Returns true when the add may go ahead, that is, when no handler set Cancel.
            if (cancelAddingTabPage())
            {
              TabPage newTabPage = createTabPage();
              // Inserting at the add tab's own index pushes the add tab one place right, so it
              // stays after the new page.
              TabPages.Insert(tabPageIndex, newTabPage);
              SelectTab(newTabPage);
              onAddedTabPage(newTabPage);
            }
            else if (1 < TabPages.Count)
            {
              // A cancelled add leaves the add tab selected after the click, so selection moves to
              // Count - 2, the page before the add tab. This assumes the add tab is the last page.
              SelectedIndex = TabPages.Count - 2;
            }
          }
          else
          { // Remove tab page
            Rectangle tabRect = GetTabRect(tabPageIndex);
            Point pos = PointToClient(Control.MousePosition);
            if (cancelShowingCloseButtonOfTabPage(tabPageIndex) && tabRect.Contains(pos))
            {
              // Mirrors the offset OnDrawItem uses (2 for the selected tab, 3 otherwise), so the
              // hit area matches where the close icon was drawn.
              int offset = tabPageIndex != SelectedIndex ? 3 : 2;
              Rectangle closeButtonRect = getCloseButtonRect(tabRect, offset);
              // Removal needs both a click inside the close icon's rectangle and no veto from
              // RemovingTabPage. A click elsewhere on the tab only selects it.
              if (closeButtonRect.Contains(pos) && cancelRemovingTabPage(tabPageIndex))
              {
                // Removing the page just before the add tab first selects its left neighbour, or
                // index 0, so the selection lands on a real page and not on the add tab once this
                // page is gone.
                if (addButtonTab != null && tabPageIndex == TabPages.Count - 2)
                {
                  SelectTab(Math.Max(0, tabPageIndex - 1));
                }
                // The page is read before removal so the RemovedTabPage handlers receive the
                // instance that was removed.
                TabPage tabPage = TabPages[tabPageIndex];
                TabPages.RemoveAt(tabPageIndex);
                onRemovedTabPage(tabPage);
              }
            }
          }
        }
      }
      base.OnMouseUp(e);
    }
    #endregion

    #region helper methods
    /// <summary>
    /// Returns true if mouse is hovered over given tab page.
    /// </summary>
    /// <param name="tabPage">The tab page.</param>
    /// <returns>True if mouse hovering over given tab page</returns>
    bool isMouseOver(TabPage tabPage)
    {
      Rectangle rec = GetTabRect(TabPages.IndexOf(tabPage));
      return (rec.Contains(this.PointToClient(Control.MousePosition)));
    }

    /// <summary>
    /// Creates the new tab page, either by the handler of <see cref="CreateTabPage"/>
    /// or, if none is provided, a default tab page.
    /// </summary>
    /// <returns>The new tab page.</returns>
    TabPage createTabPage()
    {
      TabPage newTabPage = null;
      // With no handler, or when the handler leaves TabPage null, a default page titled "new" is
      // used.
      if (CreateTabPage != null)
      {
        CreateTabPageEventArgs e = new CreateTabPageEventArgs();
        CreateTabPage(this, e);
        // The handler's value is cast to TabPage, so it must be a TabPage or null.
        newTabPage = (TabPage)e.TabPage;
      }
      if (null == newTabPage)
      {
        newTabPage = new TabPage("new");
      }
      return newTabPage;
    }
    #endregion

    #region events
    /// <summary>
    /// Event fired when the close button of a tab page is about to be shown,
    /// which gives the option about denying the display.
    /// 
    /// The EventArgs contain the index of the tab page of which the close button is about to be
    /// shown.
    /// </summary>
    public event EventHandler<TabPageCancelEventArgs> ShowingTabPageCloseButton;

    /// <summary>
    /// Event fired when the add button is about to show a new tab page, which may optionally
    /// be cancelled by the handling of this event.
    /// </summary>
    public event EventHandler<System.ComponentModel.CancelEventArgs> AddingTabPage;

    /// <summary>
    /// Event fired after a new tab page was added.
    /// 
    /// The EventArgs param contain a reference to the tab page.
    /// </summary>
    public event EventHandler<TabPageEventArgs> AddedTabPage;

    /// <summary>
    /// Event fired before a tab page is about to be removed, which gives the option to cancel 
    /// the removal.
    /// 
    /// The EventArgs param contain an index of the tab page and a Cancel flag.
    /// </summary>
    public event EventHandler<TabPageCancelEventArgs> RemovingTabPage;

    /// <summary>
    /// Event fired after a tab page was removed.
    /// 
    /// The EventArgs param contain a reference to the tab page.
    /// </summary>
    public event EventHandler<TabPageEventArgs> RemovedTabPage;

    /// <summary>
    /// Event fired before a new tab page is created.
    /// 
    /// See <see cref="CreateTabPageEventArgs"/>
    /// </summary>
    public EventHandler<CreateTabPageEventArgs> CreateTabPage;

    /// <summary>
    /// Checks, whether the close button of the tab page at the given index shall be 
    /// displayed or not. The add tab page never shows a close button.
    /// </summary>
    /// <param name="c">Index of the tab page.</param>
    /// <returns>True, if the close button shall be displayed, false otherwise.</returns>
    bool cancelShowingCloseButtonOfTabPage(int c)
    {
      // The add tab never gets a close icon, and ShowingTabPageCloseButton is not raised for it.
      if (addButtonTab != null && c == TabPages.IndexOf(addButtonTab))
      {
        return false;
      }
      if (null != ShowingTabPageCloseButton)
      {
        TabPageCancelEventArgs e = new TabPageCancelEventArgs(c);
        ShowingTabPageCloseButton(this, e);
        // The result is inverted, so true means "show" and a handler sets Cancel to hide the icon.
        return !e.Cancel;
      }
      return true;
    }

    /// <summary>
    /// Checks, whether a new tab page shall be added or not.
    /// </summary>
    /// <returns>True, if the tab page shall be added, false if the event was cancelled.</returns>
    bool cancelAddingTabPage()
    {
      if (null != AddingTabPage)
      {
        System.ComponentModel.CancelEventArgs e = new System.ComponentModel.CancelEventArgs();
        AddingTabPage(this, e);
        return !e.Cancel;
      }
      return true;
    }

    /// <summary>
    /// Raises the <see cref="AddedTabPage"/> event.
    /// </summary>
    /// <param name="c">The added tab page.</param>
    void onAddedTabPage(TabPage c)
    {
      if (null != AddedTabPage)
      {
        TabPageEventArgs e = new TabPageEventArgs(c);
        AddedTabPage(this, e);
      }
    }

    /// <summary>
    /// Checks, whether a tab page shall be removed or not.
    /// </summary>
    /// <param name="c">The index of the tab page removing intension.</param>
    /// <returns>True, if the tab page shall be removed, false if the event was cancelled.</returns>
    bool cancelRemovingTabPage(int c)
    {
      if (null != RemovingTabPage)
      {
        TabPageCancelEventArgs e = new TabPageCancelEventArgs(c);
        RemovingTabPage(this, e);
        return !e.Cancel;
      }
      return true;
    }

    /// <summary>
    /// Raise the value of the the <see cref="RemovedTabPage"/> event.
    /// </summary>
    /// <param name="c">The tab page that was removed..</param>
    void onRemovedTabPage(TabPage c)
    {
      if (null != RemovedTabPage)
      {
        TabPageEventArgs e = new TabPageEventArgs(c);
        RemovedTabPage(this, e);
      }
    }
    #endregion

    /// <summary>
    /// Non-null only while the add tab is in TabPages. It is set and cleared by
    /// Show/HideAddTabPageButton.
    /// </summary>
    TabPage addButtonTab;
  }
}
