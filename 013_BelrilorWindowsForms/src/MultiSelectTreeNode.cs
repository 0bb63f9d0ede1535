using Belrilor;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
	/// <summary>
	/// This class implements the elementary part of a multi-select treeview.
	/// </summary>
	public class MultiSelectTreeNode : TreeNode
	{
		#region Fields
		/// <summary>
		/// A non-null loading node is the only marker of deferred mode, and m_Nodes is non-null
		/// exactly while it is set.
		/// </summary>
		private TreeNode m_DeferredVisualizationLoadingNode;
		private ObservableCollection<MultiSelectTreeNode> m_Nodes;
		/// <summary>
		/// Set only while this node sits in a deferred parent's m_Nodes, because base.Parent is
		/// null there; it takes priority over base.Parent.
		/// </summary>
		private MultiSelectTreeNode m_Parent;
		private TreeViewEventHandler m_DeferredVisualizationFinished;
		#endregion

		#region Constructor
		/// <summary>Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class.</summary>
		public MultiSelectTreeNode()
		{}

		/// <summary>Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class.</summary>
		/// <param name="text">The label text displayed in the tree node.</param>
		public MultiSelectTreeNode(string text) : base(text)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class using the
		/// specified serialization info and context.
		/// </summary>
		/// <param name="serializationInfo">Serialization info.</param>
		/// <param name="context">Context.</param>
		protected MultiSelectTreeNode(SerializationInfo serializationInfo, StreamingContext context) : base(serializationInfo, context)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class
		/// using the specified label text and child nodes.
		/// </summary>
		/// <param name="text">The label text displayed in the tree node.</param>
		/// <param name="children">An array of child <see cref="T:System.Windows.Forms.TreeNode"/> objects.</param>
		public MultiSelectTreeNode(string text, TreeNode[] children) : base(text, children)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class using
		/// the specified label text and images to display when the tree node is
		/// in the selected  and unselected states.
		/// </summary>
		/// <param name="text">The label text displayed in the tree node.</param>
		/// <param name="imageIndex">The zero-based index of the image associated with this tree node when it is in the unselected state.</param>
		/// <param name="selectedImageIndex">The zero-based index of the image associated with this tree node when it is in the selected state.</param>
		public MultiSelectTreeNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex)
		{}

		/// <summary>
		/// Initializes a new instance of the <see cref="MultiSelectTreeNode"/> class using
		/// the specified label text, images to display when the tree node is in the selected
		/// and unselected states, and child nodes.
		/// </summary>
		/// <param name="text">The label text displayed in the tree node.</param>
		/// <param name="imageIndex">The zero-based index of the image associated with this tree node when it is in the unselected state.</param>
		/// <param name="selectedImageIndex">The zero-based index of the image associated with this tree node when it is in the selected state.</param>
		/// <param name="children">An array of child <see cref="TreeNode"/> objects.</param>
		public MultiSelectTreeNode(string text, int imageIndex, int selectedImageIndex, TreeNode[] children)
			: base(text, imageIndex, selectedImageIndex, children)
		{}
		#endregion

		/// <summary>
		/// Invoked when the node is (de)selected.
		/// </summary>
		/// <param name="selected">If set to <c>true</c> the node is being selected, else it's being deselected.</param>
		public virtual void OnSelectChanged(bool selected)
		{
			var tv = TreeView;
			if (tv != null)
			{
				// BackColor/ForeColor is stored inside a Node as a member
				// this member is ofcourse only applied to the node which iself is repainted
				// only the root of all nodes has the back-/forecolor member which
				// is iself applied to the control.
				// So when a node's back- or forecolor is set, then a repaint for that
				// node is initiated AND when back- or forecolor of the root is set, then a
				// repaint for the whole control is initiated.
				BackColor = selected ? SystemColors.Highlight : tv.BackColor;
				// Unselected colours follow the control so the node matches its background instead
				// of keeping a stale highlight.
				ForeColor = selected ? SystemColors.HighlightText : tv.ForeColor;
			}
			else
			{
				// Without a control, fall back to standard window colours.
				BackColor = selected ? SystemColors.Highlight : SystemColors.Window;
				ForeColor = selected ? SystemColors.HighlightText : SystemColors.ControlText;
			}
		}

		#region Properties
		/// <summary>Gets the child nodes.</summary>
		/// <value>Always returns a collection.</value>
		/// <seealso cref="TreeNode.Nodes"/>
		public new IList Nodes
		{
			get
			{
				// While deferred, base.Nodes holds only the loading node, so callers get the
				// pending list instead; adding to it sets each child's m_Parent through
				// OnEmbeddedNodesChanged.
				if (IsVisualizationDeferred)
				{
					return m_Nodes;
				}
				else
				{
					return (IList)base.Nodes;
				}
			}
		}

		/// <summary>Gets the <see cref="MultiSelectTreeNode.TreeView"/> that the node is assigned to.</summary>
		/// <value>The <see cref="MultiSelectTreeNode.TreeView"/> that the node is assigned to.</value>
		/// <seealso cref="MultiSelectTreeNode.TreeView"/>
		public new TreeView TreeView
		{
			get
			{
				// NOTE: This must not be optimized using the Parent property of a TreeNode
				// because TreeNode also returns a tree node when a node of a DEFFERED VISUALIZED node
				// is added heirachy in which returns the parent node which is being visualized deferred,
				// but is not itself add int the treeview's heriachy.
				TreeView result = base.TreeView;
				// Children waiting in a deferred list have no base TreeView, so walk up through
				// m_Parent links until an ancestor that is really in the control answers.
				var pCurrParent = Parent;
				while (result == null && pCurrParent != null)
				{
					result = pCurrParent.TreeView;
					pCurrParent = pCurrParent.Parent;
				}
				return result;
			}
		}

		/// <summary>Gets the path from the root node to this node as a string.</summary>
		/// <value>The path.</value>
		/// <remarks>
		/// <para>The returned value is only a dispensable information. The actual path is however still defined
		/// by the parent/child relation of the nodes themselfs and does not depend on it.
		/// </para>
		/// <para>The separator is retrieved from the <see cref="MultiSelectTreeNode.TreeView"/>'s PathSeparator property
		/// or is fixed to \ if the property is null or emptys.
		/// </para>
		/// </remarks>
		public string FullPath
		{
			get
			{
				var path = new StringBuilder(Text);
				var pParent = Parent;
				var tv = TreeView;
				// Example: nodes "A" > "B" > "C" with no separator give "A\B\C".
				var separator = (tv == null || string.IsNullOrEmpty(tv.PathSeparator)) ? "\\" : tv.PathSeparator;
				while (pParent != null)
				{
					path.Insert(0, string.Format("{0}{1}", pParent.Text, separator));
					pParent = pParent.Parent;
				}
				return path.ToString();
			}
		}

		/// <summary>Gets the parent tree node of the current tree node.</summary>
		/// <value>The parent node.</value>
		public new MultiSelectTreeNode Parent
		{
			get
			{
				var pNode = m_Parent;
				// A pending parent recorded in m_Parent wins while its pending list still holds
				// this node; otherwise the real parent is returned, or null if it is a plain TreeNode.
				return (pNode != null && pNode.m_Nodes != null && pNode.m_Nodes.Contains(this))
					? pNode
					: base.Parent as MultiSelectTreeNode;
			}
		}

		/// <summary>
		/// Gets the tree node's first child tree node.
		/// </summary>
		/// <value>The first child.</value>
		public new MultiSelectTreeNode FirstNode
		{
			get
			{
				// While deferred the base first child would be the loading node, so the pending
				// list is used; an empty list gives null.
				if (IsVisualizationDeferred == false)
					return base.FirstNode as MultiSelectTreeNode;
				else
					return m_Nodes.FirstOrDefault();
			}
		}

		/// <summary>Gets the next sibling node.</summary>
		/// <value>The next node.</value>
		public new MultiSelectTreeNode NextNode
		{
			get
			{
				MultiSelectTreeNode nextNode;
				var pParent = Parent;
				if (pParent != null)
				{
					// A deferred parent's real child list holds only the loading node, so siblings
					// are looked up in its pending list.
					if (pParent.IsVisualizationDeferred == false)
					{
						nextNode = base.NextNode as MultiSelectTreeNode;
					}
					else
					{
						var index = pParent.m_Nodes.IndexOf(this) + 1;
						nextNode = (index < pParent.m_Nodes.Count)
							? pParent.m_Nodes[index]
							: null;
					}
				}
				else
				{
					// Root nodes have no MultiSelectTreeNode parent, so the control's own sibling
					// order applies.
					nextNode = base.NextNode as MultiSelectTreeNode;
				}
				return nextNode;
			}
		}

		/// <summary>Gets a value indicating whether the visualization of this node is deferred.</summary>
		/// <value><c>true</c> if the visualization is delayed; otherwise, <c>false</c>.</value>
		public bool IsVisualizationDeferred { get { return m_DeferredVisualizationLoadingNode != null; } }

		/// <summary>Occurs when the deferred visualization of this node has finished.</summary>
		public event TreeViewEventHandler DeferredVisualizationFinished
		{
			add
			{
				TreeViewEventHandler eventOld;
				do
				{
					eventOld = m_DeferredVisualizationFinished;
				} while (Interlocked.CompareExchange(ref m_DeferredVisualizationFinished, (TreeViewEventHandler)Delegate.Combine(eventOld, value), eventOld) != eventOld);
			}
			remove
			{
				TreeViewEventHandler eventNew;
				TreeViewEventHandler eventOld;
				do
				{
					eventOld = m_DeferredVisualizationFinished;
					// Same retry pattern as add; removing a handler that is not attached leaves
					// the list unchanged.
					eventNew = (TreeViewEventHandler)Delegate.Remove(eventOld, value);
				} while (Interlocked.CompareExchange(ref m_DeferredVisualizationFinished, eventNew, eventOld) != eventOld);
			}
		}
		#endregion

		#region Methods

		/// <summary>
		/// Initiates a deferred visualization of this node.
		/// </summary>
		public void BeginDeferredVisualization()
		{
			// Since this is a hgeavy operation, do not provide angruments with default values.
			BeginDeferredVisualization(String.Empty, -1);
		}

		/// <summary>
		/// Initiates a deferred visualization of this node.
		/// </summary>
		/// <param name="loadingNodeText">The text of the so called loading-node which is displayed during the
		/// deferred visualization loads the data.</param>
		/// <param name="loadingNodeImageIndex">The image index of the loading-node.</param>
		public void BeginDeferredVisualization(string loadingNodeText, int loadingNodeImageIndex)
		{
			// Checked before deferred mode starts, so this counts the real children; a second call
			// also throws because the loading node is then a child.
			if (base.Nodes.Count > 0)
				throw new InvalidOperationException("It's not valid to initiate a deferred TreeNode visualization when there were already childs added.");
			if (IsExpanded)
				throw new InvalidOperationException("It's not valid to initiate a deferred visualization on an already expanded TreeNode.");

			// The same index is used for both states so the loading node's image does not change
			// when it is selected.
			m_DeferredVisualizationLoadingNode = new TreeNode(loadingNodeText, loadingNodeImageIndex, loadingNodeImageIndex);
			m_Nodes = new ObservableCollection<MultiSelectTreeNode>();
			m_Nodes.CollectionChanged += OnEmbeddedNodesChanged;

			// Without a real child the control shows no expand button, so the user could never
			// trigger the loading.
			base.Nodes.Add(m_DeferredVisualizationLoadingNode);	// Add loading-node into hierarchy to show something to the user
																// the node is removed when the deferred visualization has finished.
		}

		internal void EndDeferredVisualization()
		{
			if (IsVisualizationDeferred)
			{
				// Remove loading-node ...
				m_DeferredVisualizationLoadingNode.Remove();
				// Nulled before the children are moved so Nodes, FirstNode and NextNode already
				// report the non-deferred state while they are added.
				m_DeferredVisualizationLoadingNode = null;

				// ... and add all further added nodes into hierarchy
				foreach (var node in m_Nodes)
				{
					// Cleared here by hand because m_Nodes.Clear below raises Reset, which
					// OnEmbeddedNodesChanged ignores; it must be null before the add so Parent
					// falls back to base.Parent.
					node.m_Parent = null;
					base.Nodes.Add(node);
					node.OnDeferredVisualizationFinished();
				}
				// Raises Reset, which changes no parent links; the children have already been
				// detached above.
				m_Nodes.Clear();
				m_Nodes = null;
			}
		}

		private void OnEmbeddedNodesChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			switch (e.Action)
			{
				case NotifyCollectionChangedAction.Add:
					foreach (var node in e.NewItems.OfType<MultiSelectTreeNode>())
						node.m_Parent = this;
					break;
				case NotifyCollectionChangedAction.Remove:
					foreach (var node in e.OldItems.OfType<MultiSelectTreeNode>())
						node.m_Parent = null;
					break;
				case NotifyCollectionChangedAction.Replace:
					foreach (var node in e.OldItems.OfType<MultiSelectTreeNode>())
						node.m_Parent = null;
					foreach (var node in e.NewItems.OfType<MultiSelectTreeNode>())
						node.m_Parent = this;
					break;
				case NotifyCollectionChangedAction.Move:
				// Move keeps the same children; after Reset the removed children are no longer
				// in m_Nodes, which the Parent property checks.
				case NotifyCollectionChangedAction.Reset:
					break;
				default:
					throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>Raises the <see cref="DeferredVisualizationFinished"/> event.</summary>
		protected virtual void OnDeferredVisualizationFinished()
		{
			// Called on each moved child by EndDeferredVisualization, so handlers on the child
			// fire, not on the node that was deferred.
			if (m_DeferredVisualizationFinished != null)
				m_DeferredVisualizationFinished(this, new TreeViewEventArgs(this));
		}

		/// <summary>Ensures that the current tree node is visible and ends the deferred visualization of all its parents.</summary>
		public new void EnsureVisible()
		{
			// The normal EnsureVisible doesn't work for deferred visualized nodes
			// because the are only parent-nodes in another hierarchy and not really
			// in the TreeViews hierarchy.
			// So first ensure that the rot node is visualized and then ensure the visability
			// of all parent nodes on the way.
			var lstParentsFromRootToCurrent = new List<MultiSelectTreeNode>();
			MultiSelectTreeNode pNode = this;
			// Inserting at the front yields the list root first, so each ancestor is attached to
			// the real tree before its own deferred children are released.
			while ((pNode = pNode.Parent) != null)
				lstParentsFromRootToCurrent.Insert(0, pNode);

			foreach (var pParent in lstParentsFromRootToCurrent)
				pParent.EndDeferredVisualization();
			// Runs only after every ancestor ended its deferral, so this node is now part of the
			// control's hierarchy.
			base.EnsureVisible();
		}
		#endregion
	}
}
