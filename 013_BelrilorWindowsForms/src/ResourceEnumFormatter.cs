using System;
using System.Text;
using System.Resources;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Formatter for enumerables returning the string resources with the same name.
    /// </summary>
    public class ResourceEnumFormatter : Belrilor.Controls.IResourceEnumFormatter
    {
        private ResourceManager resourceManager;

        /// <summary>
        /// The ResourceManager from which the Text will be read.
        /// This must be set to a valid object.
        /// </summary>
        public ResourceManager ResourceManager
        {
            set
            {
                this.resourceManager = value;
            }
            get
            {
                return resourceManager;
            }
        }

        /// <returns>The value of the enum</returns>
        public string GetValueNameFromResource<TEnum>(TEnum enumValue)
        {
            // The property starts unset, so it must be assigned before any lookup.
            if (this.ResourceManager == null)
            {
                throw new NullReferenceException(string.Format(
                    "{0} : Property {1} is not initialized.",
                    "ResourceEnumFormatter",
                    "ResourceManager"));
            }
            // The resource key is the enum member's name; a missing key gives whatever GetString
            // returns for it.
            return ResourceManager.GetString(enumValue.ToString());
        }
    }
}
