using System;
using System.ComponentModel;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents the build-level of validating a view model.
    /// </summary>
    /// <typeparam name="TValue">The type of the business logic value.</typeparam>
    public interface IViewModelBusinessLogicStatementLevel2<TValue>
    {
        /// <summary>
        /// Finishes the fluent syntax method chain and returns the hereby
        /// created view model instance that is based upon an existing
        /// business logic value.
        /// </summary>
        /// <returns>The created view model instance.</returns>
        IViewModelEnum<TValue> ByViewModel();
    }

    /// <summary>
    /// Represents a view model interface that contains an enum value.
    /// </summary>
    /// <remarks>This interface is similar to <see cref="IViewModelValue{TValue}"/>
    /// where the type of the contained value is not important.</remarks>
    public interface IViewModelEnum : IViewModelValue
    {
        /// <summary>
        /// Gets the list of <see cref="IViewModelEnumEntry{TValue}"/> instances. Use
        /// this property for binding to DataGridViews.
        /// </summary>
        IBindingList EnumValues { get; }
    }

    /// <summary>
    /// Represents a view model interface that contains an enum value of the type
    /// <typeparamref name="TValue"/>, held as its <see cref="IViewModelEnumEntry{TValue}"/>.
    /// </summary>
    /// <typeparam name="TValue">Type of the enum value.</typeparam>
    public interface IViewModelEnum<TValue> : IViewModelValue<IViewModelEnumEntry<TValue>>, IViewModelEnum
    {
    }

    /// <summary>
    /// Represents the enum value entry.
    /// </summary>
    /// <typeparam name="TValue">Type of the enum value.</typeparam>
    public interface IViewModelEnumEntry<TValue>
    {
        /// <summary>
        /// Gets the display name of the enum value.
        /// </summary>
        string DisplayName { get; }

        /// <summary>
        /// Gets the value hidden behind this enum entry.
        /// </summary>
        TValue Value { get; }

        /// <summary>
        /// Gets the string representation of the enum value.
        /// </summary>
        /// <returns>Name of the enum value.</returns>
        string ToString();
    }
}
