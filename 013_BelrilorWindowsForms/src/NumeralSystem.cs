namespace Belrilor.Windows.Forms
{
   /// <summary>
   /// Define different numeral systems.
   /// </summary>
   public enum NumeralSystem
   {
      /// <summary>
      /// Binary numeral system.
      /// </summary>
      Binary = 0,

      /// <summary>
      /// Octal numeral system.
      /// </summary>
      Octal = 1,

      /// <summary>
      /// Decimal numeral system.
      /// </summary>
      Decimal = 2,

      // Hexadecimal numeral system.
      Hexadecimal = 3
   }
}
