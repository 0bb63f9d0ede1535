using System;
using System.ComponentModel;

namespace Belrilor.Contract
{
    /// <summary>
    /// Specifies the name to display in a PropertyGrid control, where DisplayName is bound to a resource string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ResourceBoundDisplayNameAttribute : DisplayNameAttribute
    {
    }
}
