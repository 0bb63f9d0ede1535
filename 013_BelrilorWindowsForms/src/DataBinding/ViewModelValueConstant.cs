namespace Belrilor.Windows.Forms.DataBinding
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// View model value implementation that does not change during its lifetime.
    /// </summary>
    /// <typeparam name="TValue">
    ///   The constants type to be implemented by instances of the generic class
    ///   ViewModelValueConstant.
    /// </typeparam>
    internal class ViewModelValueConstant<TValue> : ViewModelValue<TValue>
    {
        /// <summary>
        ///   Initializes a new instance of the <see cref="ViewModelValueConstant{TValue}" /> class.
        /// </summary>
        /// <param name="constant">
        ///   The view model values constant value.
        /// </param>
        /// <param name="displayName">
        ///   Display name for the constant view model value to be
        ///   used for user feedback.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewModelValueConstant(TValue constant, string displayName)
            : base(displayName, () => constant)
        {
        }
    }
}
