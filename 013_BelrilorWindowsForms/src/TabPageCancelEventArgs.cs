namespace Belrilor.Windows.Forms
{
   using System;
   using System.Windows.Forms;
   using System.ComponentModel;

   public class TabPageCancelEventArgs : CancelEventArgs
   {
      /// <summary>
      /// The index of the tab page the event refers to; it is set only through the constructor.
      /// </summary>
      public int Index
      {
         get;
         private set;
      }

      #region constructor
      public TabPageCancelEventArgs(int index)
      {
         Index = index;
      }
      #endregion
   }
}
