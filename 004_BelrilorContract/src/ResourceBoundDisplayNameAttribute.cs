using System;
using System.ComponentModel;
using JetBrains.Annotations;

namespace Belrilor.Contract
{
    /// <summary>
    /// Specifies the name to display in a PropertyGrid control, where DisplayName is bound to a resource string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ResourceBoundDisplayNameAttribute : DisplayNameAttribute
    {
        /// <summary>
        /// The bound resource property, read again on every read of DisplayName.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getter;

        /// <summary>
        /// Initializes a new instance of the <see cref="ResourceBoundDisplayNameAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">Type which owns the resource property, typically typeof(Resources).</param>
        /// <param name="resourceName">Name of the resource property holding the display name.</param>
        public ResourceBoundDisplayNameAttribute([NotNull] Type resourceType, [NotNull] string resourceName)
        {
            _getter = ResourceBoundAttribute.BindResourceProperty<string>(resourceType, resourceName);
        }

        /// <summary>
        /// Gets the display name bound to the resource string.
        /// </summary>
        public override string DisplayName { get { return _getter(); } }
    }
}
