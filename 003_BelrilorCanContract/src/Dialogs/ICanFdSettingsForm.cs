using Belrilor.Can.Contract.Controllers;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Belrilor.Can.Contract.Dialogs
{
    /// <summary>
    /// The mode to show the CAN bit timing configuration dialog in.
    /// </summary>
    public enum CanBitTimingViewMode
    {
        /// <summary>
        /// No automatic bit rate detection, standard mode.
        /// </summary>
        Standard = 0,
        /// <summary>
        /// Active automatic bit rate detection and configure additional bit timings for automatic bit rate detection.
        /// </summary>
        AutobaudList = 1,
        /// <summary>
        /// Hide the list for additional bit timings which are to be used for automatic bit rate detection.
        /// </summary>
        AutobaudConfigure = 2,
    }

    /// <summary>
    /// Dialog to configure CAN bit timings.
    /// </summary>
    public interface ICanFdSettingsForm : IDisposable
    {
        /// <summary>
        /// Enables the integration of context help for Microsoft Internet Explorer.
        /// </summary>
        /// <param name="helpNamespace">
        /// The path and name of the compiled HTML Help file that is associated with Microsoft Internet Explorer.
        /// </param>
        /// <param name="helpKeyword">The HTML Help file topic to access.</param>
        /// <param name="helpNavigator">
        /// One of the <see cref="HelpNavigator"/> values, indicating the HTML Help file topic
        /// to display, dependent on the topic. For example, if the topic being displayed
        /// is an index or pop-up topic, this parameter should be HelpNavigator.Index.
        /// </param>
        void InitializeHelp(string helpNamespace, string helpKeyword, HelpNavigator helpNavigator);

        /// <summary>
        /// Maximum number of additional CAN bit timings to be used in automatic bit rate detection.
        /// </summary>
        int MaxAutobaudTimings { get; set; }

        /// <summary>
        /// The name of the bus which is shown in the title at the top of the dialog.
        /// </summary>
        string BusName { get; set; }

        /// <summary>
        /// Not user changeable standard frame format (FF) flag.
        /// </summary>
        bool StandardFrameFormatReadOnly { get; set; }

        /// <summary>
        /// Not user changeable extended frame format (FF) flag.
        /// </summary>
        bool ExtendedFrameFormatReadOnly { get; set; }

        /// <summary>
        /// Not user changeable low speed flag.
        /// </summary>
        bool LowSpeedReadOnly { get; set; }

        /// <summary>
        /// Not user changeable listen only flag.
        /// </summary>
        bool ListenOnlyReadOnly { get; set; }

        /// <summary>
        /// Not user changeable bus of recovery flag.
        /// </summary>
        bool BusOffRecoveryReadOnly { get; set; }

        /// <summary>
        /// Not user changeable flexible data rate switching flag.
        /// </summary>
        bool FlexibleDataRateSwitchReadOnly { get; set; }

        /// <summary>
        /// The CAN controller capabilities.
        /// </summary>
        ICanControllerCapabilities ControllerCapabilities { get; set; }

        /// <summary>
        /// The CAN FD settings.
        /// </summary>
        ICanFdSettings Settings { get; set; }

        /// <summary>
        /// Collection of custom standard bit timings.
        /// </summary>
        IList<ICanBitTiming> CustomStandardTimings { get; }

        /// <summary>
        /// Collection of custom fast bit timings.
        /// </summary>
        IList<ICanBitTiming> CustomFastTimings { get; }

        /// <summary>
        /// The mode the dialog is shown.
        /// </summary>
        CanBitTimingViewMode ViewMode { get; set; }

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        /// <returns>OK if configurations succeed, cancel otherwise.</returns>
        DialogResult ShowDialog();
    }
}
