using System;
using System.Globalization;
using System.Linq;
using System.ComponentModel;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// Contains the object model for a <see cref="StandaloneApplication"/>, available on the device
    /// </summary>
    public class StandaloneApplication : DataObject, ICloneable
    {

        #region Class "PropertyChangedWithValuesEventArgs"

        /// <summary>
        /// Provides data for the <see cref="E:PropertyChanged"/> event. Raised when a property is changed.
        /// </summary>
        internal class PropertyChangedWithValuesEventArgs : PropertyChangedEventArgs
        {

            #region Constructor

            /// <summary>
            /// Initilizes a new instance of <see cref="PropertyChangedWithValuesEventArgs"/>.
            /// </summary>
            /// <param name="propertyName">Name of the property.</param>
            /// <param name="oldValue">Old value of the item.</param>
            /// <param name="newValue">New value of the item.</param>
            public PropertyChangedWithValuesEventArgs(string propertyName, object oldValue, object newValue)
                : base(propertyName)
            {
                // Both values are stored as object, so value-type properties such as ID arrive
                // boxed.
                this.OldValue = oldValue;
                this.NewValue = newValue;
            }
            #endregion

            #region Properties

            /// <summary>
            /// Gets and sets the old value of the property.
            /// </summary>
            /// <value>
            /// The old value of the property.
            /// </value>
            public object OldValue { get; set; }


            /// <summary>
            /// Gets and sets the new value of the property.
            /// </summary>
            /// <value>
            /// The new value of the property.
            /// </value>
            public object NewValue { get; set; }
            #endregion
        }
        #endregion

        #region Events

        /// <summary>
        /// Occurs when the value of a member is changed and the both values (oldValue, newValue)
        /// are raised.
        /// </summary>

        private EventHandler<PropertyChangedWithValuesEventArgs> m_PropertyChangedWithValues;
        #endregion

        #region EventHandlers

        /// <summary>
        /// Called when a property of the <see cref="Hooks"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void HooksListChanged(object sender, ListChangedEventArgs e)
        {
            // Every kind of list change, including changes inside an item, is reported as a change
            // of the whole Hooks property without old or new values.
            OnPropertyChanged("Hooks");
        }

        /// <summary>
        /// Called when a property of the <see cref="Features"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void FeaturesListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Features");
        }

        /// <summary>
        /// Called when a property of the <see cref="Drivers"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void DriversListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Drivers");
        }

        /// <summary>
        /// Called when a property of the <see cref="Files"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void FilesListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Files");
        }

        /// <summary>
        /// Called when a property of the <see cref="FieldBusControllers"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void FieldBusControllersListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("FieldBusControllers");
        }

        /// <summary>
        /// Called when a property of the <see cref="EthernetInterfaces"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void EthernetInterfacesListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("EthernetInterfaces");
        }

        /// <summary>
        /// Called when a property of the <see cref="IoPorts"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void IoPortsListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("IoPorts");
        }

        /// <summary>
        /// Called when a property of the <see cref="Licenses"/> list was changed
        /// </summary>
        /// <param name="sender">Calling object of this event</param>
        /// <param name="e">Event parameters</param>
        private void LicensesListChanged(object sender, ListChangedEventArgs e)
        {
            OnPropertyChanged("Licenses");
        }

        #endregion

        #region Private Members

        /// <summary>
        /// Contains the collection of optional features.
        /// </summary>
        private BindingList<RuntimeLicense> m_Licenses;

        /// <summary>
        /// Contains the collection of user files.
        /// </summary>
        private BindingList<UserFile> m_Drivers;

        /// <summary>
        /// Contains the collection of fieldbus controllers.
        /// </summary>
        private BindingList<FieldBusController> m_FieldBusControllers;

        /// <summary>
        /// Contains the collection of ethernet interfaces.
        /// </summary>
        private BindingList<EthernetInterface> m_EthernetInterfaces;

        /// <summary>
        /// Contains the collection of io ports.
        /// </summary>
        private BindingList<IoPort> m_IoPorts;

        /// <summary>
        /// Contains the collection of files.
        /// </summary>
        private BindingList<UserFile> m_Files;

        /// <summary>
        /// Contains the collection of features.
        /// </summary>
        private BindingList<Feature> m_Features;

        /// <summary>
        /// Contains the collection of hooks.
        /// </summary>
        private BindingList<Hook> m_Hooks;


        #endregion

        #region PrivateFields
        private ApplicationOrigin m_Origin;
        private UInt32 m_ID;
        private string m_DeviceType;
        private Version m_FirmwareVersion;
        private Version m_RootFileSystemVersion;
        private Version m_DriverVersion;
        private string m_Name;
        private string m_Description;
        private string m_FilePath;
        #endregion

        #region Public Properties
        /// <summary>
        /// Origin of the read write application
        /// </summary>
        public ApplicationOrigin Origin
        {
            get
            {
                return m_Origin;
            }
            internal set
            {
                m_Origin = value;
            }
        }
        /// <summary>
        /// Gets or sets the ID of the <see cref="StandaloneApplication"/>
        /// </summary>
        public UInt32 ID
        {
            get
            {
                return m_ID;
            }
            set
            {
                if (m_ID != value)
                {
                    UInt32 oldValue = m_ID;
                    m_ID = value;

                    OnPropertyChanged("ID", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the device type of the <see cref="StandaloneApplication"/>
        /// </summary>
        public string DeviceType
        {
            get
            {
                return m_DeviceType ?? string.Empty;
            }
            set
            {
                // Null is stored as string.Empty so that the comparison below treats null and
                // empty as the same value and raises no change event between them.
                value = value ?? string.Empty;

                if (m_DeviceType != value)
                {
                    string oldValue = m_DeviceType;
                    m_DeviceType = value;

                    OnPropertyChanged("DeviceType", oldValue, value);
                }
            }
        }

        /// <summary>
        /// Gets or sets the firmware version of the <see cref="StandaloneApplication"/>
        /// </summary>
        public Version FirmwareVersion
        {
            get
            {
                return m_FirmwareVersion;
            }
            set
            {
                Version oldValue = m_FirmwareVersion;
                // Null is replaced by an empty Version (0.0), so FirmwareVersion never returns
                // null; setting null on a 0.0 value raises no event because the versions compare
                // equal by value.
                m_FirmwareVersion = value ?? new Version();

                if (m_FirmwareVersion != oldValue)
                {
                    OnPropertyChanged("FirmwareVersion", oldValue, m_FirmwareVersion);
                }
            }
        }

        /// <summary>
        /// Gets or sets the root file system version of the <see cref="StandaloneApplication"/>
        /// </summary>
        public Version RootFileSystemVersion
        {
            get
            {
                return m_RootFileSystemVersion;
            }
            set
            {
                Version oldValue = m_RootFileSystemVersion;
                // Unlike the other versions, null is stored as it is, so RootFileSystemVersion may
                // be null and every reader has to allow for that.
                m_RootFileSystemVersion = value;

                if (m_RootFileSystemVersion != oldValue)
                {
                    OnPropertyChanged("RootFileSystemVersion", oldValue, m_RootFileSystemVersion);
                }
            }
        }

        /// <summary>
        /// Gets or sets the driver version of the <see cref="StandaloneApplication"/>
        /// </summary>
        public Version DriverVersion
        {
            get
            {
                return m_DriverVersion;
            }
            set
            {
                Version oldValue = m_DriverVersion;
                // Null becomes an empty Version (0.0), keeping DriverVersion non-null for Equals
                // and Clone.
                m_DriverVersion = value ?? new Version();

                if (m_DriverVersion != oldValue)
                {
                    OnPropertyChanged("DriverVersion", oldValue, m_DriverVersion);
                }
            }
        }


        /// <summary>
        /// Gets or sets the name of the <see cref="StandaloneApplication"/>
        /// </summary>
        public string Name
        {
            get
            {
                return m_Name;
            }
            set
            {
                string oldValue = m_Name;
                // The old value is taken before null is normalised, so the event reports the
                // previous string and the normalised new one; setting null on an empty name raises
                // nothing.
                m_Name = value ?? string.Empty;

                if (m_Name != oldValue)
                {
                    OnPropertyChanged("Name", oldValue, m_Name);
                }
            }
        }

        /// <summary>
        /// Gets or sets the description of the <see cref="StandaloneApplication"/>
        /// </summary>
        public string Description
        {
            get
            {
                return m_Description;
            }
            set
            {
                string oldValue = m_Description;
                m_Description = value ?? string.Empty;

                if (m_Description != oldValue)
                {
                    OnPropertyChanged("Description", oldValue, m_Description);
                }
            }
        }

        /// <summary>
        /// Gets or sets the path were the file was loaded from. 
        /// </summary>
        public string BinaryConfigFilePath
        {
            get
            {
                return m_FilePath;
            }
            set
            {
                string oldValue = m_FilePath;
                m_FilePath = value ?? string.Empty;

                if (m_FilePath != oldValue)
                {
                    OnPropertyChanged("BinaryConfigFilePath", oldValue, m_FilePath);
                }
            }
        }

        /// <summary>
        /// Gets the list of optional features.
        /// </summary>
        public BindingList<RuntimeLicense> Licenses
        {
            get
            {
                return m_Licenses;
            }
        }

        /// <summary>
        /// Gets the list of user files.
        /// </summary>
        public BindingList<UserFile> Drivers
        {
            get
            {
                return m_Drivers;
            }
        }

        /// <summary>
        /// Gets the list of fieldbus controllers.
        /// </summary>
        public BindingList<FieldBusController> FieldBusControllers
        {
            get
            {
                return m_FieldBusControllers;
            }
        }

        /// <summary>
        /// Gets the list of ethernet interfaces.
        /// </summary>
        public BindingList<EthernetInterface> EthernetInterfaces
        {
            get
            {
                return m_EthernetInterfaces;
            }
        }

        /// <summary>
        /// Gets the list of io ports.
        /// </summary>
        public BindingList<IoPort> IoPorts
        {
            get
            {
                return m_IoPorts;
            }
        }

        /// <summary>
        /// Gets the list of files.
        /// </summary>
        public BindingList<UserFile> Files
        {
            get
            {
                return m_Files;
            }
        }

        /// <summary>
        /// Gets the list of features.
        /// </summary>
        public BindingList<Feature> Features
        {
            get
            {
                return m_Features;
            }
        }

        /// <summary>
        /// Gets the list of hooks.
        /// </summary>
        public BindingList<Hook> Hooks
        {
            get
            {
                return m_Hooks;
            }
        }
        #endregion

        #region Lifecylce
        /// <summary>
        /// Initializes a new instance of the <see cref="StandaloneApplication"/> class.
        /// </summary>
        public StandaloneApplication()
        {
            // Origin is not copied by Clone, so a clone keeps this default value.
            Origin = default(ApplicationOrigin);

            m_FirmwareVersion = new Version();
            // RootFileSystemVersion starts as null, whereas the other two versions start as empty
            // Version objects.
            m_RootFileSystemVersion = null;
            m_DriverVersion = new Version();

            m_Name = string.Empty;
            m_DeviceType = string.Empty;
            m_Description = string.Empty;
            m_FilePath = string.Empty;
            
            // Every list is editable and raises ListChanged; each handler turns any add, remove or
            // item change into a PropertyChanged for the matching list property. The lists are
            // only exposed through getters, so these subscriptions stay attached for the object's
            // lifetime.
            m_Features = new BindingList<Feature>();
            m_Features.AllowEdit = true;
            m_Features.AllowNew = true;
            m_Features.AllowRemove = true;
            m_Features.RaiseListChangedEvents = true;
            m_Features.ListChanged += FeaturesListChanged;

            m_Hooks = new BindingList<Hook>();
            m_Hooks.AllowEdit = true;
            m_Hooks.AllowNew = true;
            m_Hooks.AllowRemove = true;
            m_Hooks.RaiseListChangedEvents = true;
            m_Hooks.ListChanged += HooksListChanged;

            m_Drivers = new BindingList<UserFile>();
            m_Drivers.AllowEdit = true;
            m_Drivers.AllowNew = true;
            m_Drivers.AllowRemove = true;
            m_Drivers.RaiseListChangedEvents = true;
            m_Drivers.ListChanged += DriversListChanged;

            m_FieldBusControllers = new BindingList<FieldBusController>();
            m_FieldBusControllers.AllowEdit = true;
            m_FieldBusControllers.AllowNew = true;
            m_FieldBusControllers.AllowRemove = true;
            m_FieldBusControllers.RaiseListChangedEvents = true;
            m_FieldBusControllers.ListChanged += FieldBusControllersListChanged;

            m_EthernetInterfaces = new BindingList<EthernetInterface>();
            m_EthernetInterfaces.AllowEdit = true;
            m_EthernetInterfaces.AllowNew = true;
            m_EthernetInterfaces.AllowRemove = true;
            m_EthernetInterfaces.RaiseListChangedEvents = true;
            m_EthernetInterfaces.ListChanged += EthernetInterfacesListChanged;

            m_IoPorts = new BindingList<IoPort>();
            m_IoPorts.AllowEdit = true;
            m_IoPorts.AllowNew = true;
            m_IoPorts.AllowRemove = true;
            m_IoPorts.RaiseListChangedEvents = true;
            m_IoPorts.ListChanged += IoPortsListChanged;

            m_Files = new BindingList<UserFile>();
            m_Files.AllowEdit = true;
            m_Files.AllowNew = true;
            m_Files.AllowRemove = true;
            m_Files.RaiseListChangedEvents = true;
            m_Files.ListChanged += FilesListChanged;

            m_Licenses = new BindingList<RuntimeLicense>();
            m_Licenses.AllowEdit = true;
            m_Licenses.AllowNew = true;
            m_Licenses.AllowRemove = true;
            m_Licenses.RaiseListChangedEvents = true;
            m_Licenses.ListChanged += LicensesListChanged;
        }

        #endregion

        #region PublicMethods
        /// <summary>
        /// Tests if this <see cref="StandaloneApplication"/> is considered equal to another.
        /// </summary>
        /// <param name="obj">The object to compare with the current object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            StandaloneApplication val = obj as StandaloneApplication;

            bool bResult = val != null;

            if (bResult == false)
            {
                return bResult;
            }

            bResult &= ID.Equals(val.ID);
            // DeviceType is read through its getter, which returns string.Empty for a null field,
            // so this call cannot throw on null.
            bResult &= DeviceType.Equals(val.DeviceType);
            // RootFileSystemVersion is the only version that may be null, since its setter does
            // not replace null and the constructor leaves it null; two nulls count as equal, one
            // null against a set value does not.
            bResult &= (RootFileSystemVersion != null) ? ((val.RootFileSystemVersion != null) && RootFileSystemVersion.Equals(val.RootFileSystemVersion)) : (val.RootFileSystemVersion == null);
            // FirmwareVersion and DriverVersion are never null: the constructor sets them to new
            // Version() and their setters turn null into new Version(), so calling Equals on them
            // directly cannot throw.
            bResult &= FirmwareVersion.Equals(val.FirmwareVersion);
            bResult &= DriverVersion.Equals(val.DriverVersion);
            // Name, Description and BinaryConfigFilePath are never null, because the constructor
            // sets them to string.Empty and their setters replace null with string.Empty.
            bResult &= Name.Equals(val.Name);
            bResult &= Description.Equals(val.Description);
            bResult &= BinaryConfigFilePath.Equals(val.BinaryConfigFilePath);

            // List comparison only runs while all scalar fields match, and each list block is
            // entered only if the previous ones matched, so the first difference ends the
            // comparison. Lists are compared by position: the same items in another order make the
            // applications unequal.
            if (bResult == true)
            {
                // Counts are compared before the items so that indexing val's list by this list's
                // indices stays in range; the loop condition stops at the first unequal item.
                bResult &= Licenses.Count.Equals(val.Licenses.Count);

                for (int i = Licenses.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= Licenses[i].Equals(val.Licenses[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= Files.Count.Equals(val.Files.Count);

                for (int i = Files.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= Files[i].Equals(val.Files[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= Drivers.Count.Equals(val.Drivers.Count);

                for (int i = Drivers.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= Drivers[i].Equals(val.Drivers[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= Features.Count.Equals(val.Features.Count);

                for (int i = Features.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= Features[i].Equals(val.Features[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= Hooks.Count.Equals(val.Hooks.Count);

                for (int i = Hooks.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= Hooks[i].Equals(val.Hooks[i]);
                }

            }

            if (bResult == true)
            {
                bResult &= FieldBusControllers.Count.Equals(val.FieldBusControllers.Count);

                for (int i = FieldBusControllers.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= FieldBusControllers[i].Equals(val.FieldBusControllers[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= EthernetInterfaces.Count.Equals(val.EthernetInterfaces.Count);

                for (int i = EthernetInterfaces.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= EthernetInterfaces[i].Equals(val.EthernetInterfaces[i]);
                }
            }

            if (bResult == true)
            {
                bResult &= IoPorts.Count.Equals(val.IoPorts.Count);

                for (int i = IoPorts.Count - 1; (bResult == true) && (i >= 0); i--)
                {
                    bResult &= IoPorts[i].Equals(val.IoPorts[i]);
                }
            }

            return bResult;
        }

        /// <summary>
        /// Gets the hash number of the <see cref="StandaloneApplication"/>.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // The hash is built from ID, which Equals compares, so applications that are equal by
            // Equals share a hash code.
            return ID.GetHashCode();
        }

        /// <summary>
        /// Gets the string representation of this object.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // The invariant culture keeps the ID formatted the same way on every machine, e.g. ID
            // 7 and Name "Main" give "[7] Main".
            return String.Format(CultureInfo.InvariantCulture, "[{0}] {1}", ID, Name);
        }

        /// <summary>
        /// Returns the given feature if contained in the application otherwise null is returned.
        /// </summary>
        /// <param name="featureName">Name of feature to search for.</param>
        /// <returns></returns>
        public Feature GetFeature(string featureName)
        {
            Feature feature = null;

            foreach (Feature current in this.Features)
            {
                // Names are compared with ordinal, case-sensitive string equality, and the first
                // match in list order is returned; null is returned when nothing matches.
                if (current.Name == featureName)
                {
                    feature = current;

                    break;
                }
            }

            return feature;
        }
        #endregion

        #region Observable

        /// <summary>
        /// Raises the <see cref="E:PropertyValuesChanged"/> and the <see cref="E:PropertyChanged"/> event.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="oldValue">The old value.</param>
        /// <param name="newValue">The new value.</param>
        private void OnPropertyChanged(string propertyName, object oldValue, object newValue)
        {
            // The event with old and new values is raised first, then the plain PropertyChanged of
            // the base class, so listeners of the detailed event see the change before plain
            // property listeners.
            if (m_PropertyChangedWithValues != null)
            {
                m_PropertyChangedWithValues(this, new PropertyChangedWithValuesEventArgs(propertyName, oldValue, newValue));
            }

            OnPropertyChanged(propertyName);
        }


        /// <summary>
        /// Occurs when the value of a member is changed and the both values (oldValue, newValue)
        /// are raised.
        /// </summary>
        internal event EventHandler<PropertyChangedWithValuesEventArgs> PropertyValuesChanged
        {
            add
            {
                // The public accessors wrap a private delegate field so that OnPropertyChanged can
                // test it for null and invoke it directly.
                m_PropertyChangedWithValues += value;
            }

            remove
            {
                m_PropertyChangedWithValues -= value;
            }
        }
        #endregion

        #region Clonable
        /// <summary>
        /// Creates a new object that is a copy of the current instance.
        /// </summary>
        /// <returns>
        /// A new object that is a copy of this instance.
        /// </returns>
        public virtual object Clone()
        {
            // The new instance starts with empty lists and default values; the setters below raise
            // change events on the clone only, never on this instance.
            StandaloneApplication result = new StandaloneApplication();

            // member variables
            result.ID = ID;
            result.DeviceType = DeviceType;
            // Version objects are assigned by reference, not copied, so the clone shares them with
            // this instance.
            result.RootFileSystemVersion = RootFileSystemVersion;
            result.FirmwareVersion = FirmwareVersion;
            result.DriverVersion = DriverVersion;
            result.Name = Name;
            result.Description = Description;
            result.BinaryConfigFilePath = BinaryConfigFilePath;

            // features
            {
                foreach (Feature current in Features)
                {
                    // Features are cloned first because the file, driver and license loops below
                    // look up the cloned features by name through result.GetFeature.
                    result.Features.Add((Feature)current.Clone());
                }
            }

            // hooks
            {
                foreach (Hook current in Hooks)
                {
                    result.Hooks.Add((Hook)current.Clone());
                }
            }

            // user files
            {
                foreach (UserFile current in Files)
                {
                    UserFile entry = (UserFile)current.Clone();

                    // The clone's ReferencingFeatures (copied by UserFile.Clone) are rebuilt
                    // against the clone's own features, found by name, so the copy does not point
                    // back into this instance's Feature objects. Features must already be cloned
                    // above for GetFeature to find them; if no feature of that name exists,
                    // GetFeature returns null and that null is added.
                    entry.ReferencingFeatures.Clear();
                    foreach (Feature currentFeature in current.ReferencingFeatures)
                    {
                        entry.ReferencingFeatures.Add(result.GetFeature(currentFeature.Name));
                    }

                    result.Files.Add(entry);
                }
            }

            // drivers
            {
                foreach (UserFile current in Drivers)
                {
                    UserFile entry = (UserFile)current.Clone();
                    entry.ReferencingFeatures.Clear();

                    // Drivers repeat the file step: referenced features are resolved by name
                    // within the clone, so a name missing from Features yields a null entry.
                    foreach (Feature currentFeature in current.ReferencingFeatures)
                    {
                        entry.ReferencingFeatures.Add(result.GetFeature(currentFeature.Name));
                    }

                    result.Drivers.Add(entry);
                }
            }

            // field bus controllers
            {
                foreach (FieldBusController current in FieldBusControllers)
                {
                    result.FieldBusControllers.Add((FieldBusController)current.Clone());
                }
            }

            // ethernet interfaces
            {
                foreach (EthernetInterface current in EthernetInterfaces)
                {
                    result.EthernetInterfaces.Add((EthernetInterface)current.Clone());
                }
            }

            // ioports
            {
                foreach (IoPort current in IoPorts)
                {
                    result.IoPorts.Add((IoPort)current.Clone());
                }
            }

            // optional features
            {
                foreach (RuntimeLicense current in Licenses)
                {
                    RuntimeLicense entry = (RuntimeLicense)current.Clone();

                    // Same rule as for files: each license's referencing features are mapped by
                    // name onto the clone's features, which were filled in at the start of Clone.
                    foreach (Feature currentFeature in current.ReferencingFeatures)
                    {
                        entry.ReferencingFeatures.Add(result.GetFeature(currentFeature.Name));
                    }

                    result.Licenses.Add(entry);
                }
            }


            return result;
        }


        #endregion
    }
}
