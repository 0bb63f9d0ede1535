using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// A tree view of <see cref="MultiSelectTreeNode"/> instances in which several nodes are
	/// selected at once (Ctrl+click adds or removes a node), whose deferred nodes get their
	/// children when expanded, and in which nodes are searched by text.
	/// </summary>
	public class MultiSelectTreeView : TreeView
	{
		#region Fields
		private readonly List<MultiSelectTreeNode> m_SelectedNodes = new List<MultiSelectTreeNode>();
		#endregion

		#region Properties
		/// <summary>Gets the selected nodes, in the order they were selected.</summary>
		public IList<MultiSelectTreeNode> SelectedNodes
		{
			get { return m_SelectedNodes.AsReadOnly(); }
		}
		#endregion

		#region Methods
		/// <summary>
		/// Searches the first node, in the order shown, whose text matches the pattern (case-insensitive).
		/// </summary>
		/// <param name="startNode">The node the search starts at.</param>
		/// <param name="pattern">The text to search for.</param>
		/// <param name="skipStartNode">If <c>true</c> the start node itself is not matched, only the nodes after it.</param>
		/// <param name="searchParentLevels">If <c>true</c> the search goes on after the last sibling of the start node
		/// with the siblings of its parents; otherwise it ends there.</param>
		/// <param name="wholeWord">If <c>true</c> the pattern must match a whole word of the node text.</param>
		/// <returns>The node found or <c>null</c>.</returns>
		public TreeNode SearchNode(MultiSelectTreeNode startNode, string pattern, bool skipStartNode, bool searchParentLevels, bool wholeWord)
		{
			var expression = Regex.Escape(pattern);
			var regex = new Regex(wholeWord ? @"\b" + expression + @"\b" : expression, RegexOptions.IgnoreCase);
			var levelParent = startNode == null ? null : startNode.Parent;
			for (var node = startNode; node != null; node = FollowingNode(node, levelParent, searchParentLevels))
			{
				if ((node != startNode || !skipStartNode) && regex.IsMatch(node.Text))
					return node;
			}
			return null;
		}

		private static MultiSelectTreeNode FollowingNode(MultiSelectTreeNode node, MultiSelectTreeNode levelParent, bool searchParentLevels)
		{
			if (node.FirstNode != null)
				return node.FirstNode;
			for (; node != null; node = node.Parent)
			{
				if (node.NextNode != null)
					return node.NextNode;
				if (!searchParentLevels && node.Parent == levelParent)
					break;
			}
			return null;
		}

		/// <summary>Ends the deferred visualization of a node when it is expanded.</summary>
		/// <param name="e">The event data.</param>
		protected override void OnBeforeExpand(TreeViewCancelEventArgs e)
		{
			var node = e.Node as MultiSelectTreeNode;
			if (node != null)
				node.EndDeferredVisualization();
			base.OnBeforeExpand(e);
		}

		/// <summary>
		/// Selects the node, adding it to (or with Ctrl, toggling it in) the selected nodes.
		/// </summary>
		/// <param name="e">The event data.</param>
		protected override void OnAfterSelect(TreeViewEventArgs e)
		{
			var node = e.Node as MultiSelectTreeNode;
			if ((ModifierKeys & Keys.Control) == 0)
			{
				foreach (var selected in m_SelectedNodes)
					selected.OnSelectChanged(false);
				m_SelectedNodes.Clear();
			}
			if (node != null)
			{
				bool selecting = !m_SelectedNodes.Remove(node);
				if (selecting)
					m_SelectedNodes.Add(node);
				node.OnSelectChanged(selecting);
			}
			base.OnAfterSelect(e);
		}
		#endregion
	}
}
