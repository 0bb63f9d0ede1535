using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// This class implements the searcher interface of the
	/// MultiSelectTreeView
	/// </summary>
	public class MultiSelectTreeNodeSearcher
	{
		/// <summary>
		/// Indicates whether the search still looks for exact matches first.
		/// </summary>
		private bool _KeptSearchResult = false;

		//--------------------------------------------------------------------------
		/// <summary>
		/// Stores the value of the LastSearchPattern-property.
		/// </summary>
		private string _LastSearchPattern;

		/// <summary>
		/// Gets the pattern that was used for the last search.
		/// </summary>
		public string LastSearchPattern
		{
			get { return this._LastSearchPattern; }
			protected set { this._LastSearchPattern = value; }
		}

		/// <summary>
		/// Stores the value of the TreeView-property.
		/// </summary>
		private MultiSelectTreeView _TreeView;

		/// <summary>
		/// Gets the treeview.
		/// </summary>
		public MultiSelectTreeView TreeView
		{
			get { return this._TreeView; }
			protected set { this._TreeView = value; }
		}

		/// <summary>
		/// Search in the tree.
		/// </summary>
		/// <param name="pattern">Pattern to search for</param>
		/// <param name="findFirst">True if the search should start from the
		/// first node.</param>
		public virtual bool Search(string pattern, bool findFirst)
		{
			// do a case-insensitive search
			string lowerCasePattern = pattern.ToLower();

			Predicate<MultiSelectTreeNode> exactCondition = delegate(MultiSelectTreeNode tvn)
			{
				return tvn.Text.ToLower() == lowerCasePattern;
			};

			// nodes that contain the pattern but don't match it exactly
			Predicate<MultiSelectTreeNode> condition = delegate(MultiSelectTreeNode tvn)
			{
				if (exactCondition(tvn))
					return false;
				return tvn.Text.ToLower().Contains(lowerCasePattern);
			};

			MultiSelectTreeNode node = null;

			if ((this._TreeView == null) || (this._TreeView.Nodes.Count <= 0))
				return false;

			if (string.IsNullOrEmpty(pattern))
				return false;

			if (findFirst)
				this._KeptSearchResult = true;

			bool searchActiveNode = !findFirst;

			bool searchParentLevels = !findFirst;

			// With no start node the enumerator is placed on the first root node; otherwise on the
			// selected node within its own sibling list, so the walk continues from there.
			IEnumerator<MultiSelectTreeNode> nodeEnum = this.GetMultiSelectTreeNodeEnumerator(findFirst ? null : this._TreeView.SelectedNode as MultiSelectTreeNode);

			// The mode persists between calls: once exact matches run out, later continued
			// searches use the partial condition until a search with findFirst set turns exact
			// mode on again.
			node = this.Search(nodeEnum, searchActiveNode, searchParentLevels, this._KeptSearchResult ? exactCondition : condition);

			if (node == null && this._KeptSearchResult)
			{
				// no exact match left => search for partial matches from the first node
				this._KeptSearchResult = false;
				nodeEnum = this.GetMultiSelectTreeNodeEnumerator(null);
				// The restart from the first node does not climb to parent levels, since the walk
				// from the first root already covers every root and its descendants.
				node = this.Search(nodeEnum, false, false, condition);
			} // if

			if (node != null)
			{
				this._TreeView.Focus();
				node.EnsureVisible();
				// Pending messages are processed after scrolling and before the selection is set.
				Application.DoEvents();
				this._TreeView.SelectedNode = node;
			} // if

			this.LastSearchPattern = pattern;
			return node != null;
        }// function

        private IEnumerator<MultiSelectTreeNode> GetMultiSelectTreeNodeEnumerator(MultiSelectTreeNode node)
        {
            if (node == null)
            {
                IEnumerator<MultiSelectTreeNode> ienum = this.SearchOnCurrentLevel(null);
                // Current is already valid here because SearchOnCurrentLevel always advances once;
                // for an empty root list it would be null and node.Parent below would throw, which
                // the Nodes.Count check in Search prevents.
                node = ienum.Current;

            } // if

            IEnumerator<MultiSelectTreeNode> siblingEnum = this.SearchOnCurrentLevel(node.Parent);
            this.MoveEnumeratorToSpecifiedTreeNodeSilent<MultiSelectTreeNode>(siblingEnum, node);
            return siblingEnum;
        }
        private MultiSelectTreeNode Search(IEnumerator<MultiSelectTreeNode> nodeEnum, bool searchActiveMultiSelectTreeNode, bool searchParentLevels, Predicate<MultiSelectTreeNode> condition)
        {
            MultiSelectTreeNode result = null;
            MultiSelectTreeNode activeMultiSelectTreeNode = nodeEnum.Current;
            if (nodeEnum.Current != null)
            {

                while (nodeEnum.Current != null)
                {

                    // The start node itself is skipped only when searchActiveMultiSelectTreeNode
                    // is true, so a continued search does not match the node that is already
                    // selected; its children are still searched.
                    if (!(nodeEnum.Current == activeMultiSelectTreeNode && searchActiveMultiSelectTreeNode))
                    {
                        // Found a node that meets the search condition?
                        if (condition(nodeEnum.Current))
                        {
                            result = nodeEnum.Current;
                            break;
                        }
                    }

                    // Search in children of the current node
                    result = this.SearchInLevelDownRecursively(nodeEnum.Current, condition);
                    if (result != null)
                        break;

                    nodeEnum.MoveNext();
                } // while
                // Climbing starts from the node the walk began at, not from the last node visited,
                // because only the start node's ancestors have siblings still unvisited.
                if (result == null && searchParentLevels)
                {
                    // No more matching nodes were found at the same level
                    // as the root => go one level up and search in siblings
                    result = this.SearchTreeNodeOneLevelUp(activeMultiSelectTreeNode, condition);
                } // if
            } // if
            return result;
        } // Search

        private MultiSelectTreeNode SearchInLevelDownRecursively(MultiSelectTreeNode current, Predicate<MultiSelectTreeNode> condition)
        {
            IEnumerator<MultiSelectTreeNode> levelEnum = this.SearchOnCurrentLevel(current);
            return this.Search(levelEnum, false, false, condition);
        }//function

        private MultiSelectTreeNode SearchTreeNodeOneLevelUp(MultiSelectTreeNode current, Predicate<MultiSelectTreeNode> condition)
        {
            MultiSelectTreeNode result = null;
            MultiSelectTreeNode parent = current == null ? null : current.Parent;
            if (parent != null)
            {
                IEnumerator<MultiSelectTreeNode> parentEnum;
                // Move up as long as the parent has no following sibling
                do
                {
                    // The enumerator is positioned on the parent and moved once, so the search
                    // starts at the parent's next sibling; the parent and its subtree were already
                    // covered.
                    parentEnum = this.GetMultiSelectTreeNodeEnumerator(parent);
                    parentEnum.MoveNext();

                    // A null Current means the parent was last among its siblings, so the loop
                    // climbs another level; at a root with no following sibling the search ends
                    // with no result.
                    if (parentEnum.Current == null)
                        parent = parent.Parent;

                } while (parentEnum.Current == null && parent != null);
                // search in the siblings that are placed after 'parent'
                result = this.Search(parentEnum, false, true, condition);
            }// if
            return result;
        }

       private IEnumerator<MultiSelectTreeNode> SearchOnCurrentLevel(MultiSelectTreeNode node)
        {
           // Only MultiSelectTreeNode instances take part; other node types in the same collection
           // are skipped.
           IEnumerable<MultiSelectTreeNode> values = node == null ? this._TreeView.Nodes.OfType<MultiSelectTreeNode>() : node.Nodes.OfType<MultiSelectTreeNode>();

            // Sorting mirrors the tree's own order, using its node sorter when set and the node
            // text otherwise, so the search visits nodes in the order they are shown.
            if (this._TreeView.Sorted)
            {
                if (this._TreeView.TreeViewNodeSorter != null)
                {
                    values = values.OrderBy(tvn => tvn, new MultiSelectTreeNodeComparer(this._TreeView.TreeViewNodeSorter));
                } // if
                else
                {
                    values = values.OrderBy(tvn => tvn.Text);
                } // else
            } // if

            IEnumerator<MultiSelectTreeNode> levelEnum = values.GetEnumerator();
            // The enumerator is returned already positioned on the first element, so callers may
            // read Current at once; an empty level yields a null Current.
            levelEnum.MoveNext();

            return new SilentNodeEnumerator<MultiSelectTreeNode>(levelEnum);
        }//function
        private void MoveEnumeratorToSpecifiedTreeNodeSilent<T>(IEnumerator<T> enumerator, T node)
            where T : class
        {
            // Stops either on the given node or at the end, where Current becomes null, so a node
            // missing from the list leaves the enumerator exhausted instead of throwing.
            while (enumerator.Current != null && node != enumerator.Current)
                enumerator.MoveNext();
        }//function



        /// <summary>
        /// An enumerator that stops as soon as it has reached the end. 
        /// </summary>
        /// <typeparam name="G"></typeparam>
        private class SilentNodeEnumerator<G> : IEnumerator<G>
            where G : class
        {
            /// <summary>
            /// Stores the value of the InnerEnumerator-property.
            /// </summary>
            private readonly IEnumerator<G> _InnerEnumerator;

            /// <summary>
            /// Gets a value for providing indication if enumeration is still
            /// possible.
            /// </summary>
            private bool _CanYield;

            /// <summary>
            /// The constructor expects the existing inner enumerator.
            /// </summary>
            /// <param name="innerEnumerator"></param>
            public SilentNodeEnumerator(IEnumerator<G> innerEnumerator)
            {
                this._InnerEnumerator = innerEnumerator;
                this._CanYield = true;
            }//constructor

            /// <inheritdoc />
            public void Dispose()
            {
                this._InnerEnumerator.Dispose();
            }
            /// <inheritdoc />
            public bool MoveNext()
            {
                if (this._CanYield)
                    this._CanYield = this._InnerEnumerator.MoveNext();
                return this._CanYield;
            }
            /// <inheritdoc />
            public void Reset()
            {
                this._InnerEnumerator.Reset();
            }
            /// <inheritdoc />
            public G Current
            {
                get { return this._CanYield ? this._InnerEnumerator.Current : default(G); }
            }
            /// <inheritdoc />
            object IEnumerator.Current
            {
                get { return this.Current; }
            }
        }

        private class MultiSelectTreeNodeComparer : IComparer<MultiSelectTreeNode>
        {
            private readonly IComparer iComparer;

            public MultiSelectTreeNodeComparer(IComparer comparer)
            {
                iComparer = comparer;
            }

            /// <summary>
            /// Adapts the tree's non-generic node sorter so OrderBy can use it.
            /// </summary>
            public int Compare(MultiSelectTreeNode x, MultiSelectTreeNode y)
            {
                return iComparer.Compare(x, y);
            }
        }
	} // class MultiSelectTreeNodeSearcher
} // namespace Belrilor.Windows.Forms
