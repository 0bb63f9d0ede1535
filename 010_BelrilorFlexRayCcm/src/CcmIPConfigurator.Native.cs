using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.FlexRayCcm
{
    internal partial class CcmIPConfigurator
    {
        /// <summary>
        /// Creates the IP configurator on the IP configuration interface of the native object.
        /// </summary>
        internal unsafe CcmIPConfigurator(IUnknown* pUnknown)
        {
            m_pNtvIPConfig = ComInterop.QueryInterface<IXatIPConfig>(pUnknown);
            if (null == m_pNtvIPConfig)
            {
                throw new NotSupportedException("Underlying COM server does not support the IP configuration. You have to update the FlexRay CCM driver package.");
            }
        }

        /// <summary>
        /// Releases the native IP configuration interface.
        /// </summary>
        private unsafe void ReleaseNativeIPConfig()
        {
            ComInterop.Release(ref m_pNtvIPConfig);
        }

        /// <summary>
        /// Reads the IP configurations of the device.
        /// </summary>
        private unsafe List<IPConfiguration> GetNetConfigList()
        {
            CheckDisposed();

            uint count;
            int hResult = m_pNtvIPConfig->GetNetConfigCount(out count);
            if (0 > hResult)
            {
                throw new COMException("Cannot read the IP configurations of the device", hResult);
            }

            List<IPConfiguration> configs = new List<IPConfiguration>();
            for (uint i = 0; i < count; i++)
            {
                IPConfiguration config = new IPConfiguration();
                string interfaceName, address, subnetMask, gateway;
                bool dhcp;
                hResult = m_pNtvIPConfig->GetNetConfig(i, out interfaceName, out dhcp, out address, out subnetMask, out gateway);
                if (0 > hResult)
                {
                    throw new COMException("Cannot read the IP configurations of the device", hResult);
                }
                config.InterfaceName = interfaceName;
                config.UseDhcp = dhcp;
                config.IPAddress = address;
                config.SubnetMask = subnetMask;
                config.DefaultGateway = gateway;
                configs.Add(config);
            }
            return configs;
        }
    }
}
