using System;

namespace Belrilor.StandaloneConfig
{
    /// <summary>Implements the <em>Flex<b>Ray</b></em> controller configuration.</summary>
    public class FlexRayController : FieldBusController
    {
        private string m_sIniFilePath;

        /// <summary>
        /// Initializes a new instance of the <see cref="FlexRayController" /> class with default values.
        /// </summary>
        public FlexRayController()
            : base()
        {
            this.m_sIniFilePath = String.Empty;
            // mBusType marks this entry as a FlexRay controller.
            this.mBusType = "FlexRay";
        }

        /// <summary>Gets or sets the path to the controllers initialization file.</summary>
        /// <value>An relative or absolute path given as <c>String</c>.</value>
        public string IniFilePath
        {
            get
            {
                return this.m_sIniFilePath;
            }
            set
            {
                this.m_sIniFilePath = value;
                // Null is stored as an empty string so Equals can call IniFilePath.Equals without
                // a null check.
                if (this.m_sIniFilePath == null)
                {
                    this.m_sIniFilePath = String.Empty;
                }
                OnPropertyChanged("IniFilePath");
            }
        }

        /// <summary>Gets a value indicating whether this object instance is equal to a specified object. </summary>
        /// <param name="obj">An <c>Object</c> to compare with current.</param>
        /// <returns><see langword="true"/> if the specified object instance is equal to the current object instance, otherwise <see langword="false"/>.</returns>
        public override bool Equals(object obj)
        {
            bool equal = base.Equals(obj);
            FlexRayController ctrl = obj as FlexRayController;

            equal = equal && ctrl != null;
            if (equal)
            {
                // ctrl is non-null here because the check above folded it into equal; IniFilePath
                // is never null, since the setter maps null to an empty string.
                equal &= (this.IniFilePath.Equals(ctrl.IniFilePath));
            }

            return equal;
        }

        /// <summary>Gets the value for the hash code.</summary>
        /// <returns>Hash value.</returns>
        public override int GetHashCode()
        {
            // Only the base fields feed the hash, so two controllers that differ just in
            // IniFilePath share a hash code, which still agrees with Equals.
            return base.GetHashCode();
        }

        /// <summary>Clones the object instance.</summary>
        /// <returns>Cloned object instance.</returns>
        override public object Clone()
        {
            FlexRayController clone = new FlexRayController();
            clone.Enabled = this.Enabled;
            clone.Number = this.Number;
            clone.Name = this.Name;
            // Assigning through the property raises a change notification on the new clone.
            clone.IniFilePath = this.IniFilePath;
            return clone;
        }
    }
}
