using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms.DataBinding
{
   /// <summary>
   /// Interface to the business logic layer via getter and setter statements provided
   /// by <see cref="ViewModelCollection"/>.
   /// </summary>
   /// <typeparam name="TValue">
   /// The type of the value accessed.
   /// </typeparam>
   public class ViewModelValue<TValue> : ViewModelValueBase<TValue>
   {
      #region Fields

      private readonly ViewModelBusinessLogicStatement<TValue> m_Statement;

      #endregion

      #region Constructors

      [MethodImpl(MethodImplOptions.NoInlining)]
      internal ViewModelValue(ViewModelBusinessLogicStatement<TValue> statement)
         : base(statement.DisplayName)
      {
         this.m_Statement = statement;
         // Values without a setter are read-only even when the statement itself does not ask for
         // it.
         this.IsReadOnly = this.m_Statement.Setter == null
            || this.m_Statement.ReadOnly;
         // The handler is attached before the first read, so a change raised during construction
         // still refreshes the value. Validation runs last, on the value just read.
         this.AttachChangeHandler();
         this.GetBusinessLogicValue();
         this.ValidateValue();
      }


      /// <summary>
      /// Initializes a read-only value that takes its value from the getter alone.
      /// </summary>
      /// <param name="displayName">The name shown in error messages.</param>
      /// <param name="getter">The method that reads the business logic value.</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal ViewModelValue(string displayName, Func<TValue> getter)
         : this(new ViewModelBusinessLogicStatement<TValue> { DisplayName = displayName, Getter = getter })
      {
      }

      #endregion Constructors

      #region IDisposable

      /// <summary>
      /// Releases all resources used by this <see cref="ViewModelValue{TValue}"/>.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override void Dispose()
      {
         // Only the change handler is released. The statement and its instance stay with the
         // caller.
         this.DetachChangeHandler();
      }

      #endregion

      #region Methods

      /// <summary>
      /// Validate the value.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void ValidateValue()
      {
         List<string> errors = new List<string>();

         // A missing rule or a null result leaves the error list empty, which counts as valid.
         IEnumerable<string> validationErrors = this.m_Statement.ValidationRule?.Invoke(this.Value);
         if (validationErrors != null)
         {
            errors.AddRange(validationErrors);
         }
         // A new list replaces the previous errors on every validation, so old errors never carry
         // over.
         this.Errors = errors;
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void SetBusinessLogicValue()
      {
         // A read-only value (no setter, or AsReadOnly) writes nothing back.
         if (!this.IsReadOnly)
         {
            this.m_Statement.Setter(this.Value);
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override void GetBusinessLogicValue()
      {
         this.Value = this.m_Statement.Getter();
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void AttachChangeHandler()
      {
         var source = this.m_Statement.Instance as INotifyPropertyChanged;
         // Without a property name there is nothing to match events against, so no handler is
         // attached.
         if (source != null && !string.IsNullOrEmpty(this.m_Statement.PropertyName))
         {
            source.PropertyChanged += this.OnPropertyChanged;
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void DetachChangeHandler()
      {
         var source = this.m_Statement.Instance as INotifyPropertyChanged;
         // Removing a handler that was never added does no harm, so no property name check is
         // needed here.
         if (source != null)
         {
            source.PropertyChanged -= this.OnPropertyChanged;
         }
      }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         // Other property changes on the same instance are ignored.
         if (e.PropertyName == this.m_Statement.PropertyName)
         {
            this.GetBusinessLogicValue();
         }
      }

      #endregion
   }
}
