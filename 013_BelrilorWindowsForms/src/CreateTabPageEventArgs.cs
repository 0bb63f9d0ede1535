/*
 * Event data with a settable tab page, which a handler can fill in.
 */
namespace Belrilor.Windows.Forms
{
   using System;
   using System.Windows.Forms;

   public class CreateTabPageEventArgs : EventArgs
   {
      public TabPage TabPage
      {
         get;
         set;
      }

   }
}
