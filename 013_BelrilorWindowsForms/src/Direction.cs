namespace Belrilor.Windows.Forms
{
   /// <summary>
   /// Forward is 0, so it is the default value.
   /// </summary>
   enum Direction
   {
      //File order. 
      Forward = 0,
      //Reverse file order.
      Reverse = 1
   }
}
