using System;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.FlexRayCcm
{
    internal unsafe partial class CcmUpdateManager
    {
        /// <summary>
        /// Creates the update manager on the update interface of the native object.
        /// </summary>
        /// <param name="pUnknown">The native standalone config object.</param>
        /// <param name="outerSc">The standalone configuration the manager belongs to.</param>
        internal CcmUpdateManager(IUnknown* pUnknown, IStandaloneConfig outerSc)
        {
            m_OuterSc = outerSc;
            m_pNtvUpdate = ComInterop.QueryInterface<IXatCcmUpdate>(pUnknown);
            if (null == m_pNtvUpdate)
            {
                throw new NotSupportedException("Underlying COM server does not support the firmware update. You have to update the FlexRay CCM driver package.");
            }
        }

        /// <summary>
        /// Releases the native update interface.
        /// </summary>
        private void ReleaseNativeUpdate()
        {
            ComInterop.Release(ref m_pNtvUpdate);
        }
    }
}
