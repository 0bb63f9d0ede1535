// Stand-in for the FlexRay-CCM / FRC-EP150 standalone configuration COM server, which this machine
// lacks: its native interfaces (IUnknown, ICcmStandaloneCfg to ICcmStandaloneCfg6, IXatCcmUpdate,
// IXatIPConfig, IXatCrmCfg, IXatCrm) as unsafe structs called through pointers, and HINSTANCE__.
// One server object answers for all of them and works on the simulated device (CcmDevice.cs) it is
// connected to. Its licence side refuses every licence file and lists none.

using System;
using System.IO;
using System.Runtime.InteropServices;

namespace Belrilor.FlexRayCcm
{
    /// <summary>
    /// The server object behind the interface pointers, and its HRESULTs.
    /// </summary>
    internal sealed unsafe class CcmServer
    {
        internal const int S_OK = 0;
        internal const int E_NOINTERFACE = unchecked((int)0x80004002);
        internal const int E_INVALIDARG = unchecked((int)0x80070057);
        internal const int E_FILE_NOT_FOUND = unchecked((int)0x80070002);
        internal const int E_CONNECTION_REFUSED = unchecked((int)0x800704C9);
        internal const int E_NOT_CONNECTED = unchecked((int)0x800708CA);
        internal const int TRUST_E_NOSIGNATURE = unchecked((int)0x800B0100);

        private static readonly Guid[] s_Interfaces =
        {
            typeof(IUnknown).GUID, typeof(ICcmStandaloneCfg).GUID, typeof(ICcmStandaloneCfg2).GUID,
            typeof(ICcmStandaloneCfg3).GUID, typeof(ICcmStandaloneCfg4).GUID, typeof(ICcmStandaloneCfg5).GUID,
            typeof(ICcmStandaloneCfg6).GUID, typeof(IXatCcmUpdate).GUID, typeof(IXatIPConfig).GUID,
            typeof(IXatCrmCfg).GUID, typeof(IXatCrm).GUID,
        };

        private readonly IntPtr m_pObject;
        private GCHandle m_hSelf;
        private int m_RefCount;

        /// <summary>
        /// The device the server is connected to, or null.
        /// </summary>
        internal CcmDevice Device;

        private CcmServer()
        {
            m_hSelf = GCHandle.Alloc(this);
            m_pObject = Marshal.AllocHGlobal(IntPtr.Size);
            *(IntPtr*)m_pObject = GCHandle.ToIntPtr(m_hSelf);
        }

        /// <summary>
        /// Creates a server object and returns its interface riid in ppv (CoCreateInstance).
        /// </summary>
        internal static int CreateInstance(Guid* riid, void** ppv)
        {
            CcmServer server = new CcmServer();
            int hr = server.QueryInterface(riid, ppv);
            if (hr < 0)
            {
                server.Free();
            }
            return hr;
        }

        /// <summary>
        /// Returns the server object an interface pointer's handle stands for.
        /// </summary>
        internal static CcmServer Of(IntPtr hServer)
        {
            return (CcmServer)GCHandle.FromIntPtr(hServer).Target;
        }

        internal int QueryInterface(Guid* riid, void** ppv)
        {
            *ppv = null;
            if (Array.IndexOf(s_Interfaces, *riid) < 0)
            {
                return E_NOINTERFACE;
            }
            AddRef();
            *ppv = (void*)m_pObject;
            return S_OK;
        }

        internal uint AddRef()
        {
            return (uint)++m_RefCount;
        }

        internal uint Release()
        {
            int count = --m_RefCount;
            if (0 == count)
            {
                Free();
            }
            return (uint)count;
        }

        private void Free()
        {
            Marshal.FreeHGlobal(m_pObject);
            m_hSelf.Free();
        }

        /// <summary>
        /// Returns the connected device, or the HRESULT telling that none is.
        /// </summary>
        internal int Connected(out CcmDevice device)
        {
            device = Device;
            return null == device ? E_NOT_CONNECTED : S_OK;
        }

        /// <summary>
        /// Returns the controller at index, or the HRESULT telling why there is none.
        /// </summary>
        internal int Controller(bool flexRay, uint index, out CcmController controller)
        {
            CcmDevice device;
            controller = null;
            int hr = Connected(out device);
            if (hr < 0)
            {
                return hr;
            }
            var list = flexRay ? device.FlexRayControllers : device.CanControllers;
            if (index >= list.Count)
            {
                return E_INVALIDARG;
            }
            controller = list[(int)index];
            return S_OK;
        }
    }

    /// <summary>
    /// The base interface of every server interface.
    /// </summary>
    [Guid("00000000-0000-0000-C000-000000000046")]
    internal unsafe struct IUnknown
    {
        private IntPtr m_hServer;

        public int QueryInterface(Guid* riid, void** ppv) { return CcmServer.Of(m_hServer).QueryInterface(riid, ppv); }

        public uint AddRef() { return CcmServer.Of(m_hServer).AddRef(); }

        public uint Release() { return CcmServer.Of(m_hServer).Release(); }
    }

    /// <summary>
    /// The device connection and the controllers' configuration.
    /// </summary>
    [Guid("272e9549-343e-4212-b5b3-00430bb1f0b0")]
    internal unsafe struct ICcmStandaloneCfg
    {
        private IntPtr m_hServer;

        public int SetDevice(string address)
        {
            CcmDevice device = CcmDevice.At(address);
            if (null == device)
            {
                return CcmServer.E_CONNECTION_REFUSED;
            }
            CcmServer.Of(m_hServer).Device = device;
            return CcmServer.S_OK;
        }

        public int GetDevice(out string address, out string interfaceName)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            address = hr < 0 ? null : device.Address;
            interfaceName = hr < 0 ? null : device.NetConfigs[0].InterfaceName;
            return hr;
        }

        public int GetCanCtrlCount(out uint count)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            count = hr < 0 ? 0 : (uint)device.CanControllers.Count;
            return hr;
        }

        public int GetCanCtrlInfo(uint index, out string type, out uint capabilities)
        {
            CcmController controller;
            int hr = CcmServer.Of(m_hServer).Controller(false, index, out controller);
            type = hr < 0 ? null : controller.Type;
            capabilities = hr < 0 ? 0 : controller.Capabilities;
            return hr;
        }

        public int GetFlxCtrlCount(out uint count)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            count = hr < 0 ? 0 : (uint)device.FlexRayControllers.Count;
            return hr;
        }

        public int GetFlxCtrlInfo(uint index, out string type, out uint capabilities)
        {
            CcmController controller;
            int hr = CcmServer.Of(m_hServer).Controller(true, index, out controller);
            type = hr < 0 ? null : controller.Type;
            capabilities = hr < 0 ? 0 : controller.Capabilities;
            return hr;
        }

        public int SetCanCtrlConfig(uint index, uint flags, byte btr0, byte btr1)
        {
            CcmController controller;
            int hr = CcmServer.Of(m_hServer).Controller(false, index, out controller);
            if (hr >= 0)
            {
                controller.Flags = flags;
                controller.Btr0 = btr0;
                controller.Btr1 = btr1;
            }
            return hr;
        }

        public int SetFlxCtrlConfig(uint index, string iniPath)
        {
            CcmController controller;
            int hr = CcmServer.Of(m_hServer).Controller(true, index, out controller);
            if (hr >= 0)
            {
                controller.IniPath = iniPath;
            }
            return hr;
        }
    }

    /// <summary>
    /// The firmware version.
    /// </summary>
    [Guid("8f4db350-36bb-4765-950d-62fbd39173ab")]
    internal unsafe struct ICcmStandaloneCfg2
    {
        private IntPtr m_hServer;

        public int GetFirmwareVersion(out string version, out string deviceName, out string serialNumber)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            version = hr < 0 || null == device.FirmwareVersion ? null : device.FirmwareVersion.ToString();
            deviceName = hr < 0 ? null : device.Name;
            serialNumber = hr < 0 ? null : device.SerialNumber;
            return hr;
        }
    }

    /// <summary>
    /// The driver version.
    /// </summary>
    [Guid("1203fc5f-675d-4182-9339-0fbdd090cf87")]
    internal unsafe struct ICcmStandaloneCfg3
    {
        private IntPtr m_hServer;

        public int GetDriverVersion(out string version)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            version = hr < 0 ? null : device.DriverVersion.ToString();
            return hr;
        }
    }

    /// <summary>
    /// A later server interface; nothing of it is called.
    /// </summary>
    [Guid("2eb93f05-22d2-490c-b098-5275495f02c3")]
    internal struct ICcmStandaloneCfg4
    {
        private IntPtr m_hServer;
    }

    /// <summary>
    /// A later server interface; nothing of it is called.
    /// </summary>
    [Guid("bbdd060b-7b42-4c16-a43b-8791a42e5c67")]
    internal struct ICcmStandaloneCfg5
    {
        private IntPtr m_hServer;
    }

    /// <summary>
    /// A later server interface; nothing of it is called.
    /// </summary>
    [Guid("a119bbcd-e765-45fb-980c-27d0739280ae")]
    internal struct ICcmStandaloneCfg6
    {
        private IntPtr m_hServer;
    }

    /// <summary>
    /// The firmware update; nothing of it is called.
    /// </summary>
    [Guid("a9e0b41d-5fe3-44c3-920a-0dda295ad974")]
    internal struct IXatCcmUpdate
    {
        private IntPtr m_hServer;
    }

    /// <summary>
    /// The device's IP configurations.
    /// </summary>
    [Guid("8e287535-aaa7-4e32-8473-158773051061")]
    internal unsafe struct IXatIPConfig
    {
        private IntPtr m_hServer;

        public int GetNetConfigCount(out uint count)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            count = hr < 0 ? 0 : (uint)device.NetConfigs.Count;
            return hr;
        }

        public int GetNetConfig(uint index, out string interfaceName, out bool dhcp, out string address, out string subnetMask, out string gateway)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            if (hr >= 0 && index >= device.NetConfigs.Count)
            {
                hr = CcmServer.E_INVALIDARG;
            }
            CcmNetConfig config = hr < 0 ? new CcmNetConfig() : device.NetConfigs[(int)index];
            interfaceName = config.InterfaceName;
            dhcp = config.Dhcp;
            address = config.Address;
            subnetMask = config.SubnetMask;
            gateway = config.Gateway;
            return hr;
        }
    }

    /// <summary>
    /// The licence file of the device: every file is refused, its signature being unverifiable here.
    /// </summary>
    [Guid("8884dd4c-5234-4592-a16f-2d2bde0252ea")]
    internal unsafe struct IXatCrmCfg
    {
        private IntPtr m_hServer;

        public int DownloadLicenseFile(string path)
        {
            CcmDevice device;
            int hr = CcmServer.Of(m_hServer).Connected(out device);
            if (hr < 0)
            {
                return hr;
            }
            return File.Exists(path) ? CcmServer.TRUST_E_NOSIGNATURE : CcmServer.E_FILE_NOT_FOUND;
        }

        public int ReloadLicenseFile()
        {
            CcmDevice device;
            return CcmServer.Of(m_hServer).Connected(out device);
        }
    }

    /// <summary>
    /// The licences of the device: there are none.
    /// </summary>
    [Guid("8590e520-b680-438b-9d17-ee2242ad18ec")]
    internal unsafe struct IXatCrm
    {
        private IntPtr m_hServer;

        public int GetLicenseCount(out uint count)
        {
            CcmDevice device;
            count = 0;
            return CcmServer.Of(m_hServer).Connected(out device);
        }

        public int GetLicense(uint index, out Guid id, out string name)
        {
            id = Guid.Empty;
            name = null;
            return CcmServer.E_INVALIDARG;
        }
    }

    /// <summary>
    /// The module handle of a server loaded as a plug-in; the stand-in is never loaded so.
    /// </summary>
    internal struct HINSTANCE__
    {
    }
}
