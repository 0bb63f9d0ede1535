namespace Belrilor.Windows.Forms
{
   /// <summary>
   /// Determines the selection of textual content within a control
   /// </summary>
   enum Selection
   {
      //Nothing being selected
      None = 0,

      //The entire textual content being selected
      All = 1
   }
}
