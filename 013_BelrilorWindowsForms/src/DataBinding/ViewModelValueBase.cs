namespace Belrilor.Windows.Forms.DataBinding
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Text;

    /// <summary>
    ///   Base class for all view model values.
    /// </summary>
    /// <typeparam name="TValue">
    ///   Type of value of the view model. This generic parameter defines the
    ///   type of values supported by an instance of this class.
    /// </typeparam>
    /// <remarks>
    ///   <para>
    ///   In a MVVM-\gls{gui}, the view model serves as the model for the \gls{gui} view.
    ///   View models are responsible for converting data from its source into
    ///   suitable representations to be displayed in the view.</para>
    ///   <para>
    ///   Temporary views of model data and their \gls{gui} controls may need to be
    ///   converted into a suitable model format. It may also be necessary to convert
    ///   values in one subset of the model into different representations which are
    ///   optimized for presentation within the view.</para>
    ///   <para>
    ///   A typical example would be an assigned contact number, which has two
    ///   representations in the model and view:
    ///   \begin{itemize}
    ///     \item view model: record id (\#u{int})
    ///     \item model: reference to user object (\#u{User})
    ///   \end{itemize}
    ///   </para>
    /// </remarks>
    [SuppressMessage("Microsoft.Design", "CA1033:InterfaceMethodsShouldBeCallableByChildTypes")]
    [SuppressMessage("Microsoft.Naming", "CA1710:IdentifiersShouldHaveCorrectSuffix")]
    public abstract class ViewModelValueBase<TValue> : IViewModelValue<TValue>, IViewModelValue, IDataErrorInfo, IViewModelBackend, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Stays null until the Errors setter runs, so Errors and CollectErrors may return null
        /// before the first validation assigns it.
        /// </summary>
        private IList<String> errors;
        private String error;
        private Boolean readOnly;
        private Boolean containsRepresentationErrors;
        private TValue value;

        private readonly String displayName;

        /// <summary> Event for property changed interface. </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary> Performs application-defined tasks at cleanup time. </summary>
        public abstract void Dispose();

        /// <summary> The value is validated, i.e. a \#r{ViewModelTest} is evaluated. </summary>
        protected abstract void ValidateValue();

        /// <summary>
        ///   Called from the \#r{ViewModelValue} constructor to allow to override hooking up
        ///   of \#r{ViewModelValue} for business logic events in derived classes.
        /// </summary>
        protected abstract void SetBusinessLogicValue();

        /// <summary> Retreives the business logic value. </summary>
        protected abstract void GetBusinessLogicValue();

        /// <summary>
        ///   Initializes a new instance of the <see cref="ViewModelValueBase{TValue}" /> class.
        /// </summary>
        /// <param name="displayName">
        ///   Display name for this view model value to be used for user feedback.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ViewModelValueBase(String displayName)
        {
            this.displayName = displayName;
        }

        #region Protocol: IDataErrorInfo

        /// <summary>
        ///   Gets the error message for the property with the given name.
        /// </summary>
        /// <param name="columnName">
        ///   Name of property to query a validation error message.
        /// </param>
        /// <returns>
        ///   Error message of null if no error.
        /// </returns>
        public String this[String columnName]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Only the "Value" column reports an error, because Value is the one property a
                // control binds to; any other name returns null, meaning no error.
                if ("Value" == columnName)
                {
                    return Error;
                }
                return null;
            }
        }

        /// <summary>
        ///   Gets an error message indicating what is wrong with this object.
        /// </summary>
        public String Error
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return error;
            }
        }

        /// <summary>
        ///   Gets a collection of all error messages of this view model value.
        /// </summary>
        public IList<String> Errors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return errors;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                // Null is stored as an empty list. The list is wrapped read-only so callers cannot
                // change it without going through this setter and its notifications.
                errors = new ReadOnlyCollection<String>(value ?? new List<String>());
                var builder = new StringBuilder();
                // Each message is followed by a line break, so two errors "a" and "b" give "a",
                // line break, "b", line break; an empty list gives an empty Error, which counts as
                // valid.
                foreach (var error in errors)
                {
                    builder.AppendLine(error);
                }
                this.error = builder.ToString();

                // Error and IsValid are derived from the error list, so a change to the list is
                // announced for all three properties.
                OnPropertyChanged("Errors");
                OnPropertyChanged("Error");
                OnPropertyChanged("IsValid");
            }
        }

        /// <summary>
        ///  Gets the view model values display name that can be used in the
        ///  graphical user interface.
        /// </summary>
        public String DisplayName
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return displayName;
            }
        }
        #endregion

        /// <summary>
        ///   Gets the type of the value represented by this view model value.
        /// </summary>
        public Type DataType
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return typeof(TValue);
            }
        }

        /// <summary>
        ///   Gets \true if and only if the value represented by this view model can be changed by
        ///   the user. If this property returns \false the value can only be changed by the
        ///   business logic but not by the \gls{gui}.
        /// </summary>
        /// <remarks>The default value is always \false.</remarks>
        public Boolean IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return readOnly;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                // The change events are raised only when the flag really changes; IsChangeable is
                // its inverse, so it is announced too.
                if (readOnly!= value)
                {
                    readOnly = value;
                    OnPropertyChanged("IsReadOnly");
                    OnPropertyChanged("IsChangeable");
                }
            }
        }

        /// <summary>
        ///  Gets whether this view model value is changable.
        /// </summary>
        public Boolean IsChangeable
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return !readOnly;
            }
        }

        /// <summary>
        ///   Gets whether representation errors (thus, common errors) exist.
        /// </summary>
        public Boolean HasRepresentationErrors
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.containsRepresentationErrors;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // IsValid depends on this flag, so it is announced together with it, and only on a
                // real change.
                if (this.containsRepresentationErrors != value)
                {
                    this.containsRepresentationErrors = value;

                    OnPropertyChanged("HasRepresentationErrors");
                    OnPropertyChanged("IsValid");
                }
            }
        }

        /// <summary>
        ///   Gets or sets the value of this view model value.
        /// </summary>
        Object IViewModelValue.Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return Value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The direct cast throws InvalidCastException for a value of another type, and for
                // null when TValue is a non-nullable value type.
                Value = (TValue) value;
            }
        }

        /// <summary>
        ///   Gets or sets the value of this view model value.
        /// </summary>
        public TValue Value
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return value;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                // The null-safe comparison avoids calling Equals on a null current value; setting
                // an equal value skips validation and notification entirely.
                if (this.value == null ? value != null : !this.value.Equals(value))
                {
                    this.value = value;

                    // Validation runs before the Value notification, so handlers reacting to the
                    // change already see the updated errors.
                    ValidateValue();
                    
                    this.OnPropertyChanged("Value");
                }
            }
        }


        #region Methods: Commit / Rollback / Validate

        /// <summary>
        ///   Commits the value of this view model value to the underlying business logic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Commit()
        {
            // Invalid values never reach the business logic; a commit in the invalid state throws
            // instead of being ignored.
            if (this.IsValid)
            {
                SetBusinessLogicValue();
            }
            else
            {
                throw new InvalidOperationException(DataBinding_Resources.CommitInvalidNotAllowed);
            }
        }

        /// <summary>
        ///   Synchronizes the value of this view model value with the value owned by the
        ///   underlying business logic.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Rollback()
        {
            // Reloads from the business logic without checking validity, so it also clears pending
            // invalid input that was never committed.
            GetBusinessLogicValue();
        }

        /// <summary>
        ///   Gets whether this view model value is valid, i.e. there is no validation error
        ///   for the value of this view model value.
        /// </summary>
        public Boolean IsValid
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // Representation errors make the value invalid even when the error text is empty.
                if (!this.HasRepresentationErrors)
                {
                    return String.IsNullOrEmpty(Error);
                }
                return false;
            }
        }

        /// <summary>
        ///   Validates the this view model value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void Validate()
        {
            ValidateValue();
        }
        
        #endregion

        #region Method: IViewModelValue.CollectErrors

        /// <summary>
        ///   Collects all errors of this value and produces an error node
        ///   representing these error messages.
        /// </summary>
        /// <returns>
        ///   Error node capturing the errors of this value.
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IErrorNode CollectErrors()
        {
            // The current Errors list is handed over as it stands, which can be null if no
            // validation has set it yet.
            return new ErrorNode(this.displayName, this,  Errors);
        }

        #endregion

        #region Notification helpers: OnPropertyChanged

        /// <summary>
        ///   Raises the PropertyChanged event. Derived classes should override this to
        ///   raise correctly typed event.
        /// </summary>
        /// <param name="propertyName">
        ///   Name of property the change relates to.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected virtual void OnPropertyChanged([CallerMemberName] String propertyName = null)
        {
            // Make a temporary copy of the event to avoid "PropertyChanged is null" exception
            var handler = this.PropertyChanged;

            // Check that an event handler is attached
            if (handler == null)
            {
                // Nothing to raise when no handler is attached; the local copy keeps the null
                // check and the call on the same delegate.
                return;
            }

            handler(this, new PropertyChangedEventArgs(propertyName));
        }

        #endregion
    }
}
