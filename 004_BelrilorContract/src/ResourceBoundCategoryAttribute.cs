using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Belrilor.Contract
{
    /// <summary>
    /// Specifies the name of the category in which to group the property or event when displayed in a PropertyGrid control, where category is bound to a resource string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ResourceBoundCategoryAttribute : CategoryAttribute
    {
        /// <summary>
        /// The bound resource property, read when the category is first localized.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceBoundCategoryAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">Type which owns the resource property, typically typeof(Resources).</param>
        /// <param name="resourceName">Name of the resource property holding the category.</param>
        public ResourceBoundCategoryAttribute([NotNull] Type resourceType, [NotNull] string resourceName)
            : base(resourceName)
        {
            _getter = ResourceBoundAttribute.BindResourceProperty<string>(resourceType, resourceName);
        }

        /// <summary>
        /// Returns the category bound to the resource string.
        /// </summary>
        /// <param name="value">The name of the resource property.</param>
        /// <returns>The bound text.</returns>
        protected override string GetLocalizedString(string value)
        {
            return _getter();
        }
    }
}
