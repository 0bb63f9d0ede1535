using System;
using System.Collections.Generic;

namespace Belrilor.Windows.Forms.DataBinding
{
   /// <summary>
   /// Interface for handling the enum conversion of <see cref="ViewModelSelection{TEnum}"/>.
   /// </summary>
   internal interface IViewModelEnumConversion<TValue>
   {
      /// <summary>
      /// Gets the value from the business logic.
      /// </summary>
      /// <returns>
      /// The <see cref="IViewModelEnumEntry{TValue}"/>.
      /// </returns>
      IViewModelEnumEntry<TValue> Getter();

      /// <summary>
      /// Writes the value to the business logic.
      /// </summary>
      /// <param name="entry">
      /// The <see cref="IViewModelEnumEntry{TValue}"/>.
      /// </param>
      void Setter(IViewModelEnumEntry<TValue> entry);

      /// <summary>
      /// Gets the validation function. The function gets the value to validate and returns a list
      /// of errors. An empty list indicates normal operation.
      /// </summary>
      Func<IViewModelEnumEntry<TValue>, IEnumerable<string>> ValidationRule { get; }

      /// <summary>
      /// Gets all possible enum values including their remarks and human-readable name.
      /// </summary>
      IList<IViewModelEnumEntry<TValue>> EnumValues { get; }
   }
}
