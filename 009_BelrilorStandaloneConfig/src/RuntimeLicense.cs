using System;
using System.ComponentModel;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// A license of the device's runtime, unlocking the features that refer to it.
    /// </summary>
    public class RuntimeLicense : DataObject, ICloneable
    {
        private Guid m_ID;
        private string m_Name;
        private uint m_Flags;
        private readonly BindingList<Feature> m_ReferencingFeatures;

        /// <summary>
        /// Initializes a new instance of the <see cref="RuntimeLicense"/> class.
        /// </summary>
        public RuntimeLicense()
        {
            m_Name = String.Empty;
            m_ReferencingFeatures = new BindingList<Feature>();
            m_ReferencingFeatures.ListChanged += (sender, e) => OnPropertyChanged("ReferencingFeatures");
        }

        /// <summary>
        /// Gets or sets the ID of the license.
        /// </summary>
        public Guid ID
        {
            get { return m_ID; }
            set { m_ID = value; OnPropertyChanged("ID"); }
        }

        /// <summary>
        /// Gets or sets the name of the license.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value ?? String.Empty; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Gets or sets the license flags.
        /// </summary>
        public uint Flags
        {
            get { return m_Flags; }
            set { m_Flags = value; OnPropertyChanged("Flags"); }
        }

        /// <summary>
        /// Gets the features which refer to this license.
        /// </summary>
        public BindingList<Feature> ReferencingFeatures
        {
            get { return m_ReferencingFeatures; }
        }

        /// <summary>
        /// Tests if this license is equal to another.
        /// </summary>
        public override bool Equals(object obj)
        {
            RuntimeLicense other = obj as RuntimeLicense;
            bool equal = other != null && ID == other.ID && Name.Equals(other.Name) && Flags == other.Flags
                && ReferencingFeatures.Count == other.ReferencingFeatures.Count;
            for (int i = 0; equal && i < ReferencingFeatures.Count; i++)
            {
                equal = ReferencingFeatures[i].Equals(other.ReferencingFeatures[i]);
            }
            return equal;
        }

        /// <summary>
        /// Gets the hash code of the license.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Creates a copy of the license; its referencing features are left to the owner, which binds
        /// them to its own features.
        /// </summary>
        public virtual object Clone()
        {
            RuntimeLicense clone = new RuntimeLicense();
            clone.ID = ID;
            clone.Name = Name;
            clone.Flags = Flags;
            return clone;
        }
    }
}
