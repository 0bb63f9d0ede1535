/*
 * Shows a drop-down of CAN bit timings and an editor panel for the chosen one. RefreshItems builds
 * the list from the predefined, preinstalled and user timings of the injected
 * IPredefinedCanBitTimings, filtered by FastDataSupported, OnlyLowSpeed and
 * OnlyCanFdCompatibleTimings and sorted by bit rate, then appends the entries of CustomTimings.
 * Any change to CustomTimings runs OnCustomTimingsChanged, which first drops timings that don't
 * suit the current controller and then rebuilds the list, trying to keep the selection. A new
 * selection raises SelectChanged and then shows either the generic or the raw timing editor. The
 * edit button turns a read-only or predefined generic timing into an editable raw copy, which is
 * added to CustomTimings and selected.
 */
namespace Belrilor.Can.Controls {

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using System.ComponentModel;
    using Belrilor.Can.Contract.Controllers;
    using Belrilor.Can.Contract;
    using Belrilor.Can.Controllers;
    using Belrilor.Can.Localization;
    using System.Collections.Specialized;

    [DefaultEvent("SelectChanged")]
    public partial class CanBitTimingCtrl : UserControl {

        /// <summary>
        /// Controller whose raw timings are accepted; IsSuitableTiming compares a raw timing's
        /// controller against this one by reference.
        /// </summary>
        ICanControllerProperties controllerProperties;
        bool onlyCanFdCompatibleTimings;
        bool fastDataSupported;
        /// <summary>
        /// Observable collection created in the constructor; its CollectionChanged handler prunes
        /// and rebuilds the list, so adding to or removing from it updates the combo box.
        /// </summary>
        readonly IList<ICanBitTiming> customTimings;
        bool readOnly;
        bool onlyLowSpeed;
        readonly IPredefinedCanBitTimings predefinedBitTimings;

        public event EventHandler SelectChanged;

        /// <summary>
        /// Raised from the combo box selection handler before the editor and edit button are
        /// refreshed.
        /// </summary>
        protected virtual void OnSelectChanged() {
            if(null != SelectChanged) {
                SelectChanged(this, new EventArgs());
            }
        }

        public ICanControllerProperties ControllerProperties {
            get {
                return controllerProperties;
            }
            // Assigning the same instance does nothing. Otherwise custom timings that no longer
            // suit the new controller are removed, and each removal fires OnCustomTimingsChanged,
            // which rebuilds the list. If nothing is removed, the list is not rebuilt here.
            set {
                if(controllerProperties == value) {
                    return;
                }

                controllerProperties = value;
                RefreshAddTimings();
            }
        }
        public bool OnlyCanFdCompatibleTimings {
            get {
                return onlyCanFdCompatibleTimings;
            }
            // Only rebuilds the list, so custom timings that stop passing IsSuitableTiming are
            // hidden but stay in CustomTimings.
            set {
                onlyCanFdCompatibleTimings = value;
                RefreshItems();
            }
        }
        public bool FastDataSupported {
            get {
                return fastDataSupported;
            }
            // Switches CreateItems between the CAN FD and classic predefined sources and changes
            // which fast-data timings IsSuitableTiming accepts.
            set {
                fastDataSupported = value;
                RefreshItems();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public IList<ICanBitTiming> CustomTimings {
            get {
                return customTimings;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public ICanBitTiming SelectedTiming {
            get {
                var item = SelectedView;

                if (null == item) {
                    return null;
                }

                return item.Timing;
            }
            // An unsuitable timing throws ArgumentException. A timing not already listed is added
            // to CustomTimings, whose change handler rebuilds the list before the explicit
            // RefreshItems. Then the first entry equal to the value is selected, which raises
            // SelectChanged through the combo box handler when the selection changes.
            set {
                ParamAssert.ParameterNotNull("SelectedTiming", value);

                if(!IsSuitableTiming(value)) {
                    throw new ArgumentException(string.Format("{0} is not a compatible timing.", value));
                }

                if(!mComboTimings.Items.Cast<BitTimingView>().Any(view => view.Timing.Equals(value))) {
                    CustomTimings.Add(value);
                    RefreshItems();
                }

                var selectedView = mComboTimings.Items.Cast<BitTimingView>().FirstOrDefault(view => view.Timing.Equals(value));
                mComboTimings.SelectedItem = selectedView;
            }
        }

        /// <summary>
        /// Null when nothing is selected; every item put into the combo box is a BitTimingView.
        /// </summary>
        BitTimingView SelectedView {
            get {
                return mComboTimings.SelectedItem as BitTimingView;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Browsable(true)]
        public bool ReadOnly {
            // Both the editor's Enabled state and the edit button depend on this flag, so both are
            // refreshed.
            set {
                readOnly = value;
                RefreshTimingControl();
                RefreshButtonState();
            }
            get {
                return readOnly;
            }
        }

        [Category("CAN"), Description("A value indicating if only low speed timings should be available")]
        public bool OnlyLowSpeed {
            get {
                return onlyLowSpeed;
            }
            // In CreateItems the low-speed filter applies only to the predefined sources, not to
            // CustomTimings.
            set {
                onlyLowSpeed = value;
                RefreshItems();
            }
        }

        IPredefinedCanBitTimings PredefinedTimings {
            get {
                return predefinedBitTimings;
            }
        }

        /// <summary>
        /// Uses the shared PredefinedCanBitTimings instance; the internal constructor lets another
        /// source of predefined timings be supplied.
        /// </summary>
        public CanBitTimingCtrl()
            : this(PredefinedCanBitTimings.Instance) {
        }

        internal CanBitTimingCtrl(IPredefinedCanBitTimings predefinedBitTimings) {
            this.predefinedBitTimings = predefinedBitTimings;

            InitializeComponent();

            var cbtimings = new System.Collections.ObjectModel.ObservableCollection<ICanBitTiming>();

            ICanBitTiming defaultTiming = null;

            // In the designer a controller, fast data support and a sample raw timing are set up
            // so the control has something to show.
            if(LicenseManager.UsageMode == LicenseUsageMode.Designtime) {
                ICanControllerProperties controller = IfiCan.Instance;
                controllerProperties = controller;
                fastDataSupported = true;
                defaultTiming = new CanBitTimingRaw(controller, true, 2u, 63, 16, 16, 0, false, default(BusSampling), null);
                cbtimings.Add(defaultTiming);
            }

            // Attaching the handler after the sample is added keeps that Add from running the
            // handler, which reads CustomTimings while customTimings is still null.
            cbtimings.CollectionChanged += this.OnCustomTimingsChanged;
            customTimings = cbtimings;

            RefreshItems();

            // The sample is selected only after RefreshItems has put it in the list.
            if(LicenseManager.UsageMode == LicenseUsageMode.Designtime) {
                SelectedTiming = defaultTiming;
            }
        }

        /// <summary>
        /// Walks backwards so RemoveAt does not shift entries still to be checked. Each removal
        /// fires OnCustomTimingsChanged, which calls this method again and may remove more entries,
        /// so index can end up past Count; the check below skips such indexes.
        /// </summary>
        void RefreshAddTimings() {
            for(int index = this.CustomTimings.Count - 1; index >= 0; index--) {
                if(index >= this.CustomTimings.Count) {
                    continue;
                }

                var timing = this.CustomTimings[index];

                if(IsSuitableTiming(timing)) {
                    continue;
                }

                this.CustomTimings.RemoveAt(index);
            }
        }

        // Check for suitability of the timing
        bool IsSuitableTiming(ICanBitTiming timing) {
            // A timing is rejected when it needs fast data, has no standard data part and fast
            // data is off, or when only CAN FD compatible timings are wanted and it is not one. A
            // raw timing must also belong to the very same controller instance, while any other
            // timing passes.
            var rawTiming = timing as ICanBitTimingRaw;

            if(!this.FastDataSupported && timing.IsFastDataTiming && !timing.IsStandardDataTiming) {
                return false;
            }
            if(OnlyCanFdCompatibleTimings && !timing.IsCanFdCompatible) {
                return false;
            }
            if(rawTiming != null) {
                return rawTiming.ControllerProperties == this.ControllerProperties;
            }
            return true;
        }

        /// <summary>
        /// Both filters return true while their flag is off, so they only narrow the list when
        /// enabled.
        /// </summary>
        bool IsLowSpeedFilterMatch(ICanBitTiming timing) {
            if(!OnlyLowSpeed) {
                return true;
            }
            return timing.IsLowSpeedCompatible;
        }

        bool IsCanFdFilterMatch(ICanBitTiming timing) {
            if(OnlyCanFdCompatibleTimings) {
                return timing.IsCanFdCompatible;
            }
            return true;
        }

        /// <summary>
        /// Picks the new selection in this order: the entry equal to the previous timing, else one
        /// with the same CalculatedBitsPerSecond, else the first entry, else a view of the first
        /// custom timing. For example, if switching FastDataSupported drops a selected 500000 bit/s
        /// predefined timing, another listed 500000 bit/s timing is selected if one exists.
        /// </summary>
        void RefreshItems() {
            BitTimingView saved = SelectedView;

            mComboTimings.Items.Clear();
            var items = CreateItems();
            mComboTimings.Items.AddRange(items.ToArray());

            var savedTiming = saved != null ? saved.Timing : null;
            BitTimingView selectedItem = mComboTimings.Items.Cast<BitTimingView>().FirstOrDefault(view => view.Timing.Equals(savedTiming));

            if(null != selectedItem) {
                mComboTimings.SelectedItem = selectedItem;
                return;
            }

            if(null != saved) {
                selectedItem = items.OfType<BitTimingView>().FirstOrDefault(view => view.Timing.CalculatedBitsPerSecond == saved.Timing.CalculatedBitsPerSecond);
            }

            if(null == selectedItem) {
                selectedItem = mComboTimings.Items.Cast<BitTimingView>().FirstOrDefault();

                if(null == selectedItem) {
                    selectedItem = CustomTimings.Select(x => CreateView(x, true)).FirstOrDefault();
                }
            }

            mComboTimings.SelectedItem = selectedItem;
        }

        /// <summary>
        /// FastDataSupported picks the CAN FD or the classic set of the three predefined sources,
        /// and both filters apply to each. Predefined entries are sorted by
        /// CalculatedBitsPerSecond, and OrderBy keeps source order for equal rates. Custom timings
        /// are appended unsorted afterwards, marked as not predefined and checked only by
        /// IsSuitableTiming.
        /// </summary>
        List<object> CreateItems() {
            List<object> items = new List<object>();

            Func<ICanBitTiming, bool> lowSpeedFilter = IsLowSpeedFilterMatch;
            Func<ICanBitTiming, bool> canFdFilter = IsCanFdFilterMatch;

            if(FastDataSupported) {
                items.AddRange(PredefinedTimings.PredefinedCanFdTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
                items.AddRange(PredefinedTimings.PreinstalledCanFdBitTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
                items.AddRange(PredefinedTimings.UserPredefinedCanFdBitTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
            }
            else {
                items.AddRange(PredefinedTimings.PredefinedCanTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
                items.AddRange(PredefinedTimings.PreinstalledCanBitTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
                items.AddRange(PredefinedTimings.UserPredefinedCanBitTimings.Where(lowSpeedFilter).Where(canFdFilter).Select(T => CreateView(T, true)).ToArray());
            }
            items = items.Cast<BitTimingView>().OrderBy(view => view.Timing.CalculatedBitsPerSecond).Cast<object>().ToList();
            // auto added timings
            var list = CustomTimings.Where(IsSuitableTiming).Select(x => CreateView(x, false)).ToArray();
            items.AddRange(list);

            return items;
        }

        /// <summary>
        /// isPredefine marks entries from the predefined sources; such entries get a disabled
        /// editor and an enabled edit button.
        /// </summary>
        static BitTimingView CreateView(ICanBitTiming timing, bool isPredefine) {
            BitTimingView view = new BitTimingView();
            view.Timing = timing;
            view.IsPredefine = isPredefine;
            return view;
        }

        /// <summary>
        /// If the timing is both generic and raw, the generic editor is used. With no selection
        /// both casts are null and both editors stay hidden. The editor is enabled only when the
        /// timing is not read-only, not predefined and the control is not ReadOnly.
        /// </summary>
        void RefreshTimingControl() {
            HideTimingControls();

            var view = SelectedTiming as ICanBitTimingGeneric;
            var controlRaw = SelectedTiming as ICanBitTimingRaw;
            Control control = null;

            if(null != view) {
                control = GetGenericControl(view);
            }
            else if(null != controlRaw) {
                control = GetRawControl(controlRaw);
            }

            if(null == control) {
                return;
            }

            control.Visible = true;
            control.BringToFront();
            control.Enabled = !SelectedTiming.IsReadOnly && !SelectedView.IsPredefine && !readOnly;
        }

        void HideTimingControls() {
            foreach(Control control in mPanelTiming.Controls.OfType<Control>()) {
                control.Visible = false;
            }
        }

        Control GetRawControl(ICanBitTimingRaw timing) {
            mTimingRaw.Timing = timing;
            return mTimingRaw;
        }

        Control GetGenericControl(ICanBitTimingGeneric timing) {
            mTimingGeneric.Timing = timing;
            return mTimingGeneric;
        }

        /// <summary>
        /// Counterpart of the editor's Enabled state: enabled when the selected timing is read-only
        /// or predefined, so it can be copied into an editable one, and never while the control is
        /// ReadOnly.
        /// </summary>
        void RefreshButtonState() {
            var timing = SelectedTiming;
            var view = SelectedView;

            mButtonEdit.Enabled = ((timing != null && timing.IsReadOnly) || (view != null && view.IsPredefine)) && !readOnly;
        }

        /// <summary>
        /// Keeps the inner panel the same size as the control.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            this.mPanel.Size = this.Size;
            base.OnResize(e);
        }

        #region Event callback function

        void CanBitTimingCtrl_Load(object sender, EventArgs e) {
        }

        void mComboTimings_SelectedIndexChanged(object sender, EventArgs e) {
            OnSelectChanged();
            RefreshTimingControl();
            RefreshButtonState();
        }

        // Edit timing
        void mButtonEdit_Click(object sender, EventArgs e) {
            // Only generic timings that are read-only or predefined are converted; anything else
            // returns silently. The raw copy is built for the current controller and fast data
            // setting and named from the source timing's name. Assigning it to SelectedTiming adds
            // it to CustomTimings and selects it, and that setter throws if the copy fails
            // IsSuitableTiming.
            ICanBitTimingRaw rawTiming = null;
            BitTimingView view = SelectedView;

            if(null == view) {
                return;
            }

            var genericTiming = view.Timing as ICanBitTimingGeneric;

            if(null == genericTiming) {
                return;
            }

            if(!genericTiming.IsReadOnly && !view.IsPredefine) {
                return;
            }

            rawTiming = new CanBitTimingGenericConverter().ConvertToRaw(genericTiming, ControllerProperties, FastDataSupported);

            if(null == rawTiming) {
                return;
            }

            rawTiming.Name = string.Format(CanBitTimingCtrl_user.NameFormatOfCustomizedTiming, view.Timing.Name);
            SelectedTiming = rawTiming;
        }

        /// <summary>
        /// Pruning runs first so unsuitable timings stay out of the rebuilt list; removals made
        /// during pruning re-enter this handler.
        /// </summary>
        void OnCustomTimingsChanged(object sender, NotifyCollectionChangedEventArgs e) {
            RefreshAddTimings();
            RefreshItems();
        }

        protected override void Dispose(bool disposing) {
            if(disposing) {
                if(this.components != null) {
                    this.components.Dispose();
                }
            }

            base.Dispose(disposing);
        }

        #endregion

        /// <summary>
        /// Combo box entry pairing a timing with whether it came from a predefined source; ToString
        /// supplies the displayed text and returns null when no timing is set.
        /// </summary>
        internal class BitTimingView {
            ICanBitTiming timing;
            bool isPredefine;

            public ICanBitTiming Timing {
                get {
                    return timing;
                }
                set {
                    timing = value;
                }
            }

            public bool IsPredefine {
                get {
                    return isPredefine;
                }
                set {
                    isPredefine = value;
                }
            }

            public override string ToString() {
                var currentTiming = Timing;

                if(null == currentTiming) {
                    return null;
                }

                return currentTiming.ToString();
            }
        }
    }
}
