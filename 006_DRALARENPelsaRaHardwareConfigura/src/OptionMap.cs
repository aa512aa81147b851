/*
 * Holds one option per OptionType, starting from factory defaults with Model left null, and lets
 * callers replace, read, compare and remove entries. ToString builds a header from a fresh map.
 * That map holds the stored Model, a PlasmaAux value derived from the model and flow-control
 * options, and the stored VacuumManifold; every other kind is stripped and the remaining enum
 * names are concatenated. The Remove methods change the map passed in, not necessarily this
 * instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public class OptionMap
    {
        /// <summary>
        /// Keys are all sixteen OptionType members; an entry is null when the factory rejects its
        /// default or, for Model, until SetOption supplies one.
        /// </summary>
        private readonly Dictionary<OptionType, IOption> _optionMap = new Dictionary<OptionType, IOption>()
        {
            {OptionType.Model, null},
            {OptionType.PlasmaAux, OptionFactory.Make(OptionType.PlasmaAux, (int)PlasmaAuxValue.Pfc)},
            {OptionType.VacuumManifold, OptionFactory.Make(OptionType.VacuumManifold, (int)VacuumManifoldValue.Unknown)},
            {OptionType.RoughingPump, OptionFactory.Make(OptionType.RoughingPump, (int)RoughingPumpValue.L40)},
            {OptionType.TurboPump, OptionFactory.Make(OptionType.TurboPump, (int)TurboPumpValue.L350)},
            {OptionType.RoughingPumpSpeedContact, OptionFactory.Make(OptionType.RoughingPumpSpeedContact, (int)RoughingPumpSpeedContactValue.Disabled)},
            {OptionType.ExhaustFanContact, OptionFactory.Make(OptionType.ExhaustFanContact, (int)ExhaustFanContactValue.Plasma)},
            {OptionType.ChillerContact, OptionFactory.Make(OptionType.ChillerContact, (int)ChillerContactValue.NormallyOpen)},
            {OptionType.PlasmaStop, OptionFactory.Make(OptionType.PlasmaStop, (int)PlasmaStopValue.IcmJumper)},
            {OptionType.PlasmaGasFlowControl, OptionFactory.Make(OptionType.PlasmaGasFlowControl, (int)PlasmaGasFlowControlValue.PfcPineCone)},
            {OptionType.AuxGasFlowControl, OptionFactory.Make(OptionType.AuxGasFlowControl, (int)AuxGasFlowControlValue.Pfc)},
            {OptionType.MakeupGas, OptionFactory.Make(OptionType.MakeupGas, (int)MakeupGasValue.Default)},
            {OptionType.AltGas, OptionFactory.Make(OptionType.AltGas, (int)AltGasValue.Default)},
            {OptionType.HighThroughputSampleIntroSystem, OptionFactory.Make(OptionType.HighThroughputSampleIntroSystem, (int)HighThroughputSampleIntroSystemValue.NotInstalled)},
            {OptionType.CellGasMFC, OptionFactory.Make(OptionType.CellGasMFC, (int)CellGasMFCValue.Enabled)},
            {OptionType.VentStrap, OptionFactory.Make(OptionType.VentStrap, (int)VentStrapValue.GamaEnabled)}
        };
        public void SetOption(IOption optionToSet)
        {
            // The indexer adds the key if it was removed earlier; a null option throws on the Type
            // read.
            _optionMap[optionToSet.Type] = optionToSet;
        }

        public IOption GetOption(OptionType type)
        {
            // Throws KeyNotFoundException for a kind removed by one of the Remove methods.
            return _optionMap[type];
        }

        public bool Equals(IOption optionToCompare)
        {
            // Also throws KeyNotFoundException when the option's kind has been removed; an unset
            // stored entry gives false instead.
            if (optionToCompare == null || _optionMap[optionToCompare.Type] == null)
            {
                return false;
            }
            return optionToCompare.Value == _optionMap[optionToCompare.Type].Value;
        }

        public int Count
        {
            get { return _optionMap.Count; }
        }

        public Dictionary<OptionType, IOption>.ValueCollection Values
        {
            get { return _optionMap.Values; }
        }

        public string ToString(bool checkPlasmaAuxOptionFirst)
        {
            // Working on a new map leaves this instance unchanged, and the new map's own defaults
            // remain wherever nothing overwrites them, so PlasmaAux stays Pfc when Model is null.
            OptionMap map = new OptionMap();

            if (_optionMap[OptionType.Model] != null)
            {
                map.SetOption(OptionFactory.Make(OptionType.Model, _optionMap[OptionType.Model].Value));

                // PlasmaAux in the header is computed by CreatePelsaRaStylePlasmaHeaderText, so
                // for Gama models it can come from PlasmaGasFlowControl.
                map.SetOption(OptionFactory.Make(
                            OptionType.PlasmaAux,
                            CreatePelsaRaStylePlasmaHeaderText(checkPlasmaAuxOptionFirst, _optionMap, _optionMap[OptionType.Model].Value)));
            }

            map.SetOption(OptionFactory.Make(OptionType.VacuumManifold, _optionMap[OptionType.VacuumManifold].Value));

            // Only Model, PlasmaAux and VacuumManifold keys remain afterwards.
            RemoveAllFreedomFirmwareSupportedOptions(map);

            // option.Value is the IOption, so each entry adds its member name via Item.ToString,
            // and a null Model adds nothing. Enumerated as Model, PlasmaAux, VacuumManifold, model
            // S with Mfc and a motorized manifold gives "SMfcMotorized".
            return map._optionMap.Aggregate("", (current, option) => current + option.Value);
        }

        public override string ToString()
        {
            return ToString(false);
        }

        /// <summary>
        /// Dictionary.Remove ignores absent keys; afterwards GetOption throws KeyNotFoundException
        /// for these kinds.
        /// </summary>
        public static void RemoveAllFreedomFirmwareSupportedOptions(OptionMap optionMap)
        {
            optionMap._optionMap.Remove(OptionType.RoughingPump);
            optionMap._optionMap.Remove(OptionType.TurboPump);
            optionMap._optionMap.Remove(OptionType.RoughingPumpSpeedContact);
            optionMap._optionMap.Remove(OptionType.ExhaustFanContact);
            optionMap._optionMap.Remove(OptionType.ChillerContact);
            
            optionMap._optionMap.Remove(OptionType.PlasmaStop);
            optionMap._optionMap.Remove(OptionType.PlasmaGasFlowControl);
            optionMap._optionMap.Remove(OptionType.AuxGasFlowControl);
            optionMap._optionMap.Remove(OptionType.MakeupGas);
            optionMap._optionMap.Remove(OptionType.AltGas);
            optionMap._optionMap.Remove(OptionType.HighThroughputSampleIntroSystem);
            optionMap._optionMap.Remove(OptionType.CellGasMFC);
            optionMap._optionMap.Remove(OptionType.VentStrap);
        }

        /// <summary>
        /// Acts only on the argument map; after this, the PlasmaAux header value falls back to the
        /// stored PlasmaAux entry.
        /// </summary>
        public void RemoveGamaPlasmaAuxHardwareOption(OptionMap optionMap)
        {
            optionMap._optionMap.Remove(OptionType.PlasmaGasFlowControl);
            optionMap._optionMap.Remove(OptionType.AuxGasFlowControl);            
        }

        /// <summary>
        /// Acts only on the argument map; without PlasmaAux, non-Gama models take the header value
        /// from PlasmaGasFlowControl.
        /// </summary>
        public void RemovePelsaRaPlasmaAuxHardwareOption(OptionMap optionMap)
        {
            optionMap._optionMap.Remove(OptionType.PlasmaAux);
        }

        /// <summary>
        /// Returns a PlasmaAuxValue as int, mapping flow-control Mfc to Mfc and both Pfc variants
        /// to Pfc. Example: GamaX (6) with flow control Mfc and the flag false gives 1; with the
        /// flag true the stored PlasmaAux wins, giving 0 if it is still the default.
        /// </summary>
        static int CreatePelsaRaStylePlasmaHeaderText(bool checkPlasmaAuxOptionFirst, Dictionary<OptionType, IOption> currentOptionMap, int model)
        {
            if (!checkPlasmaAuxOptionFirst)
            {
                // Gama models with the flag false prefer the flow-control option, then PlasmaAux,
                // then Pfc.
                if (model == (int)ModelValue.GamaS || model == (int)ModelValue.GamaD || model == (int)ModelValue.GamaX)
                {
                    if (currentOptionMap.ContainsKey(OptionType.PlasmaGasFlowControl))
                    {
                        return (int)(currentOptionMap[OptionType.PlasmaGasFlowControl].Value == (int)PlasmaGasFlowControlValue.Mfc
                             ? PlasmaAuxValue.Mfc
                             : PlasmaAuxValue.Pfc);
                    }
                    if (currentOptionMap.ContainsKey(OptionType.PlasmaAux))
                    {
                        return currentOptionMap[OptionType.PlasmaAux].Value;
                    }

                    return (int)PlasmaAuxValue.Pfc;
                }
            }
            // Other models, or any model with the flag true, reverse that preference.
            if (checkPlasmaAuxOptionFirst || model == (int)ModelValue.Q || model == (int)ModelValue.X || model == (int)ModelValue.S || model == (int)ModelValue.D)
            {
                if (currentOptionMap.ContainsKey(OptionType.PlasmaAux))
                {
                    return currentOptionMap[OptionType.PlasmaAux].Value;
                }
                if (currentOptionMap.ContainsKey(OptionType.PlasmaGasFlowControl))
                {
                    return (int)(currentOptionMap[OptionType.PlasmaGasFlowControl].Value == (int)PlasmaGasFlowControlValue.Mfc
                        ? PlasmaAuxValue.Mfc
                        : PlasmaAuxValue.Pfc);
                }
                return (int)PlasmaAuxValue.Pfc;
            }

            return (int)PlasmaAuxValue.Pfc;
        }

    }
}
