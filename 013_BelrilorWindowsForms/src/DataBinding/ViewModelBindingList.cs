/*
 * Presents a set of business values as an IBindingList of view objects, turning each value into a
 * view through the statement's Conversion callback and tracking additions and removals until
 * Commit or Rollback. Each value and its view are held as a pair in oldCollection_. view_ is the
 * order that bindings see and may be sorted, while committed_ keeps insertion order so that
 * RemoveSort can restore it. Commit passes the pending added and removed values to CommitAction
 * and folds them into initialCollection_. Rollback drops pending changes and rebuilds every view
 * from initialCollection_; the constructor also calls it to build the first views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// TView must be a class implementing IViewModelBackend so the list can call Commit, Rollback,
    /// Validate and CollectErrors on each view and subscribe to its PropertyChanged.
    /// </summary>
    internal class ViewModelBindingList<TValue, TView> : IViewModelBindingList<TView>, IList<TView>, IBindingList,
        IViewModelBackend, IDisposable
        where TView : class, IViewModelBackend
    {
        /// <summary>
        /// Supplies the initial values and every callback (create, convert, commit, rollback,
        /// remove, dispose) that this list calls.
        /// </summary>
        private readonly ViewModelBusinessLogicStatementList<TValue, TView> statement_;

        /// <summary>
        /// Pairs as of the last Commit; Rollback rebuilds all views from these, so removals stay
        /// undoable until Commit drops them here.
        /// </summary>
        private readonly IList<ValueViewPair<TValue, TView>> initialCollection_;
        /// <summary>
        /// Live pairs in insertion order; views are matched back to their values through this list.
        /// </summary>
        private readonly IList<ValueViewPair<TValue, TView>> oldCollection_;
        /// <summary>
        /// Pairs created by AddNew since the last Commit or Rollback; CommitAction receives their
        /// values.
        /// </summary>
        private readonly IList<ValueViewPair<TValue, TView>> addedItems_;
        private readonly IList<ValueViewPair<TValue, TView>> removedItems_;
        /// <summary>
        /// Same views as view_ but kept in insertion order, never sorted, so RemoveSort can restore
        /// the unsorted order.
        /// </summary>
        private readonly List<TView> committed_;
        /// <summary>
        /// The order exposed to bindings through the indexer, Count, IndexOf and enumeration;
        /// sorting reorders only this list.
        /// </summary>
        private readonly List<TView> view_;

        private ListChangedEventHandler listChanged_;
        private PropertyChangedEventHandler propertyChanged_;

        private readonly bool allowAdd_;
        private readonly bool allowRemove_;

        private bool isSorted_;
        private PropertyDescriptor sortProperty_;
        private ListSortDirection sortDirection_;
        /// <summary>
        /// Null means no sort is active, and ApplySortInternal then does nothing.
        /// </summary>
        private Comparison<TView> customComparison_;

        public event ListChangedEventHandler ListChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                // Lock-free subscribe: combine the handler with a snapshot, and publish it only if
                // the field still holds that snapshot; otherwise retry with the delegate another
                // thread installed, so concurrent subscriptions are not lost.
                var oldHandler = listChanged_;

                while (true)
                {
                    var newHandler = (ListChangedEventHandler)Delegate.Combine(oldHandler, value);
                    var x = Interlocked.CompareExchange(ref listChanged_, newHandler, oldHandler);
                    if (x == oldHandler)
                        break;

                    oldHandler = x;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                // Same retry loop for removal; removing a handler that was never added leaves the
                // delegate unchanged.
                var oldHandler = listChanged_;

                while (true)
                {
                    var newHandler = (ListChangedEventHandler)Delegate.Remove(oldHandler, value);
                    var x = Interlocked.CompareExchange(ref listChanged_, newHandler, oldHandler);
                    if (x == oldHandler)
                        break;

                    oldHandler = x;
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            add
            {
                var oldHandler = propertyChanged_;

                while (true)
                {
                    var newHandler = (PropertyChangedEventHandler)Delegate.Combine(oldHandler, value);
                    var x = Interlocked.CompareExchange(ref propertyChanged_, newHandler, oldHandler);
                    if (x == oldHandler)
                        break;

                    oldHandler = x;
                }
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            remove
            {
                var oldHandler = propertyChanged_;

                while (true)
                {
                    var newHandler = (PropertyChangedEventHandler)Delegate.Remove(oldHandler, value);
                    var x = Interlocked.CompareExchange(ref propertyChanged_, newHandler, oldHandler);
                    if (x == oldHandler)
                        break;

                    oldHandler = x;
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewModelBindingList(ViewModelBusinessLogicStatementList<TValue, TView> statement)
        {
            if (statement == null)
                throw new ArgumentNullException(nameof(statement));

            statement_ = statement;

            oldCollection_ = new List<ValueViewPair<TValue, TView>>();
            addedItems_ = new List<ValueViewPair<TValue, TView>>();
            removedItems_ = new List<ValueViewPair<TValue, TView>>();

            // Commit calls CommitAction without a null check, so the list refuses to exist without
            // one.
            if (statement.CommitAction == null)
                throw new ArgumentException(DataBinding_Resources.CommitActionNotConfigured);

            committed_ = new List<TView>();
            view_ = new List<TView>();

            // InitialValues is enumerated once here; later changes to that sequence are not seen
            // until a new list is built.
            initialCollection_ = statement.InitialValues.Select(x => new ValueViewPair<TValue, TView>(x)).ToList();

            allowRemove_ = statement_.RemoveActive;
            allowAdd_ = statement_.CreateAction != null;

            // With both pending lists empty, this builds the first set of views, invokes
            // RollbackAction (if set) with two empty arrays and raises a Reset.
            Rollback();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            var m = statement_;
            if (m != null)
            {
                var disposeAction = m.DisposeAction;

                // DisposeAction sees the pending values before RemoveAll runs; RemoveAll then
                // calls RemoveAction for each added item, disposes every view and raises a Reset.
                disposeAction?.Invoke(addedItems_.Select(x => x.Value).ToArray(),
                    removedItems_.Select(x => x.Value).ToArray());
            }

            RemoveAll(true);

            initialCollection_.Clear();
            addedItems_.Clear();
            removedItems_.Clear();
        }

        public bool AllowNew
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return allowAdd_; }
        }

        public bool AllowEdit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public bool AllowRemove
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return allowRemove_; }
        }

        public bool SupportsChangeNotification
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public bool SupportsSearching
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return false; }
        }

        public bool SupportsSorting
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return true; }
        }

        public bool IsSorted
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return isSorted_; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { isSorted_ = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public TView AddNew()
        {
            return (TView) ((IBindingList) this).AddNew();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        object IBindingList.AddNew()
        {
            if (!AllowNew)
                throw new InvalidOperationException();

            // CreateAction receives a lazy sequence over the current values, which does not yet
            // include the new one.
            var value = new ValueViewPair<TValue, TView>(statement_.CreateAction(oldCollection_.Select(x => x.Value)));

            // Create target
            value.ActiveView = statement_.Conversion(value.Value, this);

            // A null or throwing conversion leaves all lists unchanged, although CreateAction has
            // already run.
            if (value.ActiveView == null)
                throw new InvalidOperationException(DataBinding_Resources.ConversionInvalid);

            // Add View to active view model list
            oldCollection_.Add(value);
            view_.Add(value.ActiveView);
            committed_.Add(value.ActiveView);
            addedItems_.Add(value);

            // Subscribe on value changed notification from view
            SubscribeItem(value.ActiveView);

            // Re-sort quietly so the ItemAdded index is the item's position after sorting; for
            // example, ascending 1, 3 plus a new 2 gives 1, 2, 3 and reports index 1.
            ApplySortInternal(false);

            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded,
                view_.IndexOf(value.ActiveView)));

            // Return view item
            return value.ActiveView;
        }

        public PropertyDescriptor SortProperty
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sortProperty_; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { sortProperty_ = value; }
        }

        public ListSortDirection SortDirection
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return sortDirection_; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set { sortDirection_ = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplySort(PropertyDescriptor property, ListSortDirection direction)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));

            // Only the descriptor's name is used; it must match a public property on TView, which
            // is then read by reflection for every comparison.
            PropertyInfo propertyInfo = typeof(TView).GetProperty(property.Name);

            if (null == propertyInfo)
                throw new ArgumentException(DataBinding_Resources.PropertyDoesNotExist);

            if (!propertyInfo.CanRead)
                throw new ArgumentException(DataBinding_Resources.PropertyNotReadable);

            // The property type must implement IComparable because the comparison casts both
            // values to it. Comparer.Default sorts a null property value before any other.
            if (!typeof(IComparable).IsAssignableFrom(propertyInfo.PropertyType))
                throw new ArgumentException(DataBinding_Resources.PropertyTypeNotComparable);

            SortProperty = property;
            SortDirection = direction;
            IsSorted = true;

            // The PropertyInfo is captured in the closure; direction is applied later by
            // ApplySortInternal, so this comparison is always ascending.
            customComparison_ = (left, right) =>
            {
                var x = (IComparable) propertyInfo.GetValue(left);
                var y = (IComparable) propertyInfo.GetValue(right);
                return Comparer.Default.Compare(x, y);
            };

            // Sorts view_ and raises a Reset so bound controls re-read every row.
            ApplySortInternal(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ApplySort(Comparison<TView> comparison, ListSortDirection direction)
        {
            if (comparison == null)
                throw new ArgumentNullException(nameof(comparison));

            SortProperty = null;
            SortDirection = direction;
            IsSorted = true;

            customComparison_ = comparison;

            ApplySortInternal(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Find(PropertyDescriptor property, object key)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveIndex(PropertyDescriptor property)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveSort()
        {
            // committed_ holds the initial views followed by each AddNew result in creation order,
            // so copying it back undoes any sort.
            view_.Clear();
            view_.AddRange(committed_);

            SortDirection = ListSortDirection.Ascending;
            customComparison_ = null;
            IsSorted = false;
            SortProperty = null;

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Commit()
        {
            // IsValid is true when every view is valid, so an empty list can always be committed.
            if (!IsValid)
                throw new InvalidOperationException(DataBinding_Resources.CommitInvalidNotAllowed);

            // CommitAction runs before any bookkeeping, so if it throws, the pending added and
            // removed lists stay intact and Rollback can still undo them.
            statement_.CommitAction(addedItems_.Select(x => x.Value).ToArray(),
                removedItems_.Select(x => x.Value).ToArray());

            // Pairs are removed one at a time from the front until the pending list is empty,
            // dropping each from the committed baseline.
            while (removedItems_.Count > 0)
            {
                initialCollection_.Remove(removedItems_[0]);
                removedItems_.RemoveAt(0);
            }

            foreach (var item in addedItems_)
                initialCollection_.Add(item);

            // Each view is told to commit its own edits; view order does not matter here.
            foreach (var item in view_)
                item.Commit();

            addedItems_.Clear();
            removedItems_.Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Rollback()
        {
            // RollbackAction receives the pending values before RemoveAll changes the pending
            // lists.
            var rollbackAction = statement_.RollbackAction;
            if (rollbackAction != null)
            {
                rollbackAction.Invoke(addedItems_.Select(x => x.Value).ToArray(),
                    removedItems_.Select(x => x.Value).ToArray());
            }

            // RemoveAll calls RemoveAction for each pending added item, disposes every view and
            // moves the remaining pairs into removedItems_, which the next lines clear without
            // notification.
            RemoveAll(false);

            addedItems_.Clear();
            removedItems_.Clear();

            // A fresh view is converted for every baseline value, including ones removed since the
            // last Commit, so old view instances are never reused.
            foreach (var item in initialCollection_)
            {
                item.ActiveView = statement_.Conversion(item.Value, this);
                oldCollection_.Add(item);
                view_.Add(item.ActiveView);
                committed_.Add(item.ActiveView);
                SubscribeItem(item.ActiveView);
                item.ActiveView.Rollback();
            }

            // Re-sorts the rebuilt views with any active comparison; the Reset below covers both
            // the rebuild and the sort.
            ApplySortInternal(false);

            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        public bool IsValid
        {
            // All returns true for an empty list.
            [MethodImpl(MethodImplOptions.NoInlining)]get { return view_.All(x => x.IsValid); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Validate()
        {
            foreach (var item in view_)
                item.Validate();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IErrorNode CollectErrors()
        {
            // Children follow oldCollection_, which is insertion order rather than the sorted
            // order shown to bindings.
            var node = new ErrorNode(statement_.DisplayName, this, new List<string>());

            foreach (var item in oldCollection_)
            {
                node.Childs.Add(item.ActiveView.CollectErrors());
            }

            return node;
        }

        public object SyncRoot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return null; }
        }

        public bool IsSynchronized
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return false; }
        }

        bool IList.IsReadOnly
        {
            // Reported as read-only because Add, Insert and the indexer setters throw; items enter
            // only through AddNew, and Remove still works when AllowRemove is true.
            [MethodImpl(MethodImplOptions.NoInlining)]get { return true; }
        }

        bool ICollection<TView>.IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return ((IList) this).IsReadOnly; }
        }

        public bool IsFixedSize
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return false; }
        }

        int ICollection.Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return view_.Count; }
        }

        int ICollection<TView>.Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return ((ICollection) this).Count; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Add(TView item)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int Add(object value)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, TView item)
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Insert(int index, object value)
        {
            throw new NotSupportedException();
        }

        object IList.this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return view_[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]set { throw new NotSupportedException(); }
        }

        public TView this[int index]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]get { return view_[index]; }
            [MethodImpl(MethodImplOptions.NoInlining)]set { throw new NotSupportedException(); }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<TView> GetEnumerator()
        {
            return view_.GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Remove(object value)
        {
            // A value that is not a TView is passed on as null.
            Remove(value as TView);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Remove(TView item)
        {
            if (!AllowRemove)
                throw new InvalidOperationException();

            return RemoveItem(item, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.RemoveAt(int index)
        {
            if (!AllowRemove)
                throw new InvalidOperationException();

            // The index refers to view_, so in a sorted list it is the sorted position; an index
            // out of range throws from the List indexer.
            var value = view_[index];
            RemoveItem(value, true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList<TView>.RemoveAt(int index)
        {
            ((IList) this).RemoveAt(index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void ICollection<TView>.Clear()
        {
            if (!AllowRemove)
                throw new InvalidOperationException();

            // Removes every item with one Reset instead of an ItemDeleted per item.
            RemoveAll(true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        void IList.Clear()
        {
            ((ICollection<TView>) this).Clear();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(object value)
        {
            // Searches view_, so positions and matches reflect the current sorted order.
            return ((IList) view_).Contains(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(TView item)
        {
            return ((IList) this).Contains(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(object value)
        {
            return ((IList) view_).IndexOf(value);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int IndexOf(TView item)
        {
            return view_.IndexOf(item);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(Array array, int index)
        {
            ((ICollection) view_).CopyTo(array, index);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(TView[] array, int arrayIndex)
        {
            view_.CopyTo(array, arrayIndex);
        }

        #region Event Stubs

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void OnListChanged(ListChangedEventArgs e)
        {
            // Copy the delegate first so an unsubscribe on another thread cannot null it between
            // the check and the call.
            var localCopy = listChanged_;
            if (localCopy != null)
                localCopy(this, e);

            // Also raises PropertyChanged for "Item" on every list change.
            OnPropertyChanged("Item");
        }

        #endregion

        #region Sorting/Filtering

        /// <summary>
        /// The notify flag is false when the caller (AddNew, Rollback) raises its own event
        /// afterwards.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ApplySortInternal(bool notify)
        {
            if (customComparison_ == null)
                return;

            // List.Sort is not stable, so items with equal keys may change relative order;
            // descending swaps the arguments, turning 1, 2, 3 into 3, 2, 1.
            view_.Sort(SortDirection == ListSortDirection.Ascending ? customComparison_ : new Comparison<TView>(CompareDescending));

            // Force immediate reset
            if (notify)
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Each RemoveItem call removes view_[0] from view_, so the loop works through the list
        /// from the front; notify false suppresses the per-item ItemDeleted events in favour of one
        /// optional Reset.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RemoveAll(bool notify)
        {
            // Unsubscribe event handlers
            while (view_.Count > 0)
                RemoveItem(view_[0], false);

            // Force immediate reset
            if (notify)
                OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool RemoveItem(TView item, bool notify)
        {
            int index = -1;

            // The matches are copied with ToList because the loop removes from oldCollection_
            // while it runs.
            foreach (var i in oldCollection_.Where(x => x.ActiveView.Equals(item)).ToList())
            {
                // An item added and removed before Commit is simply forgotten, so CommitAction
                // never sees it; a committed item is recorded as removed.
                if (addedItems_.Contains(i))
                {
                    addedItems_.Remove(i);
                    // RemoveAction gets a lazy sequence over the current values, which still
                    // includes the removed value because oldCollection_ is updated later in the
                    // loop.
                    statement_.RemoveAction?.Invoke(oldCollection_.Select(x => x.Value), i.Value);
                }
                else
                {
                    removedItems_.Add(i);
                }
                // The index is taken before view_ changes so the ItemDeleted event reports where
                // the item was.
                index = view_.IndexOf(item);
                UnsubscribeItem(item);
                item.Dispose();
                // The view is disposed, so the pair drops its reference; Rollback later assigns a
                // new view to it from the baseline.
                i.ActiveView = default(TView);

                oldCollection_.Remove(i);
                view_.Remove(item);
                committed_.Remove(item);

                if (notify)
                    OnListChanged(new ListChangedEventArgs(ListChangedType.ItemDeleted, index));
            }

            // True only if a pair matched; a view not in this list leaves every collection
            // untouched.
            return index != -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void SubscribeItem(IViewModelBackend c)
        {
            c.PropertyChanged += OnItemPropertyChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void UnsubscribeItem(IViewModelBackend c)
        {
            c.PropertyChanged -= OnItemPropertyChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void OnItemPropertyChanged(object c, PropertyChangedEventArgs e)
        {
            // Senders that are not IViewModelBackend are ignored.
            var m = c as IViewModelBackend;
            if (m == null)
                return;

            // Validity changes are re-raised as the list's own IsValid change, even for a sender
            // no longer in view_.
            if ("IsValid" == e.PropertyName)
                OnPropertyChanged(e.PropertyName);

            // The position is looked up in view_ so the ItemChanged index matches what bindings
            // display.
            var index = IndexOf(m);
            if (-1 == index)
                return;

            // Case-insensitive lookup; the descriptor is null when no property of that name
            // exists. The list is not re-sorted here, so a changed sort key takes effect at the
            // next AddNew, ApplySort or Rollback.
            var descriptor = TypeDescriptor.GetProperties(c).Find(e.PropertyName, true);

            // Forward change notification from V to M
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemChanged, index, descriptor));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged(string propertyName)
        {
            var localCopy = propertyChanged_;
            if (localCopy == null)
                return;

            localCopy(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        private int CompareDescending(TView x, TView y)
        {
            // Swapping the arguments reverses the ascending comparison without a second delegate.
            return customComparison_(y, x);
        }

        /// <summary>
        /// Holds a value together with its current view; it has no Equals override, so the Contains
        /// and Remove calls on the pair lists match by reference.
        /// </summary>
        internal class ValueViewPair<T2, T3>
        {
            private readonly T2 value_;
            private T3 activeView_;

            [MethodImpl(MethodImplOptions.NoInlining)]
            public ValueViewPair(T2 value)
            {
                value_ = value;
            }

            public T2 Value
            {
                [MethodImpl(MethodImplOptions.NoInlining)]get { return value_; }
            }

            public T3 ActiveView
            {
                [MethodImpl(MethodImplOptions.NoInlining)]
                get { return activeView_; }
                [MethodImpl(MethodImplOptions.NoInlining)]
                set { activeView_ = value; }
            }
        }
    }
}
