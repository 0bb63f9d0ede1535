using System;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Provides data for the <see cref="IRecentFilesManager.RecentFileClick"/> event.
    /// </summary>
    public class RecentFileEventArgs : EventArgs
    {
        /// <summary>
        /// The name of the file whose RecentFileItem caused the event.
        /// </summary>
        private string _FileName;
        /// <summary>
        /// This is the only value a handler can write back. It is how the handler's decision
        /// reaches whoever raised the event.
        /// </summary>
        private bool _RemoveFromList;

        /// <summary>
        /// Gets the name of the file whose RecentFileItem caused the event.
        /// </summary>
        public string FileName
        {
            get { return _FileName; }
            // The setter is protected so that derived argument types can supply the name. The
            // constructor stores the name unchecked, so null or an empty string passes through as
            // given.
            protected set { _FileName = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the file should be removed from
        /// the recent file list.
        /// </summary>
        public bool RemoveFromList
        {
            get { return _RemoveFromList; }
            set { _RemoveFromList = value; }
        }

        /// <summary>
        /// Creates a new instance of the <see cref="RecentFileEventArgs"/> class.
        /// </summary>
        /// <param name="fileName">Name of the file that should be assigned to this instance.</param>
        public RecentFileEventArgs(string fileName)
            : base()
        {
            FileName = fileName;
            // The default is false, so the entry stays in the list unless a handler sets this flag
            // explicitly.
            RemoveFromList = false;
        }
    }
}
