using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms {
    /// <summary>
    /// Provides additional functions for the <see cref="ImageList" /> class.
    /// </summary>
    public static class ImageListExtensions {
        #region DLL import
        [DllImport("comctl32.dll", CharSet = CharSet.Auto)]
        private static extern IntPtr ImageList_SetOverlayImage ( HandleRef imageListHandle, int imageIndex, int overlayIndex);
        #endregion
        /// <summary>
        /// Sets an image to be used as an overlay for items of original <see cref="ImageList" />.
        /// </summary>
        /// <param name="imageList">A valid source <see cref="ImageList" />.</param>
        /// <param name="imageIndex">The index of an image inside the <see cref="ImageList" /> that should be overlaid.</param>
        /// <param name="overlayIndex">The index of an image in the <see cref="ImageList" /> that is the overlay image.</param>
        /// <returns>False if operation failed, true otherwise.</returns> 
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool SetOverlayImage (this ImageList imageList, int imageIndex, int overlayIndex) {
            // HandleRef keeps the ImageList from being collected while the native call uses its
            // handle. Reading Handle creates the native list if needed.
            HandleRef handleRef = new HandleRef(imageList, imageList.Handle);
            // imageIndex is an image in this list, and overlayIndex is the one-based overlay slot
            // that the native API assigns it to.
            IntPtr setResult = ImageList_SetOverlayImage(handleRef, imageIndex, overlayIndex);
            // The native call returns a nonzero value on success and zero on failure.
            return (setResult.ToInt32() != 0);
        }
        /// <summary>
        /// Converts an ordinary image index into an overlay mask.
        /// </summary>
        /// <param name="index">The image index.</param>
        /// <returns>The zero-based mask index.</returns>
        /// <remarks>In a .NET <see cref="ImageList" /> the image index can be retrieved from "native" images
        /// retrieved from the <see cref="ImageList.Images" /> property, but the overlay mask index needs to
        /// be calculated based on that image index.</remarks>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ImageIndexToOverlayMask(int index) {
            // The overlay slot goes in bits 8 through 11 of an item's state, so slot 1 gives 256
            // (0x100).
            return (index << 8); // HINT: the mask index is just the image index, shifted by 8 bits
        }
    }
}
