/*
 * Exposes an enum-like property to data binding as a value whose items are display entries rather
 * than raw values, routing reads, writes and validation through a conversion object and offering
 * the allowed entries as a bindable list.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
    using System.ComponentModel;

    internal class ViewModelEnum<TValue> : ViewModelValue<IViewModelEnumEntry<TValue>>, IViewModelEnum<TValue>
    {
        #region Fields

        private readonly IBindingList enumValuesData;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Copies identity and the read-only flag from the caller's statement but takes getter,
        /// setter and validation from the conversion, so the base class only ever sees entries.
        /// </summary>
        internal ViewModelEnum(ViewModelBusinessLogicStatement<TValue> statement, IViewModelEnumConversion<TValue> conversion)
            : base(
                new ViewModelBusinessLogicStatement<IViewModelEnumEntry<TValue>>
                      {
                          Instance = statement.Instance,
                          PropertyName = statement.PropertyName,
                          DisplayName = statement.DisplayName,
                          Getter = conversion.Getter,
                          Setter = conversion.Setter,
                          ReadOnly = statement.ReadOnly,
                          ValidationRule = conversion.ValidationRule
                      })
        {
            enumValuesData = new BindingList<IViewModelEnumEntry<TValue>>(conversion.EnumValues);
        }

        #endregion

        #region Properties

        public IBindingList EnumValues
        {
            get { return enumValuesData; }
        }

        #endregion
    }
}
