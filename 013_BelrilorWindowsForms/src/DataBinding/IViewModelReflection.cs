using System;
using System.Linq.Expressions;
using System.Reflection;

namespace Belrilor.Windows.Forms.DataBinding
{
   /// <summary>
   /// Helper interface for reflection stuff.
   /// </summary>
   internal interface IViewModelReflection
   {
      /// <summary>
      /// Finds a <see cref="PropertyInfo"/> for given property recursively.
      /// </summary>
      /// <typeparam name="TInstance">
      /// The type of the root instance.
      /// </typeparam>
      /// <typeparam name="TValue">
      /// The type of property.
      /// </typeparam>
      /// <param name="property">
      /// The expression for accessing the target property. All intermediate objects like in
      /// 'Instance.Subinstance.Property' are also examined.
      /// </param>
      /// <param name="instance">
      /// The root instance to be examined.
      /// </param>
      /// <returns>
      /// The <see cref="PropertyInfo"/> for the <paramref name="property"/>. May be null if the
      /// property cannot be determined.
      /// </returns>
      PropertyInfo FindProperty<TInstance, TValue>(Expression<Func<TInstance, TValue>> property, TInstance instance);
   }
}
