/*
 * Event data holding an integer field identifier and a text value, each kept in a private field
 * behind a settable property.
 */
using System;
using System.Runtime.CompilerServices;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Stores information about a field change.
    /// </summary>
    public class FieldChangedEventArgs : EventArgs
    {
        private int fieldId;
		
        /// <summary>
        /// Stays null until Text is assigned.
        /// </summary>
        private string text;
		
		public int FieldId
		{
			
			// NoInlining keeps each accessor a separate call that the JIT won't fold into its
			// callers.
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { 
                return fieldId;
            }
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				fieldId = value;
			}
		}
		
		public string Text
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { 
                return text;
            }
			
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				text = value;
			}
		}
    }
}
