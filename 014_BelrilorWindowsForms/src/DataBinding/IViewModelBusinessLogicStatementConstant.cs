using System;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Defines the interface for the build-level of defining the new view model constants and setting the attributes.
    /// </summary>
    /// <typeparam name="TValue">Type of the business logic value that should have constant values in the gui.</typeparam>
    public interface IViewModelBusinessLogicStatementConstant<TValue>
    {
        /// <summary>
        /// Sets the display name of the view  model backend. This name is used
        /// in error nodes to describe the failed validation rules.
        /// </summary>
        /// <param name="displayName">The name that should be shown in error
        /// messages.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementConstant<TValue> WithDisplayName(string displayName);

        /// <summary>
        /// Finishes the fluent syntax method chain and returns the hereby
        /// created view model instance that is based upon an existing
        /// business logic value.
        /// </summary>
        /// <returns>The created view model instance.</returns>
        IViewModelValue<TValue> ByViewModel();
    }
}
