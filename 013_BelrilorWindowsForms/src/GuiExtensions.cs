/*
 * Every extension method here forwards its arguments unchanged to whatever object the
 * Implementation property holds, so the real work lives in that object. The static constructor
 * fills the property with DefaultGuiExtensions before any member runs.
 */
using System;
using System.Resources;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms
{
    /// <summary>
    /// Provides a set of extensions for 'Gui' controls, etc
    /// </summary>
    public static class GuiExtensions
    {
        #region Instance
        /// <summary>
        /// The internal setter lets code in the same assembly replace the implementation. Each
        /// method reads the property at call time, so a replacement applies to all later calls.
        /// </summary>
        internal static IGuiExtensions Implementation { get; set; }

        static GuiExtensions()
        {
            Implementation = new DefaultGuiExtensions();
        }

        #endregion

        /// <summary>
        /// The items and valueMap out values come entirely from the implementation; this method
        /// adds no logic of its own.
        /// </summary>
        public static void CreateFromResource(this ComboBox container, ResourceManager resource, string listName, out ushort[] valueMap)
        {
            Implementation.CreateFromResource(container, resource, listName, out valueMap);
        }

        public static void ListFromResource(this ResourceManager resource, string resourceListName, out string[] items, out ushort[] valueMap)
        {
            Implementation.ListFromResource(resource, resourceListName, out items, out valueMap);
        }

        public static string MakePersistenceKey(this Control control)
        {
            return Implementation.MakePersistenceKey(control);


        }


        public static void SetRequiredDropDownWidth(this ComboBox container, int padding)
        {
            Implementation.SetRequiredDropDownWidth(container, padding);
        }


        public static void SynchronizeNonBlocking(this Control control, Action action)
        {
            Implementation.SynchronizeNonBlocking(control, action);
        }

        public static void SynchronizeBlocking(this Control control, Action action)
        {
            Implementation.SynchronizeBlocking(control, action);
        }
    }
}
