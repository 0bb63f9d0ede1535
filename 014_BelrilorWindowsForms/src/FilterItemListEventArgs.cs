using System;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Provides data for the <see cref="IFilterItemList.CurrentStateChanged"/> event.
    /// </summary>
    public class FilterItemListEventArgs : EventArgs
    {
        /// <summary>
        /// The setter is private, so the index is fixed at construction and a handler cannot
        /// redirect it to another item.
        /// </summary>
        private int _Index;

        /// <summary>
        /// Gets the index of the changed item.
        /// </summary>
        public int Index { get { return _Index; } private set { _Index = value; } }

        /// <summary>
        /// Creates a new instance of the <see cref="FilterItemListEventArgs"/> class.
        /// </summary>
        /// <param name="index">Index of the item that is changed.</param>
        public FilterItemListEventArgs(int index)
        {
            Index = index;
        }
    }
}
