using System;
using System.Collections.Generic;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an ordered list where each item has some states. This
    /// interface can be used for creating filters where the item names are the
    /// filter categories and the current state is the state of the filter
    /// element.
    /// </summary>
    /// <remarks>This interface is used for example by <see cref="FilterForm"/> and
    /// <see cref="FilterConfigurationControl"/> to create a graphical surface for
    /// changing the filter settings.
    /// </remarks>
    public interface IFilterItemList : IList<IFilterItem>
    {
        /// <summary>
        /// Occurs when the current state of an element is changed. If no
        /// currentState are set or after the construction of the instance, 
        /// this event is not occured. If the user wants to enforce that this event
        /// is called for each entry then he has to set all states with
        /// SetCurrentState()!
        /// </summary>
        event EventHandler<FilterItemListEventArgs> CurrentStateChanged;

        /// <summary>
        /// Adds a new item to the end of the list.
        /// </summary>
        /// <param name="name">The name of the new item.</param>
        /// <param name="currentState">The current state of the new entry.</param>
        /// <param name="states">The possible states of the new item.</param>
        /// <param name="toolTip">The <see cref="ToolTip"/> for the new entry.</param>
        void Add(
            string name,
            string currentState,
            string[] states,
            string toolTip);

        /// <summary>
        /// Inserts an item to the list at the specified index.
        /// </summary>
        /// <param name="index">The zero-based index.</param>
        /// <param name="name">The name of the new item.</param>
        /// <param name="currentState">The current state of the new entry.</param>
        /// <param name="states">The possible states of the new item.</param>
        /// <param name="toolTip">The <see cref="ToolTip"/> for the new entry.</param>
        void Insert(
            int index,
            string name,
            string currentState,
            string[] states,
            string toolTip);
    }
}
