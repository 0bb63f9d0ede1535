using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Extension methods to ListViewItem
    /// </summary>
    public static class ListViewItemExtensions
    {
        /// <summary>
        /// The LVM_SETITEM native control message
        /// </summary>
        private static readonly int LVM_SETITEM = Marshal.SystemDefaultCharSize == 1 ? 0x1006 : 0x104c;

        /// <summary>
        /// Native LVItem struct
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct LVItem
        {
            /// <summary>
            /// lv_mask field.
            /// </summary>
            public int mask;

            /// <summary>
            /// iItem field.
            /// </summary>
            public int iItem;

            /// <summary>
            /// iSubItem field.
            /// </summary>
            public int iSubItem;

            /// <summary>
            /// state field.
            /// </summary>
            public int state;

            /// <summary>
            /// stateMask field.
            /// </summary>
            public int stateMask;

            /// <summary>
            /// pszText field.
            /// </summary>
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;

            /// <summary>
            /// cchTextMax field.
            /// </summary>
            public int cchTextMax;

            /// <summary>
            /// iImage field.
            /// </summary>
            public int iImage;

            /// <summary>
            /// lParam field.
            /// </summary>
            public IntPtr lParam;

            /// <summary>
            /// iIndent field.
            /// </summary>
            public int iIndent;
        };

        /// <summary>
        /// CharSet.Auto chooses the same ANSI or Unicode variant as the LVM_SETITEM value and the
        /// pszText marshalling, so the struct layout matches the message.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(HandleRef hWnd, int msg, int wParam, ref LVItem lvItem);

        /// <summary>
        /// Sets the displayed overlay image by index 
        /// </summary>
        /// <param name="listViewItem">item to set the overlay for</param>
        /// <param name="overlayIndex">overlay index in the image list</param>
        /// <returns>true, if setting succeeds</returns>
        public static bool SetOverlayImageIndex(this ListViewItem listViewItem, int overlayIndex)
        {
            var ret = false;

            // An item not yet added to a list view has no native control, so the method returns
            // false without sending anything.
            if (listViewItem.ListView != null)
            {
                // Reading Handle creates the native control if it does not exist yet, so the
                // message has a window to go to.
                var itemHandle = listViewItem.ListView.Handle;

                if (itemHandle != IntPtr.Zero)
                {
                    // Only LVIF_STATE is set in the mask, so the control reads just state and
                    // stateMask here; text, image and the other fields are ignored and left as
                    // they are.
                    LVItem lvItem = new LVItem
                    {
                        mask = 0x00000008, // LVIF_STATE
                        stateMask = 0x00000F00, // LVIS_OVERLAYMASK
                        state = ImageListExtensions.ImageIndexToOverlayMask(overlayIndex),
                        iItem = listViewItem.Index,
                        iSubItem = 0
                    };

                    // LVM_SETITEM returns nonzero on success, so a call on an item that is not in
                    // the control yields false rather than an exception.
                    var result = SendMessage(new HandleRef(listViewItem.ListView, itemHandle), LVM_SETITEM, 0, ref lvItem);

                    ret = result.ToInt32() != 0;
                }
            }

            return ret;
        }
    }
}
