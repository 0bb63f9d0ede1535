/*
 * Connects Windows Forms controls to view-model values described by fluent statements, and shows
 * the view models' validation errors on an ErrorProvider. Bind checks a statement, then creates up
 * to three kinds of binding: an optional enum list source, the value, and the read-only or enabled
 * state. Every binding it creates is kept in a list, and each value-bound view model is mapped to
 * its control. ClearBindings uses that list and map to detach handlers, clear error icons and
 * remove bindings. Two handlers keep error icons current: one when a view model's IsValid changes,
 * one when a value binding completes a transfer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms.DataBinding
{
	public class ViewModelRepresentationBindingManager : IViewModelRepresentationBindingManger
	{
		/// <summary>
		/// The default binder adds the binding to the control's DataBindings as it creates it, so
		/// each created binding is already live.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public ViewModelRepresentationBindingManager(ErrorProvider errorProvider)
			: this(errorProvider, (control, propertyName, dataSource, dataMember, formattingEnabled, updateMode) => control.DataBindings.Add(propertyName, dataSource, dataMember, formattingEnabled, updateMode))
		{
		}

		private readonly ErrorProvider _errorProvider;

		/// <summary>
		/// Creates and returns each binding; the internal constructor lets a different creator be
		/// supplied.
		/// </summary>
		private readonly Func<Control, string, object, string, bool, DataSourceUpdateMode, Binding> _createBindingUnderTest;
		/// <summary>
		/// Every binding this manager created, so ClearBindings can remove them all.
		/// </summary>
		private readonly IList<Binding> _bindings = new List<Binding>();
		/// <summary>
		/// Lets RepresentationErrorChanged find the control for a view model that raised
		/// PropertyChanged.
		/// </summary>
		private readonly IDictionary<IViewModelValue, Control> _viewModelToControl = new Dictionary<IViewModelValue, Control>();

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal ViewModelRepresentationBindingManager(
			ErrorProvider errorProvider,
			Func<Control, string, object, string, bool, DataSourceUpdateMode, Binding> binder)
		{
			if (errorProvider == null) throw new ArgumentNullException("errorProvider");
			if (binder == null) throw new ArgumentNullException("Bind");

			_errorProvider = errorProvider;
			_createBindingUnderTest = binder;
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		public void Bind<TInstance>(IViewModelRepresentationStatementTerminator<TInstance> statement) where TInstance : Control
		{
			if (statement == null) throw new ArgumentNullException("statement");

			var typedStatement = statement as ViewModelRepresentationStatement<TInstance>;
			if (typedStatement == null) throw new ArgumentException(DataBinding_Resources.TypeOfFluentStatementNotSupported);

			if (typedStatement.Control == null) throw new ArgumentException(DataBinding_Resources.ControlNotConfigured);
			if (String.IsNullOrEmpty(typedStatement.PropertyName)) throw new ArgumentException(DataBinding_Resources.PropertyNotConfigured);
			if (typedStatement.ViewModel == null) throw new ArgumentException(DataBinding_Resources.ViewModelNotConfigured);

			// Only enum view models need a list source, so only they must name the control
			// property that receives it.
			var viewModelEnum = typedStatement.ViewModel as IViewModelEnum;

			if (viewModelEnum != null && String.IsNullOrEmpty(typedStatement.DataSourcePropertyName)) throw new ArgumentException(DataBinding_Resources.DataSourcePropertyNotConfigured);

			// The list source binding is created before the value binding.
			if (viewModelEnum != null)
				BindDataSource(typedStatement.Control, typedStatement.DataSourcePropertyName, viewModelEnum);

			BindValue(
				typedStatement.Control,
				typedStatement.PropertyName,
				typedStatement.FormatString,
				typedStatement.FormatInfo,
				typedStatement.ViewModel);

			BindReadOnly(
				typedStatement.Control,
				typedStatement.ViewModel,
				typedStatement.HandleReadOnlyBinding,
				typedStatement.SetControlReadOnly);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public void ClearBindings()
		{
			// Clears the error icon before removing each binding so no stale error stays on a
			// control.
			foreach (var binding in _bindings)
			{
				_errorProvider.SetError(binding.Control, null);
				binding.BindingComplete -= BindingCompleteEventHandler;
				binding.Control.DataBindings.Remove(binding);
			}

			foreach (var kvp in _viewModelToControl)
			{
				kvp.Key.PropertyChanged -= RepresentationErrorChanged;
			}

			_viewModelToControl.Clear();
			_bindings.Clear();
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void BindValue(Control control, string propertyName, string formatString, IFormatProvider formatProvider, IViewModelValue viewModel)
		{
			// Formatting is enabled and changes are written back on every property change, not
			// only on validation.
			var binding = _createBindingUnderTest(control, propertyName, viewModel, "Value", true, DataSourceUpdateMode.OnPropertyChanged);

			if (formatString != null)
				binding.FormatString = formatString;

			if (formatProvider != null)
				binding.FormatInfo = formatProvider;


			binding.BindingComplete += BindingCompleteEventHandler;


			// Adding the view model a second time throws from Dictionary.Add, because a view model
			// maps to one control.
			viewModel.PropertyChanged += RepresentationErrorChanged;
			_viewModelToControl.Add(viewModel, control);

			// Shows the current validation state at once rather than waiting for the first change.
			if (_errorProvider != null)
				_errorProvider.SetError(control, viewModel.IsValid ? null : viewModel.Error);

			_bindings.Add(binding);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void RepresentationErrorChanged(object sender, PropertyChangedEventArgs e)
		{
			// Only a change to IsValid alters which error to show; every other property change is
			// ignored.
			if (e.PropertyName != "IsValid") return;

			var viewModel = sender as IViewModelValue;

			if (viewModel == null) return;

			Control control;
			if (!_viewModelToControl.TryGetValue(viewModel, out control)) return;

			if (_errorProvider != null)
				_errorProvider.SetError(control, viewModel.Error);
		}


		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void BindReadOnly(Control control, IViewModelValue viewModel, bool bindReadOnly, bool setControlReadOnly)
		{
			// A public instance ReadOnly property decides the strategy: for example TextBox has
			// one and is made read-only, while a control without one is disabled instead.
			var property = control.GetType().GetProperty("ReadOnly", BindingFlags.Instance | BindingFlags.Public | BindingFlags.SetProperty);

			if (setControlReadOnly)
				if (property != null)
					property.SetValue(control, true);
				else
					control.Enabled = false;

			if (bindReadOnly)
				if (property != null)
				{
					// These bindings use DataSourceUpdateMode.Never, so the control's state is
					// never written back to the view model.
					var bindingReadOnly = _createBindingUnderTest(control, "ReadOnly", viewModel, "IsReadOnly", false, DataSourceUpdateMode.Never);
					_bindings.Add(bindingReadOnly);
				}
				else
				{
					var bindingEnabled = _createBindingUnderTest(control, "Enabled", viewModel, "IsChangeable", false, DataSourceUpdateMode.Never);
					_bindings.Add(bindingEnabled);
				}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void BindDataSource(Control control, string propertyName, IViewModelEnum viewModel)
		{
			var binding = _createBindingUnderTest(control, propertyName, viewModel, "EnumValues", true, DataSourceUpdateMode.OnPropertyChanged);
			_bindings.Add(binding);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void BindingCompleteEventHandler(object sender, BindingCompleteEventArgs args)
		{
			// A transfer that threw is flagged on the view model as a representation error; any
			// other outcome clears the flag.
			var viewModel = args.Binding.DataSource as IViewModelValue;
			if (viewModel != null)
				viewModel.HasRepresentationErrors = args.BindingCompleteState == BindingCompleteState.Exception;

			var errorProvider = _errorProvider;
			// Without an exception, the view model's own validation decides the error; after an
			// exception, the binding's ErrorText is shown.
			if (errorProvider != null)
				errorProvider.SetError(args.Binding.Control,
					viewModel != null && args.BindingCompleteState != BindingCompleteState.Exception
						? (viewModel.IsValid ? null : viewModel.Error)
						: args.ErrorText);
		}
	}
}
