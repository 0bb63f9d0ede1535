namespace Belrilor.Windows.Forms
{
   using System;
   using System.Windows.Forms;
   using System.ComponentModel;

   public class TabPageCancelEventArgs : CancelEventArgs
   {
      /// <summary>
      /// Can only be set inside this class, so with no setter call it stays 0.
      /// </summary>
      public int Index
      {
         get;
         private set;
      }

   }
}
