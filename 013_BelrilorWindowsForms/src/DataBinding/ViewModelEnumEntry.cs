/*
 * Holds one immutable pairing of a raw value and the text shown for it; ToString returns that text
 * so list controls that display items by ToString show the name. Equality is inherited from
 * object, so two entries match only when they are the same instance.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
    public class ViewModelEnumEntry<TValue> : IViewModelEnumEntry<TValue>
    {
        #region Constructors and Destructors

        public ViewModelEnumEntry(TValue value, string displayName)
        {
            _value = value;
            _displayName = displayName;
        }

        #endregion

        #region Public Methods and Operators

        public override string ToString()
        {
            return DisplayName;
        }

        #endregion

        #region Properties

        public string DisplayName
        {
            get { return _displayName; }
        }

        public TValue Value
        {
            get { return _value; }
        }

        #endregion

        #region Fields

        private readonly string _displayName;
        private readonly TValue _value;

        #endregion
    }
}
