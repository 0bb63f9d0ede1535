using System.Resources;

namespace Belrilor.Controls
{
    /// <summary>
    /// Represents a formatter that allows the translation of enum values into the 
    /// description string from the resources.
    /// </summary>
    public interface IResourceEnumFormatter
    {
        /// <summary>
        /// Gets or sets the resource manager that contains the description strings.
        /// </summary>
        ResourceManager ResourceManager { get; set; }

        /// <summary>
        /// Retrieves the description of the given enum value.
        /// </summary>
        /// <typeparam name="TEnum">The type of the target enum.</typeparam>
        /// <param name="enumValue">The enum value that should be translated into its description.</param>
        /// <returns>The description of the requested enum value if found. Otherwise
        /// the original enum value is returned.</returns>
        string GetValueNameFromResource<TEnum>(TEnum enumValue);
    }
}
