using System;
using System.Windows.Forms;
using System.Linq.Expressions;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents the generic binding extension for windows forms controls.
    /// </summary>
    /// <remarks>
    /// To use the binding manager, add it as an extender provider and it will
    /// provide a new property in each control to control the additional view model
    /// options.
    /// <para>
    /// <example>
    /// e.g
    /// <code>
    /// _BindingManager = new ViewModelRepresentationBindingManager();
    /// _BindingManager.Bind(_LabelTxIdFunction.WithoutReadOnlyBinding.WithFormatting("08X")
    ///     .ToViewModel(_ViewModel.TxIdentifier));
    /// _BindingManager.Bind(_CheckBoxFlagHighSpeed.ToViewModel(_ViewModel.FlagHighSpeed));
    /// _BindingManager.Bind(_TextBoxCountData.ToViewModel(_ViewModel.DataLengthCode));
    /// _BindingManager.Bind(_TextBoxData.WithReadOnlyBinding.ToViewModel(_ViewModel.Data));
    /// _BindingManager.Bind(_ComboBoxDataType.ToViewModel(_ViewModel.DataTypeFunction));
    /// </code>
    /// </example>
    /// </para>
    /// </remarks>
    public interface IViewModelRepresentationBindingManger
    {
        /// <summary>
        /// Sets the binding between the specified control and the view model instance.
        /// </summary>
        /// <typeparam name="TInstance">
        /// The type of the control that should be bound to the view model.
        /// </typeparam>
        /// <param name="statement">The terminator statement of the fluent syntax
        /// method chain.</param>
        /// <exception cref="System.ArgumentException">
        /// The DataSource property of the target instance should be bindable
        /// (operating system problem).
        /// </exception>
        void Bind<TInstance>(IViewModelRepresentationStatementTerminator<TInstance> statement) where TInstance : Control;

        /// <summary>
        /// Removes all existing bindings related to the controls managed by this binding manager.
        /// </summary>
        void ClearBindings();
    }
    /// <summary>
    /// Represents the level-one build statement for defining the relation
    /// between view model instance and control instance.
    /// </summary>
    /// <typeparam name="TInstance">
    /// The type of the control instance that is bound to a view model instance.
    /// </typeparam>
    public interface IViewModelRepresentationStatementLevel1<TInstance> where TInstance : Control
    {
        /// <summary>
        /// Decouples the control visibility from view model read-only property.
        /// That means: If the view model instance is read-only, the read-only
        /// flag is NOT reflected by the control.
        /// </summary>
        /// <remarks>
        /// This method is automatically preferable over <see cref="SetReadOnly"/>.
        /// <para>
        /// To achieve maximum code readability you should prefer using this method.
        /// It indicates that the viewmodel is read-only but the control isn't touched.
        /// This clearly indicates that the design was intended this way.
        /// </para>
        /// </remarks>
        IViewModelRepresentationStatementLevel1<TInstance> WithoutReadOnlyBinding
        {
            // This is a getter with a side effect that returns the same level, so it can be
            // chained in any position and repeated. The types also allow it together with
            // SetReadOnly. The precedence of this option over SetReadOnly is only stated in the
            // remarks and is not enforced by the interface, so it relies on the implementation
            // honouring it.
            get;
        }

        /// <summary>
        /// Sets the format string of the display for the control.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelRepresentationStatementLevel1<TInstance> WithFormatting(string format);

        /// <summary>
        /// Sets the format string and the format informations of the display for the control.
        /// </summary>
        /// <param name="format">The format string.</param>
        /// <param name="formatInfo">The format provider to use with the <paramref name="format"/> string.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelRepresentationStatementLevel1<TInstance> WithFormatting(string format, IFormatProvider formatInfo);

        /// <summary>
        /// Sets read-only flag instead of <see cref="IViewModelValue.IsReadOnly"/>
        /// in contrast to windows forms bindings. This greatly helps if WinForms
        /// check/cross similarity value is used to check on-regular output behavior.
        /// </summary>
        /// <remarks>
        /// This method is preceded by <see cref="WithoutReadOnlyBinding"/>.
        /// </remarks>
        IViewModelRepresentationStatementLevel1<TInstance> SetReadOnly
        {
            // This also returns level one, so it can be combined freely with
            // WithoutReadOnlyBinding and WithFormatting before ToViewModel ends the chain. When
            // both read-only options are present, WithoutReadOnlyBinding is meant to win. Moving
            // to WithDataSourceProperty instead leads to level two, whose ToViewModel accepts only
            // an IViewModelEnum. Plain value view models therefore cannot take that path.
            get;
        }

        /// <summary>
        /// Binds the control to the specified <see cref="IViewModelValue{TValue}"/>
        /// representation.
        /// </summary>
        /// <param name="viewModel">The view model type for use as datasource of the control.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelRepresentationStatementTerminator<TInstance> ToViewModel(IViewModelValue viewModel);

        /// <summary>
        /// Apply lambda functions to a combo box (for enum only).
        /// </summary>
        /// <param name="property">PropertyLambda combo box attribute.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelRepresentationStatementLevel2<TInstance> WithDataSourceProperty(Expression<Func<TInstance, object>> property);

    }
    /// <summary>
    /// Defines the terminator statement for binding controls to view model representations.
    /// </summary>
    /// <typeparam name="TInstance">The type of the <see cref="Control"/>.</typeparam>
    public interface IViewModelRepresentationStatementTerminator<TInstance> where TInstance : Control
    {
        /// <summary>
        /// Gets the instance of the control that should be bound to view model.
        /// </summary>
        TInstance Instance { get; }
    }
    /// <summary>
    /// Represents the level-two build statement for defining the relation
    /// between view model instance and control instance.
    /// </summary>
    /// <typeparam name="TInstance">
    /// The type of the control instance that is bound to a view model instance.
    /// </typeparam>
    public interface IViewModelRepresentationStatementLevel2<TInstance> where TInstance : Control
    {
        /// <summary>
        /// Binds the control to the specified <see cref="IViewModelValue{TValue}"/>
        /// representation.
        /// </summary>
        /// <param name="viewModel">The view model type for use as datasource of the control.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelRepresentationStatementTerminator<TInstance> ToViewModel(IViewModelEnum viewModel);
    }

    /// <summary>
    /// Represents the generic syntax for binding data sources to the values
    /// of Windows Forms controls.
    /// </summary>
    public interface IViewModelBasicBindingStatementLevel1
    {
        /// <summary>
        /// Enables the formatting of the bound values.
        /// </summary>
        IViewModelBasicBindingStatementLevel1 WithFormatting
        {
            // Reading this property switches formatting on and returns the same builder, so it
            // cannot stand alone as a statement. The chain ends with ToDataSourceAndProperty,
            // which returns a Binding rather than the builder. Every option must therefore be set
            // before that call. WithUpdateMode and this property both return level one, so their
            // order among themselves is free.
            get;
        }

        /// <summary>
        /// Sets when changes of the control are propagated to the data source.
        /// </summary>
        /// <param name="updateMode">The update mode of the binding.</param>
        /// <returns>Fluent syntax method chain.</returns>
        IViewModelBasicBindingStatementLevel1 WithUpdateMode(DataSourceUpdateMode updateMode);

        /// <summary>
        /// Sets the data binding between the data values of the data source
        /// object and the data values of the Windows Forms control.
        /// </summary>
        /// <typeparam name="TInstance">The type of the instnace that is the datas source.</typeparam>
        /// <typeparam name="TValue">The type of the value identified by the expression lambda.</typeparam>
        /// <param name="dataSource">
        /// An object representing a unique instance of a data source.
        /// </param>
        /// <param name="property">
        /// The data source property that references the data for this data
        /// binding.
        /// </param>
        /// <returns>Newly created data binding.</returns>
        Binding ToDataSourceAndProperty<TInstance, TValue>(TInstance dataSource, Expression<Func<TInstance, TValue>> property);
    }
}
