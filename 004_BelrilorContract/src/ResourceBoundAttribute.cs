namespace Belrilor.Contract
{
    using System;
    using System.Runtime.CompilerServices;
    using JetBrains.Annotations;

    /// <summary>
    /// Base class for all attributes which reference a attribute value to a resource.
    /// </summary>
    public abstract class ResourceBoundAttribute : Attribute
    {
        /// <summary>
        /// Is needed to prevent method inlining, which is breaks Fody methodheader for the calling method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ResourceBoundAttribute()
        {
        }
        
        /// <summary>
        /// Helper method for properties bound to resource strings.
        /// </summary>
        /// <typeparam name="T">Type of requested property</typeparam>
        /// <param name="type">Type which owns the property, typically typeof(Resource).</param>
        /// <param name="propertyName">Name of the property</param>
        /// <returns>Property getter</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        [NotNull]
        protected internal static Func<T> BindResourceProperty<T>([NotNull] Type type, [NotNull] string propertyName)
        {
            // Both arguments are checked up front so a bad binding fails when the attribute is
            // built, not later when the text is first read.
            if (type == null) throw new ArgumentNullException("type");
            if (String.IsNullOrEmpty(propertyName)) throw new ArgumentException("propertyName");

            // NonPublic is included because generated resource classes usually expose their
            // properties as internal static members.
            var property = type.GetProperty(propertyName,
                                            System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic |
                                            System.Reflection.BindingFlags.GetProperty);

            if (property == null)
            {
                throw new MissingMemberException(string.Format("Resource {0} property was not found. (Only static getters are supported)", propertyName));
            }
            // The type must match exactly; a derived or convertible property type is rejected, so
            // the cast in the getter cannot fail.
            if (typeof(T) != property.PropertyType)
            {
                throw new InvalidCastException(string.Format("Requested property is of type '{0}', found property is of type '{1}", typeof(T),
                                                             property.PropertyType));
            }

            // The value is read on each call, not cached, so the text follows the current resource
            // culture whenever the getter runs.
            return () => (T)property.GetValue(null, null);
        }
    }
}
