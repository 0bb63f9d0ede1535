/*
 * Sets a tree node's overlay image by sending a native message to the owning tree view's window,
 * with a TVITEM built from the node handle and a state derived from the overlay index. The static
 * constructor fixes the message number once from the system character size, so it matches the
 * CharSet.Auto marshaling of both the import and the struct.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
namespace Belrilor.Windows.Forms
{

    public static class TreeNodeExtensions
    {
        /// <summary>
        /// Set once by the static constructor: a default char size of 2 gives 4415, and a size of 1
        /// gives 4365.
        /// </summary>
        private static readonly int SetItemMessage;

        [DllImport("user32.dll", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern IntPtr SendMessage(
          HandleRef hwndControl,
          int msg,
          int wParam,
          ref TVITEM item);

        /// <summary>
        /// Returns false without sending anything when the node is null, its handle is zero or it
        /// has no tree view; otherwise returns true only if the send returns nonzero.
        /// </summary>
        public static bool SetOverlayImageIndex(this TreeNode treeNode, int overlayIndex)
        {
            bool flag = false;
            if (treeNode != null)
            {
                IntPtr ptr = GetNodeHandle(treeNode);
                if (AreNotEqual(ptr, IntPtr.Zero))
                {
                    TVITEM tvItem = new TVITEM();
                    tvItem.mask = 24;
                    tvItem.hItem = ptr;
                    // ImageListExtensions converts the index into state bits, so the raw index is
                    // not stored here.
                    tvItem.state = ToOverlayMask(overlayIndex);
                    tvItem.stateMask = 3840;

                    if (GetTreeView(treeNode) != null)
                    {
                        IntPtr num = SendMessage(new HandleRef(treeNode.TreeView, GetControlHandle(GetTreeView(treeNode))), SetItemMessage, 0, ref tvItem);
                        flag = num.ToInt32() != 0;
                    }
                }
            }
            return flag;
        }

        internal static IntPtr GetNodeHandle(object c)
        {
            return ((TreeNode)c).Handle;
        }

        internal static bool AreNotEqual(IntPtr c, IntPtr e)
        {
            return c != e;
        }

        internal static object GetTreeView(object c)
        {
            return ((TreeNode)c).TreeView;
        }

        internal static int ToOverlayMask(int index)
        {
            return ImageListExtensions.ImageIndexToOverlayMask(index);
        }

        internal static IntPtr GetControlHandle(object c)
        {
            return ((Control)c).Handle;
        }

        static TreeNodeExtensions()
        {
            if (Marshal.SystemDefaultCharSize != 1)
                SetItemMessage = 4415;
            else
                SetItemMessage = 4365;
        }

        /// <summary>
        /// Field order and types must stay as they are, since native code reads the struct by
        /// position.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        private struct TVITEM
        {
            public int mask;
            public IntPtr hItem;
            public int state;
            public int stateMask;
            [MarshalAs(UnmanagedType.LPTStr)]
            public string pszText;
            public int cchTextMax;
            public int iImage;
            public int iSelectedImage;
            public int cChildren;
            public IntPtr lParam;
        }
    }
}
