using System;
using System.ComponentModel;
using System.Collections.Generic;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents a view model type that contains child view model types in a list.
    /// </summary>
    /// <typeparam name="TView">Must be a <see cref="IViewModelBackend"/>.</typeparam>
    public interface IViewModelBindingList<TView> : IList<TView>, IBindingList, IViewModelBackend where TView : IViewModelBackend
    {
        /// <summary>
        /// Adds a new item to the list and returns it.
        /// </summary>
        /// <returns>The added item.</returns>
        TView AddNew();

        /// <summary>
        /// Sorts the list using the specified direction and comparison.
        /// </summary>
        /// <param name="comparison">The method that should be used for comparing list items.</param>
        /// <param name="direction">The sorting direction.</param>
        void ApplySort(Comparison<TView> comparison, ListSortDirection direction);
    }

    /// <summary>
    /// Defines the structure of the internal representations in a
    /// <see cref="IViewModelBindingList{TView}"/>.
    /// </summary>
    /// <typeparam name="TValue">The business logic data type that is listed in the viewmodel.</typeparam>
    /// <param name="addedItems">Business logic values of the items that are added since
    /// the last commit or dispose operation.</param>
    /// <param name="removedItems">Business logic values of the items that are removed since
    /// the last commit or dispose operation.</param>
    public delegate void UpdateViewModelListDelegate<TValue>(IEnumerable<TValue> addedItems, IEnumerable<TValue> removedItems);

    /// <summary>
    /// Defines the interface the build-level of defining the new view model list and setting the attributes.
    /// </summary>
    /// <typeparam name="TValue">The business logic data type that is contained in the view model list.</typeparam>
    /// <typeparam name="TView">The view model data type that is created using this statement.</typeparam>
    public interface IViewModelBusinessLogicStatementLevel1b<TValue, TView> where TView : IViewModelBackend
    {
        /// <summary>
        /// Sets the display name of the view model backend. This name is used in
        /// error nodes to describe the failed validation rules.
        /// </summary>
        /// <param name="displayName">The name that should be shown in error messages.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> WithDisplayName(string displayName);

        /// <summary>
        /// Allows removing of childs of this viewmodel instance.
        /// <see cref="IBindingList"/> interface.
        /// </summary>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowRemove
        {
            // Reading this property both switches removal on and returns the builder, so it is a
            // getter with a side effect. C# does not allow a bare property access as a statement,
            // so the value must be used, normally by chaining the next call onto it. Unlike
            // AllowRemoveAndCleanupItemsWith, it takes no cleanup action, so nothing is called for
            // the removed business logic value. Calling both options in one chain is allowed by
            // the types. Which option remains in effect is up to the implementation, not this
            // contract. Because the getter changes builder state, an evaluation by a debugger
            // watch may also switch removal on.
            get;
        }

        /// <summary>
        /// Allows removing of childs of this viewmodel instance and
        /// calls the specified function to cleanup the actual source of the
        /// business logic value.
        /// <see cref="IBindingList"/> interface.
        /// </summary>
        /// <param name="removeAction">The action to be called to remove
        /// the business logic value and cleanup then child.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowRemoveAndCleanupItemsWith(Action<IEnumerable<TValue>, TValue> removeAction);

        /// <summary>
        /// Allows adding of childs in this viewmodel instance and calls the
        /// specified function to create a new business logic value.
        /// <see cref="IBindingList"/> interface.
        /// </summary>
        /// <param name="createAction">The action to be called to create
        /// and assign a new child business logic value.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowAddAndCreateNewItemsWith(Func<IEnumerable<TValue>, TValue> createAction);

        /// <summary>
        /// Sets a method to execute when a <see cref="IViewModelBackend.Commit"/>
        /// method is called.
        /// </summary>
        /// <param name="updateAction">The method to execute.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnCommit(UpdateViewModelListDelegate<TValue> updateAction);

        /// <summary>
        /// Sets a method to execute when a <see cref="IViewModelBackend.Rollback"/>
        /// method is called.
        /// </summary>
        /// <param name="rollbackAction">The method to execute.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnRollback(UpdateViewModelListDelegate<TValue> rollbackAction);

        /// <summary>
        /// Sets a method to execute when a <see cref="IDisposable.Dispose"/>
        /// method is called.
        /// </summary>
        /// <param name="disposeAction">The method to execute.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnDispose(UpdateViewModelListDelegate<TValue> disposeAction);

        /// <summary>
        /// Finishes the fluent syntax method chain and returns the hereby
        /// created view model instance that is based upon an existing list
        /// of business logic values.
        /// </summary>
        /// <returns>The created view model instance.</returns>
        IViewModelBindingList<TView> ByViewModel();
    }
}
