using System.Collections.Generic;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an item that can be added to an <see cref="IFilterItemList"/> instance.
    /// </summary>
    public interface IFilterItem
    {
        /// <summary>
        /// Gets the name of the item.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets or sets the current state of the item. Must be one of the
        /// names that can be retrieved by <see cref="States"/>.
        /// </summary>
        string CurrentState { get; set; }

        /// <summary>
        /// Gets the possible states of the item.
        /// </summary>
        IList<string> States { get; }

        /// <summary>
        /// Gets the ToolTip of the item.
        /// </summary>
        string ToolTip { get; }
    }
}
