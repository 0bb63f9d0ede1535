/*
 * Translates between raw values of a property and display entries built from a value-to-name map.
 * Reads look up the matching entry, writes unwrap the entry's value, and validation checks both
 * that an entry comes from the map and an optional caller rule on the raw value. The entry list
 * handed to binding holds the same instances as the map, which the range check relies on.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    internal class ViewModelEnumConversion<TValue> : IViewModelEnumConversion<TValue>
    {
        #region Fields

        private readonly IList<ViewModelEnumEntry<TValue>> _enumMap;
        private readonly Func<TValue, IEnumerable<string>> _validationRule;
        private readonly Func<TValue> _getter;
        private readonly Action<TValue> _setter;
        private Func<IViewModelEnumEntry<TValue>, IEnumerable<string>> _validationRuleWrapped;
        private readonly IList<IViewModelEnumEntry<TValue>> _enumValues;

        #endregion

        #region Constructors and Destructors

        public ViewModelEnumConversion(Func<TValue> getter, Action<TValue> setter, IDictionary<TValue, string> enumMap, Func<TValue, IEnumerable<string>> validationRule)
        {
            if (getter == null)
            {
                throw new ArgumentNullException("getter");
            }
            _getter = getter;
            _setter = setter;

            if (enumMap == null)
            {
                throw new ArgumentNullException("enumMap");
            }
            _validationRule = validationRule;
            // Entries are built once here; ViewModelEnumEntry does not override Equals, so later
            // comparisons against them are by reference.
            _enumMap = enumMap.Select(x => new ViewModelEnumEntry<TValue>(x.Key, x.Value)).ToList();
            ValidationRule = RegisterEnumRuleValidation;
            _enumValues = _enumMap.Cast<IViewModelEnumEntry<TValue>>().ToList();
        }

        #endregion

        #region Public Methods and Operators

        public IViewModelEnumEntry<TValue> Getter()
        {
            var val = _getter();
            var selectedEntry = _enumMap.FirstOrDefault(x => Equals(x.Value, val));
            // A value missing from the map still gets a new entry named by its ToString, e.g. map
            // {1:"One"} and stored 2 give an entry shown as "2", and that new instance then fails
            // the range check; a null value with no match returns null.
            if ((null == selectedEntry) && (null != val))
            {
                selectedEntry = new ViewModelEnumEntry<TValue>(val, val.ToString());
            }
            return selectedEntry;
        }

        public void Setter(IViewModelEnumEntry<TValue> entry)
        {
            if (_setter != null)
            {
                // A null entry writes default(TValue); with no setter the call does nothing.
                var val = ((null != entry) ? entry.Value : default(TValue));
                _setter(val);
            }
        }

        #endregion

        #region Properties

        public Func<IViewModelEnumEntry<TValue>, IEnumerable<string>> ValidationRule
        {
            get { return _validationRuleWrapped; }
            protected set { _validationRuleWrapped = value; }
        }

        public IList<IViewModelEnumEntry<TValue>> EnumValues
        {
            get { return _enumValues; }
        }

        #endregion

        #region Methods

        private IEnumerable<string> RegisterEnumRuleValidation(IViewModelEnumEntry<TValue> c)
        {
            var errorLog = new List<string>();

            if (!_enumMap.Any(x => x.Equals(c)))
            {
                errorLog.Add(DataBinding_Resources.ValueNotInEnumRange);
            }
            // The caller's rule is optional and receives the raw value, or default(TValue) for a
            // null entry.
            var currentErrors = _validationRule?.Invoke((null != c) ? c.Value : default(TValue));
            if (null != currentErrors) errorLog.AddRange(currentErrors);
            return errorLog;
        }

        #endregion
    }
}
