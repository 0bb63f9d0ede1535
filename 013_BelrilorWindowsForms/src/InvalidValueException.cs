using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Belrilor.Windows.Forms {
    /// <summary>
    /// The exception that is thrown when entered or received text or value is invalid.
    /// </summary>
    /// <remarks>The exception is usually thrown from the <see cref="Belrilor.Windows.Forms.UserEditor.Validating" />
    /// or <see cref="System.Windows.Forms.Control.Validating" /> events or inside the implementation of the
    /// <see cref="System.ComponentModel.IDataErrorInfo" /> interface. In such a context, the exception
    /// is typically used to tell the user (via a message box or simply by placing the message in a text
    /// box control) the reason for that failed validation, passing the message to the exception.</remarks>
    [ComVisible (false)]
    [Serializable]
    public class InvalidValueException : Exception {
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValueException" /> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidValueException(): base() {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValueException" /> class with a specified
        /// error message.
        /// </summary>
        /// <param name="message">The error message (that explains the exception).</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidValueException(string message) : base(message) {
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="InvalidValueException" /> class with a specified
        /// error message and a reference to the inner exception that is the cause of this exception.
        /// </summary>
        /// <param name="message">The error message (that explains the exception).</param>
        /// <param name="innerException">The exception that is the cause of the current exception, or a
        /// null reference if no inner exception is specified.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public InvalidValueException(string message, Exception innerException) : base(message, innerException) {
        }
    }
}
