/*
 * Event data naming one tab page, fixed by the constructor because the setter is private.
 */
namespace Belrilor.Windows.Forms
{
   using System;
   using System.Windows.Forms;


   public class TabPageEventArgs : EventArgs
   {
      public TabPage TabPage
      {
         get;
         private set;
      }

      #region constructor
      public TabPageEventArgs(TabPage tabPage)
      {
         TabPage = tabPage;
      }
      #endregion
   }
}
