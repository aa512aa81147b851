/*
 * Backs a dialog for adding an acquisition environment. The user picks a mode, a gas and two
 * options, and the view model composes a suggested name from them and decides whether OK can be
 * pressed. Every setter for gas, mode or option recomputes the modifier and then the name.
 * Choosing Std clears the gas, disables the gas field, forces DACS unlinked and locks that
 * checkbox. OkCommand does nothing on execute and is gated only by IsOkEnabled, which refuses
 * names already in the list passed in. Answer copies the choices onto the request and runs the
 * callback only when OK is allowed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using CommonControls;
using CommonControls.Gases;
using CommonControls.Upgrade.Models;
using DRALAREN.PelsaRa.Utility;
using DRALAREN.Lanritro.AcquisitionEnvironment.Models;

namespace DRALAREN.Lanritro.AcquisitionEnvironment.ViewModels
{
    public class AddAcqEnvViewModel : ObservableModel
    {

        #region Class Variables

        /// <summary>
        /// The existing names are kept by reference as passed in. IsOkEnabled refuses any composed
        /// name that matches one of them.
        /// </summary>
        private readonly List<string> _acqEnvNames;
        private readonly GasNameList _gasNameList;
        private readonly List<ModeType> _modes;

        #endregion Class Variables

        #region Constructor
        public AddAcqEnvViewModel(List<string> acqEnvNames, bool isModelX, Mode mode)
        {
            _acqEnvNames = acqEnvNames;
            _gasNameList = new GasNameList(isModelX);
            // Maps each Mode to the display text that ComposeProfileName appends after the gas
            // name.
            _modes = new List<ModeType>
            { 
                new ModeType(Mode.Std, Strings.Standard),
                new ModeType(Mode.Drc, Strings.ModeDrc),
                new ModeType(Mode.Ked, Strings.ModeKed)
            };

            // Execute returns at once. The command only exposes IsOkEnabled as CanExecute, which
            // Answer also checks.
            OkCommand = new RelayCommand(x =>
            {
                return;// Continue processing in window code behind.                
            }, x => IsOkEnabled);

            // The setter acts only if mode differs from the field's initial default(Mode). When it
            // runs, it applies the Std rules and the enable flags.
            SelectedMode = mode;
            CustomQid = false;
            // Called explicitly because the setters above do nothing when the value is unchanged.
            // This guarantees the modifier and name are built at least once.
            SetModifier();
            ComposeProfileName();
        }

        #endregion Constructor

        #region View Model Properties

        public List<string> VisibleGases
        {
            // Returns a new list on each get.
            get { return _gasNameList.ToList(); }
        }
        public List<ModeType> Modes { get { return _modes; } }
        public ICommand OkCommand { get; private set; }

        private string _selectedGas;
        public string SelectedGas
        {
            get { return _selectedGas; }
            set
            {
                if (_selectedGas != value)
                {
                    _selectedGas = value;
                    OnPropertyChanged(() => SelectedGas);

                    // Recompose the profile name
                    ComposeProfileName();
                }
            }
        }

        private string _acqEnvName;
        public string AcqEnvName
        {
            get { return _acqEnvName; }
            set
            {
                if (_acqEnvName != value)
                {
                    _acqEnvName = value;
                    OnPropertyChanged(() => AcqEnvName);
                }
            }
        }

        private string _gasName;
        public string GasName
        {
            get { return _gasName; }
            set
            {
                if (_gasName != value)
                {
                    _gasName = value;
                    // Writing the field directly bypasses the SelectedGas setter. No SelectedGas
                    // notification is raised, and the name is composed once, below.
                    _selectedGas = value; // this will force the OK button to enable 
                    OnPropertyChanged(() => GasName);
                    SetModifier();
                    // Recompose the profile name
                    ComposeProfileName();
                }
            }
        }

        private bool _customQid;
        public bool CustomQid
        {
            get { return _customQid; }
            set
            {
                if (_customQid != value)
                {
                    _customQid = value;
                    OnPropertyChanged(() => CustomQid);
                    SetModifier();
                    // Recompose the profile name
                    ComposeProfileName();
                }
            }
        }

        private bool _dacsUnlinked;
        public bool DacsUnlinked
        {
            get { return _dacsUnlinked; }
            set
            {
                if (_dacsUnlinked != value)
                {
                    _dacsUnlinked = value;
                    OnPropertyChanged(() => DacsUnlinked);
                    SetModifier();
                    // Recompose the profile name
                    ComposeProfileName();
                }
            }
        }

        private Mode _selectedMode;
        public Mode SelectedMode
        {
            get { return _selectedMode; }
            set
            {
                if (_selectedMode != value)
                {
                    // The field is set before the nested setters below, so each ComposeProfileName
                    // they trigger already sees the new mode.
                    _selectedMode = value;
                    // enable the field by default
                    DacsUnlinkedEnabled = true;
                    GasNameEnabled = true;
                    // Both options are reset on every mode change. For Std, the block below then
                    // sets DacsUnlinked back to true, so the name ends with "Standard" followed by
                    // the Unlinked text.
                    DacsUnlinked = false;
                    CustomQid = false;
                    // if standard was selected, disable the gas name field and check DACS UnLinked
                    if (_selectedMode == Mode.Std)
                    {
                        SelectedGas = "";
                        GasNameEnabled = false;
                        DacsUnlinked = true;
                        DacsUnlinkedEnabled = false;
                    }
                    OnPropertyChanged(() => SelectedMode);
                    SetModifier();
                    // Recompose the profile name
                    ComposeProfileName();
                }
            }
        }

        private bool _gasNameEnabled;
        public bool GasNameEnabled
        {
            get { return _gasNameEnabled; }
            set
            {
                if (_gasNameEnabled != value)
                {
                    _gasNameEnabled = value;
                    OnPropertyChanged(() => GasNameEnabled);
                }
            }
        }
        private bool _dacsUnlinkedEnabled;
        public bool DacsUnlinkedEnabled
        {
            get { return _dacsUnlinkedEnabled; }
            set
            {
                if (_dacsUnlinkedEnabled != value)
                {
                    _dacsUnlinkedEnabled = value;
                    OnPropertyChanged(() => DacsUnlinkedEnabled);
                }
            }
        }

        public bool IsInstalled
        {
            get
            {
                return AcquisitionEnvironmentController.IsFlexMode();
            }
        }

        public bool IsOkEnabled
        {
            get
            {
                // remove any extra whitespace and trim, then compare
                var profileName = string.Join(" ", AcqEnvName.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
                // OK needs either Std mode or a gas from one of the two gas properties, plus a
                // non-empty name.
                if (SelectedMode == Mode.Std || (!string.IsNullOrEmpty(SelectedGas) || !string.IsNullOrEmpty(GasName)))
                {
                    if (!String.IsNullOrEmpty(AcqEnvName))
                    {
                        // Compares the whitespace-collapsed name exactly and case-sensitively
                        // against every existing name. For example, "  X   DRC " becomes "X DRC"
                        // before the check.
                        return _acqEnvNames.ToList().All(e => e != profileName);
                    }
                }

                return false;
            }
        }
        #endregion View Model Properties

        #region Other Methods
        /// <summary>
        /// Std always yields "Standard". Otherwise SelectedGas is preferred over GasName, followed
        /// by the mode text, and with no gas in a non-Std mode the name stays empty. For example,
        /// gas X in Drc with DacsUnlinked gives "X", the ModeDrc text, then the Unlinked text,
        /// separated by spaces.
        /// </summary>
        private void ComposeProfileName()
        {
            AcqEnvName = "";
            if (SelectedMode == Mode.Std)
            {
                AcqEnvName = "Standard";
            }
            else if (!String.IsNullOrEmpty(SelectedGas))
            {
                var modeString = Modes.FirstOrDefault(x => x.Type == SelectedMode).Name;
                AcqEnvName = SelectedGas + " " + modeString;
            }
            else if (!String.IsNullOrEmpty(GasName))
            {
                var modeString = Modes.FirstOrDefault(x => x.Type == SelectedMode).Name;
                AcqEnvName = GasName + " " + modeString;
            }

            if (!string.IsNullOrEmpty(_modifier))
            {
                // Appends the modifier only when a base name was formed above, so a non-Std mode
                // with no gas keeps an empty name.
                if (SelectedMode == Mode.Std || (SelectedMode != Mode.Std && (!string.IsNullOrEmpty(SelectedGas) || !string.IsNullOrEmpty(GasName))))
                {
                    AcqEnvName += " " + _modifier;
                }
            }
        }

        private string _modifier = string.Empty;

        /// <summary>
        /// Only one modifier is used, and DacsUnlinked takes precedence over CustomQid when both
        /// are set.
        /// </summary>
        private void SetModifier()
        {
            _modifier = string.Empty;

            if (DacsUnlinked)
            {
                _modifier = Strings.Unlinked;
            }
            else if (CustomQid)
            {
                _modifier = Strings.CustomQID;
            }
        }

        /// <summary>
        /// The dialog's answer to the add request once OK is pressed: the request takes the name,
        /// gas, mode and options and goes on (its callback) only while OK is enabled, so a name
        /// already in use is refused.
        /// </summary>
        public void Answer(AddAcqEnvNotification request, Action callback)
        {
            // The same check as OK's CanExecute, so a duplicate or incomplete name leaves the
            // request untouched and the callback uncalled.
            if (!OkCommand.CanExecute(null))
                return;
            request.AcqEnvName = AcqEnvName;
            // SelectedGas is used here because the GasName setter also writes it, so either input
            // path reaches the request.
            request.GasName = SelectedGas;
            request.Mode = SelectedMode;
            request.CustomQid = CustomQid;
            request.DacsUnlinked = DacsUnlinked;
            callback();
        }
        #endregion
    }
}
