namespace Belrilor.Windows.Forms.DataBinding {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq.Expressions;
    using System.Reflection;
    using System.Windows.Forms;


    /// <summary>
    /// MVMM support extensions.
    /// </summary>
    public static class ViewModel {

        #region " Fields "

        /// <summary>Holds reflection helper.</summary>
        internal static IViewModelReflection ViewModelReflection { get; set; }

        #endregion


        #region " Ctor & Dtor "

        /// <summary>Static constructor.</summary>
        static ViewModel() {
            // Set once when the type is first used. The setter is internal so the helper can be
            // swapped, and every fluent entry point below reads it at call time.
            ViewModel.ViewModelReflection = new ViewModelReflection();
        }

        #endregion


        #region " IViewModelBusinessLogicStatementLevel1a "

        /// <summary>
        /// Binding source: Starts definition of a viewmodel business logic property that is
        /// manipulated by passed getter and setter. Use linq expressions to define a
        /// statement that represents the property gettter, ex.: "() => IPAddress.Bytes[0]".
        /// </summary>
        /// <typeparam name="TInstance">Type of the bound instance</typeparam>
        /// <typeparam name="TValue">Type of property</typeparam>
        /// <param name="instance">Instance</param>
        /// <param name="property">Property getter</param>
        /// <returns>Statement level 2 </returns>
        public static IViewModelBusinessLogicStatementLevel1a<TValue> RepresentProperty<TInstance, TValue>(this TInstance instance, Expression<Func<TInstance, TValue>> property) {

            // Both arguments are checked before reflection runs, so a null fails here rather than
            // inside the property lookup.
            if (instance == null) throw new ArgumentNullException("instance");
            if (property == null) throw new ArgumentNullException("property");

            // Resolves the expression to a single PropertyInfo on the instance; only that property
            // is read and written below.
            PropertyInfo pi = ViewModel.ViewModelReflection.FindProperty(property, instance);

            // The getter and setter close over the instance and PropertyInfo, so every call reads
            // or writes the live value rather than a snapshot. Setter is left null when the
            // property has no set accessor. ReadOnly and ValidationRule start at their defaults
            // for later fluent steps to change.
            return new ViewModelBusinessLogicStatement<TValue>() {
                Instance = instance,
                PropertyName = pi.Name,
                Getter = () => ((TValue)pi.GetValue(instance)),
                Setter = (pi.SetMethod != null) ? new Action<TValue>(value => pi.SetValue(instance, value)) : null,
                ReadOnly = false,
                ValidationRule = null
            };
        }


        /// <summary>
        /// Binding source: Starts definition of a viewmodel business logic enumeration.
        /// Use the conversion to define return of a viewmodel business logic object,
        /// ex.: "e => IPAddressViewModel.Create(e)".
        /// </summary>
        /// <typeparam name="TValue">Type of enumeration item</typeparam>
        /// <typeparam name="TView">Type of the viewmodel object</typeparam>
        /// <param name="initialValues">List of all initial values of the bound list.</param>
        /// <param name="conversion">Converts an value typed enumeration to a viewmodel typed object. 
        /// The provided view model parent is of the correct type to create collections 
        /// that are able to represent ranges of enumeration values, ex.: "byte[]".</param>
        /// <returns>Statement level 3</returns>
        public static IViewModelBusinessLogicStatementLevel1b<TValue, TView> RepresentEnumeration<TValue, TView>(this IEnumerable<TValue> initialValues, Func<TValue, IViewModelBindingList<TView>, TView> conversion) where TView : class, IViewModelBackend {

            // Neither argument is invoked or enumerated here. The sequence and the conversion are
            // only stored, so a lazy sequence is evaluated later by the statement.
            if (initialValues == null) throw new ArgumentNullException("initialValues");
            if (conversion == null) throw new ArgumentNullException("conversion");

            return new ViewModelBusinessLogicStatementList<TValue, TView>() {
                InitialValues = initialValues,
                Conversion = conversion
            };
        }


        /// <summary>
        /// Binding source; Starts definition of a viewmodel business logic constant.
        /// </summary>
        /// <typeparam name="TValue">Type of constant</typeparam>
        /// <param name="value">Constant to handle</param>
        /// <returns>Statement level 3</returns>
        public static IViewModelBusinessLogicStatementConstant<TValue> RepresentConstant<TValue>(this TValue value) {

            // No null check: a null constant is a value that can be represented.
            return new ViewModelBusinessLogicStatementConstant<TValue>(value);
        }


        #endregion


        #region " IViewModelRepresentationStatement "

        // Fluent presentation logic statement intro: Defines the control with a type.
        /// <summary>
        /// Binding Target: Starts definition of a viewmodel presentation logic mapping between a control property. 
        /// Use linq expressions to define a statement that represents the gettter of the control property, 
        /// ex.: "() => textBoxGood.Text".
        /// </summary>
        /// <typeparam name="TInstance">Control type of the binding type</typeparam>
        /// <typeparam name="TValue">Type of property</typeparam>
        /// <param name="control">Control</param>
        /// <param name="property">Property getter</param>
        /// <returns>Statement level 2</returns>
        public static IViewModelRepresentationStatementLevel1<TInstance> Property<TInstance, TValue>(this TInstance control, Expression<Func<TInstance, TValue>> property) where TInstance : Control {

            if (control == null) throw new ArgumentNullException("control");
            if (property == null) throw new ArgumentNullException("property");

            // Check if target is a property
            PropertyInfo pi = ViewModel.ViewModelReflection.FindProperty(property, control);

            // Only the property name is kept; the statement works against the control by name from
            // here on.
            return new ViewModelRepresentationStatement<TInstance>(control, pi.Name);
        }


        #endregion


        #region " IViewModelBasicStatementLevel1 "

        // Fluent presentation logic statement intro: Defines the control with a type.
        /// <summary>
        /// Binding target: Starts definition of a general binding between a viewmodel business logic property 
        /// and a control property. Use linq expressions to define a statement that represents the gettter 
        /// of the control property, ex.: "() => textBoxGood.Text".
        /// </summary>
        /// <typeparam name="TInstance">Control type of the binding type</typeparam>
        /// <typeparam name="TValue">Type of property</typeparam>
        /// <param name="control">Control</param>
        /// <param name="property">Property getter</param>
        /// <returns>Statement level 3</returns>
        public static IViewModelBasicBindingStatementLevel1 BindProperty<TInstance, TValue>(this TInstance control, Expression<Func<TInstance, TValue>> property) where TInstance : Control {

            if (control == null) throw new ArgumentNullException("control");
            if (property == null) throw new ArgumentNullException("property");

            // Check if target is a property
            PropertyInfo pi = ViewModel.ViewModelReflection.FindProperty(property, control);

            // The same reflection helper is passed on, so later steps of the statement resolve
            // properties consistently with this lookup.
            return new ViewModelBasicStatement(ViewModel.ViewModelReflection, control, pi.Name);
        }


        #endregion


    }
}
