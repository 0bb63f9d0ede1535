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
        /// Gets the description stored in this attribute.
        /// </summary>
        /// <returns>The description stored in this attribute.</returns>
        [NotNull]
        public string Description { [MustUseReturnValue] get { return _getter(); } }
    }
}
