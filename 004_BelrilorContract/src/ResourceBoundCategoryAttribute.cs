using System;
using System.ComponentModel;

namespace Belrilor.Contract
{
    /// <summary>
    /// Specifies the name of the category in which to group the property or event when displayed in a PropertyGrid control, where category is bound to a resource string.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Event)]
    public class ResourceBoundCategoryAttribute : CategoryAttribute
    {
    }
}
