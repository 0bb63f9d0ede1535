using System;
using JetBrains.Annotations;

namespace Belrilor.Contract
{
    /// <summary>
    /// Represents the display name of a property, event, or public void method that takes no arguments stored in resources.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = false, Inherited = false)]
    public class NameAttribute : ResourceBoundAttribute
    {
        /// <summary>
        /// Name calls this getter on every read, so the returned text follows the resource culture
        /// active at that moment.
        /// </summary>
        [NotNull]
        private readonly Func<string> _getter;

        /// <summary>
        /// Initializes a new instance of the <see cref="NameAttribute"/> class.
        /// </summary>
        /// <param name="resourceType">Type which owns the resource property, typically typeof(Resources).</param>
        /// <param name="resourceName">Name of the resource property holding the name.</param>
        public NameAttribute([NotNull] Type resourceType, [NotNull] string resourceName)
        {
            _getter = BindResourceProperty<string>(resourceType, resourceName);
        }

        /// <summary>
        /// Gets the name of the member.
        /// </summary>
        /// <value>The name of the member.</value>
        /// <returns>
        /// The name of the member. If there is no name, returns the string equivalent of the value.
        /// </returns>
        [NotNull]
        public string Name { [MustUseReturnValue] get { return _getter(); } }
    }
}
