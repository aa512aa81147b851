/*
 * Wraps a device UI extension in a Prism Notification so it can be passed as an interaction
 * request context while still exposing the extension interface, and every member forwards to the
 * wrapped object.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using InstrumentPanelExternalInterface;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.InstrumentPanel.Interactivity
{
    /// <summary>
    /// Custom interaction request object that wraps a device UI extension.
    /// </summary>
    class DisplayUiComponent : Notification, IDeviceUiExtension
    {
        private readonly IDeviceUiExtension _deviceUiExtension;

        /// <summary>
        /// A null extension is accepted; members then return null or do nothing instead of
        /// throwing.
        /// </summary>
        public DisplayUiComponent(IDeviceUiExtension deviceUiExtension)
        {
            // The extension is fixed at construction and cannot be swapped later.
            _deviceUiExtension = deviceUiExtension;
        }

        /// IDeviceUiExtension
        public List<string> ExtensionNamesList
        {
            get { return _deviceUiExtension != null ? _deviceUiExtension.ExtensionNamesList : null; }
        }

        /// IDeviceUiExtension
        public UserControl GetMainUserControl()
        {
            return _deviceUiExtension != null ? _deviceUiExtension.GetMainUserControl() : null;
        }

        /// IDeviceUiExtension
        public NewMethodInfoDelegate ReceivedNewMethodInfo()
        {
            // The delegates are fetched from the wrapped extension on each call and are not cached
            // here.
            return _deviceUiExtension != null ? _deviceUiExtension.ReceivedNewMethodInfo() : null;
        }

        /// IDeviceUiExtension
        public ExtensionDeselectedDelegate ReceivedDeselectionNotification()
        {
            return _deviceUiExtension != null ? _deviceUiExtension.ReceivedDeselectionNotification() : null;
        }

        /// IDeviceUiExtension
        public void SynClosingNotification()
        {
            if (_deviceUiExtension != null)
            {
                _deviceUiExtension.SynClosingNotification();
            }
        }
    }
}
