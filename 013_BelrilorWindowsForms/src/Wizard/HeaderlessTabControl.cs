/*
 * A tab control that answers one window message itself with a result of 1 at run time, so the base
 * handling is skipped; in the designer every message goes to the base.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
namespace Belrilor.Windows.Forms.Wizard
{

    public class HeaderlessTabControl : TabControl
    {
        public HeaderlessTabControl()
        {
        }

        protected override void WndProc(ref Message m)
        {
            if (m.Msg == 4904 && !IsInDesignMode(this))
            {
                m.Result = new IntPtr(1);
            }
            else
            {
                base.WndProc(ref m);
            }
        }

        internal static bool IsInDesignMode(object c)
        {
            return ((HeaderlessTabControl)c).DesignMode;
        }
    }
}
