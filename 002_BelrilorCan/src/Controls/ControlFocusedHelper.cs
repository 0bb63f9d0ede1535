/*
 * Reports whether a control or any of its descendants has focus, searching depth-first and
 * stopping at the first focused one.
 */
using System.Windows.Forms;

namespace Belrilor.Can.Controls
{
	internal abstract class ControlFocusedHelper
	{
		public static bool ControlFocused(Control control)
		{
			bool hasFocus = control.Focused;

			if (!hasFocus)
				foreach (Control child in control.Controls)
				{
					hasFocus |= ControlFocused(child);
					if (hasFocus) break;
				}
			return hasFocus;
		}
	}
}
