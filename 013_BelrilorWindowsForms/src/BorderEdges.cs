/*
 * Bit flags naming border edges, combined with bitwise OR; All sets all four bits.
 */
using System;

namespace Belrilor.Windows.Forms
{
   [Flags]
   public enum BorderEdges
   {
      None = 0x0000,
      Top = 0x0001,
      Bottom = 0x0002,
      /// <summary>
      /// Left uses bit 0x0008 and Right uses 0x0004, whatever the declaration order.
      /// </summary>
      Left = 0x0008,
      Right = 0x0004,
      All = Top | Bottom | Left | Right
   }
}
