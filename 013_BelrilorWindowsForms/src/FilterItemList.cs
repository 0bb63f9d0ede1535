using System;
using System.Collections.Generic;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Implements an item list with 'filter items' as its items.
    /// </summary>
    internal class FilterItemList : List<IFilterItem>, IFilterItemList
    {
        /// <summary>
        /// Occurs when the current state of an item in the list has changed.
        /// </summary>
        public event EventHandler<FilterItemListEventArgs> CurrentStateChanged;

        /// <summary>
        /// Occurs when the item list has changed; that is, if items have been added to or removed from the list.
        /// </summary>
        public event EventHandler ListChanged;

        /// <summary>
        /// Adds the specified IFilterItem to the item list. Not supported by this implementation. Throws
        /// System.NotSupportedException.
        /// </summary>
        public new void Add(IFilterItem item)
        {
            // The base Add is hidden so every item is a FilterItem created here with its state
            // handler attached; RemoveAt and Remove cast to FilterItem and rely on this.
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Removes all the items from the item list.
        /// </summary>
        public new void Clear()
        {
            // Removing one at a time through RemoveAt detaches each item's handler and raises
            // ListChanged once per item; base Clear would skip both. An empty list raises nothing.
            while (Count > 0)
            {
                RemoveAt(0);
            }
        }

        /// <summary>
        /// Inserts the specified IFilterItem into the item list at the specified index. Not supported by this
        /// implementation. Throws System.NotSupportedException.
        /// </summary>
        public new void Insert(int index, IFilterItem item)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Inserts a filter item into the item list at the specified index.
        /// </summary>
        /// <realizes cref="IFilterItemList.Insert"/>
        public new void Insert(int index, string name, string currentState, string[] states, string toolTip)
        {
            // The handler is attached before the item enters the list, so ItemCurrentStateChanged
            // can find it by position as soon as it is inserted.
            var item = new FilterItem(name, currentState, states, toolTip);
            item.CurrentStateChanged += ItemCurrentStateChanged;
            base.Insert(index, item);

            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Adds a filter item to the item list.
        /// </summary>
        /// <realizes cref="IFilterItemList.Add"/>
        public void Add(string name, string currentState, string[] states, string toolTip)
        {
            var item = new FilterItem(name, currentState, states, toolTip);
            item.CurrentStateChanged += ItemCurrentStateChanged;
            base.Add(item);

            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Removes the item at the specified index from the item list.
        /// </summary>
        public new void RemoveAt(int index)
        {
            ((FilterItem)(base[index])).CurrentStateChanged -= ItemCurrentStateChanged;
            // The handler is detached before removal, because afterwards the item can no longer be
            // reached by index.
            base.RemoveAt(index);
            OnListChanged(new EventArgs());
        }

        /// <summary>
        /// Removes the specified filter item from the item list.
        /// </summary>
        public new bool Remove(IFilterItem item)
        {
            // Only items in this list had the handler attached here, so items from elsewhere are
            // not cast or touched.
            if (Contains(item))
            {
                // Clean up - otherwise we may leak.
                ((FilterItem)item).CurrentStateChanged -= ItemCurrentStateChanged;
            }
            bool removed = base.Remove(item);
            // ListChanged is raised even when nothing was removed, for example when the item was
            // not in the list.
            OnListChanged(new EventArgs());
            return removed;
        }

        /// <summary>
        /// Triggered when the state of an item in the list has changed. Fires CurrentStateChanged.
        /// </summary>
        private void ItemCurrentStateChanged(object sender, EventArgs e)
        {
            // The index is found by reference at the time of the change, so it follows earlier
            // inserts and removals; an item in the list twice raises the event once per position.
            for (int i = 0; i < Count; i++)
            {
                if (sender != this[i])
                    continue; // not the one.
                OnCurrentStateChanged(new FilterItemListEventArgs(i));
            }
        }

        /// <summary>
        /// Triggers the CurrentStateChanged event.
        /// </summary>
        protected void OnCurrentStateChanged(FilterItemListEventArgs e)
        {
            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot cause a null reference.
            EventHandler<FilterItemListEventArgs> handler = this.CurrentStateChanged;

            if (handler != null)
                handler.Invoke(this, e);
        }

        /// <summary>
        /// Triggers the ListChanged event.
        /// </summary>
        protected void OnListChanged(EventArgs e)
        {
            EventHandler handler = this.ListChanged;

            if (handler != null)
                handler.Invoke(this, e);
        }
    }
}
