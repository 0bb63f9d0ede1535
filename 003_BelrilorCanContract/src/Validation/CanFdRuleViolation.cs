/*
 * Holds the text of a violated rule together with its resolution in a read-only struct whose
 * constructor rejects a null or empty value for either.
 */
using System;
using System.Runtime.CompilerServices;

namespace Belrilor.Can.Contract.Validation
{
    /// <summary>
    /// Describes a violation against a <see cref="ICanFdSettingsRule"/>.
    /// </summary>
    public struct CanFdRuleViolation
    {
        /// <summary>
        /// Set only in the constructor; default(CanFdRuleViolation) skips those checks and leaves
        /// both fields null.
        /// </summary>
        private readonly String _violatedRule;

        public String ViolatedRule
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _violatedRule; }
        }

        private readonly String _resolution;

        public String Resolution
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return _resolution; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CanFdRuleViolation(String violatedRule, String resolution)
        {
            // Resolution is checked first, so when both arguments are empty the exception names
            // "resolution".
            if (string.IsNullOrEmpty(resolution))
            {
                throw new ArgumentException("Value cannot be null or empty.", "resolution");
            }
            if (string.IsNullOrEmpty(violatedRule))
            {
                throw new ArgumentException("Value cannot be null or empty.", "violatedRule");
            }
            _violatedRule = violatedRule;
            _resolution = resolution;
        }
    }
}
