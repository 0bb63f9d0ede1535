using System;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Globalization;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Text;

using System.Windows.Forms;

namespace Belrilor.Windows.Forms {
    #pragma warning disable 419
    /// <summary>
    /// Implementation of the <see cref="IGuiExtensions" /> interface.
    /// </summary>
    [SuppressMessage("Microsoft.Portability", "CA1903:UseOnlyApiFromTargetedFramework", MessageId = "System.Enum.Parse(System.Type,System.String)")]
    internal class DefaultGuiExtensions : IGuiExtensions {
        #region IGuiExtensions Members
        /// <summary>
        /// Creates the drop-down list contents from a resource.
        /// </summary>
        /// <remarks>The default implementation will call the <see cref="ListFromResource"/> method to retrieve
        /// and translate the resource text and then copies the retrieved text into the user interface control.</remarks>
        /// <param name="container">The UI control that holds the resulting list contents.</param>
        /// <param name="resource">The resource manager from which to retrieve the &quot;;&quot;-separated resource text.</param>
        /// <param name="resourceListName">The name of the resource that holds the list contents.</param>
        /// <param name="valueMap">The array that receives the internal values for the drop-down list items.</param>
        /// <seealso cref="ListFromResource"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateFromResource ( ComboBox container, ResourceManager resource, string resourceListName, out UInt16 [] valueMap ) {
            if (container == null) {
                throw new ArgumentNullException ("container");
            }
            if (resource == null) {
                throw new ArgumentNullException ("resource");
            }
            // Existing entries are removed first, so the box holds only the resource items and
            // their positions line up with valueMap, where item i has value valueMap[i].
            container.Items.Clear ();
            string [] items;
            // ListFromResource throws on a part that does not parse, and the box is then left
            // empty.
            ListFromResource (resource, resourceListName, out items, out valueMap);
            foreach (string item in items) {
                container.Items.Add (item);
            }
        }
        /// <summary>
        /// Retrieves list contents from resources.
        /// </summary>
        /// <remarks>The default implementation will read the contents of the resource with the given name and
        /// break it into array elements by splitting the resource content at all occurrences of the &quot;;&quot;
        /// character. Then the <see cref="CodeTranslator"/> component is employed to convert the resource items
        /// to localized text.</remarks>
        /// <param name="resource">The resource manager from which to retrieve the resource items.</param>
        /// <param name="resourceListName">The name of the resource that holds the list contents.</param>
        /// <param name="items">The array that receives the list items.</param>
        /// <param name="valueMap">The array that receives the internal values for the list items.</param>
        /// <seealso cref="CreateFromResource"/>
        /// <seealso cref="CodeTranslator"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ListFromResource ( ResourceManager resource, string resourceListName, out string [] items, out UInt16 [] valueMap ) {
            if (resource == null) {
                throw new ArgumentNullException ("resource");
            }
            // Empty arrays are set first because every out parameter must be assigned before the
            // early returns below.
            valueMap = new UInt16 [] { };
            items = new string [] { };
            CodeTranslator translator = new CodeTranslator (resource, resourceListName);
            // Only valueMap is reset to null, so a missing resource returns empty items with a
            // null valueMap, and callers must handle both.
            valueMap = null;
            string list = null;
            try {
                list = (string) resource.GetString (resourceListName);
            } catch (MissingManifestResourceException) {
                return;
            } catch (InvalidOperationException) {
                return;
            }
            if (list != null) {
                // Each part serves both as the translation key and as the hex value, so "0A;1F"
                // gives items translated from "0A" and "1F" and values 10 and 31.
                string [] parts = list.Split (new char [] { ';' });
                valueMap = new UInt16 [parts.Length];
                items = new string [parts.Length];
                for (int i = 0; i < parts.Length; ++i) {
                    items [i] = (string) translator.Translate (parts [i]);
                    // Parsing uses the invariant culture and hex digits without a "0x" prefix. An
                    // empty part, such as one left by a trailing ";", or a value above FFFF makes
                    // Parse throw.
                    valueMap [i] = UInt16.Parse (parts [i], NumberStyles.HexNumber, CultureInfo.InvariantCulture.NumberFormat);
                }
            }
        }
        /// <summary>
        /// Makes a unique persistence key for a given control.
        /// </summary>
        /// <remarks>The default implementation will traverse the control's parent controls and the control itself
        /// and combine the parent controls with the control itself using a &quot;.&quot;.</remarks>
        /// <param name="control">The yet unnamed control to make a name for.</param>
        /// <returns>The control name.</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String MakePersistenceKey ( Control control ) {
            // The key is built from the control outward, so a control "ok" on a panel "p" in a
            // form "main" gives "main.p.ok". Unnamed controls leave empty segments, and siblings
            // with the same name get the same key.
            StringBuilder buf = new StringBuilder ();
            buf.Append (control.Name);
            // control is not checked for null, so a null argument fails at control.Name.
            while (control.Parent != null) {
                control = control.Parent;
                buf.Insert (0, control.Name + ".");
            }
            return buf.ToString ();
        }
        /// <summary>
        /// Sets the drop down width to within a combo box to fit the largest element.
        /// </summary>
        /// <remarks>Determines the width of each item in the combo box and the chooses the maximum, adding
        /// the supplied additional padding.</remarks>
        /// <param name="container">The UI controlget adapted.</param>
        /// <param name="padding">The additional width to add to the widest element.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetRequiredDropDownWidth ( ComboBox container, Int32 padding ) {
            if (container == null) {
                throw new ArgumentNullException ("container");
            }
            if (padding < 0) {
                throw new ArgumentOutOfRangeException ("padding");
            }
            int width = 0;
            // Reading Handle creates the window handle if it does not exist yet, so measuring is
            // possible before the box is shown.
            using (Graphics graphics = Graphics.FromHwnd (container.Handle)) {
                foreach (object item in container.Items) {
                    // The width is rounded up so the widest text is not clipped by a fractional
                    // pixel. An empty list gives a width of only the padding.
                    int itemWidth = (int) Math.Ceiling(graphics.MeasureString (item.ToString (), container.Font).Width);
                    width = Math.Max (width, itemWidth);
                }
            }
            container.DropDownWidth = width + padding;
        }
        /// <summary>
        /// Performs a non-blocking method invocation on a UI control.
        /// </summary>
        /// <remarks>The default implementation will call the <see cref="Control.BeginInvoke(Delegate)"/> method
        /// with the given delegate if the <see cref="Control.InvokeRequired" /> property indicates that this is
        /// needed; otherwise, the action is performed directly inside this call.</remarks>
        /// <param name="control">The UI control that presents the required context for method invocation.</param>
        /// <param name="action">The delegate that describes the action to take on the UI control.</param>
        /// <seealso cref="Control.BeginInvoke(Delegate)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SynchronizeNonBlocking ( Control control, Action action ) {
            if (control == null) {
                throw new ArgumentNullException ("control");
            }
            if (action == null) {
                throw new ArgumentNullException ("action");
            }
            // On the UI thread the action runs at once and completes before this method returns.
            if (!control.InvokeRequired) {
                action ();
            } else {
                // The Action is wrapped in an EventHandler so its signature matches the
                // two-element argument array passed to BeginInvoke.
                EventHandler handler = delegate {
                    action (); 
                };
                // BeginInvoke queues the call and returns at once, so exceptions from the action
                // are raised on the UI thread, not here.
                control.BeginInvoke (handler, new object [2]);
            }
        }
        /// <summary>
        /// Performs a blocking method invocation on a UI control.
        /// </summary>
        /// <remarks>The default implementation will call the <see cref="Control.Invoke(Delegate)"/> method
        /// with the given delegate if the <see cref="Control.InvokeRequired" /> property indicates that this is
        /// needed; otherwise, the action is performed directly inside this call.</remarks>
        /// <param name="control">The UI control that presents the required context for method invocation.</param>
        /// <param name="action">The delegate that describes the action to take on the UI control.</param>
        /// <seealso cref="Control.Invoke(Delegate)"/>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SynchronizeBlocking ( Control control, Action action ) {
            if (control == null) {
                throw new ArgumentNullException ("control");
            }
            if (action == null) {
                throw new ArgumentNullException ("action");
            }
            if (!control.InvokeRequired) {
                action ();
            } else {
                EventHandler handler = delegate {
                    action (); 
                };
                // Invoke waits for the UI thread, so this call deadlocks if the UI thread is
                // itself blocked waiting on the calling thread.
                control.Invoke (handler, new object [2]);
            }
        }
        #endregion
    }
    #pragma warning restore 419
}
