/*
 * Edits the two cell gas channels, A and B, of an upgrade, storing every name, type and mode in
 * one GasesInfoModel. Setting a gas type sets its mode (Helium gives KED, any other gas DRC) and
 * resets its name from the gas table. When both names become equal, the other channel's name gets
 * a numeric suffix. The full constructor fills the gas and mode lists and then applies defaults
 * that depend on the model X flag and on whether channel B is used. Read-only flags report which
 * combinations of gases and modes are allowed.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using CommonControls.Gases;
using CommonControls.Upgrade.Models;
using DRALAREN.PelsaRa.Utility;

namespace CommonControls.Upgrade.ViewModels
{
    public class GasesInfoViewModel : ObservableModel
    {
        /// <summary>
        /// Backing store for every cell gas property; the view model keeps no copies of names,
        /// types or modes.
        /// </summary>
        private readonly GasesInfoModel _gasesInfoModel;
        private readonly bool _isModelX;
        private bool _isCellGasBUsed;

        private ObservableCollection<Utility.DisplayValueItem> _visibleGases;

        /// <summary>
        /// Static, so all instances share it; it is rebuilt each time the full constructor runs.
        /// </summary>
        public static List<ModeType> Modes { get; set; }

        public ObservableCollection<Utility.DisplayValueItem> VisibleGases
        {
            get
            {
                return _visibleGases;
            }
            set
            {
                if (_visibleGases != value)
                {
                    _visibleGases = value;
                    OnPropertyChanged("VisibleGases");
                }
            }
        }

        /// <summary>
        /// Only creates an empty model; no gas list is built and no defaults are applied.
        /// </summary>
        public GasesInfoViewModel()
        {
            _gasesInfoModel = new GasesInfoModel();
        }

        public GasesInfoViewModel(GasesInfoModel gasesInfoModel, bool isModelX, bool isCellGasBUsed)
        {
            // Lists the selectable gases, skipping the first table entry and placing the Undefined
            // entry right after Oxygen.
            VisibleGases = new ObservableCollection<Utility.DisplayValueItem>();
            foreach (var gas in StaticGasTypes.Gases.Skip(1))
            {
                VisibleGases.Add(new Utility.DisplayValueItem { Type = gas.Key.Value(), Name = gas.Value, ListIndex = 0 });
                if (gas.Key == GasEnum.Oxygen)
                {
                    VisibleGases.Add(new Utility.DisplayValueItem { Name = StaticGasTypes.Gases[GasEnum.Undefined], Type = GasEnum.Undefined });
                }
            }

            Modes = new List<ModeType>
            {
                new ModeType(Mode.None, string.Empty),
                new ModeType(Mode.DRC, Strings.Upgrade_Drc),
                new ModeType(Mode.KED, Strings.Upgrade_Ked)
            };

            // IsCellGasBUsed and the model must both be set before SetDefaults, which reads the
            // flag and writes the model.
            _isModelX = isModelX;
            IsCellGasBUsed = isCellGasBUsed;
            _gasesInfoModel = gasesInfoModel;
            SetDefaults(isModelX);
        }

        /// <summary>
        /// Gas types go through the public setters, so each also sets its mode and name. Model X
        /// gets A as Helium/KED and B as Methane/DRC; otherwise A is Ammonia/DRC and B is
        /// Helium/KED.
        /// </summary>
        private void SetDefaults(bool isModelX)
        {
            CellGasAType = GasEnum.Ammonia.Value();
            CellGasAMode = Mode.DRC;
            CellGasBType = GasEnum.Helium.Value();
            CellGasBMode = Mode.KED;

            if (isModelX)
            {
                CellGasAType = GasEnum.Helium.Value();
                CellGasAMode = Mode.KED;
                CellGasBType = GasEnum.Methane.Value();
                CellGasBMode = Mode.DRC;
            }

            // Rewrites both names straight from the table, without notices, dropping any suffix
            // added along the way; e.g. for model X, setting A to Helium while B still held Helium
            // briefly made B 'Helium-1'.
            _gasesInfoModel.CellGasAName = StaticGasTypes.Gases[(GasEnum)CellGasAType];
            _gasesInfoModel.CellGasBName = StaticGasTypes.Gases[(GasEnum)CellGasBType];

            if (!IsCellGasBUsed)
            {
                // Overrides the DRC mode that SetMode picks for any gas other than Helium, so an
                // unused channel B ends with type -1 and mode None.
                CellGasBType = -1;
                CellGasBMode = Mode.None;
            }
        }

        public string CellGasAName
        {
            get { return _gasesInfoModel.CellGasAName; }
            set
            {
                if (_gasesInfoModel.CellGasAName == value)
                {
                    return;
                }

                _gasesInfoModel.CellGasAName = value;
                OnPropertyChanged("CellGasAName");
                // Raises A's change first, then gives B a suffixed name if the two names now
                // match.
                AdjustCellGasName(false);
            }
        }

        /// <summary>
        /// Does nothing unless both names are equal; then true renames A from B's name and false
        /// renames B from A's name. Each caller passes the other channel, so the channel just
        /// edited keeps its text; e.g. setting B to 'Helium' while A is 'Helium' makes A
        /// 'Helium-1'. The nested setter call returns here at once, because the names then differ.
        /// </summary>
        private void AdjustCellGasName(bool cellGasA)
        {
            if (CellGasAName != CellGasBName)
            {
                return;
            }

            if (cellGasA)
            {
                CellGasAName = WithUniqueSuffix(CellGasBName);
            }
            else
            {
                CellGasBName = WithUniqueSuffix(CellGasAName);
            }
        }

        /// <summary>
        /// Text after the last '-' is incremented when it parses as an integer; otherwise "-1" is
        /// appended. Examples: "Helium" -&gt; "Helium-1", "Helium-1" -&gt; "Helium-2".
        /// </summary>
        private string WithUniqueSuffix(string gasName)
        {
            var suffix = 1;
            var pos = gasName.LastIndexOf('-');
            if (pos == -1)
            {
                return gasName + "-" + suffix;
            }
            // Empty or non-numeric text after the last '-' also gets '-1', e.g. 'Gas-' becomes
            // 'Gas--1'.
            if (!int.TryParse(gasName.Substring(pos + 1), out suffix))
            {
                return gasName + "-1";
            }
            return gasName.Substring(0, pos) + "-" + ++suffix;
        }

        public string CellGasBName
        {
            get { return _gasesInfoModel.CellGasBName; }
            set
            {
                if (_gasesInfoModel.CellGasBName == value)
                {
                    return;
                }

                _gasesInfoModel.CellGasBName = value;
                // Unlike CellGasAName, the name clash is resolved before B's own change is raised.
                AdjustCellGasName(true);
                OnPropertyChanged("CellGasBName");
            }
        }

        public int CellGasAType
        {
            get { return _gasesInfoModel.CellGasAType; }
            set
            {
                if (CellGasAName == value.ToString() && _gasesInfoModel.CellGasAType == value)
                {
                    return;
                }

                // The type drives the rest: SetMode picks the mode, SetName resets the name, and
                // only then is CellGasAType announced.
                _gasesInfoModel.CellGasAType = value;
                SetMode(value, true);

                SetName(true);

                OnPropertyChanged("CellGasAType");
            }
        }

        public int CellGasBType
        {
            get { return _gasesInfoModel.CellGasBType; }
            set
            {
                if (CellGasBName == value.ToString() && _gasesInfoModel.CellGasBType == value)
                {
                    return;
                }

                _gasesInfoModel.CellGasBType = value;
                SetMode(value, false);
                SetName(false);

                OnPropertyChanged("CellGasBType");
            }
        }

        /// <summary>
        /// Writes the table name into the model directly, with no notice for the name itself, then
        /// resolves a clash by renaming the other channel through its setter.
        /// </summary>
        private void SetName(bool isCellA)
        {
            if (isCellA)
            {
                _gasesInfoModel.CellGasAName = StaticGasTypes.Gases[(GasEnum)CellGasAType];;
                AdjustCellGasName(false);
            }
            else
            {
                _gasesInfoModel.CellGasBName = StaticGasTypes.Gases[(GasEnum)CellGasBType];
                AdjustCellGasName(true);
            }
        }

        /// <summary>
        /// The mode setters raise a notice only when the mode actually changes.
        /// </summary>
        private void SetMode(int gasType, bool isCellA)
        {
            if (isCellA)
            {
                CellGasAMode = (gasType == GasEnum.Helium.Value()) ? Mode.KED : Mode.DRC;
            }
            else
            {
                CellGasBMode = (gasType == GasEnum.Helium.Value()) ? Mode.KED : Mode.DRC;
            }
        }

        public Mode CellGasAMode
        {
            get { return _gasesInfoModel.CellGasAMode; }
            set
            {
                if (_gasesInfoModel.CellGasAMode == value)
                {
                    return;
                }

                _gasesInfoModel.CellGasAMode = value;
                OnPropertyChanged("CellGasAMode");
            }
        }

        public Mode CellGasBMode
        {
            get { return _gasesInfoModel.CellGasBMode; }
            set
            {
                if (_gasesInfoModel.CellGasBMode == value)
                {
                    return;
                }

                _gasesInfoModel.CellGasBMode = value;
                OnPropertyChanged("CellGasBMode");
            }
        }

        /// <summary>
        /// The validity flags check the current types only: B may not be Ammonia, and A may not be
        /// Oxygen unless built for model X.
        /// </summary>
        public bool ValidCellGasBName
        {
            get { return (CellGasBType != GasEnum.Ammonia.Value()); }
        }

        public bool ValidCellGasAName
        {
            get { return (CellGasAType != GasEnum.Oxygen.Value() || _isModelX); }
        }

        public bool GasesDiffer
        {
            get { return (CellGasAType != CellGasBType); }
        }

        public GasesInfoModel Model
        {
            get { return _gasesInfoModel; }
        }

        /// <summary>
        /// Raises a change notice on every assignment, even when the value is unchanged.
        /// </summary>
        public bool IsCellGasBUsed
        {
            get { return _isCellGasBUsed; }
            set
            {
                _isCellGasBUsed = value;
                OnPropertyChanged("IsCellGasBUsed");
            }
        }

        /// <summary>
        /// True only for one DRC and one KED channel, in either order; two DRC channels give false
        /// here but true for MustContainDrcGas.
        /// </summary>
        public bool MustContainDrcAndKedGas
        {
            get
            {
                return (CellGasAMode == Mode.DRC && CellGasBMode == Mode.KED) ||
                       (CellGasAMode == Mode.KED && CellGasBMode == Mode.DRC);
            }
        }

        public bool MustContainDrcGas
        {
            get { return (CellGasAMode == Mode.DRC || CellGasBMode == Mode.DRC); }
        }

        public bool MustContainKedGas
        {
            get { return (CellGasAMode == Mode.KED || CellGasBMode == Mode.KED); }
        }

        public string ChooseGasesText
        {
            get
            {
                if (_isModelX)
                {
                    return Strings.ChooseGasesTextFor300x;
                }
                return Strings.ChooseGasesText;
            }
        }


        /// <summary>
        /// Mode.None acts as a wildcard and always matches; any other mode must equal channel A's
        /// current mode.
        /// </summary>
        public bool ChannelAIsMode(Mode mode)
        {
            if (mode == Mode.None)
            {
                return true;
            }
            return CellGasAMode == mode;
        }

        public bool ChannelBIsMode(Mode mode)
        {
            if (mode == Mode.None)
            {
                return true;
            }
            return CellGasBMode == mode;
        }
    }
}
