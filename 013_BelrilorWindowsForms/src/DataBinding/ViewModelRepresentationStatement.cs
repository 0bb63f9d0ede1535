namespace Belrilor.Windows.Forms.DataBinding
{
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq.Expressions;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    ///   Provides a convenient fluent syntax for creating data bindings from a
    ///   Windows Forms control to a view model.
    /// </summary>
    /// <typeparam name="TInstance">
    ///   The type of the control instance that is created.
    /// </typeparam>
    [SuppressMessage( "Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes" )]
    internal class ViewModelRepresentationStatement<TInstance> :
        IViewModelRepresentationStatementLevel1<TInstance>,
        IViewModelRepresentationStatementLevel2<TInstance>,
        IViewModelRepresentationStatementTerminator<TInstance>
            where TInstance : Control
    {
        /// <summary>
        /// Reflection helper used to turn the data source property expression into a property name;
        /// the constructor rejects null, so it is never null after construction.
        /// </summary>
        private readonly IViewModelReflection viewModelReflection;
        /// <summary>
        /// Stored as the base Control type, which is why WithDataSourceProperty casts it back to
        /// TInstance before resolving the expression.
        /// </summary>
        private Control control;
        private string propertyName;
        private bool handleReadOnlyBinding;
        private bool setControlReadOnly;
        /// <summary>
        /// Stays null unless WithDataSourceProperty is called, so a null value means the control is
        /// bound without a separate data source property.
        /// </summary>
        private string dataSourcePropertyName;
        private IViewModelValue viewModel;
        /// <summary>
        /// Both formatting fields stay null until WithFormatting is called, and that method always
        /// sets them together with non-null values.
        /// </summary>
        private string formatString;
        private IFormatProvider formatInfo;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelRepresentationStatement{TInstance}" /> class.
        /// </summary>
        /// <param name="control">
        ///   Control to link to the view model.
        /// </param>
        /// <param name="propertyName">
        ///   Name of the property of the control to link to the view model.
        /// </param>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public ViewModelRepresentationStatement( TInstance control, String propertyName )
            : this( control, propertyName, new ViewModelReflection() )
        {
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelRepresentationStatement{TInstance}" /> class.
        /// </summary>
        /// <param name="control">
        ///   Control to link to the view model.
        /// </param>
        /// <param name="propertyName">
        ///   Name of the property of the control to link to the view model.
        /// </param>
        /// <param name="viewModelReflection">
        ///   Reflection information of the view model.
        /// </param>
        [MethodImpl( MethodImplOptions.NoInlining )]
        internal ViewModelRepresentationStatement( TInstance control, String propertyName, IViewModelReflection viewModelReflection )
        {
            // The null checks on control and the reflection helper run before any field is
            // assigned, so a failed call leaves no half-filled statement.
            if ( control == null )
            {
                throw new ArgumentNullException("control");
            }
            if ( viewModelReflection == null )
            {
                throw new ArgumentNullException( "viewModelReflection" );
            }
            this.Control = control;
            this.viewModelReflection = viewModelReflection;

            // An empty name is rejected too, because the name must identify a property of the
            // control and an empty string names none.
            if ( String.IsNullOrEmpty( propertyName ) )
            {
                throw new ArgumentException( "propertyName" );
            }
            this.PropertyName = propertyName;
            // Read-only handling is on by default; only the WithoutReadOnlyBinding and SetReadOnly
            // steps turn it off.
            this.HandleReadOnlyBinding = true;
        }

        /// <summary>
        ///   Gets an interface that does not handle read-only bindings on the
        ///   underlying control.
        /// </summary>
        public IViewModelRepresentationStatementLevel1<TInstance> WithoutReadOnlyBinding
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // This getter has a side effect: just reading the property turns read-only
                // handling off for this statement and returns the same instance so the chain can
                // continue.
                this.HandleReadOnlyBinding = false;
                return this;
            }
        }

        /// <summary>
        ///   Defines that the control will use the provided format and the
        ///   Invariant culture formatting information for any conversion.
        /// </summary>
        /// <param name="format">
        ///   Format string to use for conversion.
        /// </param>
        /// <returns>
        ///   An instance of a fluent syntax implementing interface to continue
        ///   to specify details of the data binding.
        /// </returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public IViewModelRepresentationStatementLevel1<TInstance> WithFormatting( String format )
        {
            // With one argument, formatting uses the invariant culture, so the text does not
            // change with the user's regional settings.
            return WithFormatting( format, CultureInfo.InvariantCulture );
        }


        /// <summary>
        ///   Defines that the control will use the provided format and
        ///   format information for any conversion.
        /// </summary>
        /// <param name="format">
        ///   Format string to use for conversion.
        /// </param>
        /// <param name="formatInfo">
        ///   Formatting information to use for conversion.
        /// </param>
        /// <returns>
        ///   An instance of a fluent syntax implementing interface to continue
        ///   to specify details of the data binding.
        /// </returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public IViewModelRepresentationStatementLevel1<TInstance> WithFormatting( String format, IFormatProvider formatInfo )
        {
            // Null is rejected, but an empty format string is accepted and stored as it is.
            if ( format == null )
            {
                throw new ArgumentNullException( "format" );
            }
            if ( formatInfo == null )
            {
                throw new ArgumentNullException( "formatInfo" );
            }
            // A later WithFormatting call replaces both values, so the last call in the chain is
            // the one that counts.
            this.FormatString = format;
            this.FormatInfo = formatInfo;
            return this;
        }

        /// <summary>
        ///   Gets an interface that will ensure that the data bound
        ///   control is read-only (and disabled).
        /// </summary>
        /// <remarks>
        ///   Some controls allow it to switch to read-only mode by a
        ///   property. Tread with caution as using this property cannot
        ///   be undone.
        /// </remarks>
        public IViewModelRepresentationStatementLevel1<TInstance> SetReadOnly
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                // Automatic read-only handling is switched off here because the control is forced
                // read-only whatever the view model's state; no step in this class sets the flag
                // back.
                this.HandleReadOnlyBinding = false;
                this.SetControlReadOnly = true;
                return this;
            }
        }

        /// <summary>
        ///   Defines the view model value to create the binding to.
        /// </summary>
        /// <param name="viewModel">
        ///   View model value to create the binding to.
        /// </param>
        /// <returns>
        ///   An interface that allows to specify additional options
        ///   to be applied to the binding and supports a fluent syntax.
        /// </returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public IViewModelRepresentationStatementTerminator<TInstance> ToViewModel( IViewModelValue viewModel )
        {
            if ( viewModel == null )
            {
                throw new ArgumentNullException( "viewModel" );
            }
            // Both ToViewModel overloads write the same field, so a later call replaces the view
            // model given earlier.
            this.ViewModel = viewModel;
            return this;
        }

        /// <summary>
        ///   Specifies the data source property to bind the control to. The
        ///   selected property will be used for the value that will be bound to
        ///   the control while the view model serves as its Datasource.
        /// </summary>
        /// <param name="property">
        ///   Property of the view model selecting the data source property.
        /// </param>
        /// <returns>
        ///   An interface that allows to specify additional options
        ///   to be applied to the binding and supports a fluent syntax.
        /// </returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public IViewModelRepresentationStatementLevel2<TInstance> WithDataSourceProperty( Expression<Func<TInstance, Object>> property )
        {
            // The expression is resolved against the control; only the resolved property's name is
            // kept, not the property object.
            var pi = viewModelReflection.FindProperty(property, Control as TInstance);
            this.DataSourcePropertyName = pi.Name;
            return this;
        }


        /// <summary>
        ///   Defines the view model enum to create the binding to.
        /// </summary>
        /// <param name="viewModel">
        ///   View model enum to create the binding to.
        /// </param>
        /// <returns>
        ///   An interface that allows to specify additional options
        ///   to be applied to the binding and supports a fluent syntax.
        /// </returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        public IViewModelRepresentationStatementTerminator<TInstance> ToViewModel( IViewModelEnum viewModel )
        {
            if ( viewModel == null )
            {
                throw new ArgumentNullException( "viewModel" );
            }
            // Enum view models are stored through the same IViewModelValue field as plain values.
            this.ViewModel = viewModel;
            return this;
        }

        /// <summary>
        ///   Gets or sets the control that represents the data binding in the
        ///   user interface.
        /// </summary>
        public Control Control
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.control;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.control = value;
            }
        }

        /// <summary>
        ///   Gets the control that is bound to the view model.
        /// </summary>
        public TInstance Instance
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return (TInstance)this.control;
            }
        }

        /// <summary>
        ///   Gets or sets the name of the property of the control that will be data
        ///   bound to the view model.
        /// </summary>
        public String PropertyName
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.propertyName;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.propertyName = value;
            }
        }

        /// <summary>
        ///   Gets or sets whether to apply automatic read-only handling for
        ///   control bound to non-settable view model properties.
        /// </summary>
        public Boolean HandleReadOnlyBinding
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.handleReadOnlyBinding;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.handleReadOnlyBinding = value;
            }
        }

        /// <summary>
        ///   Gets or sets whether the control is read-only.
        /// </summary>
        public Boolean SetControlReadOnly
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.setControlReadOnly;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.setControlReadOnly = value;
            }
        }

        /// <summary>
        ///   Gets or sets the name of the data source property to use for data binding
        ///   with the control while the view model is used as a data source.
        /// </summary>
        public String DataSourcePropertyName
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.dataSourcePropertyName;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.dataSourcePropertyName = value;
            }
        }

        /// <summary>
        ///   Gets or sets the view model value to associate with the
        ///   control via the data binding.
        /// </summary>
        public IViewModelValue ViewModel
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.viewModel;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.viewModel = value;
            }
        }

        /// <summary>
        ///   Gets or sets the format string to use for conversion
        ///   between the control and the view model value.
        /// </summary>
        public String FormatString
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.formatString;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.formatString = value;
            }
        }

        /// <summary>
        ///   Gets or sets the format information to use for conversion
        ///   between the control and the view model value.
        /// </summary>
        public IFormatProvider FormatInfo
        {
            [MethodImpl( MethodImplOptions.NoInlining )]
            get
            {
                return this.formatInfo;
            }

            [MethodImpl( MethodImplOptions.NoInlining )]
            set
            {
                this.formatInfo = value;
            }
        }
    }
}
