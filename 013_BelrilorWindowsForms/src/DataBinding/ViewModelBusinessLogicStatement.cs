/*
 * Collects, through a fluent chain, the settings for binding one value of type TValue: the owning
 * object, property name, getter, optional setter, read-only flag, validation rule, display name
 * and enum map. Each chain member stores its argument and returns the same instance, so calls can
 * come in any order and a later call overwrites an earlier one. Instance, PropertyName, Getter and
 * Setter are assigned through their public properties rather than through chain methods.
 * ByViewModel ends the chain. The public overload checks Instance, PropertyName and Getter and
 * builds a ViewModelValue from this statement. The explicit Level2 overload, reached after
 * WithEnumMap, also requires EnumMap and builds a ViewModelEnum with a ViewModelEnumConversion.
 */
using System.Collections.Generic;
using System;

namespace Belrilor.Windows.Forms.DataBinding
{
	internal class ViewModelBusinessLogicStatement<TValue> : IViewModelBusinessLogicStatementLevel1a<TValue>, IViewModelBusinessLogicStatementLevel2<TValue>
	{
		#region Attributes

		Object _instance;

		string _propertyName;

		Func<TValue> _getter;

		Action<TValue> _setter;

		bool _readOnly;

		Func<TValue, IEnumerable<string>> _validationRule;

		IDictionary<TValue, string> _enumMap;

		string _displayName;

		#endregion Attributes


		#region Public methods

		/// <summary>
		/// Reading this property sets ReadOnly to true as a side effect, so merely evaluating it
		/// changes the statement, and nothing in the chain turns the flag back off.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel1a<TValue> AsReadOnly
		{
			get
			{
				ReadOnly = true;
				return this;
			}
		}

		/// <summary>
		/// Null is rejected here, but ValidationRule stays null if this method is never called.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel1a<TValue> WithValidationRule(Func<TValue, IEnumerable<string>> validationRule)
		{
			if (validationRule == null)
			{
				throw new ArgumentNullException("validationRule");
			}
			ValidationRule = validationRule;
			return this;
		}

		public IViewModelBusinessLogicStatementLevel1a<TValue> WithDisplayName(string displayName)
		{
			DisplayName = displayName;
			return this;
		}

		/// <summary>
		/// Returning the Level2 interface means the following ByViewModel call resolves to the
		/// explicit implementation that builds an enum ViewModel.
		/// </summary>
		public IViewModelBusinessLogicStatementLevel2<TValue> WithEnumMap(IDictionary<TValue, string> enumMap)
		{
			if (enumMap == null)
			{
				throw new ArgumentNullException("enumMap");
			}
			EnumMap = enumMap;
			return this;
		}
		
		/// <summary>
		/// Setter, ValidationRule, ReadOnly and DisplayName are optional here, and an empty
		/// PropertyName fails just like a null one.
		/// </summary>
		public IViewModelValue<TValue> ByViewModel()
		{
			if (Instance == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.InstanceNotConfigured);
			}
			if (String.IsNullOrEmpty(PropertyName))
			{
				throw new ArgumentException(DataBinding_Resources.PropertyNotConfigured);
			}
			if (Getter == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.GetterNotConfigured);
			}

			return new ViewModelValue<TValue>(this);
		}

		/// <summary>
		/// Reachable only through a reference typed as the Level2 interface, such as the result of
		/// WithEnumMap.
		/// </summary>
		IViewModelEnum<TValue> IViewModelBusinessLogicStatementLevel2<TValue>.ByViewModel()
		{
			if (Instance == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.InstanceNotConfigured);
			}
			if (String.IsNullOrEmpty(PropertyName))
			{
				throw new ArgumentException(DataBinding_Resources.PropertyNotConfigured);
			}
			if (Getter == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.GetterNotConfigured);
			}
			if (EnumMap == null)
			{
				throw new ArgumentNullException(DataBinding_Resources.EnumMapNotConfigured);
			}

			// Both this statement and a conversion built from the current Getter, Setter, EnumMap
			// and ValidationRule go to ViewModelEnum, and Setter and ValidationRule may still be
			// null at this point.
			return new ViewModelEnum<TValue>(this, new ViewModelEnumConversion<TValue>(Getter, Setter, EnumMap, ValidationRule));
		}
		#endregion Public methods


		#region Public properties

		public Object Instance
		{
			get { return _instance; }
			set
			{
				_instance = value;

			}
		}
		public string PropertyName
		{
			get { return _propertyName; }
			set
			{
				_propertyName = value;

			}
		}
		public Func<TValue> Getter
		{
			get { return _getter; }
			set
			{
				_getter = value;
			}
		}

		public Action<TValue> Setter
		{
			get { return _setter; }
			set
			{
				_setter = value;
			}
		}

		public bool ReadOnly
		{
			get { return _readOnly; }
			set
			{
				_readOnly = value;

			}
		}

		public Func<TValue, IEnumerable<string>> ValidationRule
		{
			get { return _validationRule; }
			set { _validationRule = value; }
		}

		public IDictionary<TValue, string> EnumMap
		{
			get { return _enumMap; }
			set { _enumMap = value; }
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
