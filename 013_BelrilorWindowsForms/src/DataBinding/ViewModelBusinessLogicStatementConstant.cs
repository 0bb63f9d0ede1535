/*
 * Holds a fixed value and an optional display name, and ByViewModel wraps both in a
 * ViewModelValueConstant. WithDisplayName returns the same instance for chaining. No instance,
 * property or getter is involved, so ByViewModel performs no checks and always succeeds.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
	internal class ViewModelBusinessLogicStatementConstant<TValue> : IViewModelBusinessLogicStatementConstant<TValue>
	{
		#region Attributes

		TValue _value;

		string _displayName;

		#endregion Attributes


		#region Constructors

		public ViewModelBusinessLogicStatementConstant(TValue value)
		{
			Value = value;
		}

		#endregion Constructors


		#region Public methods

		public IViewModelBusinessLogicStatementConstant<TValue> WithDisplayName(string displayName)
		{
			DisplayName = displayName;
			return this;
		}

		public IViewModelValue<TValue> ByViewModel()
		{
			return new ViewModelValueConstant<TValue>(Value, DisplayName);
		}

		#endregion Public methods


		#region Public properties

		public TValue Value
		{
			get { return _value; }
			set { _value = value; }
		}

		public string DisplayName
		{
			get { return _displayName; }
			set { _displayName = value; }
		}

		#endregion Public Properties
	}
}
