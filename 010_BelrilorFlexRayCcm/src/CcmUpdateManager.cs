/*
 * Supports CCM firmware updates and runtime licensing by working through an outer standalone
 * configuration (m_OuterSc) and a native update pointer (m_pNtvUpdate). License data is never read
 * directly: GetLicenses raises DefaultLicensesRequired and returns whatever the handlers place in
 * the event arguments, and CheckPrerequisites uses that result to decide whether to raise
 * PrerequisiteMissing and let a handler cancel. A 2.4 version threshold, compared with the
 * firmware version reported by m_OuterSc and the driver version, decides whether a license is
 * needed. InstallDefaultLicenses writes a default license to a temporary directory, downloads and
 * reloads it, then deletes that directory.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Collections.ObjectModel;

using Belrilor.StandaloneDevice.Contract;

#endregion

namespace Belrilor.FlexRayCcm
{
    /// <summary>
    /// Management class to handle CCM firmware update operations via CCM API.
    /// </summary>
    internal unsafe partial class CcmUpdateManager : IUpdateManager, IDisposable
    {
        #region Class Fields

        /// <summary>
        /// Supplies device addresses, versions and the license manager; the helpers below
        /// dereference it without a null check, so it must be set before they run.
        /// </summary>
        private IStandaloneConfig m_OuterSc = null;
        private IXatCcmUpdate* m_pNtvUpdate;
        uint m_dwPreIdentLedMode = 1;
        private EventHandler<StandaloneConfigEventArgs> mDeviceFirmwareFlashedHandler;

        #endregion // Class Fields

        #region Class DefaultLicensesRequired Event

        /// <summary>
        /// Event to announce that the default licenses are required.
        /// </summary>
        public virtual event EventHandler<LicenseEventArgs> DefaultLicensesRequired
        {
            add
            {
                // Add and remove combine into one multicast delegate field, so every subscriber is
                // called in subscription order when the event is raised.
                mDefaultLicensesRequiredHandler = (EventHandler<LicenseEventArgs>)Delegate.Combine(mDefaultLicensesRequiredHandler, value);
            }
            remove
            {
                mDefaultLicensesRequiredHandler = (EventHandler<LicenseEventArgs>)Delegate.Remove(mDefaultLicensesRequiredHandler, value);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void raise_DefaultLicensesRequired(object sender, LicenseEventArgs e)
        {
            // Copying the delegate to a local before the null check keeps a concurrent remove from
            // clearing the field between the check and the call; the other raise methods follow
            // the same pattern.
            EventHandler<LicenseEventArgs> handler = mDefaultLicensesRequiredHandler;

            if (handler != null)
                handler(sender, e);
        }
        private EventHandler<LicenseEventArgs> mDefaultLicensesRequiredHandler;
        #endregion // Class LicenseRequired Event

        #region Class PrerequisiteMissing Event

        /// <summary>
        /// Event to announce missing prerequisites for the firmware update.
        /// </summary>
        public virtual event EventHandler<PrerequisiteMissingEventArgs> PrerequisiteMissing
        {
            add
            {
                mPrerequisiteMissingHandler = (EventHandler<PrerequisiteMissingEventArgs>)Delegate.Combine(mPrerequisiteMissingHandler, value);
            }
            remove
            {
                mPrerequisiteMissingHandler = (EventHandler<PrerequisiteMissingEventArgs>)Delegate.Remove(mPrerequisiteMissingHandler, value);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void raise_PrerequisiteMissing(object sender, PrerequisiteMissingEventArgs e)
        {
            EventHandler<PrerequisiteMissingEventArgs> handler = mPrerequisiteMissingHandler;

            if (handler != null)
                handler(sender, e);
        }
        private EventHandler<PrerequisiteMissingEventArgs> mPrerequisiteMissingHandler;

        #endregion // Class PrerequisiteMissing Event

        #region Class UpdateUnidentifiedDevice Event

        /// <summary>
        /// Event to announce that the device is not identified when entering update. 
        /// <para>User maybe provides the information about the device.</para>
        /// </summary>
        public virtual event EventHandler<UpdateUnidentifiedDeviceEventArgs> UpdateUnidentifiedDevice
        {
            add
            {
                mUpdateUnidentifiedDeviceHandler = (EventHandler<UpdateUnidentifiedDeviceEventArgs>)Delegate.Combine(mUpdateUnidentifiedDeviceHandler, value);
            }
            remove
            {
                mUpdateUnidentifiedDeviceHandler = (EventHandler<UpdateUnidentifiedDeviceEventArgs>)Delegate.Remove(mUpdateUnidentifiedDeviceHandler, value);
            }
        }
        [System.Runtime.CompilerServices.SpecialName]
        public virtual void raise_UpdateUnidentifiedDevice(object sender, UpdateUnidentifiedDeviceEventArgs e)
        {
            EventHandler<UpdateUnidentifiedDeviceEventArgs> handler = mUpdateUnidentifiedDeviceHandler;

            if (handler != null)
                handler(sender, e);
        }
        private EventHandler<UpdateUnidentifiedDeviceEventArgs> mUpdateUnidentifiedDeviceHandler;

        #endregion // Class UpdateUnidentifiedDevice Event

        #region Close Member


        /// <summary>
        /// Disposes this instance.
        /// </summary>
        internal void Close()
        {
            if (this != null)
                this.Dispose();
        }
        #endregion Close Member

        #region CheckDisposed Member

        private unsafe void CheckDisposed()
        {
            // A null native pointer is the only marker of disposal; any non-null value passes.
            if (null != m_pNtvUpdate)
                return;

            throw new ObjectDisposedException("Object is already disposed");
        }

        #endregion // CheckDisposed Member

        #region GetIPAddress Member

        private String GetIPAddress()
        {
            // Both values start empty and GetDevice fills them by reference for the IP address
            // type; the interface name is read but discarded.
            String ipAddress = "";
            String ifName = ipAddress;
            m_OuterSc.GetDevice(ref ipAddress, ref ifName, DeviceAddressTypes.IP);

            return ipAddress;
        }

        #endregion // GetIPAddress Member

        #region Reconnect Member

        void Reconnect(String ipAddress)
        {
            // Points m_OuterSc at the given address using the IP address type, with a fixed device
            // string as the second argument.
            m_OuterSc.SetDevice(ipAddress, "FRC_EP150", DeviceAddressTypes.IP);
        }

        #endregion // Reconnect Member

        #region	CheckPrerequisites Member

        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean CheckPrerequisites([MarshalAs(UnmanagedType.U1)]Boolean licenseRequired)
        {
            Boolean bCheckSucceed = true;
            // GetLicenses(false) asks handlers for licenses without user-defined ones; only a null
            // result counts as missing, so an empty string passes, and when licenseRequired is
            // false no event is raised and the result is true.
            if (licenseRequired && null == GetLicenses(false))
            {
                String message = "No license file found for this device.\n\n"
                                + "Your are updating to a firmware version >= V2.4. If you continue\n"
                                + "some of your user applications that require a runtime license may\n"
                                + "no longer run on this device.\n\n"
                                + "Continue anyway?\n\n"
                                + "Please see the online help or contact support@vendor.example for further\n"
                                + "information about runtime licenses and how to get them.";

                var args = new PrerequisiteMissingEventArgs(m_OuterSc, message, true);
                raise_PrerequisiteMissing(this, args);

                // Continuing requires the event to stay ignorable and Cancel to stay unset; for
                // example, a handler that sets Cancel to true makes this false.
                bCheckSucceed = args.Ignorable && !args.Cancel;
            }
            return bCheckSucceed;
        }


        #endregion // CheckPrerequisites Member

        #region UpdateRequiresLicenseFile Member

        [return: MarshalAs(UnmanagedType.U1)]
        private Boolean UpdateRequiresLicenseFile(String fwImageFilePath)
        {
           
            Version driverVersion = null;
            Version fwImageVersion = null;
            // Any exception while reading the driver or firmware version is swallowed, leaving the
            // version that was not read as null for the rule below.
            try
            {
                String deviceName = null;
                String serialNumber = null;

                driverVersion = m_OuterSc.DriverVersion;

                // check, if update requires runtime license
                m_OuterSc.GetFirmwareVersion(ref fwImageVersion, ref deviceName, ref serialNumber);
            }
            catch (System.Exception ee)
            {
                
            }
           

            Version licenseHardware = new Version(2,4);
            // A license file is needed when the firmware version is unknown, or when firmware
            // below 2.4 runs with a driver at 2.4 or above. Example: firmware 2.3 with driver 2.5
            // gives true; firmware 2.4 gives false whatever the driver; a known firmware version
            // with no driver version gives false.
            bool result = (fwImageVersion == null
                           || (fwImageVersion != null
                               && driverVersion != null
                               && fwImageVersion < licenseHardware
                               && driverVersion >= licenseHardware));
            return result;
        }
        #endregion // UpdateRequiresLicenseFile Member


        #region GetLicenses Member

        /// <summary>
        /// License string to be flashed.
        /// </summary>
        /// <param name="includeUserDefined"></param>
        /// <returns>license string.</returns>
        private String GetLicenses([MarshalAs(UnmanagedType.U1)]Boolean includeUserDefined)
        {
            // Handlers fill Licenses on these shared arguments, and includeUserDefined reaches
            // them only through the arguments.
            var evtArgs = new LicenseEventArgs(m_OuterSc, includeUserDefined);
            raise_DefaultLicensesRequired(this, evtArgs);
            return evtArgs.Licenses;
        }
        #endregion // GetLicenses Member

        #region InstallDefaultLicenses Member

        private void InstallDefaultLicenses([MarshalAs(UnmanagedType.U1)]Boolean forced)
        {
            String deviceName = null;
            String serialNumber = null;

            Version fwImageVersion = null;
            Version licenseHardware = new Version(2, 4);
            Boolean licenseRequired = forced;

            // Unless forced, a license is installed only when the firmware version reported by
            // m_OuterSc is 2.4 or higher; for example, 2.4.1 qualifies and 2.3 does not.
            if (!forced)
            {
                fwImageVersion = null;
                deviceName = null;
                serialNumber = null;

                // check, if update requires runtime license
                m_OuterSc.GetFirmwareVersion(ref fwImageVersion, ref deviceName, ref serialNumber);
                licenseRequired = fwImageVersion >= licenseHardware;
            }
            if (licenseRequired)
            {
                // license not covered in previous version, or explicitly requested (forced)
                ReadOnlyCollection<LicenseInfo> licenseManager = m_OuterSc.LicenseManager.GetLicenses();
                // Defaults are installed only when the device has no licenses at all; one or more
                // existing licenses skip the whole step.
                if (0 >= licenseManager.Count)
                {
                    // create license file!!
                    String defaultLicense = GetLicenses(true);
                    // A null or empty default license string from the handlers leaves the device
                    // unchanged.
                    if (!String.IsNullOrEmpty(defaultLicense))
                    {
                        String tempPath = null;
                        try
                        {
                            // create default licenses
                            tempPath = CreateTempDir();
                            String liceFile = System.IO.Path.Combine(tempPath, "license.lic");
                            System.IO.File.WriteAllText(liceFile, defaultLicense);
                            m_OuterSc.LicenseManager.DownloadLicenseFile(liceFile);
                            m_OuterSc.LicenseManager.ReloadLicenseFile();
                        }
                        finally
                        {
                            // The finally block removes the temporary directory and its license
                            // file even when writing or downloading throws; a failure while
                            // deleting is swallowed so it cannot replace an exception already in
                            // flight.
                            if (null != tempPath)
                            {
                                try { System.IO.Directory.Delete(tempPath, true); }
                                catch (System.Exception e) { }
                            }
                        }
                    }
                }
            }
        }

        private String CreateTempDir()
        {
            String tempPath = String.Empty;
            do
            {
                // Random names are drawn until one that does not exist yet turns up; that
                // directory is then created and returned, and the caller must delete it.
                tempPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            }
            while (System.IO.Directory.Exists(tempPath));

            System.IO.Directory.CreateDirectory(tempPath);
            return tempPath;
        }
        #endregion // InstallDefaultLicenses Member

        #region DefaultFirmwareImageFilePath Property

        /// <summary>
        /// <para>Returns FWImage file path.</para>
        /// </summary>
        public virtual String DefaultFirmwareImageFilePath
        {
            get
            {
                String fwImageFile = null;

                // determine path to firmware image
                // this information must be included in setup, e. g. in the sub working directory "FlexRayFwUpdate"
                // we do it this way, because as of today, we do not know the exact structure of the file name

                try
                {
                    // The search starts in the directory of the executing assembly and goes two
                    // levels up into FlexRayFwUpdate; for an assembly in base\bin\x64 that is
                    // base\FlexRayFwUpdate.
                    String hostPath = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location);
                    String fwFilePath = System.IO.Path.Combine(hostPath, "..\\..\\FlexRayFwUpdate");    // 2 levels up and then in FlexRayFwUpdate

                    if (System.IO.Directory.Exists(fwFilePath))
                    {
                        // Only files matching ccm_upd*.tgz count; if several match, the first
                        // entry returned by GetFiles is used, while a missing folder, no match or
                        // any exception yields null.
                        String[] tgzPath = System.IO.Directory.GetFiles(fwFilePath, "ccm_upd*.tgz");
                        if (0 < tgzPath.Length && System.IO.File.Exists(tgzPath[0]))
                            fwImageFile = tgzPath[0];
                    }
                }
                catch (System.Exception e)
                {
                }
                return fwImageFile;
            }
        }
        #endregion // DefaultFirmwareImageFilePath Member

        #region IsFirmwareUpdatePossible

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual Boolean IsFirmwareUpdatePossible()
        {
            return true;
        }

        #endregion

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] Boolean disposing)
        {
            // The native update object is released only on explicit disposal; with disposing false
            // nothing happens here.
            if (disposing)
            {
                this.ReleaseNativeUpdate();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
