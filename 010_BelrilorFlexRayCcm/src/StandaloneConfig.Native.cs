using System;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.StandaloneDevice.Contract;

namespace Belrilor.FlexRayCcm
{
    public partial class StandaloneConfig
    {
        #region Native Object

        /// <summary>
        /// Creates the native standalone config object and queries its later interfaces.
        /// </summary>
        private unsafe void CreateNativeObject()
        {
            ICcmStandaloneCfg* pNtvConfig = null;
            Guid iid = typeof(ICcmStandaloneCfg).GUID;
            int hResult = CcmServer.CreateInstance(&iid, (void**)&pNtvConfig);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot create the standalone configuration object");
            }

            m_pNtvConfig = pNtvConfig;
            m_pNtvConfig2 = ComInterop.QueryInterface<ICcmStandaloneCfg2>((IUnknown*)pNtvConfig);
            m_pNtvConfig3 = ComInterop.QueryInterface<ICcmStandaloneCfg3>((IUnknown*)pNtvConfig);
            m_pNtvConfig4 = ComInterop.QueryInterface<ICcmStandaloneCfg4>((IUnknown*)pNtvConfig);
            m_pNtvConfig5 = ComInterop.QueryInterface<ICcmStandaloneCfg5>((IUnknown*)pNtvConfig);
            m_pNtvConfig6 = ComInterop.QueryInterface<ICcmStandaloneCfg6>((IUnknown*)pNtvConfig);
        }

        /// <summary>
        /// Closes the managers and releases every native interface.
        /// </summary>
        private unsafe void ReleaseNativeObject()
        {
            lock (this)
            {
                if (null != m_LicenseMgr)
                {
                    m_LicenseMgr.Close();
                    m_LicenseMgr = null;
                }
                if (null != m_UpdateMgr)
                {
                    m_UpdateMgr.Close();
                    m_UpdateMgr = null;
                }
                if (null != m_IPConfig)
                {
                    m_IPConfig.Close();
                    m_IPConfig = null;
                }

                ComInterop.Release(ref m_pNtvConfig6);
                ComInterop.Release(ref m_pNtvConfig5);
                ComInterop.Release(ref m_pNtvConfig4);
                ComInterop.Release(ref m_pNtvConfig3);
                ComInterop.Release(ref m_pNtvConfig2);
                ComInterop.Release(ref m_pNtvConfig);

                mSockets = null;
                mIoPorts = null;
            }
        }

        #endregion Native Object


        #region Controllers

        /// <summary>
        /// Returns the number of CAN controllers of the device.
        /// </summary>
        private unsafe int GetCanCtrlCount()
        {
            uint count;
            int hResult = m_pNtvConfig->GetCanCtrlCount(out count);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read the number of CAN controllers");
            }
            return (int)count;
        }

        /// <summary>
        /// Reads type and capabilities of the CAN controller at the 0-based index.
        /// </summary>
        private unsafe void GetCanCtrlInfo(int index, ref string type, ref uint capabilities)
        {
            int hResult = m_pNtvConfig->GetCanCtrlInfo((uint)index, out type, out capabilities);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read CAN controller " + index);
            }
        }

        /// <summary>
        /// Returns the number of FlexRay controllers of the device.
        /// </summary>
        private unsafe int GetFlxCtrlCount()
        {
            uint count;
            int hResult = m_pNtvConfig->GetFlxCtrlCount(out count);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read the number of FlexRay controllers");
            }
            return (int)count;
        }

        /// <summary>
        /// Reads type and capabilities of the FlexRay controller at the 0-based index.
        /// </summary>
        private unsafe void GetFlxCtrlInfo(int index, ref string type, ref uint capabilities)
        {
            int hResult = m_pNtvConfig->GetFlxCtrlInfo((uint)index, out type, out capabilities);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read FlexRay controller " + index);
            }
        }

        /// <summary>
        /// Sends flags and bit timing registers to the CAN controller at the 0-based index.
        /// </summary>
        private unsafe void SetCanCtrlConfig(int index, CanControllerFlags flags, byte btr0, byte btr1)
        {
            int hResult = m_pNtvConfig->SetCanCtrlConfig((uint)index, (uint)flags, btr0, btr1);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot configure CAN controller " + index);
            }
        }

        /// <summary>
        /// Sends the INI file path to the FlexRay controller at the 0-based index.
        /// </summary>
        private unsafe void SetFlxCtrlConfig(int index, string iniPath)
        {
            int hResult = m_pNtvConfig->SetFlxCtrlConfig((uint)index, iniPath);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot configure FlexRay controller " + index);
            }
        }

        /// <summary>
        /// Converts the standard bit timing into the SJA1000 registers; the message names the
        /// controller with its 1-based index when the timing has no such form.
        /// </summary>
        private ICanBitrate ConvertToSja100Bitrate(ICanFdBitTiming timing, int controllerIndex)
        {
            ICanBitrate bitrate;
            if (!new CanBitrateConverter().TryConvert(timing.StandardTiming, out bitrate))
            {
                throw new NotSupportedException(String.Format("{0} : {1} is not supported.", "CAN-" + controllerIndex, timing.StandardTiming));
            }
            return bitrate;
        }

        #endregion Controllers


        #region Device

        /// <summary>
        /// IStandaloneConfig.SetDevice implementation: connects to the device and reads its
        /// sockets and IO ports.
        /// </summary>
        public virtual unsafe void SetDevice(string address, string deviceType, DeviceAddressTypes addressType)
        {
            CheckDisposed();
            if (DeviceAddressTypes.IP != addressType)
            {
                throw new NotSupportedException(String.Format("{0} addresses are not supported for FlexRay-CCM and FRC-EP150.", addressType));
            }
            if (!IsCompatible(deviceType))
            {
                throw new NotSupportedException(String.Format("Device type {0} is not supported.", deviceType));
            }

            int hResult = m_pNtvConfig->SetDevice(address);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot connect to the device at " + address);
            }
            m_IPAddress = address;

            InitSockets();
            InitIoPorts();
        }

        /// <summary>
        /// IStandaloneConfig.GetDevice implementation.
        /// </summary>
        public virtual unsafe void GetDevice(ref string address, ref string interfaceName, DeviceAddressTypes addressType)
        {
            CheckDisposed();
            if (DeviceAddressTypes.IP != addressType)
            {
                throw new NotSupportedException(String.Format("{0} addresses are not supported for FlexRay-CCM and FRC-EP150.", addressType));
            }

            int hResult = m_pNtvConfig->GetDevice(out address, out interfaceName);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read the device address");
            }
        }

        /// <summary>
        /// IStandaloneConfig.GetFirmwareVersion implementation; version is null when the device
        /// reports none.
        /// </summary>
        public virtual unsafe void GetFirmwareVersion(ref Version version, ref string deviceName, ref string serialNumber)
        {
            CheckDisposed();
            CheckICcmStandaloneCfg2();

            string text;
            int hResult = m_pNtvConfig2->GetFirmwareVersion(out text, out deviceName, out serialNumber);
            if (0 > hResult)
            {
                ThrowComException(hResult, "Cannot read the firmware version");
            }
            version = String.IsNullOrEmpty(text) ? null : new Version(text);
        }

        /// <summary>
        /// IStandaloneConfig.DriverVersion implementation.
        /// </summary>
        public virtual unsafe Version DriverVersion
        {
            get
            {
                CheckDisposed();
                CheckICcmStandaloneCfg3();

                string text;
                int hResult = m_pNtvConfig3->GetDriverVersion(out text);
                if (0 > hResult)
                {
                    ThrowComException(hResult, "Cannot read the driver version");
                }
                return String.IsNullOrEmpty(text) ? null : new Version(text);
            }
        }

        #endregion Device
    }
}
