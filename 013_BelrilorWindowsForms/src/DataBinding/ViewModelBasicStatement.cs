using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents a statement for binding data sources to controls.
    /// </summary>
    /// <seealso cref="Belrilor.Windows.Forms.DataBinding.IViewModelBasicBindingStatementLevel1" />
    internal class ViewModelBasicStatement : IViewModelBasicBindingStatementLevel1
    {
        /// <summary>
        /// Not exposed as a property; the binding call reads the property through it only to map
        /// the lambda to a member of the data source.
        /// </summary>
        private readonly IViewModelReflection reflector;
        private Control control;
        private string propertyName;
        private object dataSource;
        private string dataSourcePropertyName;
        private bool formatting;
        private DataSourceUpdateMode updateMode;

        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelBasicStatement"/> class.
        /// </summary>
        /// <param name="reflection">The reflection.</param>
        /// <param name="control">The control.</param>
        /// <param name="propertyName">Name of the property.</param>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="reflection"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="control"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentException">Thrown when <paramref name="propertyName"/> is <c>null or empty</c>.</exception>
        public ViewModelBasicStatement(IViewModelReflection reflection, Control control, string propertyName)
        {
            if (reflection == null) throw new ArgumentNullException(nameof(reflection));
            if (control == null) throw new ArgumentNullException(nameof(control));
            if (string.IsNullOrEmpty(propertyName)) throw new ArgumentException(nameof(propertyName));
            reflector = reflection;
            Control = control;
            PropertyName = propertyName;
            Formatting = false;
            // Defaults: the binding is created without formatting and with
            // DataSourceUpdateMode.Never, so the data source is not written back from the control
            // unless WithUpdateMode chooses another mode.
            UpdateMode = DataSourceUpdateMode.Never;
        }

        /// <summary>
        /// Gets the statement that represents formatting.
        /// </summary>
        public IViewModelBasicBindingStatementLevel1 WithFormatting
        {
            // Reading this property changes state: it turns formatting on for this statement and
            // returns the same instance so calls can be chained.
            get
            {
                Formatting = true;
                return this;
            }
        }

        /// <summary>
        /// Sets the update mode.
        /// </summary>
        /// <param name="updateMode">The update mode.</param>
        public IViewModelBasicBindingStatementLevel1 WithUpdateMode(DataSourceUpdateMode updateMode)
        {
            // Chainable setter; the mode only takes effect when ToDataSourceAndProperty runs, so
            // it must be called before that method.
            UpdateMode = updateMode;
            return this;
        }

        /// <summary>
        /// Sets the data source and the property.
        /// </summary>
        /// <typeparam name="TInstance">The type of the instance.</typeparam>
        /// <typeparam name="TValue">The type of the value.</typeparam>
        /// <param name="dataSource">The data source.</param>
        /// <param name="property">The property.</param>
        /// <returns>The created binding between the control and data source. Useful for advanced binding logic execution like adding event handlers.</returns>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="dataSource"/> is <c>null</c>.</exception>
        /// <exception cref="ArgumentNullException">Thrown when <paramref name="property"/> is <c>null</c>.</exception>
        public Binding ToDataSourceAndProperty<TInstance, TValue>(TInstance dataSource,
            Expression<Func<TInstance, TValue>> property)
        {
            if (dataSource == null) throw new ArgumentNullException(nameof(dataSource));
            if (property == null) throw new ArgumentNullException(nameof(property));
            // Stored before the property lookup, so if FindProperty throws, DataSource is already
            // set but DataSourcePropertyName is not.
            DataSource = dataSource;
            // The lambda is only used to pick a property by name; its body is never run against
            // the data source here.
            PropertyInfo property1 = reflector.FindProperty(property, dataSource);
            // Only the name is kept, so the binding refers to the member by name rather than
            // through the expression.
            DataSourcePropertyName = property1.Name;
            // Each call adds a new Binding to the control's collection; calling it twice for the
            // same control property is left to DataBindings.Add to handle.
            return Control.DataBindings.Add(PropertyName, DataSource, DataSourcePropertyName,
                Formatting, UpdateMode);
        }

        /// <summary>
        /// Gets the control.
        /// </summary>
        public Control Control
        {
            get { return control; }
            set
            {
                control = value;
            }
        }

        /// <summary>
        /// Gets the name of the property from the control.
        /// </summary>
        public string PropertyName
        {
            get { return propertyName; }
            set
            {
                propertyName = value;
            }
        }

        /// <summary>
        /// Gets the data source.
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            set
            {
                dataSource = value;
            }
        }

        /// <summary>
        /// Gets the name of the property in the data source.
        /// </summary>
        public string DataSourcePropertyName
        {
            get { return dataSourcePropertyName; }
            set
            {
                dataSourcePropertyName = value;
            }
        }

        /// <summary>
        /// Gets value which decides whether semantic value formatting is used to format the display value.
        /// </summary>
        public bool Formatting
        {
            get { return formatting; }
            set
            {
                formatting = value;
            }
        }

        /// <summary>
        /// Gets the update mode.
        /// </summary>
        public DataSourceUpdateMode UpdateMode
        {
            get { return updateMode; }
            set
            {
                updateMode = value;
            }
        }
    }
}
