// STD-LIBS
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Net;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Text;

// BELRILOR specific
using Belrilor.StandaloneDevice.Contract;
using Belrilor.Can;
using Belrilor.Can.Contract;
using Belrilor.Can.Contract.Controllers;
using Belrilor.Can.Controllers;
using Belrilor.StandaloneConfig;

/// <summary>
/// This namespace implements the standalone configuration COM components for FlexRay-CCM and FCR-EP150.
/// </summary>
namespace Belrilor.FlexRayCcm
{
    /// <summary>
    /// This class implements the IIXXAT_StandaloneConfig  and IIXXAT_StandaloneConfig2 COM interfaces.
    /// </summary>
    /// 
    /// <remarks>
    /// This class wraps the raw COM interface and exposes the standalone device services in a
    /// natural object oriented manner.
    /// </remarks>
    public partial class StandaloneConfig : IStandaloneConfig
    {
        #region Attributes

        /// <summary>
        /// Flags passed to the native CAN controller configuration.
        /// </summary>
        [FlagsAttribute]
        private enum CanControllerFlags
        {
            /// <summary>
            /// ConvertOpModeFlags always sets exactly one of LowSpeed and HighSpeed, and may set
            /// both format bits.
            /// </summary>
            LowSpeed            = 1,    // b‘000 0000 0001’  -> Low-Range HW is used
            HighSpeed           = 2,    // b‘000 0000 0010’  -> High-Range HW is used
            StandardFormat      = 4,    // b‘000 0000 0100’  -> accept Standard Frames (11Bit ID only)
            ExtendedFormat      = 8,    // b‘000 0000 1000’  -> accept Extended Frames (29Bit ID only)
        }

        /// <summary>
        /// Pointer to the native standalone config object.
        /// </summary>
        private unsafe ICcmStandaloneCfg* m_pNtvConfig;

        /// <summary>
        /// Pointer to the native standalone config 2 object.
        /// </summary>
        private unsafe ICcmStandaloneCfg2* m_pNtvConfig2;

        /// <summary>
        /// Pointer to the native standalone config 3 object.
        /// </summary>
        private unsafe ICcmStandaloneCfg3* m_pNtvConfig3;

        /// <summary>
        /// Pointer to the native standalone config 4 object.
        /// </summary>
        private unsafe ICcmStandaloneCfg4* m_pNtvConfig4;

        /// <summary>
        /// Pointer to the native standalone config 5 object.
        /// </summary>
        private unsafe ICcmStandaloneCfg5* m_pNtvConfig5;

        /// <summary>
        /// Pointer to the native standalone config 6 object.
        /// </summary>
        private unsafe ICcmStandaloneCfg6* m_pNtvConfig6;

        /// <summary>
        /// License manager object.
        /// </summary>
        private CcmLicenseManager m_LicenseMgr;

        /// <summary>
        /// Update manager object.
        /// </summary>
        private CcmUpdateManager m_UpdateMgr;

        /// <summary>
        /// IP configurator object.
        /// </summary>
        private CcmIPConfigurator m_IPConfig;

        /// <summary>
        /// IP address of the connected device.
        /// </summary>
        private string m_IPAddress;

        /// <summary>
        /// This variable contains the Module Handle of the COM server DLL. It's only valid when using the COM server as plugin, i.e. for offline FBL opertation.
        /// </summary>
        unsafe HINSTANCE__* m_hComServerDll;

        /// <summary>
        /// List of installed bus sockets.
        /// </summary>
        private IList<BusSocket> mSockets;

        /// <summary>
        /// List of installed IO ports.
        /// </summary>
        private IList<IoPort> mIoPorts;

        #endregion Attributes


        #region Constructors

        /// <summary>
        /// Creates a configuration for an automation device.
        /// </summary>
        /// 
        /// <remarks>
        /// This constructor creates a configuration for an automation device. It instantiates the 
        /// underlying COM server using COM interop. It creates a IIXXAT_StandaloneConfig COM interface 
        /// object to access an automation device's configuration.
        /// </remarks>
        /// 
        /// <exception cref="System.Runtime.InteropServices.COMException">
        /// A handle to the newly created object cannot be retrieved.
        /// </exception>
        public StandaloneConfig()
        {
            // Every native pointer, manager cache and list starts null before CreateNativeObject
            // runs. CheckDisposed treats a null m_pNtvConfig as disposed, so the object stays
            // unusable if creation never sets it.
            unsafe
            {
                m_pNtvConfig = default(ICcmStandaloneCfg*);
                m_pNtvConfig2 = default(ICcmStandaloneCfg2*);
                m_pNtvConfig3 = default(ICcmStandaloneCfg3*);
                m_pNtvConfig4 = default(ICcmStandaloneCfg4*);
                m_pNtvConfig5 = default(ICcmStandaloneCfg5*);
                m_pNtvConfig6 = default(ICcmStandaloneCfg6*);
                m_LicenseMgr = default(CcmLicenseManager);
                m_UpdateMgr = default(CcmUpdateManager);
                m_IPConfig = default(CcmIPConfigurator);
                m_hComServerDll = default(HINSTANCE__*);
                mSockets = default(IList<BusSocket>);
                mIoPorts = default(IList<IoPort>);

                CreateNativeObject();
            }
        }

        #endregion Constructors


        #region Destructors

        /// <summary>
        /// Destructor of the class StandaloneConfig.
        /// </summary>
        ~StandaloneConfig()
        {
            // Runs only when Dispose was not called, because Dispose suppresses finalization.
            ReleaseNativeObject();
        }

        /// <summary>
        /// Destructor of the class StandaloneConfig.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            ReleaseNativeObject();  // always release the native object
        }

        #endregion Destructors


        #region Methods
        /// <summary>
        /// IStandaloneConfig.Close implementation.
        /// </summary>
        public virtual void Close()
        {
            if (this != null)
            {
                this.Dispose();
            }
        }

        /// <summary>
        /// Raises a COM exetion.
        /// </summary>
        /// 
        /// <param name="hResult">
        /// The HRESULT value to raise.
        /// </param>
        private void ThrowComException(int hResult, string message)
        {
            // The HRESULT is printed as eight hex digits after the message, so -2147467259 gives
            // "0x80004005" and 1460 gives "0x000005B4"; negative values show their
            // two's-complement form.
            throw new COMException(String.Format("{0} : 0x{1}", message, hResult.ToString("X8")));
        }


        /// <summary>
        /// Checks if the object has already been disposed.
        /// </summary>
        private void CheckDisposed()
        {
            unsafe
            {
                lock (this)
                {
                    // A null base interface pointer is the single disposed marker used by every
                    // public member.
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                }
            }
        }

        /// <summary>
        /// Checks if the ICcmStandaloneCfg2 C++ interface is available.
        /// </summary>
        private void CheckICcmStandaloneCfg2()
        {
            unsafe
            {
                lock (this)
                {
                    // The later interface pointers can be null while the base one is set. Members
                    // that need them must call the matching check before using the pointer.
                    if (m_pNtvConfig2 == null)
                    {
                        throw new NotSupportedException("Underlying COM server does not support ICcmStandaloneCfg2. You have to update the FlexRay CCM driver package.");       
                    }

                }
            }
        }

        /// <summary>
        /// Checks if the ICcmStandaloneCfg3 C++ interface is available.
        /// </summary>
        private void CheckICcmStandaloneCfg3()
        {
            unsafe
            {
                lock (this)
                {
                    if (m_pNtvConfig3 == null)
                    {
                        throw new NotSupportedException("Underlying COM server does not support ICcmStandaloneCfg3. You have to update the FlexRay CCM driver package.");       
                    }

                }
            }
        }

        /// <summary>
        /// Checks if the ICcmStandaloneCfg4 C++ interface is available.
        /// </summary>
        private void CheckICcmStandaloneCfg4()
        {
            unsafe
            {
                lock (this)
                {
                    if (m_pNtvConfig4 == null)
                    {
                        throw new NotSupportedException("Underlying COM server does not support ICcmStandaloneCfg4. You have to update the FlexRay CCM driver package.");       
                    }

                }
            }
        }

        /// <summary>
        /// Checks if the ICcmStandaloneCfg5 C++ interface is available.
        /// </summary>
        private void CheckICcmStandaloneCfg5()
        {
            unsafe
            {
                lock (this)
                {
                    if (m_pNtvConfig5 == null)
                    {
                        throw new NotSupportedException("Underlying COM server does not support ICcmStandaloneCfg5. You have to update the FlexRay CCM driver package.");
                    }

                }
            }
        }

        /// <summary>
        /// Checks if the ICcmStandaloneCfg6 C++ interface is available.
        /// </summary>
        private void CheckICcmStandaloneCfg6()
        {
            unsafe
            {
                lock (this)
                {
                    if (m_pNtvConfig6 == null)
                    {
                        throw new NotSupportedException("Underlying COM server does not support ICcmStandaloneCfg6. You have to update the FlexRay CCM driver package.");
                    }

                }
            }
        }

        /// <summary>
        /// Waits until the device answers to ping again.
        /// </summary>
        private void WaitForReboot()
        {
            const int TIMEOUT_STEP_MS = 1000;
            const int TIMEOUT_MS = 600000;

            Ping ping = new Ping();
            PingOptions pingOptions = new PingOptions();
            pingOptions.DontFragment = true;
            // 32-byte ASCII payload, sent with DontFragment set.
            string data = "aaaaaaaaaaaaaaaaaaaaaaaaaaaaaaaa";
            byte[] buffer = Encoding.ASCII.GetBytes(data);

            IPStatus pingStatus = IPStatus.Unknown;
            int timeout = 0;
            // The counter adds a full step per attempt, however quickly Send returns. This caps
            // the loop at 600 pings, not at ten minutes of wall-clock time.
            while ((IPStatus.Success != pingStatus) && (timeout < TIMEOUT_MS))
            {
                // IPAddress.Parse runs on every attempt and throws FormatException if m_IPAddress
                // is not a valid address. Each ping waits at most TIMEOUT_STEP_MS for a reply.
                pingStatus = ping.Send(IPAddress.Parse(m_IPAddress), TIMEOUT_STEP_MS, buffer, pingOptions).Status;
                timeout += TIMEOUT_STEP_MS;
            }
            if (IPStatus.Success != pingStatus)
            {
                ThrowComException(1460, "The device did not answer after its reboot");  // ERROR_TIMEOUT
            }
        }

        /// <summary>
        /// Create a CAN controller sockets. 
        /// Create a IEM socket. 
        /// </summary>
        private void InitSockets()
        {
            List<BusSocket> sockets = new List<BusSocket>();
            string type = null;
            uint capabilities = 0;

            // CAN controller
            for (int i = 0; i < GetCanCtrlCount(); i++)
            {
                type = null;
                GetCanCtrlInfo(i, ref type, ref capabilities);

                // These timing limits are fixed values and are not read from the device.
                TimeSpan timeQ_max = TimeSpan.FromMilliseconds(1);
                TimeSpan timeQ_min = TimeSpan.FromMilliseconds(0);
                TimeSpan syncSeg = TimeSpan.FromMilliseconds(1);
                TimeSpan wakeFilterTime = TimeSpan.FromMilliseconds(1);
                TimeSpan wakeFilterTimeMax = TimeSpan.FromMilliseconds(0);
                TimeSpan timeoutLowSpeed = TimeSpan.FromMilliseconds(1);

                // Bit 9 of the controller capabilities marks CAN FD support, e.g. capabilities
                // 0x200 gives 1 and 0x1FF gives 0.
                byte canFDSupported = (byte)((capabilities >> 9) & 1u);
                CanControllerCapabilities canCapab = new CanControllerCapabilities(Sja1000Can.Instance, true, false, true, false, false, false, wakeFilterTimeMax, timeoutLowSpeed, wakeFilterTime, false, timeQ_min, timeQ_max, syncSeg, (canFDSupported > 0));
                // CAN sockets are numbered from 1 in controller order.
                int index = i + 1;
                CanSocket canSocket = new CanSocket(index, canCapab);

                sockets.Add(canSocket);
            }

            // FlexRay controller
            int counter = 0;
            for (int i = 0; i < GetFlxCtrlCount(); i++)
            {
                type = null;
                GetFlxCtrlInfo(i, ref type, ref capabilities);

                // counter follows i, so FlexRay sockets are also numbered from 1. They therefore
                // share index values with the CAN sockets and are told apart only by type.
                int index = counter + 1;
                FlexRaySocket flexRaySocket = new FlexRaySocket(index, type);

                sockets.Add(flexRaySocket);
                counter = index;
            }

            // IEM
            BusSocket iemSocket = new BusSocket(BusProtocol.Iem, 1, "IEM");

            sockets.Add(iemSocket);

            // The read-only wrapper stops callers from adding or removing sockets. The socket
            // objects themselves stay mutable, and AdoptSocketConfig reads their Enabled and
            // Settings values.
            mSockets = new ReadOnlyCollection<BusSocket>(sockets);
        }

        /// <summary>
        /// [Not supported] Create relevant IO ports.
        /// </summary>
        private void InitIoPorts()
        {
            // No IO ports are created, so IoPorts is always an empty read-only list.
            List<IoPort> ioPorts = new List<IoPort>();

            mIoPorts = new ReadOnlyCollection<IoPort>(ioPorts);
        }

        /// <summary>
        /// To Apply the stored socket parameters to the hardware.
        /// </summary>
        private void AdoptSocketConfig()
        {
            // Works on the current list reference. If InitSockets has not run, mSockets is null
            // and nothing is written to the hardware.
            IList<BusSocket> sockets = this.mSockets;

            if (sockets != null)
            {
                foreach (BusSocket s in sockets)
                {
                    // Disabled sockets are skipped. The IEM socket is neither CAN nor FlexRay, so
                    // it is never written.
                    if (s.Enabled)
                    {
                        CanSocket can = s as CanSocket;
                        if (can != null)
                        {

                            // Both conversions run before SetCanCtrlConfig for this socket. An
                            // unsupported mode throws here, but sockets earlier in the list have
                            // already been written and are not undone.
                            ICanBitrate standardBR = ConvertToSja100Bitrate(can.Settings.Timing, s.ControllerIndex);
                            StandaloneConfig.CanControllerFlags canFlags = ConvertOpModeFlags(can.Settings.OperationMode, s.ControllerIndex);

                            // Socket indices are 1-based and native controller indices are
                            // 0-based, so CAN socket 1 goes to controller 0.
                            SetCanCtrlConfig((s.ControllerIndex - 1), canFlags, standardBR.Btr0, standardBR.Btr1);
                        }
                        else
                        {
                            FlexRaySocket flexRay = s as FlexRaySocket;
                            if (flexRay != null)
                            {
                                // Uses the same 1-based to 0-based shift as the CAN branch, with
                                // the socket's INI file path passed through unchanged.
                                SetFlxCtrlConfig(s.ControllerIndex - 1, flexRay.IniPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Maps the socket's CAN operation mode to native flags. DataFieldCrc, CanFDOnly and
        /// ErrorFrameDetection are rejected before any flag is built, and the message names the
        /// controller with its 1-based index, e.g. "CAN-1".
        /// </summary>
        private StandaloneConfig.CanControllerFlags ConvertOpModeFlags(CanOperationModes mode, int controllerIndex)
        {
            if (CanOperationModes.DataFieldCrc == (mode & CanOperationModes.DataFieldCrc))
            {
                throw new NotSupportedException(String.Format("{0} : {1} is not supported.", "CAN-" + controllerIndex, CanOperationModes.DataFieldCrc));
            }
            if (CanOperationModes.CanFDOnly == (mode & CanOperationModes.CanFDOnly))
            {
                throw new NotSupportedException(String.Format("{0} : {1} is not supported.", "CAN-" + controllerIndex, CanOperationModes.CanFDOnly));
            }
            if (CanOperationModes.ErrorFrameDetection == (mode & CanOperationModes.ErrorFrameDetection))
            {
                throw new NotSupportedException(String.Format("{0} : {1} is not supported.", "CAN-" + controllerIndex, CanOperationModes.ErrorFrameDetection));
            }

            // Speed is LowSpeed when that mode bit is set and HighSpeed otherwise, so exactly one
            // speed flag is always set. For the format bits, Extended only gives ExtendedFormat
            // and Standard only gives StandardFormat. Both bits set, or neither set, gives
            // StandardFormat | ExtendedFormat.
            StandaloneConfig.CanControllerFlags flags = ((CanOperationModes.LowSpeed == (mode & CanOperationModes.LowSpeed)) ? StandaloneConfig.CanControllerFlags.LowSpeed : StandaloneConfig.CanControllerFlags.HighSpeed)
                                                      | ((CanOperationModes.Extended == (mode & CanOperationModes.Extended)) ? StandaloneConfig.CanControllerFlags.ExtendedFormat : StandaloneConfig.CanControllerFlags.StandardFormat)
                                                      | ((CanOperationModes.Standard == (mode & CanOperationModes.Standard)) ? StandaloneConfig.CanControllerFlags.StandardFormat : StandaloneConfig.CanControllerFlags.ExtendedFormat);

            return flags;
        }

        private void AssertOpModeNodeUsed(CanOperationModes configuredMode, CanOperationModes notSuppoertedMode, int controllerIndex)
        {
            if (notSuppoertedMode == (configuredMode & notSuppoertedMode))
            {
                throw new NotSupportedException(String.Format("{0} : {1} is not supported.", "CAN-" + controllerIndex, notSuppoertedMode));
            }
        }
        #endregion Methods


        #region IIXXAT_StandaloneConfig COM interface implementation
        //
        // IIXXAT_StandaloneConfig COM interface implementation.
        //

        #region IStandaloneConfig Interface Implementation
        //
        // IStandaloneConfig Interface Implementation.
        //

        /// <summary>
        /// IStandaloneConfig.DashboardUrl implementation.
        /// </summary>
        public virtual string DashboardUrl
        {
            get
            {
                return null;
            }
        }

        /// <summary>
        /// IStandaloneConfig.EtherCatControllerType implementation.
        /// </summary>
        public virtual string EtherCatControllerType
        {
            get
            {
                throw new NotSupportedException("EtherCatControllerType is not supported for FlexRay-CCM and FRC-EP150.");
            }
        }

        /// <summary>
        /// IStandaloneConfig.RequiresStoppedConfig implementation.
        /// </summary>
        public virtual bool RequiresStoppedConfig
        {
            get
            {
                // Configuration of this device is only accepted while it is stopped.
                return true;
            }
        }

        /// <summary>
        /// IStandaloneConfig.IsCompatible implementation.
        /// </summary>
        public virtual bool IsCompatible(string deviceType)
        {
            unsafe
            {
                CheckDisposed();

                // Matches exactly two device type names, ignoring case. A null deviceType compares
                // as unequal and returns false.
                if ((0 == string.Compare(deviceType, "FlexRay_CCM", true)) || (0 == string.Compare(deviceType, "FRC_EP150", true)))
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.IsConfigurationAvailable implementation.
        /// </summary>
        public virtual bool IsConfigurationAvailable(DeviceMemoryType mode)
        {
            throw new NotSupportedException("Quick start is not supported for FlexRay-CCM and FRC-EP150.");
        }

        /// <summary>
        /// IStandaloneConfig.Sockets implementation.
        /// </summary>
        public virtual IList<BusSocket> Sockets
        {
            get
            {
                unsafe
                {
                    CheckDisposed();

                    return mSockets;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.IoPorts implementation.
        /// </summary>
        public virtual IList<IoPort> IoPorts
        {
            get
            {
                unsafe
                {
                    CheckDisposed();

                    return mIoPorts;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.SystemClockManager implementation.
        /// </summary>
        public virtual unsafe IDateTimeManager SystemClockManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    // Throws when disposed, but otherwise always returns null because this manager
                    // is not provided. The same holds for TimeZoneManager, FileManager and
                    // MountManager.
                    return null;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.TimeZoneManager implementation.
        /// </summary>
        public virtual unsafe ITimeZoneManager TimeZoneManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.FileManager implementation.
        /// </summary>
        public virtual unsafe IFileManager FileManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.MountManager implementation.
        /// </summary>
        public virtual unsafe IMountManager MountManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    return null;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.LicenseManager implementation.
        /// </summary>
        public virtual unsafe ILicenseManager LicenseManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    // Created once under the lock and cached, so every call after the first
                    // returns the same instance built on the base native interface.
                    if (null == m_LicenseMgr)
                    {
                        m_LicenseMgr = new CcmLicenseManager((IUnknown*)m_pNtvConfig);
                    }
                    return m_LicenseMgr;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.UpdateManager implementation.
        /// </summary>
        public virtual unsafe IUpdateManager UpdateManager
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    if (null == m_UpdateMgr)
                    {
                        // The update manager is also given this configuration object, unlike the
                        // license manager and IP configurator.
                        m_UpdateMgr = new CcmUpdateManager((IUnknown*)m_pNtvConfig, this);
                    }
                    return m_UpdateMgr;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.IpConfigurator implementation.
        /// </summary>
        public virtual unsafe IIPConfigurator IpConfigurator
        {
            get
            {
                lock (this)
                {
                    if (m_pNtvConfig == null)
                    {
                        throw new ObjectDisposedException("Object is already disposed");
                    }
                    if (null == m_IPConfig)
                    {
                        m_IPConfig = new CcmIPConfigurator((IUnknown*)m_pNtvConfig);
                    }
                    return m_IPConfig;
                }
            }
        }

        /// <summary>
        /// IStandaloneConfig.WlanConfigurator implementation.
        /// </summary>
        public virtual IWlanConfigurator WlanConfigurator => null;

        /// <summary>
        /// IStandaloneConfig.UsbGadgetConfigurator implementation.
        /// </summary>
        public virtual IUsbGadgetConfigurator UsbGadgetConfigurator => null;
        /// <summary>
        /// IStandaloneConfig.ConfigurationVersion implementation.
        /// </summary>
        public virtual Version ConfigurationVersion
        {
            get
            {
                return new Version(1, 0, 0, 0);
            }
            set
            {
            }
        }

        /// <summary>
        /// IStandaloneConfig.PldVersion implementation.
        /// </summary>
        public virtual uint PldVersion
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IStandaloneConfig.FpgaVersion implementation.
        /// </summary>
        public virtual uint FpgaVersion
        {
            get
            {
                return 0;
            }
        }

        /// <summary>
        /// IStandaloneConfig.OfflineModeSupported implementation.
        /// </summary>
        public virtual bool OfflineModeSupported
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// IStandaloneConfig.ExportSupported implementation.
        /// </summary>
        public virtual bool ExportSupported
        {
            get
            {
                return false;
            }
        }


        /// <summary>
        /// IStandaloneConfig.GetRootFileSystemVersion implementation.
        /// </summary>
        public unsafe virtual void GetRootFileSystemVersion(out Version version, out String status)
        {
            // Throws when disposed, otherwise both outputs are always null.
            CheckDisposed();
            version = null;
            status = null;
        }

        /// <summary>
        /// IStandaloneConfig.AreCompatibleRooFileSystemVersions implementation.
        /// </summary>
        public virtual string AreCompatibleRooFileSystemVersions(IEnumerable<Version> requiredVersions)
        {
            // Always null, so no root file system incompatibility is ever reported.
            string message = null;

            return message;
        }

        /// <summary>
        /// IStandaloneConfig.AreCompatibleFirmwareVersions implementation.
        /// </summary>
        public virtual string AreCompatibleFirmwareVersions(IEnumerable<Version> requiredVersions)
        {
            string message = null;
            Version minVersion = null;
            Version presentVersion = null;
            string pubKeyToken = null;
            string name = null;

            GetFirmwareVersion(ref presentVersion, ref pubKeyToken, ref name);

            // Starting from 0.0, the loop keeps the highest required version. An empty sequence
            // leaves 0.0, and a null sequence throws in the foreach.
            Version offlineVersion = new Version(0, 0);

            foreach (Version version in requiredVersions)
            {
                if (version > offlineVersion)
                {
                    offlineVersion = version;
                }
            }

            // A null result means compatible. Example: required {1.2, 2.0} with 1.5 present
            // reports Required V2.0 and Present V1.5. A device that reports no version counts
            // as older than any required one.
            if (0 < offlineVersion.CompareTo(presentVersion))
            {
                minVersion = offlineVersion;
                message = string.Format("Insufficient target device firmware version.\nRequired:\tV{0}\nPresent:\tV{1}\nPlease update the device firmware.",
                    minVersion, presentVersion);
            }

            return message;
        }

        /// <summary>
        /// IStandaloneConfig.SetOfflineMode implementation.
        /// </summary>
        public virtual void SetOfflineMode(string deviceType,
                                        int canCtrlCount,
                                        int canFdCtrlCount,
                                        int linCtrlCount,
                                        int flexRayCtrlCount,
                                        int etherCatCtrlCount,
                                        IoPortCategory[] ioPortCategories,
                                        Version firmwareVersion)
        {
            throw new NotSupportedException("Offline mode is not supported for FlexRay-CCM and FRC-EP150.");
        }

        public virtual void ExportConfig(string exportFileName, DeviceMemoryType mode, DownloadFlags flags)
        {
            throw new NotSupportedException();
        }

        public virtual IList<ApplicationInfo> GetApplications(DeviceMemoryType mode)
        {
            // Returns a new empty list on each call, so callers may modify it freely.
            List<ApplicationInfo> retValues = new List<ApplicationInfo>();
            return retValues;
        }

        public virtual void AddDriverFile(string path, ConfigFileTypes fileType, string startingAddon, string startAddon, string stoppingAddon, string stopAddon, IList<Variable> variables)
        {
            throw new NotSupportedException("Driver files are not supported for FlexRay-CCM and FRC-EP150.");
        }

        #endregion IStandaloneConfig Interface Implementation
        #endregion IIXXAT_StandaloneConfig COM interface implementation


        #region IDisposable Member
        /// <summary>
        /// IDisposable.Dispose implementation.
        /// </summary>
        public void Dispose()
        {
            // Finalization is suppressed after the release, so the finalizer does not run
            // ReleaseNativeObject a second time.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
