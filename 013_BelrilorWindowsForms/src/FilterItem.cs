/*
 * Wraps a named filter with a fixed list of string states and a drop-down ComboBox that shows
 * them, keeping the box's selection and CurrentState in step in both directions. The constructor
 * checks its arguments, fills the box and copies the states into a read-only list. The
 * CurrentState setter finds the value through IndexOfState, moves the selection and raises
 * CurrentStateChanged. A user's pick in the box flows back through the SelectedIndexChanged
 * handler into that same setter, and the updatingComboBox flag keeps the setter's own selection
 * change from looping back.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System;
using System.Windows.Forms;

namespace Belrilor.Windows.Forms {
  internal class FilterItem : IFilterItem {
    private EventHandler currentStateChanged;
    private string currentState;
    /// <summary>
    /// True only while the CurrentState setter moves the selection itself, so the
    /// SelectedIndexChanged handler ignores that change.
    /// </summary>
    private bool updatingComboBox;
    private string name;
    private IList<string> states;
    private ComboBox comboBox;
    private string toolTip;

    public event EventHandler CurrentStateChanged {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      add {
        EventHandler eventHandler =
          currentStateChanged;
        EventHandler comparand;
        // Lock-free subscribe: combine with the delegate last read and swap it in only if the
        // field still holds that delegate; if another thread changed it in between, retry with the
        // newer value.
        do {
          comparand = eventHandler;
          eventHandler = System.Threading.Interlocked.CompareExchange(ref currentStateChanged,
              (EventHandler)System.Delegate.Combine(comparand, value), comparand);
        } while ((object)eventHandler != (object)comparand);
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      remove {
        EventHandler eventHandler =
          currentStateChanged;
        EventHandler comparand;
        // Same compare-and-retry loop as add, removing the handler instead.
        do {
          comparand = eventHandler;
          eventHandler = System.Threading.Interlocked.CompareExchange(ref currentStateChanged,
              (EventHandler)System.Delegate.Remove(comparand, value), comparand);
        } while ((object)eventHandler != (object)comparand);
      }
    }

    public string Name {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return name; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set { name = value; }
    }

    public string CurrentState {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return currentState; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]


      set {
        // Rejects any value not in States, so CurrentState always names one of them; when a state
        // occurs twice, the first matching index is selected.
        int index = IndexOfState(value);
        if (-1 == index) {
          throw new System.ArgumentOutOfRangeException("value");
        }

        currentState = value;
        updatingComboBox = true;
        ComboBox.SelectedIndex = index;
        updatingComboBox = false;
        // Fires on every accepted set, even when the value is unchanged, and only after the box
        // already shows the new selection.
        OnCurrentStateChanged(new System.EventArgs());
      }
    }

    public IList<string> States {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return states; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set { states = value; }
    }

    public ComboBox ComboBox {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return comboBox; }
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set { comboBox = value; }
    }

    public string ToolTip {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      get { return toolTip; }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      private set { toolTip = value; }
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public FilterItem(string name, string currentState, string[] states, string toolTip) {
      bool found = false;
      if (string.IsNullOrEmpty(name)) {
        throw new System.ArgumentException("name");
      }

      if (string.IsNullOrEmpty(currentState)) {
        throw new System.ArgumentException("currentState");
      }

      if (states == null) {
        throw new System.ArgumentNullException("states");
      }

      ComboBox = new ComboBox();
      // States are added in order, so box index i matches States[i]; if currentState occurs more
      // than once, the last match is the one selected.
      for (int i = 0; i < states.Length; i++) {
        ComboBox.Items.Add(states[i]);
        if (states[i] == null) {
          throw new System.ArgumentNullException("states.Item");
        }

        if (currentState == states[i]) {
          ComboBox.SelectedIndex = i;
          found = true;
        }
      }

      if (!found) {
        throw new System.ArgumentException("currentState->states");
      }

      Name = name;
      this.currentState = currentState;
      // Copies the array into a read-only list, so later changes to the caller's array do not
      // reach States.
      States = new ReadOnlyCollection<string>(new List<string>(states));
      ComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
      ToolTip = toolTip;
      // Attached only after the initial selection is made, so building the box raises no
      // CurrentStateChanged.
      ComboBox.SelectedIndexChanged += delegate {
        if (updatingComboBox) {
          return;
        }

        // Maps the user's pick back to its state by index and sends it through the setter, which
        // checks it and raises the event.
        CurrentState = States[ComboBox.SelectedIndex];
      };
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private int IndexOfState(string value) {
      for (
        int i = 0;
        i < States.Count;
        i++
      ) {
        if (States[i] == value) {
          return i;
        }
      }

      return -1;
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected void OnCurrentStateChanged(System.EventArgs e) {
      // Reads the field once so that a handler removed on another thread between the null check
      // and the call cannot leave a null delegate to invoke.
      EventHandler eventHandler = currentStateChanged;
      if (eventHandler != null) {
        eventHandler(this, e);
      }
    }
  }
}
