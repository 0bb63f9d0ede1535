using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Belrilor.Contract
{
    /// <summary>
    /// An attribute that represents a description for a property or event.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class DescriptionAttribute : ResourceBoundAttribute
    {
        /// <summary>
        /// The getter is a bound resource property, so the text is fetched again on every read of
        /// Description instead of being stored.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getter;

        /// <summary>
        /// Initializes a new instance of the <see cref="DescriptionAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">Type which owns the resource property, typically typeof(Resources).</param>
        /// <param name="resourceName">Name of the resource property holding the description.</param>
        public DescriptionAttribute([NotNull] Type resourceType, [NotNull] string resourceName)
        {
            _getter = BindResourceProperty<string>(resourceType, resourceName);
        }

        /// <summary>
        /// Gets the description stored in this attribute.
        /// </summary>
        /// <returns>The description stored in this attribute.</returns>
        [NotNull]
        public string Description { [MustUseReturnValue] get { return _getter(); } }
    }
}
