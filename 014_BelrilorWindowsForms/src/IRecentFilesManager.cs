using System;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Represents an object that manages a most recently used file list.
    /// </summary>
    public interface IRecentFilesManager
    {
        /// <summary>
        /// Adds a file to the MRU list.
        /// </summary>
        /// <param name="file">The file that should be added. Name includes path.</param>
        void AddRecentFile(string file);

        /// <summary>
        /// Occurs when a recent file entry is clicked.
        /// </summary>
        event EventHandler<RecentFileEventArgs> RecentFileClick;

        /// <summary>
        /// Removes a file from the MRU list.
        /// </summary>
        /// <param name="file">The file that should be removed. Name includes path.</param>
        void RemoveRecentFile(string file);
    }
}
