namespace Belrilor.Windows.Forms.DataBinding {
    using System;
    using System.Collections.Generic;
    
    /// <summary>
    /// Basic error node.
    /// </summary>
    public class ErrorNode
            : IErrorNode {

        #region " Fields "

        /// <summary>
        /// Kept alongside the source so a reported error can be traced to a viewmodel property or
        /// method by name.
        /// </summary>
        private readonly String name;
            
        private readonly IViewModelBackend source;

        private readonly IList<String> errors;

        private readonly IList<IErrorNode> childs;

        #endregion


        #region " IErrorNode Members "

        /// <inheritdoc/>
        public String Name {
            get { return this.name; }
        }

        /// <inheritdoc/>
        public IViewModelBackend Source {
            get { return this.source; }
        }

        /// <inheritdoc/>
        public IList<String> Errors {
            get { return this.errors; }
        }

        /// <inheritdoc/>
        public IList<IErrorNode> Childs {
            get { return this.childs; }
        }

        #endregion


        /// <summary>Constructor.</summary>
        /// <param name="name">Name of the node, typically name of viewmodel property or method.</param>
        /// <param name="source">Bindings backend object.</param>
        /// <param name="errors">(optional) A list of errors relevant for the backend object.</param>
        public ErrorNode(String name, 
                         IViewModelBackend source,
                         IList<string> errors) {
            this.name = name;
            this.source = source;
            // The errors are copied, so later changes to the caller's list do not reach this node.
            // A null argument gives an empty list, so Errors is never null.
            this.errors = (errors != null) ? new List<string>(errors) : new List<string>();
            // Every node starts without children. The tree is built by adding to the exposed
            // Childs list.
            this.childs = new List<IErrorNode>();
        }

        
    }
}
