using System.Collections.Generic;

namespace Belrilor.Windows.Forms.DataBinding
{
    /// <summary>
    /// Represents a hierarchical organized list of errors.
    /// </summary>
    /// <remarks>The prime purpose of this interface is centeralizing
    /// error messages in multi-layered applications. This enables the
    /// programmer to report the error messages in a tree view or to generate
    /// a logging file. Additionally, there are more details stored in the
    /// error node than in other generic error information systems. For
    /// instance, there is a reference to the original <see cref="IViewModelBackend"/>
    /// or some informations regarding behavior of instances.</remarks>
    public interface IErrorNode
    {
        /// <summary>
        /// Gets the name of the instance that reported the error messages.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Gets the <see cref="IViewModelBackend"/> behind this node or
        /// <b>null</b>, if this node does not belong to a view model instance.
        /// </summary>
        IViewModelBackend Source { get; }

        /// <summary>
        /// Gets the errors that are directly reported by the <see cref="Source"/>
        /// or by the <see cref="Name"/> instance.
        /// </summary>
        IList<string> Errors { get; }

        /// <summary>
        /// Gets the child nodes of this instance.
        /// </summary>
        IList<IErrorNode> Childs { get; }
    }
}
