#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

#endregion

namespace Belrilor.Windows.Forms.DataBinding
{
  /// <summary>
  ///   Basisklasse zur Realisierung eines ViewModels innerhalb des model/view-patterns
  /// </summary>
  public abstract class ViewModelBackendBase : IViewModelBackend
  {
    /// <summary>
    ///   Ereignis, das beim Ändern des Wertes einer Eigenschaft ausgelöst wird
    /// </summary>
    public event PropertyChangedEventHandler PropertyChanged;

    #region IDisposable Members

    /// <summary>
    ///   Freigabe verwendeter unmanaged-Ressourcen im ViewModel und ggf. seiner Childs, die von IViewModelBackend abgeleitet sind.
    /// </summary>
    public virtual void Dispose()
    {
      foreach (var x in Childs)
      {
        if (x.Key is IDisposable)
          ((IDisposable)x.Key).Dispose();

        // Unhooked after Dispose so the disposed child no longer raises changes here.
        x.Key.PropertyChanged -= ChildsPropertyChanged;
      }
    }

    #endregion

    #region IViewModelBackend Members

    /// <summary>
    ///   Übernimmt die Änderungen des ViewModels und seiner Kinder.
    /// </summary>
    public virtual void Commit()
    {
      foreach (var child in Childs)
        child.Key.Commit();
    }

    /// <summary>
    ///   Überschreibt alle Eigenschaften, die sich seit dem letzten 'Commit' geändert haben mit dem Inhalt der zugehörigen Felder im Modell.
    /// </summary>
    public virtual void Rollback()
    {
      foreach (var child in Childs)
        child.Key.Rollback();
    }

    /// <summary>
    ///   Gibt zurück, ob alle Knoten der abgelieiteten Klasse gültig sind.
    /// </summary>
    public virtual bool IsValid
    {
      get
      {
        // Own errors are checked first, so children are only asked when this node has none.
        if (Errors.Any())
          return false;

        return Childs.All(x => x.Key.IsValid);
      }
    }

    /// <summary>
    ///   Führt die Validierung der abgeleiteten Klasse aus.
    /// </summary>
    public virtual void Validate()
    {
      foreach (var child in Childs)
      {
        child.Key.Validate();
      }
    }

    /// <summary>
    ///   Sammelt die aktuellen Fehler als errorprovider-Knoten.
    /// </summary>
    public virtual IErrorNode CollectErrors()
    {
      // DisplayName stays null until SetDisplayName is called.
      var node = new ErrorNode(DisplayName, this, Errors);

      foreach (var child in Childs)
        node.Childs.Add(child.Key.CollectErrors());

      return node;
    }

    #endregion

    private IDictionary<IViewModelBackend, string> Childs
      = new Dictionary<IViewModelBackend, string>();

    private IList<string> Errors
      = new List<string>();

    private string DisplayName;

    /// <summary>
    /// Initialisiert die Basisklasse.
    /// </summary>
    protected ViewModelBackendBase()
    {
    }

    /// <summary>
    ///   Setzt die Liste der zur Validierung bekannten ViewModelBackendBase-Kinder.
    /// </summary>
    /// <param name="childs">Liste der bekannten ViewModelk-Kinder</param>
    protected void RegisterChilds(IDictionary<IViewModelBackend, string> childs)
    {
      if (childs == null)
        throw new ArgumentNullException("childs");

      // Handlers are detached from the old children before the swap, so a child dropped from the
      // set no longer raises events here.
      foreach (var x in Childs)
        x.Key.PropertyChanged -= ChildsPropertyChanged;

      // The given dictionary is kept as is, not copied; later changes to it bypass the handler
      // wiring.
      Childs = childs;

      foreach (var x in Childs)
        x.Key.PropertyChanged += ChildsPropertyChanged;
    }

    /// <summary>
    ///   Hier muss der NodeName, der fehlerhaft ist, übergeben werden.
    /// </summary>
    /// <param name="displayName">Der anzuzeigende Pfad.</param>
    protected void SetDisplayName(string displayName)
    {
      DisplayName = displayName;
    }

    private void ChildsPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      var child = sender as IViewModelBackend;
      string path;

      // The dictionary value is raised as the property name, so a child change appears to bound
      // controls as a change of the property that holds it; a sender not registered raises nothing
      // for the path.
      if (Childs.TryGetValue(child, out path))
        OnPropertyChanged(path);

      // Child validity changes are forwarded unconditionally, because this node's IsValid depends
      // on its children.
      if (e.PropertyName == "IsValid")
        OnPropertyChanged("IsValid");
    }

    /// <summary>
    /// Setzt die aktuellen Fehler dieses Knotens.
    /// </summary>
    /// <param name="errors">Alle Fehler die im Client auftreten</param>
    protected void SetErrors(IEnumerable<string> errors)
    {
      // IsValid also reads the children, so it is sampled before and after; the event fires only
      // on an actual flip, not on every call.
      var oldIsValid = IsValid;

      // A null list is taken as no errors; the given sequence is copied, so later changes to the
      // caller's collection do not affect this node.
      Errors = errors != null ? new List<string>(errors) : new List<string>();
      
      var newIsValid = IsValid;

      if(oldIsValid != newIsValid)
        OnPropertyChanged("IsValid");
    }

    /// <summary>
    ///   Erzeugt ein Propertychanged-Ereignis für eine Property.
    /// </summary>
    /// <param name="propertyName">Name der Property.</param>
    protected virtual void OnPropertyChanged(string propertyName)
    {
      // The null check keeps the raise a no-op with no subscribers.
      if (PropertyChanged == null)
        return;

      PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
    }
  }
}
