using System.Collections.Generic;
using System.Windows.Controls;

namespace InstrumentPanelExternalInterface
{
    /// <summary>
    /// Called with the current method's data when an acquisition starts.
    /// </summary>
    public delegate void NewMethodInfoDelegate(IMethodInfoData methodInfoData);

    /// <summary>
    /// Called when the user selects an autosampler or probe that the plug-in does not claim.
    /// </summary>
    public delegate void ExtensionDeselectedDelegate(ExternalUiDeselectData deselectData);

    /// <summary>
    /// An external device UI, exported by a plug-in assembly in the program's DeviceUiExtension
    /// folder. The instrument panel shows its main control in place of the built-in autosampler
    /// controls while one of the names it claims is selected.
    /// </summary>
    public interface IDeviceUiExtension
    {
        /// <summary>
        /// The autosampler names this plug-in claims; null claims none.
        /// </summary>
        List<string> ExtensionNamesList { get; }

        UserControl GetMainUserControl();

        /// <summary>
        /// The plug-in's method-data callback, or null when it takes none.
        /// </summary>
        NewMethodInfoDelegate ReceivedNewMethodInfo();

        /// <summary>
        /// The plug-in's deselection callback, or null when it takes none.
        /// </summary>
        ExtensionDeselectedDelegate ReceivedDeselectionNotification();

        /// <summary>
        /// Tells the plug-in that the autosampler it serves is being unloaded.
        /// </summary>
        void SynClosingNotification();
    }
}
