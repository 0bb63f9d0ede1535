/*
 * Holds the old and new values of a StandaloneApplication property change as object-typed get/set
 * pairs over oldValue and newValue. Setters simply overwrite, so the last value set wins.
 */
namespace Belrilor.StandaloneConfig
{
    public partial class StandaloneApplication : DataObject, System.ICloneable
    {
        internal partial class ValueChangedEventArgs : System.ComponentModel.PropertyChangedEventArgs
        {
            /// <summary>
            /// NoInlining keeps each accessor a separate call instead of folding it into its
            /// caller.
            /// </summary>
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public object GetOldValue()
{
    return oldValue;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public void SetOldValue(object value)
{
    // Stores any object, null included, with no type check; GetOldValue returns this same
    // reference.
    oldValue = value;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public object GetNewValue()
{
    return newValue;
}

[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
[System.Runtime.CompilerServices.SpecialName]
public void SetNewValue(object value)
{
    // Same as SetOldValue, but for the value GetNewValue returns.
    newValue = value;
}

/// <summary>
/// Because of NoInlining, callers cannot see that this returns the constant true.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool AlwaysTrue()
{
      return true;
}

/// <summary>
/// Counterpart of AlwaysTrue, returning false.
/// </summary>
[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
internal static bool AlwaysFalse()
{
      return false;
}

        }
    }
}
