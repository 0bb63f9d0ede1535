namespace Belrilor.Windows.Forms
{
    using System;
    using System.Linq;
    using System.Windows.Forms;
    using System.Collections.Specialized;

    /// <summary>
    /// The manager for recently used files 
    /// </summary>
    public class RecentFilesManager : IRecentFilesManager
    {
        private ToolStripMenuItem recentFilesItem = null;
        private Func<StringCollection> loadMethod = null;
        private Action<StringCollection> storeMethod = null;
        private byte fileListSize = 0;

        #region Events

        /// <summary>
        /// Occurs when a recent file is selected
        /// </summary>
        public event EventHandler<RecentFileEventArgs> RecentFileClick;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the RecentFilesManager class.
        /// </summary>
        /// <param name="listItem">The menu item containing the list of recent files</param>
        /// <param name="loadMethod">Method to be called to load recent file list</param>
        /// <param name="storeMethod">Method to be called to store recent file list</param>
        /// <param name="listSize">The size of the list of recent files</param>
        public RecentFilesManager(ToolStripMenuItem listItem, Func<StringCollection> loadMethod, Action<StringCollection> storeMethod, byte listSize)
        {
            if (listItem == null)
                throw new ArgumentNullException("listItem");
            if (loadMethod == null)
                throw new ArgumentNullException("loadMethod");
            if (storeMethod == null)
                throw new ArgumentNullException("storeMethod");

            this.recentFilesItem = listItem;
            this.loadMethod = loadMethod;
            this.storeMethod = storeMethod;
            this.fileListSize = listSize;
            // The collection created here is replaced by whatever loadMethod returns; the stored
            // list is cleaned and written back once at construction.
            StringCollection recentFiles = new StringCollection();
            recentFiles = loadMethod();
            // Duplicates go first so that trimming counts distinct paths only.
            RemoveDuplicates(recentFiles);
            ShrinkList(recentFiles);
            RebuildGui(recentFiles);
            storeMethod(recentFiles);
        }

        #endregion

        #region IRecentFilesManager Members

        /// <summary>
        /// Adds a file to the list of recently used files
        /// </summary>
        /// <param name="file">The file to be added</param>
        public void AddRecentFile(string file)
        {
            if (file == null)
                throw new ArgumentNullException("file");

            StringCollection recentFiles = new StringCollection();
            if (loadMethod != null)
                recentFiles = loadMethod();
            // Paths compare case-insensitively; stepping i back after RemoveAt keeps the next
            // entry from being skipped.
            for (int i = 0; i < recentFiles.Count; i++)
            {
                if (string.Compare(file, recentFiles[i], true) == 0)
                {
                    recentFiles.RemoveAt(i);
                    i--;
                }
            }
            // Trimming after the insert drops the oldest paths, so the list ends at
            // fileListSize entries at most.
            recentFiles.Insert(0, file);
            ShrinkList(recentFiles);
            RebuildGui(recentFiles);
            storeMethod(recentFiles);
        }

        /// <summary>
        /// Removes a file from the list of recently used files
        /// </summary>
        /// <param name="file">The file to be removed</param>
        public void RemoveRecentFile(string file)
        {
            StringCollection recentFiles = loadMethod();
            // Same case-insensitive removal as AddRecentFile, but the list is not trimmed
            // afterwards.
            for (int i = 0; i < recentFiles.Count; i++)
            {
                if (string.Compare(file, recentFiles[i], true) == 0)
                {
                    recentFiles.RemoveAt(i);
                    i--;
                }
            }
            RebuildGui(recentFiles);
            storeMethod(recentFiles);
        }

        #endregion

        #region Private methods

        private void RemoveDuplicates(StringCollection recentFiles)
        {
            // After each removal the scan restarts from the top, so the loop ends only after a
            // full pass finds no matching pair.
            bool run = true;
            while (run)
            {
                run = false;
                for (int i = 0; i < recentFiles.Count; i++)
                {
                    for (int j = i + 1; j < recentFiles.Count; j++)
                    {
                        if (string.Compare(recentFiles[i], recentFiles[j], true) == 0)
                        {
                            recentFiles.RemoveAt(j);
                            run = true;
                            break;
                        }
                    }
                }
            }
        }

        private void RebuildGui(StringCollection recentFiles)
        {
            int i;
            recentFilesItem.DropDownItems.Clear();
            for (i = 0; i < recentFiles.Count; i++)
            {
                // The leading ampersand makes the number an access key, e.g. entry three shows "&3
                // path". The raw path goes in Tag for the click handler.
                recentFilesItem.DropDownItems.Add(
                    string.Format("&{0} {1}", (i + 1), recentFiles[i]),
                    null,
                    OnClickItem).Tag = recentFiles[i];
            }
        }

        private void ShrinkList(StringCollection recentFiles)
        {
            // Keeps the first fileListSize entries, e.g. size 5 keeps 5. With size 0 it empties
            // the list.
            while (recentFiles.Count > fileListSize)
                recentFiles.RemoveAt(recentFiles.Count - 1);
        }

        private void OnClickItem(object sender, EventArgs e)
        {
            RecentFileEventArgs ea = new RecentFileEventArgs((string)((ToolStripMenuItem)sender).Tag);
            // Handlers run before removal and can set RemoveFromList to drop the clicked entry.
            if (RecentFileClick != null)
                RecentFileClick(this, ea);
            if (ea.RemoveFromList)
            {
                string fileRemove = (string)ea.FileName;
                RemoveRecentFile(fileRemove);
            }
        }

        #endregion

    }
}
