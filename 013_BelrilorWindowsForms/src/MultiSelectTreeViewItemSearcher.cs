using System.Windows.Forms;


namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Finds and selects the next tree node whose text matches a typed pattern, trying whole-word
    /// matches before partial ones.
    /// </summary>
    public class MultiSelectTreeViewItemSearcher
    {
        private MultiSelectTreeView m_treeView;
        /// <summary>
        /// True while whole-word matching is in effect; it drops to false once whole-word search
        /// fails and stays false for later next finds until a first find resets it.
        /// </summary>
        private bool m_wholeWord;
        private string m_lastSearchPattern;

        public string LastSearchPattern
        {
            get => m_lastSearchPattern;
            protected set => m_lastSearchPattern = value;
        }

        protected bool SearchForWholeWord
        {
            get => m_wholeWord;
            set => m_wholeWord = value;
        }

        public MultiSelectTreeView TreeView
        {
            get => m_treeView;
            protected set => m_treeView = value;
        }

        public MultiSelectTreeViewItemSearcher(MultiSelectTreeView treeView)
        {
            m_wholeWord = true;

            LastSearchPattern = string.Empty;

            m_treeView = treeView;
        }
    
        /// <summary>
        /// Search the next item matching the specified pattern
        /// starting from the selected item or the first item if no item
        /// is selected.
        /// 
        /// Use this function to perform a first find or a next find.
        /// To perform a first find, set findFirst to true.
        /// </summary>
        /// <param name="pattern">Specifies the search pattern.</param>
        /// <param name="findFirst">Specifies whether first find must be performed..</param>
        /// <returns>True - a new item that matches this search pattern was found.; False - otherwise.</returns>
        public virtual bool SearchItem(string pattern, bool findFirst)
        {
            MultiSelectTreeNode node = null;
            if (TreeView != null && TreeView.Nodes.Count > 0 && !string.IsNullOrEmpty(pattern))
            {
                MultiSelectTreeNode firstNode = TreeView.Nodes[0] as MultiSelectTreeNode;
                MultiSelectTreeNode startNode = TreeView.SelectedNode as MultiSelectTreeNode;

                // With nothing selected there is no point to continue from, so this is treated as
                // a first find from the top node.
                if (findFirst || startNode == null)
                {
                    SearchForWholeWord = true;
                    // Selecting the first node here means a failed first find still leaves the
                    // selection at the top.
                    TreeView.SelectedNode = firstNode;
                    startNode = firstNode;

                    node = TreeView.SearchNode(startNode, pattern, false, false, SearchForWholeWord) as MultiSelectTreeNode;
                    if (node == null)
                    {
                        SearchForWholeWord = false;
                        node = TreeView.SearchNode(startNode, pattern, false, false, SearchForWholeWord) as MultiSelectTreeNode;
                    }
                }
                else
                {
                    // A next find keeps the current match mode, so partial mode carries over from
                    // the previous search.
                    node = TreeView.SearchNode(startNode, pattern, true, true, SearchForWholeWord) as MultiSelectTreeNode;

                    // Restart from the first item with a partial match
                    if (node == null && SearchForWholeWord)
                    {
                        SearchForWholeWord = false;
                        startNode = firstNode;
                        node = TreeView.SearchNode(startNode, pattern, true, false, SearchForWholeWord) as MultiSelectTreeNode;
                    }
                }

                if (node != null)
                {
                    // Focus and scrolling come before the selection, and pending messages are
                    // pumped so the scroll is processed before the node is selected.
                    TreeView.Focus();
                    node.EnsureVisible();
                    Application.DoEvents();
                    TreeView.SelectedNode = node;
                }

                // Stored even when nothing matched.
                LastSearchPattern = pattern;
            }

            return node != null;
        }
    }
}
