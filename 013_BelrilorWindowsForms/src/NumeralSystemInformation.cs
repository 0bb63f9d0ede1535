using System.Windows.Forms;
using Belrilor.Windows.Forms.Properties;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents information about a number system.
    /// </summary>
    internal struct NumeralSystemInformation
    {
        /// <summary>
        /// In a default instance every field is null, so each property returns null until a value
        /// is set.
        /// </summary>
        private string m_Specifier;
        private string m_ValueCharacters;
        private string m_NumberSystemName;
        /// <summary>
        /// Because this is a struct, every copy refers to the same menu item object, so changes
        /// made to the item through one copy show in all copies.
        /// </summary>
        private ToolStripMenuItem m_ToolStripItem;

        /// <summary>
        /// Gets the set of valid value characters.
        /// </summary>
        public string ValueCharacters
        {
            get { return m_ValueCharacters; }
        }


        /// <summary>
        /// Gets the valid specifier.
        /// </summary>
        public string Specifier
        {
            get { return m_Specifier; }
        }


        /// <summary>
        /// Gets the name of the number system.
        /// </summary>
        public string NumberSystemName
        {
            get { return m_NumberSystemName; }
        }

        /// <summary>
        /// Gets the context menu item for this format.
        /// </summary>
        public ToolStripMenuItem ToolStripItem
        {
            get { return m_ToolStripItem; }
        }
    }
}
