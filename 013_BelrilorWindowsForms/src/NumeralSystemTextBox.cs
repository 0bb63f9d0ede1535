using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// Represents a text input control, which is extened by radix label which exposes the information 
	/// about the numeral system the currently set value is in.
	/// </summary>
	/// <remarks>The control allows the user to set a new radix by clicking on the label.
	/// The control validates the entered values according to the specified numeral system.</remarks>
	public partial class NumeralSystemTextBox : UserControl
	{
		#region private attributes

		private SortedList<NumeralSystem, NumeralSystemInformation> numeralSystemInformationList;
		private Boolean invalidValue;
		private Boolean switchNumeralSystemsJustNow;
		private NumeralSystem numberSystem;
		private EventHandler valueChanged;
		private UInt64 value;
		private UInt64 maxValue;
		private EventHandler maxValueChanged;
		private UInt64 minValue;
		private EventHandler minValueChanged;
        private Boolean throwNoExceptionOnInvalidValue;

		#endregion

		#region event definitions

		/// <summary>
		/// Occurs when <see cref="NumberSystem"/> changes.
		/// </summary>
		public EventHandler NumberSystemChanged;

		/// <summary>
		/// Occurs when the value of the control is changed.
		/// </summary>
		public event EventHandler ValueChanged
		{
			add { valueChanged = (EventHandler) Delegate.Combine(valueChanged, value); }
			remove { valueChanged = (EventHandler) Delegate.Remove(valueChanged, value); }
		}

		/// <summary>
		/// Occurs when <see cref="MaxValue"/> changes.
		/// </summary>
		public event EventHandler MaxValueChanged
		{
			add { maxValueChanged = (EventHandler) Delegate.Combine(maxValueChanged, value); }
			remove { maxValueChanged = (EventHandler) Delegate.Remove(maxValueChanged, value); }
		}

		/// <summary>
		/// Occurs when <see cref="MinValue"/> changes.
		/// </summary>
		public event EventHandler MinValueChanged
		{
			add { minValueChanged = (EventHandler) Delegate.Combine(minValueChanged, value); }
			remove { minValueChanged = (EventHandler) Delegate.Remove(minValueChanged, value); }
		}

		#endregion

		#region public methods

		/// <summary>
		/// Initializes a new instance of the <see cref="NumeralSystemTextBox"/> class.
		/// </summary>
		[SuppressMessage("Belrilor.Design.Guidelines.Logistics.CodingStyle", "ID002001:NoIllegalValuesAssignment", Justification = "Initialize maxValue with legal value 'UI64_MAX'.")]
		public NumeralSystemTextBox()
		{
			// initializing
			maxValue = UInt64.MaxValue;

			// User interface stuff
			InitializeComponent();

			numeralSystemInformationList = new SortedList<NumeralSystem, NumeralSystemInformation>();
			radixLabel.Size = new Size( 13, 13 );
			radixLabel.Text = Properties.Resources.Term_DecimalShort;
			this.Size = new Size( 133, 20 );

			// Construct the list with all different radixes, which are supported.
			numeralSystemInformationList.Add( NumeralSystem.Binary, new NumeralSystemInformation( Properties.Resources.Term_BinaryShort, Properties.Resources.Term_Binary, "01", NumeralSystem.Binary ) );
			numeralSystemInformationList.Add( NumeralSystem.Octal, new NumeralSystemInformation( Properties.Resources.Term_OctalShort, Properties.Resources.Term_Octal, "01234567", NumeralSystem.Octal ) );
			numeralSystemInformationList.Add( NumeralSystem.Decimal, new NumeralSystemInformation( Properties.Resources.Term_DecimalShort, Properties.Resources.Term_Decimal, "0123456789", NumeralSystem.Decimal ) );
			numeralSystemInformationList.Add( NumeralSystem.Hexadecimal, new NumeralSystemInformation( Properties.Resources.Term_HexadecimalShort, Properties.Resources.Term_Hexadecimal, "0123456789ABCDEF", NumeralSystem.Hexadecimal ) );

			// Install an event-handler for each different radix.
			for( int i = 0; i < numeralSystemInformationList.Count; i++ )
			{
				// The list is sorted by the enum value, and Decimal is declared first, so index 0
				// is Decimal and becomes the default even though Binary is added first.
				NumeralSystemInformation tempNumeralSystemInformation = numeralSystemInformationList[ numeralSystemInformationList.Keys[ i ] ];
				tempNumeralSystemInformation.ToolStripItem.CheckedChanged += numeralSystemMenuItem_CheckedChanged;

				// The first numeral system of the list is the default one.
				if( i == 0 )
				{
					tempNumeralSystemInformation.ToolStripItem.Checked = true;
					NumberSystem = (NumeralSystem)tempNumeralSystemInformation.ToolStripItem.Tag;
				}

				radixContextMenuStrip.Items.Add( tempNumeralSystemInformation.ToolStripItem );
			}
		}

		/// <summary>
		/// Displays the given error message below the radix label.
		/// </summary>
		public void SetError( String message )
		{
			errorProvider.SetError( radixLabel, message );
		}

		#endregion

		#region public properties

		/// <summary>
		/// Gets or sets the numeral system which is currently used for interpreting and displaying the entered value.
		/// </summary>
		public NumeralSystem NumberSystem
		{
			get { return numberSystem; }
			set
			{
				// Validate value.
				if( !numeralSystemInformationList.ContainsKey( value ) )
					throw new ArgumentException( Properties.Resources.Exception_ArgumentException2 );

				// Adjust the radix label.
				NumeralSystemInformation tempNumeralSystemInformation = numeralSystemInformationList[ value ];
				radixLabel.Text = tempNumeralSystemInformation.Specifier;
				// Checking the item raises numeralSystemMenuItem_CheckedChanged, which unchecks
				// the other items and sets this property once more; on that second pass the item
				// is already checked, so no further event follows.
				tempNumeralSystemInformation.ToolStripItem.Checked = true;

				numberSystem = value;

				// Convert the value into textual representation for the new numeral system.
				if( !invalidValue )
				{
					// The flag stops inputTextBox_TextChanged from parsing the text it is about to
					// receive, which would otherwise re-enter the Value setter.
					switchNumeralSystemsJustNow = true;
					errorProvider.Clear();
					inputTextBox.Text = NumericValueToText( this.value, numberSystem );
					switchNumeralSystemsJustNow = false;
				}

				// Raise event.
				if( NumberSystemChanged != null )
					NumberSystemChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether invalid values are only reported by the error indicator.
        /// If true <see cref="Value"/> returns the last assigned value and values out of range are accepted and marked as invalid.
        /// If false <see cref="Value"/> throws an exception while the entered value is invalid and values out of range are rejected.
		/// </summary>
        public Boolean ThrowNoExceptionOnInvalidValue
        {
            get { return this.throwNoExceptionOnInvalidValue; }
            set 
            {
                if (this.throwNoExceptionOnInvalidValue == value)
                    return;
                this.throwNoExceptionOnInvalidValue = value; 
            }
        }
		/// <summary>
		/// Gets or sets the 64-bit value the control represents.
		/// </summary>
		public UInt64 Value
		{
			get
			{
                // Reading Value while the text is unparsable or out of range throws unless
                // ThrowNoExceptionOnInvalidValue is set; in that case the last stored value is
                // returned.
                if (invalidValue && !throwNoExceptionOnInvalidValue)
                    throw new InvalidValueException();
                return this.value;
			}
			set
			{
				// When ThrowNoExceptionOnInvalidValue is true, an out-of-range value is still
				// stored below and only marked invalid, so Value can hold a number outside
				// MinValue..MaxValue.
				if( value > maxValue || value < minValue )
				{
					String message = Properties.Resources.Exception_ArgumentOutOfRange +
					                 NumericValueToText( minValue, numberSystem ) + numeralSystemInformationList[ numberSystem ].Specifier + " - " +
					                 NumericValueToText( maxValue, numberSystem ) + numeralSystemInformationList[ numberSystem ].Specifier;

                    if (!throwNoExceptionOnInvalidValue)
                        throw new ArgumentOutOfRangeException( "value", message );

				    errorProvider.SetError( radixLabel, message );
                    invalidValue = true;
				}
				else
				{
					errorProvider.Clear();
					invalidValue = false;
				}

				this.value = value;

				// The flag is already set when this call comes from inputTextBox_TextChanged,
				// which keeps the text the user typed instead of rewriting it.
				if( !switchNumeralSystemsJustNow )
				{
					switchNumeralSystemsJustNow = true;
					inputTextBox.Text = NumericValueToText( value, numberSystem );
					switchNumeralSystemsJustNow = false;
				}

				if( valueChanged != null )
					valueChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Gets or sets the minimal allowed value.
		/// </summary>
		public UInt64 MinValue
		{
			get { return minValue; }
			set
			{
				if( value > maxValue )
					throw new ArgumentOutOfRangeException( Properties.Resources.Exception_ArgumentOutOfRange + " <= " + maxValue );

				minValue = value;

				// The current value is clamped into the new range only when it is valid, so an
				// invalid entry is left for the user to correct.
				if( !invalidValue )
				{
					if( Value < minValue )
					{
						Value = minValue;

						// Clears the error indicator after the clamped value has been written.
						errorProvider.Clear();
					}
				}

				if( minValueChanged != null )
					minValueChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Gets or sets the maximum value.
		/// </summary>
		public UInt64 MaxValue
		{
			get { return maxValue; }
			set
			{
				if( value < minValue )
					throw new ArgumentOutOfRangeException( Properties.Resources.Exception_ArgumentOutOfRange + " >= " + minValue );

				maxValue = value;

				// The current value is clamped to the new maximum only when it is valid, for the
				// same reason as in MinValue.
				if( !invalidValue )
				{
					if( Value > maxValue )
					{
						Value = maxValue;

						// Clears the error indicator after the clamped value has been written.
						errorProvider.Clear();
					}
				}

				if( maxValueChanged != null )
					maxValueChanged( this, new EventArgs() );
			}
		}

		/// <summary>
		/// Gets or sets the font.
		/// </summary>
		public override Font Font
		{
			get { return base.Font; }
			set
			{
				base.Font = value;

				radixLabel.Font = value;
				this.radixContextMenuStrip.Font = value;
				inputTextBox.Font = value;
				// The width is the text box plus the label plus a 16-pixel margin, and the height
				// follows the text box.
				int width = inputTextBox.Width + radixLabel.Width + 16;
				int height = inputTextBox.Height;

				// The guard makes the Resize handler skip its own layout while the size is derived
				// from the new font.
				switchNumeralSystemsJustNow = true;

				this.Size = new Size( width, height );

				switchNumeralSystemsJustNow = false;

				radixLabel.Location = new Point( inputTextBox.Width, ( this.Height - radixLabel.Height ) / 2 );
			}
		}

		/// <summary>
		/// Indicates whether the current value is valid or not
		/// </summary>
		/// <returns>true = value valid, false = value out of specified range</returns>
		public bool ValueIsValid
		{
			get { return !invalidValue; }
		}

		/// <summary>
		/// Returns the text currently set to the input field of the control
		/// </summary>
		public override String Text
		{
			// Returns the raw entered text, which may be invalid even while Value returns a
			// number.
			get { return inputTextBox.Text; }
		}

		#endregion

		#region private methods

		/// <summary>
		/// Converts a textual representation of a value into the number of the supported radix.
		/// </summary>
		private UInt64 ConvertTextToNumericValue( String text, NumeralSystem numeralSystem )
		{
			if( !numeralSystemInformationList.ContainsKey( numeralSystem ) )
				throw new ArgumentException( Properties.Resources.Exception_ArgumentException2 );

			NumeralSystemInformation tempNumeralSystemInformation = numeralSystemInformationList[ numeralSystem ];
			String chars = tempNumeralSystemInformation.ValueCharacters;
			UInt64 returnValue = 0;

			// Upper-casing the text lets lower-case hex digits match the digit string. Empty text
			// skips the loop and parses as 0.
			text = text.ToUpper();

			Double numericalValue;
			Int32 textLength = text.Length;
			for( Int32 index = textLength - 1; index >= 0; index-- )
			{
				Int32 result;
				if( ( result = chars.IndexOf( text[ index ] ) ) == -1 )
					throw new ArgumentException( String.Format( Properties.Resources.Exception_ArgumentException3, text[ index ], tempNumeralSystemInformation.NumberSystemName ) );

				try
				{
					// Each digit is weighted by the radix raised to its position from the right.
					// For example, hex "1F" gives 15*16^0 + 1*16^1 = 31.
					numericalValue = Math.Pow( chars.Length, textLength - index - 1 ) * result;
					// The power is computed in Double, so it is range-checked before the cast to
					// UInt64; (Double)UInt64.MaxValue rounds up to 2^64, which is already too big.
					// The checked addition catches any overflow of the running sum.
					if( numericalValue >= (Double)UInt64.MaxValue )
						throw new OverflowException();

					returnValue = checked( returnValue + (UInt64)numericalValue );
				}
				catch( OverflowException exception )
				{
					throw new OverflowException( Properties.Resources.Exception_Overflow, exception );
				}
			}

			return returnValue;
		}

		/// <summary>
		/// Converts the numeric value to a textual representation in the given numeral system.
		/// </summary>
		private String NumericValueToText( UInt64 value, NumeralSystem numeralSystem )
		{
			if( !numeralSystemInformationList.ContainsKey( numeralSystem ) )
				throw new ArgumentException( Properties.Resources.Exception_ArgumentException2 );

			String chars = numeralSystemInformationList[ numeralSystem ].ValueCharacters;
			Int32 remainder;
			String returnValue = "";
			// The do-while emits at least one digit, so 0 becomes "0" rather than an empty string.
			// For example, 10 in binary yields the digits 0,1,0,1 from the right, which gives
			// "1010".
			do
			{
				remainder = (Int32)( value % (UInt64)chars.Length );
				char ch = chars[ remainder ];

				returnValue = ch.ToString() + returnValue;

				value /= (UInt64)chars.Length;
			} while( value != 0 );

			return returnValue;
		}

		/// <summary>
		/// Converts the currently entered textual representation of a value into a numeric value.
		/// </summary>
		private void inputTextBox_TextChanged( object sender, EventArgs e )
		{
			if( switchNumeralSystemsJustNow )
				return;

			UInt64 value = 0;
			errorProvider.Clear();

			try
			{
				value = ConvertTextToNumericValue( inputTextBox.Text, numberSystem );
				invalidValue = false;
				switchNumeralSystemsJustNow = true;
				Value = value;
				switchNumeralSystemsJustNow = false;
			}
			catch( Exception exception )
			{
				// This catches parse errors, overflow, and also the range exception thrown by
				// Value when ThrowNoExceptionOnInvalidValue is false. Each of these is shown next
				// to the label instead of being propagated.
				errorProvider.SetError( radixLabel, exception.Message);
				invalidValue = true;
				// The flag must be reset here because an exception from Value skips the reset on
				// the normal path.
				switchNumeralSystemsJustNow = false;
			}

			OnTextChanged( e );
		}

		/// <summary>
		/// Changes the numeral system of the control to the newly selected one -> called by clicking on the "numeral system letter"
		/// </summary>
		private void numeralSystemMenuItem_CheckedChanged( object sender, EventArgs e )
		{
			if( switchNumeralSystemsJustNow )
				return;

			ToolStripMenuItem numeralSystemMenuItem = (ToolStripMenuItem) sender;

			// The selected numeral system cannot be unchecked.
			if( !numeralSystemMenuItem.Checked )
			{
				switchNumeralSystemsJustNow = true;
				numeralSystemMenuItem.Checked = true;
				switchNumeralSystemsJustNow = false;
				return;
			}

			// The guard keeps unchecking the other items from re-entering this handler.
			switchNumeralSystemsJustNow = true;
			foreach( ToolStripMenuItem tempItem in radixContextMenuStrip.Items )
			{
				if( tempItem != numeralSystemMenuItem )
					tempItem.Checked = false;
			}
			switchNumeralSystemsJustNow = false;

			NumberSystem = (NumeralSystem) numeralSystemMenuItem.Tag;
		}

		/// <summary>
		/// Forwards the KeyPress event of the input field to the subscribers of the control's <see cref="E:KeyPress"/> event.
		/// </summary>
		/// <remarks>
		/// Due to the fact that numeralSystemTextBox is composed of subcontrols, it does not provide a direct access on
		/// the standard textbox's KeyPress event anymore. However, the user might like to deal with this event.
		/// </remarks>
		/// <param name="sender">The input field.</param>
		/// <param name="e">A <see cref="T:System.Windows.Forms.KeyPressEventArgs"/> that contains the event data. </param>
		private void inputTextBox_KeyPress( object sender, KeyPressEventArgs e )
		{
			OnKeyPress( e );
		}

		private void radixLabel_LinkClicked( object sender, LinkLabelLinkClickedEventArgs e )
		{
			radixContextMenuStrip.Show( radixLabel, new Point( 0, 0 ) );
		}

		/// <summary>
		/// Adjusts the size of the input field and the radix label's position when the control is resized.
		/// </summary>
		private void NumeralSystemTextBox_Resize( object sender, EventArgs e )
		{
			if( switchNumeralSystemsJustNow )
				return;

			// Setting Size raises Resize again; the guard makes that nested call return at once.
			switchNumeralSystemsJustNow = true;
			// Forces the control height to match the text box, so only the width can be resized.
			this.Size = new Size( this.Width, inputTextBox.Height );
			switchNumeralSystemsJustNow = false;

			// Leaves room for the radix label plus a 24-pixel margin, which includes space for the
			// error icon.
			int inputWidth = this.Width - 24 - radixLabel.Width;
			inputTextBox.Size = new Size( inputWidth, 0 );

			radixLabel.Location = new Point( inputTextBox.Width, ( this.Height - radixLabel.Height ) / 2 );
		}
		#endregion
	}

	/// <summary>
	/// List of radixes supported by the NumeralSystemTextBox.
	/// </summary>
	/// <remarks>It has to be a "public enum", because it is used in the public property getter and setter.
	/// If it were an internal data type, the code analysis tools would raise warnings.</remarks>
	public enum NumeralSystem
	{
        /// <summary>
        /// Decimal.
        /// </summary>
		Decimal,
        /// <summary>
        /// Hexadecimal.
        /// </summary>
		Hexadecimal,
        /// <summary>
        /// Binary.
        /// </summary>
		Binary,
        /// <summary>
        /// Octal.
        /// </summary>
		Octal
	}

	#region NumeralSystemInformation

	/// <summary>
	/// Class storing some global information about a radix.
	/// </summary>
	internal class NumeralSystemInformation
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="NumeralSystemInformation"/> class.
		/// </summary>
		public NumeralSystemInformation( String specifier, String numberSystemName, String valueCharacters, NumeralSystem numeralSystem )
		{
			Specifier = specifier;
			NumberSystemName = numberSystemName;
			ValueCharacters = valueCharacters;
			NumberSystem = numeralSystem;
		}

		public String Specifier { get; private set; }
		public String NumberSystemName { get; private set; }
		public String ValueCharacters { get; private set; }
		public NumeralSystem NumberSystem { get; private set; }

		private ToolStripMenuItem toolStripItem;
		public ToolStripMenuItem ToolStripItem
		{
			get
			{
				// The item is created once and reused, so the handler attached in the constructor
				// and the item shown in the menu are the same instance.
				if( toolStripItem == null )
				{
					toolStripItem = new ToolStripMenuItem( NumberSystemName );
					// The Tag carries the enum value that numeralSystemMenuItem_CheckedChanged
					// reads back when this item is clicked.
					toolStripItem.Tag = NumberSystem;
					// A click toggles the tick and so raises numeralSystemMenuItem_CheckedChanged.
					toolStripItem.CheckOnClick = true;
				}

				return toolStripItem;
			}
		}
	}

	#endregion
}
