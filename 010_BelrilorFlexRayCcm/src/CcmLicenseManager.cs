/*
 * Releases this object's native resources through the standard dispose pattern, and lets members
 * detect use after disposal by checking a native pointer.
 */
using System;
using Belrilor;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.FlexRayCcm
{
    internal unsafe partial class CcmLicenseManager : ILicenseManager, IDisposable
    {

        internal void Close()
        {
            if (null != this)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Treats a zero m_pNtvCrm as disposed, so callers get ObjectDisposedException instead of
        /// going through a null native pointer.
        /// </summary>
        private void CheckDisposed()
        {
            if (IntPtr.Zero == (IntPtr)m_pNtvCrm)
            {
                throw new ObjectDisposedException("Object is already disposed");
            }
        }


        protected virtual void Dispose(
            bool
            dummy
        )
        {
            // Releases resources only when the argument is true; a false call does nothing.
            if (dummy)
            {
                this.ReleaseResources();
            }
        }


        public void Dispose()
        {
            this.Dispose(true);
            // Finalization is skipped because ReleaseResources has already run.
            GC.SuppressFinalize(this);
        }
        private IXatCrmCfg* m_pNtvCrmCfg;
        private IXatCrm* m_pNtvCrm;
    }
}
