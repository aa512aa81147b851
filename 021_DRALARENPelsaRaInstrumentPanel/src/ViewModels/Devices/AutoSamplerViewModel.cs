using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Windows;
using CommonControls;
using CommonControls.Utility;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.InstrumentPanel.Interactivity;
using InstrumentPanelExternalInterface;
using DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Interfaces;

namespace DRALAREN.PelsaRa.InstrumentPanel.ViewModels.Devices
{
    /// <summary>
    /// Carries the autosampler name that controller events use to find a matching UI plugin.
    /// </summary>
    public sealed class AutoSamplerInitializedEventArgs : EventArgs
    {
        public string AutoSamplerName;
    }

    /// <summary>
    /// Autosampler settings view: type, port, tray file and initialize. It also shows a MEF plugin
    /// panel when one claims the selected type and sends that plugin the method data when
    /// acquisition starts.
    /// </summary>
    internal sealed class AutoSamplerViewModel : ViewModel
    {
        /// <summary>
        /// Autosampler controller of the current device.
        /// </summary>
        private IAutoSamplerController _controller;

        private NewMethodInfoDelegate _uiExtensionMethodDelegate = null;
        private ExtensionDeselectedDelegate _uiExtensionDelselectedDelegate = null;
        /// <summary>
        /// Static, so method data stored through StoreMethodDataReference reaches every instance,
        /// including one made after the data was stored.
        /// </summary>
        private static IMethodInfoData _currentMethodInfoData = null;  

        /// <summary>
        /// MEF will look at a directory on startup for plugins.
        /// Any plugins with the correct interface are compiled into the GetIDeviceUiExtensions property below.
        /// This happens in LoadDeviceUiExtensions()
        /// </summary>
        [ImportMany(typeof(IDeviceUiExtension))]
        public IEnumerable<Lazy<IDeviceUiExtension>> GetIDeviceUiExtensions
        {
            get;
            set;
        }

        public AutoSamplerViewModel()
        {
            _controller = DeviceManager.Instance.AutoSamplerControler;
            _controller.AutoSamplerDialogCreated += AutoSamplerDialogCreated;
            _controller.UnloadPlugin += UnloadPlugin; 

            Probe = new AutoSamplerProbeViewModel();

            BrowseCommand = new DelegateCommand(Browse, CanBrowse);
            InitializeCommand = new DelegateCommand(Initialize, CanInitialize);
            DisplayUiComponentRequest = new InteractionRequest<DisplayUiComponent>();

            // Plugins must be composed before any selection, because FindDeviceUiExtension reads
            // GetIDeviceUiExtensions.
            LoadDeviceUiExtensions();
        }

        /// <summary>
        /// When the controller unloads an autosampler, the plugin that claims that name is told to
        /// close. Without a name or a matching plugin nothing happens.
        /// </summary>
        private void UnloadPlugin(object sender, EventArgs e)
        {
            string autosamplerName = GetAutosamplerName(e);
            if (string.IsNullOrEmpty(autosamplerName))
            {
                return;
            }

            IDeviceUiExtension uiPlugin = GetIDeviceUiExtensions == null ? null : GetIDeviceUiExtensions.Select(x => x.Value).FirstOrDefault(x => x != null && UserSelectionSupported(x, autosamplerName));
            if (uiPlugin == null)
            {
                return;
            }

            // The lookup here only reads the plugin list. The closing plugin gets no more method
            // data, and the standard controls come back until a plugin is selected again.
            RegisterForAcqStatusChange(false);
            HideStandardUiElements(false);
            uiPlugin.SynClosingNotification();
        }

        /// <summary>
        /// Returns an empty string for any other EventArgs type, and callers treat that as nothing
        /// to do.
        /// </summary>
        private string GetAutosamplerName(EventArgs e)
        {
            AutoSamplerInitializedEventArgs autosamplerInit = e as AutoSamplerInitializedEventArgs;
            if (autosamplerInit != null)
            {
                 return autosamplerInit.AutoSamplerName;
            }
            else
            {
                return "";
            }
        }

        private void AutoSamplerDialogCreated(object sender, EventArgs e)
        {
            string autosamplerName = GetAutosamplerName(e);
            if (string.IsNullOrEmpty(autosamplerName))
            {
                return;
            }

            DisplayPlugin(autosamplerName);
        }        

        private void LoadDeviceUiExtensions()
        {
            // Only instument control loads the plugins.
            if (!DeviceManager.Instance.IsInstrumentControlSession)
            {
                return;
            }

            try
            {
                // The program directory value is joined directly to the folder name, so it must
                // end with a separator.
                var catalog = new DirectoryCatalog(PelsaraRegistry.GetProgramDirectory() + "DeviceUiExtension");
                var container = new CompositionContainer(catalog);
                // On failure GetIDeviceUiExtensions stays null, and FindDeviceUiExtension then
                // treats the case as no plugin.
                container.ComposeParts(this);
            }
            catch(Exception)
            {
                // Plugin loading failures are ignored.
            }
        }

        /// <summary>
        /// Search list of plugin extensions. 
        /// </summary>
        /// <param name="selectedExtensionName"></param>
        /// <returns>return the UIExtension plugin Interface in the list that matches selectedExtensionName, else return null!</returns>
        private IDeviceUiExtension FindDeviceUiExtension(string selectedExtensionName)
        {
            // If plugins were never composed, only the acquisition subscription is dropped;
            // visibility and the delegates are left as they are.
            if (GetIDeviceUiExtensions == null)
            {
                RegisterForAcqStatusChange(false);
                return null;
            }
            foreach (Lazy<IDeviceUiExtension> uiExtensionRef in GetIDeviceUiExtensions)
            {
                // Reading Value creates each plugin the first time it is used.
                if (uiExtensionRef.Value != null)
                {
                    IDeviceUiExtension uiExtension = uiExtensionRef.Value;

                    if (UserSelectionSupported(uiExtension, selectedExtensionName) == false)
                    {
                        // This uses the deselection delegate stored from the last matched plugin,
                        // not this plugin's own. Both delegates are cleared once a notification
                        // has been sent.
                        if (NotifyExtensionDelselected(uiExtension, selectedExtensionName))
                        {
                            _uiExtensionMethodDelegate = null;
                            _uiExtensionDelselectedDelegate = null;
                        }
                        continue;
                    }   

                    // Retrieve Callback Method to send Acquisition Client Method file
                    _uiExtensionMethodDelegate = uiExtension.ReceivedNewMethodInfo();
                    // The subscription is kept only when the plugin supplies a method callback, so
                    // acquisition start is ignored otherwise.
                    RegisterForAcqStatusChange(_uiExtensionMethodDelegate != null);

                    // Retrieve Callback Method to notify plugin that user has selected built-in Instrument Control Autosampler or Probe!
                    _uiExtensionDelselectedDelegate = uiExtension.ReceivedDeselectionNotification();

                    // The first plugin that claims the name wins, and its panel replaces the
                    // standard controls.
                    HideStandardUiElements(true);

                    // First matching plugin UIExtension found!
                    return uiExtension;
                }
            }
            // If no plugin matched, the standard controls come back and method data is no longer
            // sent.
            HideStandardUiElements(false);
            RegisterForAcqStatusChange(false);

            return null;
        }

        public void HideStandardUiElements(bool hide)
        {
            StandardUiElementVisibilty = hide ? Visibility.Hidden : Visibility.Visible;
            RaisePropertyChanged(() => StandardUiElementVisibilty);
        }

        /// <summary>
        /// Extenstion lists are populated by Plugin Programmer.
        /// returns true if the plugin's ExtensionNamesList contains selectedExtensionName
        /// </summary>
        /// <param name="uiExtension"></param>
        /// <param name="selectedExtensionName"></param>
        /// <returns></returns>
        private bool UserSelectionSupported(IDeviceUiExtension uiExtension, string selectedExtensionName)
        {
            // A null names list means the plugin claims no autosampler.
            if (uiExtension.ExtensionNamesList != null && uiExtension.ExtensionNamesList.Contains(selectedExtensionName))
            {
                return true;
            }
            return false;
        }



        /// <summary>
        /// Extenstion lists are populated by Plugin Programmer.
        /// Sends a deselection notification to the plugin when the selected name is not in its ExtensionNamesList.
        /// returns true if Notification was sent
        /// </summary>
        /// <param name="uiExtension"></param>
        /// <param name="selectedExtensionName"></param>
        /// <returns></returns>
        private bool NotifyExtensionDelselected(IDeviceUiExtension uiExtension, string selectedExtensionName)
        {
            // Check ExtensionName list for missing entry (but list is not null)
            if (uiExtension.ExtensionNamesList == null || UserSelectionSupported(uiExtension, selectedExtensionName) == true)
            {
                return false;
            }
            
            // If no earlier plugin set a deselection callback, the plugin is not notified and the
            // stored delegates are kept.
            if (_uiExtensionDelselectedDelegate != null)
            {
                _uiExtensionDelselectedDelegate(new ExternalUiDeselectData(selectedExtensionName));
                return true;
            }

            return false;
        }

        /// <summary>
        /// Subscribes to or unsubscribes from acquisition status changes, used to send method data to the plugin.
        /// </summary>
        /// <param name="registerForEvent"></param>
        private void RegisterForAcqStatusChange(bool registerForEvent)
        {
            if (registerForEvent)
            {
                // Removing first keeps one subscription, so repeated matches do not send the
                // method data more than once.
                DeviceManager.Instance.AcquiringStatusChanged -= AcquiringStatusChanged;
                DeviceManager.Instance.AcquiringStatusChanged += AcquiringStatusChanged;
            }
            else
            {
                DeviceManager.Instance.AcquiringStatusChanged -= AcquiringStatusChanged;                                
            }            
        }
        private void AcquiringStatusChanged(object sender, EventArgs e)
        {
            // Method data is sent only when acquisition starts and only if some has been stored;
            // stopping sends nothing.
            if (DeviceManager.Instance.IsAcquiring)
            {
                if (_uiExtensionMethodDelegate != null && _currentMethodInfoData != null)
                {  
                    _uiExtensionMethodDelegate(_currentMethodInfoData);
                }
            }
        }

        public InteractionRequest<DisplayUiComponent> DisplayUiComponentRequest { get; private set; }
        public AutoSamplerProbeViewModel Probe { get; private set; }

        public IEnumerable<string> AutoSamplerTypes
        {
            get { return _controller.AutoSamplerTypes; }
        }

        public Visibility StandardUiElementVisibilty { get; private set; }

        public string SelectedAutoSamplerType
        {
            get { return _controller.AutoSamplerType; }
            set
            {
                // The controller decides the tray, ports and command states from the type, so all
                // of them are refreshed after it is set.
                _controller.AutoSamplerType = value;

                RaisePropertyChanged(() => SelectedAutoSamplerType);
                RaisePropertyChanged(() => TrayName);
                RaisePropertyChanged(() => PortsEnabled);
                RaisePropertyChanged(() => Ports);
                RaisePropertyChanged(() => SelectedPortIndex);
                BrowseCommand.RaiseCanExecuteChanged();
                InitializeCommand.RaiseCanExecuteChanged();

                // Raised on every type change, even with no plugin: a null plugin lets the view
                // clear any earlier plugin panel.
                DisplayPlugin(value);
            }
        }

        private void DisplayPlugin(string autosamplerType)
        {
            // Find External UI Extension plugin (if any!), otherwise return null.
            IDeviceUiExtension uiPlugin = FindDeviceUiExtension(autosamplerType);

            DisplayUiComponentRequest.Raise(new DisplayUiComponent(uiPlugin));
        }


        /// <summary>
        /// Must be called before acquisition starts, or the plugin gets nothing for that run.
        /// </summary>
        public static void StoreMethodDataReference(IMethodInfoData methodInfoData)
        {
            _currentMethodInfoData = methodInfoData;
        }


        public string TrayName
        {
            get { return _controller.TrayName; }
        }

        public IEnumerable<string> Ports
        {
            get { return _controller.Ports; }
        }

        public int SelectedPortIndex
        {
            get { return _controller.PortIndex; }
            set
            {
                _controller.PortIndex = value;
                RaisePropertyChanged(() => SelectedPortIndex);
                InitializeCommand.RaiseCanExecuteChanged();
            }
        }

        public bool PortsEnabled
        {
            get { return _controller.PortsEnabled; }
        }

        public DelegateCommand BrowseCommand { get; private set; }
        public DelegateCommand InitializeCommand { get; private set; }

        private bool CanBrowse()
        {
            // Can run while the commands are built in the constructor, so it guards the
            // controller.
            if (_controller == null)
            {
                return false;
            }
            return _controller.CanBrowse;
        }

        private void Browse()
        {
            // The tray name and initialize state change only when a file was actually chosen.
            if (_controller.BrowseTrayFile())
            {
                RaisePropertyChanged(() => TrayName);
                InitializeCommand.RaiseCanExecuteChanged();
            }
        }

        private bool CanInitialize()
        {
            return _controller.CanInitialize;
        }

        private void Initialize()
        {
            _controller.Initialize();
        }
    }
}
