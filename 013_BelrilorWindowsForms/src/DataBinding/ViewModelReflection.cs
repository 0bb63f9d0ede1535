/*
 * Resolves a lambda such as x => x.Name to the PropertyInfo it reads, rejecting anything other
 * than a single direct property access on the given instance.
 */
namespace Belrilor.Windows.Forms.DataBinding
{
    using System;
    using System.Linq.Expressions;
    using System.Reflection;

    internal class ViewModelReflection : IViewModelReflection
    {
        #region Public Methods and Operators

        public PropertyInfo FindProperty<TInstance, TValue>(Expression<Func<TInstance, TValue>> property, TInstance instance)
        {
            var memberExpression = property.Body as MemberExpression;
            if (null == instance)
            {
                throw new ArgumentNullException("instance");
            }
            if (null == memberExpression)
            {
                throw new ArgumentException(DataBinding_Resources.ExpressionNotAProperty);
            }
            var propertyInfo = memberExpression.Member as PropertyInfo;
            // A field access is a MemberExpression too, but its member is not a PropertyInfo, so
            // it is refused here.
            if (null == propertyInfo)
            {
                throw new ArgumentException(DataBinding_Resources.ExpressionNotAProperty);
            }
            // For a chain like x => x.Address.City the member is declared on the Address type, not
            // on the instance's type, so it is refused.
            if (!propertyInfo.DeclaringType.IsInstanceOfType(instance))
            {
                throw new InvalidOperationException(DataBinding_Resources.PropertyChainsNotSupported);
            }
            return propertyInfo;
        }

        #endregion
    }
}
