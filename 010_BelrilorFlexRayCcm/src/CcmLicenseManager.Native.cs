using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.InteropServices;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.FlexRayCcm
{
    internal unsafe partial class CcmLicenseManager
    {
        /// <summary>
        /// Creates the license manager on the license interfaces of the native object.
        /// </summary>
        internal CcmLicenseManager(IUnknown* pUnknown)
        {
            m_pNtvCrmCfg = ComInterop.QueryInterface<IXatCrmCfg>(pUnknown);
            m_pNtvCrm = ComInterop.QueryInterface<IXatCrm>(pUnknown);
            if (null == m_pNtvCrmCfg || null == m_pNtvCrm)
            {
                ReleaseResources();
                throw new NotSupportedException("Underlying COM server does not support license management. You have to update the FlexRay CCM driver package.");
            }
        }

        /// <summary>
        /// Releases the native license interfaces.
        /// </summary>
        private void ReleaseResources()
        {
            ComInterop.Release(ref m_pNtvCrm);
            ComInterop.Release(ref m_pNtvCrmCfg);
        }

        /// <summary>
        /// ILicenseManager.GetLicenses implementation.
        /// </summary>
        public virtual ReadOnlyCollection<LicenseInfo> GetLicenses()
        {
            CheckDisposed();

            uint count;
            int hResult = m_pNtvCrm->GetLicenseCount(out count);
            if (0 > hResult)
            {
                throw new COMException("Cannot read the licenses of the device", hResult);
            }

            List<LicenseInfo> licenses = new List<LicenseInfo>();
            for (uint i = 0; i < count; i++)
            {
                Guid id;
                string name;
                hResult = m_pNtvCrm->GetLicense(i, out id, out name);
                if (0 > hResult)
                {
                    throw new COMException("Cannot read the licenses of the device", hResult);
                }
                licenses.Add(new LicenseInfo(id, name));
            }
            return new ReadOnlyCollection<LicenseInfo>(licenses);
        }

        /// <summary>
        /// ILicenseManager.DownloadLicenseFile implementation.
        /// </summary>
        public virtual void DownloadLicenseFile(string path)
        {
            CheckDisposed();

            int hResult = m_pNtvCrmCfg->DownloadLicenseFile(path);
            if (0 > hResult)
            {
                throw new COMException(String.Format("The license file {0} was not accepted by the device : 0x{1}", path, hResult.ToString("X8")), hResult);
            }
        }

        /// <summary>
        /// ILicenseManager.ReloadLicenseFile implementation.
        /// </summary>
        public virtual void ReloadLicenseFile()
        {
            CheckDisposed();

            int hResult = m_pNtvCrmCfg->ReloadLicenseFile();
            if (0 > hResult)
            {
                throw new COMException(String.Format("The device could not reload its license file : 0x{0}", hResult.ToString("X8")), hResult);
            }
        }
    }
}
