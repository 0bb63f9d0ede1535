/*
 * Guard helpers check an argument or state flag and throw a standard exception whose message
 * starts with the given name; the NoInlining attribute keeps them from being inlined into callers.
 */
using System;
using System.Runtime.CompilerServices;

namespace Belrilor.Can
{
    internal abstract class ParamAssert
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ParameterValue<T>(string paramName, T value, Predicate<T> predicate, string message = null)
        {
            // The message is the name, a space, then the message, so ("count", -1, p, "must be
            // positive") yields "count must be positive"; a null message leaves a trailing space.
            if (!predicate(value))
                throw new ArgumentOutOfRangeException(paramName, value, string.Format("{0} {1}", paramName, message ?? string.Empty));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ParameterNotNullOrEmpty(string paramName, string value)
        {
            // An empty string fails too, yet still raises ArgumentNullException.
            if (string.IsNullOrEmpty(value))
                throw new ArgumentNullException(paramName, string.Format("{0} must not be null or empty", paramName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ParameterNotNull(string paramName, object value)
        {
            if (value == null)
                throw new ArgumentNullException(paramName, string.Format("{0} must not be null", paramName));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void NotReadOnly(string paramName, bool isReadOnly)
        {
            // Raises InvalidOperationException instead of an argument exception, and uses the name
            // only inside the message text.
            if (isReadOnly)
                throw new InvalidOperationException(string.Format("{0} is read-only.", paramName));
        }
    }
}
