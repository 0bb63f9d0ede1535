using System;
using System.ComponentModel;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents the base interface for all view model interfaces.
    /// </summary>
    public interface IViewModelBackend : INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Commits all changes of the view model. Use
        /// <see cref="IsValid"/> to check whether the operation
        /// succeeded or not.
        /// </summary>
        void Commit();

        /// <summary>
        /// Discards all changes done since the last <see cref="Commit"/>
        /// operation.
        /// </summary>
        void Rollback();

        /// <summary>
        /// Gets a value indicating whether all validation rules are satisfied.
        /// </summary>
        bool IsValid { get; }

        /// <summary>
        /// Validates all settings of the view model. Use <see cref="IsValid"/>
        /// to check whether the operation succeeded or not.
        /// </summary>
        void Validate();

        /// <summary>
        /// Collects the error messages and order them into a hierarchical list.
        /// </summary>
        /// <returns>Collected errors.</returns>
        IErrorNode CollectErrors();
    }
}
