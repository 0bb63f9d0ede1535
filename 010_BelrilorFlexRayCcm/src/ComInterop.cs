using System;

namespace Belrilor.FlexRayCcm
{
    /// <summary>
    /// Helpers for the native COM interface pointers.
    /// </summary>
    internal static unsafe class ComInterop
    {
        /// <summary>
        /// Queries the object for the interface T; returns null when it does not support it.
        /// </summary>
        internal static T* QueryInterface<T>(IUnknown* pUnknown) where T : unmanaged
        {
            Guid iid = typeof(T).GUID;
            void* pInterface = null;
            if (0 > pUnknown->QueryInterface(&iid, &pInterface))
            {
                return null;
            }
            return (T*)pInterface;
        }

        /// <summary>
        /// Releases the interface pointer, if any, and sets it to null.
        /// </summary>
        internal static void Release<T>(ref T* pInterface) where T : unmanaged
        {
            if (null != pInterface)
            {
                ((IUnknown*)pInterface)->Release();
                pInterface = null;
            }
        }
    }
}
