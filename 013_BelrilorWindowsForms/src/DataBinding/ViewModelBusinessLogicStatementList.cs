/*
 * Collects, through a fluent chain, the settings for a bindable list. These are the initial values
 * of type TValue, a conversion to TView, commit, rollback and dispose callbacks, optional create
 * and remove callbacks, a remove flag and a display name. Each chain member stores its argument,
 * rejects null delegates and returns the same instance, so calls chain in any order and later
 * calls win. InitialValues and Conversion are assigned through their public properties, not
 * through chain methods. ByViewModel ends the chain by requiring InitialValues, Conversion and
 * CommitAction and then constructing a ViewModelBindingList from this statement.
 */
using System.Collections.Generic;
using System;

namespace Belrilor.Windows.Forms.DataBinding
{
	/// <summary>
	/// Contains all information to build a list ViewModel.
	/// </summary>
	/// <typeparam name="TValue">Value type of the list ViewModel.</typeparam>
	/// <typeparam name="TView">View type of the list ViewModel.</typeparam>
	internal class ViewModelBusinessLogicStatementList<TValue, TView> : IViewModelBusinessLogicStatementLevel1b<TValue, TView>
		where TView : class, IViewModelBackend
	{
		#region Attributes

		IEnumerable<TValue> _initialValues;

		/// <summary>
		/// Receives one value together with an IViewModelBindingList of TView and returns the TView
		/// for that value.
		/// </summary>
		Func<TValue, IViewModelBindingList<TView>, TView> _conversion;

		bool _removeActive;

		Func<IEnumerable<TValue>, TValue> _createAction;

		Action<IEnumerable<TValue>, TValue> _removeAction;

		UpdateViewModelListDelegate<TValue> _commitAction;

		UpdateViewModelListDelegate<TValue> _rollbackAction;

		UpdateViewModelListDelegate<TValue> _disposeAction;

		string _displayName;

		#endregion Attributes


		#region Public methods

		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnCommit(UpdateViewModelListDelegate<TValue> commitAction)
		{
			if (commitAction == null)
			{
				throw new ArgumentNullException("commitAction");
			}
			CommitAction = commitAction;
			return this;
		}

		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnRollback(UpdateViewModelListDelegate<TValue> rollbackAction)
		{
			if (rollbackAction == null)
			{
				throw new ArgumentNullException("rollbackAction");
			}
			RollbackAction = rollbackAction;
			return this;
		}

		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> OnDispose(UpdateViewModelListDelegate<TValue> disposeAction)
		{
			if (disposeAction == null)
			{
				throw new ArgumentNullException("disposeAction");
			}
			DisposeAction = disposeAction;
			return this;
		}

		/// <summary>
		/// Reading this property sets RemoveActive to true as a side effect, without a cleanup
		/// callback, and RemoveAction keeps whatever was set before, possibly null.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowRemove
		{
			get
			{
				RemoveActive = true;
				return this;
			}
		}

		/// <summary>
		/// Sets both the flag and the callback, so removal is enabled even if AllowRemove was never
		/// read. The callback receives the current collection and the item.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowRemoveAndCleanupItemsWith(Action<IEnumerable<TValue>, TValue> removeAction)
		{
			if (removeAction == null)
			{
				throw new ArgumentNullException("removeAction");
			}
			RemoveActive = true;
			RemoveAction = removeAction;
			return this;
		}

		/// <summary>
		/// Only CreateAction is stored, and unlike removal no separate flag is set.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> AllowAddAndCreateNewItemsWith(Func<IEnumerable<TValue>, TValue> createAction)
		{
			if (createAction == null)
			{
				throw new ArgumentNullException("createAction");
			}
			CreateAction = createAction;
			return this;
		}

		public IViewModelBusinessLogicStatementLevel1b<TValue, TView> WithDisplayName(string displayName)
		{
			DisplayName = displayName;
			return this;
		}

		/// <summary>
		/// The checks run in this order, so the first missing member decides the message.
		/// RollbackAction, DisposeAction, CreateAction and RemoveAction may still be null when the
		/// list is built.
		/// </summary>
		public IViewModelBindingList<TView> ByViewModel()
		{
			if (InitialValues == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.InitialValuesNotConfigured);
			}
			if (Conversion == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.ConversionNotConfigured);
			}
			if (CommitAction == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.CommitActionNotConfigured);
			}
			
			return new ViewModelBindingList<TValue, TView>(this);
		}

		#endregion Public methods


		#region Public properties

		public IEnumerable<TValue> InitialValues
		{
			get { return _initialValues; }
			set { _initialValues = value; }
		}

		public Func<TValue, IViewModelBindingList<TView>, TView> Conversion
		{
			get { return _conversion; }
			set { _conversion = value; }
		}

		public bool RemoveActive
		{
			get { return _removeActive; }
			set
			{
				_removeActive = value;
			}
		}

		public Func<IEnumerable<TValue>, TValue> CreateAction
		{
			get { return _createAction; }
			set { _createAction = value; }
		}

		public Action<IEnumerable<TValue>, TValue> RemoveAction
		{
			get { return _removeAction; }
			set { _removeAction = value; }
		}

		public UpdateViewModelListDelegate<TValue> CommitAction
		{
			get { return _commitAction; }
			set { _commitAction = value; }
		}

		public UpdateViewModelListDelegate<TValue> RollbackAction
		{
			get { return _rollbackAction; }
			set { _rollbackAction = value; }
		}

		public UpdateViewModelListDelegate<TValue> DisposeAction
		{
			get { return _disposeAction; }
			set { _disposeAction = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set
			{
				_displayName = value;

			}
		}

		#endregion Public Properties
	}
}
