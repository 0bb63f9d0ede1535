using System;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents the build-level of defining the new view model list
    /// and setting the attributes.
    /// </summary>
    /// <typeparam name="TValue">The type of the business logic value.</typeparam>
    public interface IViewModelBusinessLogicStatementLevel1a<TValue>
    {
        /// <summary>
        /// Changes the view model value to write nothing back to original
        /// business logic value.
        /// </summary>
        IViewModelBusinessLogicStatementLevel1a<TValue> AsReadOnly { get; }

        /// <summary>
        /// Sets the rule to apply when validating the view model instance.
        /// </summary>
        /// <param name="validationRule">
        /// The method to run when validating the view model instance.
        /// </param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1a<TValue> WithValidationRule(Func<TValue, System.Collections.Generic.IEnumerable<string>> validationRule);

        /// <summary>
        /// Sets the display name of the view model backend. This name is used
        /// in error nodes to describe the failed validation rules.
        /// </summary>
        /// <param name="displayName">The name that should be shown in error
        /// messages.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel1a<TValue> WithDisplayName(string displayName);

        /// <summary>
        /// Apply a map of enums and names of an enum type (name is not importent).
        /// This is used for display text for datagridviews.
        /// </summary>
        /// <param name="enumMap"> Map of enums and names for a viewmodel.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBusinessLogicStatementLevel2<TValue> WithEnumMap(System.Collections.Generic.IDictionary<TValue, string> enumMap);

        /// <summary>
        /// Finishes the fluent syntax method chain and returns the hereby
        /// created view model instance that is based upon an existing
        /// business logic value.
        /// </summary>
        /// <returns>The created view model instance.</returns>
        IViewModelValue<TValue> ByViewModel();
    }
}
