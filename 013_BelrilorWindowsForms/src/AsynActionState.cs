using System;
using System.ComponentModel;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// The state of an action that an <see cref="AsyncActionForm"/> runs. The action sets
    /// <see cref="Message"/> to change the text that the form shows.
    /// </summary>
    public class AsynActionState : INotifyPropertyChanged
    {
        private String _message;

        /// <summary>
        /// Occurs when the message changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Gets or sets the message to display.
        /// </summary>
        public String Message
        {
            get
            {
                return _message;
            }
            set
            {
                _message = value;

                PropertyChangedEventHandler handler = this.PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs("Message"));
                }
            }
        }
    }
}
