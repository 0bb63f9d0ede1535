using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>
    /// An optional feature of an application, switched on or off; files and licenses refer to it by name.
    /// </summary>
    public class Feature : DataObject, ICloneable
    {
        private string m_Name;
        private bool m_Enabled;

        /// <summary>
        /// Initializes a new instance of the <see cref="Feature"/> class.
        /// </summary>
        public Feature()
        {
            m_Name = String.Empty;
        }

        /// <summary>
        /// Gets or sets the name of the feature.
        /// </summary>
        public string Name
        {
            get { return m_Name; }
            set { m_Name = value ?? String.Empty; OnPropertyChanged("Name"); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the feature is enabled.
        /// </summary>
        public bool Enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; OnPropertyChanged("Enabled"); }
        }

        /// <summary>
        /// Tests if this feature is equal to another by name and state.
        /// </summary>
        public override bool Equals(object obj)
        {
            Feature other = obj as Feature;
            return other != null && Name.Equals(other.Name) && Enabled == other.Enabled;
        }

        /// <summary>
        /// Gets the hash code of the feature.
        /// </summary>
        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        /// <summary>
        /// Gets the name of the feature.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        /// <summary>
        /// Creates a copy of the feature.
        /// </summary>
        public virtual object Clone()
        {
            Feature clone = new Feature();
            clone.Name = Name;
            clone.Enabled = Enabled;
            return clone;
        }
    }
}
