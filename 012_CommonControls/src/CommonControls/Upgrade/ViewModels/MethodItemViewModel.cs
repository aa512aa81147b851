/*
 * Presents one method entry for the upgrade view: numbers become two-decimal strings, and the mode
 * becomes its localized label. GasAndMode names the cell gas the entry runs on. That gas name is
 * derived from the shared GasesInfoViewModel and cached. Any property change there refreshes the
 * cache and announces GasAndMode. IsValid compares the gas and mode shown in GasAndMode with the
 * channel whose value is above zero.
 */
using System;
using DRALAREN.PelsaRa.Utility;
using CommonControls.Upgrade.Models;
using CommonControls.Utility;

namespace CommonControls.Upgrade.ViewModels
{
    public class MethodItemViewModel : ObservableModel, IFileItemViewModel
    {
        private readonly MethodItemModel _methodItemModel;
        private readonly GasesInfoViewModel _gasesInfoViewModel;
        /// <summary>
        /// Cached result of CalculateMainGasName, refreshed only by the constructor and the gases
        /// change handler.
        /// </summary>
        private string _mainGasName;

        public string Analyte
        {
            get { return _methodItemModel.Analyte; }
        }

        public string Mass
        {
            // Uses the current culture, e.g. 55.9349 gives '55.93'.
            get { return _methodItemModel.Mass.ToString("F2"); }
        }

        public string Mode
        {
            get { return ModeToString(_methodItemModel.Mode); }
        }

        public string GasAndMode
        {
            get
            {
                // Any mode other than STD, None included, yields gas name plus mode label; with
                // None both parts are empty and the result is a single space.
                if (_methodItemModel.Mode != DRALAREN.PelsaRa.Utility.Mode.STD)
                {
                    return (_mainGasName + " " + ModeToString(_methodItemModel.Mode));
                }

                return Strings.Upgrade_Standard;
            }
        }

        public string CellGasA
        {
            get { return _methodItemModel.CellGasA.ToString("F2"); }
        }

        public string CellGasB
        {
            get { return _methodItemModel.CellGasB.ToString("F2"); }
        }

        public string Rpa
        {
            get { return _methodItemModel.Rpa.ToString("F2"); }
        }

        public string Rpq
        {
            get { return _methodItemModel.Rpq.ToString("F2"); }
        }

        public MethodItemViewModel(MethodItemModel methodItemmodel, GasesInfoViewModel gasesInfoViewModel)
        {
            _methodItemModel = methodItemmodel;
            _gasesInfoViewModel = gasesInfoViewModel;
            _gasesInfoViewModel.PropertyChanged += GasesInfoViewModelOnPropertyChanged;
            _mainGasName = CalculateMainGasName();
        }

        private void GasesInfoViewModelOnPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs propertyChangedEventArgs)
        {
            // Recomputes for every property name, since the names and modes it reads can change
            // through several setters.
            _mainGasName = CalculateMainGasName();
            OnPropertyChanged("GasAndMode");
        }

        private static string ModeToString(DRALAREN.PelsaRa.Utility.Mode mode)
        {
            switch (mode)
            {
                case DRALAREN.PelsaRa.Utility.Mode.DRC:
                    return Strings.Upgrade_Drc;
                case DRALAREN.PelsaRa.Utility.Mode.KED:
                    return Strings.Upgrade_Ked;
                case DRALAREN.PelsaRa.Utility.Mode.STD:
                    return Strings.Upgrade_Standard;
                default:
                    return "";
            }
        }

        /// <summary>
        /// When the two channels' modes differ, the entry's own mode picks the channel; when they
        /// match, the entry's cell gas A value decides.
        /// </summary>
        private string CalculateMainGasName()
        {
            if (_gasesInfoViewModel.CellGasAMode != _gasesInfoViewModel.CellGasBMode)
            {
                return CalculateMainGasNameForDifferentModes();
            }
            return CalculateMainGasNameForLikeModes();
        }

        private string CalculateMainGasNameForLikeModes()
        {
            switch (_methodItemModel.Mode)
            {
                case DRALAREN.PelsaRa.Utility.Mode.DRC:
                case DRALAREN.PelsaRa.Utility.Mode.KED:
                    // A positive gas A value picks A's name, otherwise B's; e.g. CellGasA 0 with
                    // CellGasB 4.5 gives B.
                    return (_methodItemModel.CellGasA > 0) ? _gasesInfoViewModel.CellGasAName : _gasesInfoViewModel.CellGasBName;
            }

            return "";
        }

        private string CalculateMainGasNameForDifferentModes()
        {
            switch (_methodItemModel.Mode)
            {
                case DRALAREN.PelsaRa.Utility.Mode.DRC:
                    // E.g. A as Helium/KED and B as Ammonia/DRC give 'Ammonia' for a DRC entry; if
                    // neither channel runs the entry's mode, B is used.
                    return (_gasesInfoViewModel.CellGasAMode == DRALAREN.PelsaRa.Utility.Mode.DRC) ? _gasesInfoViewModel.CellGasAName : _gasesInfoViewModel.CellGasBName;
                case DRALAREN.PelsaRa.Utility.Mode.KED:
                    return (_gasesInfoViewModel.CellGasAMode == DRALAREN.PelsaRa.Utility.Mode.KED) ? _gasesInfoViewModel.CellGasAName : _gasesInfoViewModel.CellGasBName;
            }

            return "";
        }

        public bool IsValid
        {
            get
            {
                // The last space separates the gas name from the mode label, so a gas name
                // containing spaces stays whole; with no space at all, the entry counts as valid.
                var pos = GasAndMode.LastIndexOf(" ", StringComparison.Ordinal);
                if (pos == -1)
                {
                    return true;
                }

                DRALAREN.PelsaRa.Utility.Mode mode;
                // Reads the localized label as a Mode member name; a label that is not one skips
                // the check.
                if (!Enum.TryParse(Mode.Trim(), out mode))
                {
                    return true;
                }

                //is Cell Gas A Used
                var isCellGasAUsed = Convert.ToDouble(CellGasA) > 0;
                //is Cell Gas B Used
                var isCellGasBUsed = Convert.ToDouble(CellGasB) > 0;
                // The two-decimal strings are read back, so a value below 0.005 shows as '0.00'
                // and counts as unused; with both channels used, or neither, the entry is valid.
                if (isCellGasAUsed && isCellGasBUsed)
                {
                    return true;
                }

                // Each used channel must match both the gas name and the mode shown in GasAndMode.
                var gasName = GasAndMode.Substring(0, pos).Trim();
                if (isCellGasAUsed)
                {
                    if (gasName != _gasesInfoViewModel.CellGasAName || mode != _gasesInfoViewModel.CellGasAMode)
                    {
                        return false;
                    }
                }
                if (isCellGasBUsed)
                {
                    if (gasName != _gasesInfoViewModel.CellGasBName || mode != _gasesInfoViewModel.CellGasBMode)
                    {
                        return false;
                    }
                }
                return true;
            }
        }
    }
}
