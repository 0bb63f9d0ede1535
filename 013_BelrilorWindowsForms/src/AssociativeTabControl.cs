/*
 * Tab control that makes one tab page per item of a list and indexes each page both by the item
 * and by the item's ToString text, so callers can find a page either way. The constructor fills it
 * through the overridable CreateTabPage hook, and AddTabPage keeps both lookups in step with
 * TabPages.
 */
namespace Belrilor.Windows.Forms
{
   using System.Collections;
   using System.Collections.Generic;
   using System.Windows.Forms;

   public class AssociativeTabControl<T> : TabControl
   {
      readonly Hashtable _byObject = new Hashtable();
      readonly Dictionary<string, TabPage> _byName = new Dictionary<string, TabPage>();

      public TabPage this[T obj]
      {
         get
         {
            // A Hashtable returns null for a missing key, so an unknown item yields null rather
            // than an exception.
            return _byObject[obj] as TabPage;
         }
      }

      public TabPage this[string name]
      {
         get
         {
            TabPage result;
            // TryGetValue leaves result null when the name is absent.
            _byName.TryGetValue(name, out result);
            return result;
         }
      }


      #region constructor
      public AssociativeTabControl(IList<T> list)
      {
         AddTabPages(list);
      }
      #endregion

      protected virtual void AddTabPages(IList<T> list)
      {
         if (list != null)
         {
            foreach (T obj in list)
            {
               TabPage tabPage = CreateTabPage(obj);
               // A null from CreateTabPage skips the item, so an override can leave items without
               // a page.
               if (tabPage != null)
                  AddTabPage(tabPage, obj);
            }
         }
      }
      protected virtual TabPage CreateTabPage(T obj)
      {
         return new TabPage(obj.ToString());
      }
      protected void AddTabPage(TabPage tabPage, T obj)
      {
         TabPages.Add(tabPage);
         // Hashtable.Add throws on a repeated item, whereas the name map below overwrites: two
         // items both printing "A" leave this["A"] on the later page.
         _byObject.Add(obj, tabPage);
         _byName[obj.ToString()] = tabPage;
      }
      protected void RemoveAll()
      {
         // Both lookups are cleared along with the pages so neither keeps pages that are no longer
         // in the control.
         _byObject.Clear();
         _byName.Clear();
         base.RemoveAll();
      }
   }
}
