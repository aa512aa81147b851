/*
 * Defines the option kinds and the base Item that the option classes derive from. Item keeps a
 * boxed enum member in _value, read as an int by Value and as the member name by ToString, and
 * holds two snippet lists chosen by SnippetType. OptionFactory builds options purely by naming:
 * the class shares the OptionType's name, its value enum adds "Value", and its static Make does
 * the construction.
 */
using System;

namespace DRALAREN.PelsaRa.HardwareConfiguration
{
    public enum OptionType { Model, PlasmaAux, VacuumManifold, RoughingPump, TurboPump, RoughingPumpSpeedContact, ExhaustFanContact, ChillerContact, PlasmaStop, PlasmaGasFlowControl, AuxGasFlowControl, MakeupGas, AltGas, HighThroughputSampleIntroSystem, CellGasMFC, VentStrap }

    public enum SnippetType { Config = 0, Diagnostics }

    public interface IOption
    {
        OptionType Type { get; }
        int Value { get; }
    }

    public abstract class Item : IOption
    {
        /// <summary>
        /// Set by subclass constructors; while it is null, Value and ToString throw.
        /// </summary>
        protected object _value;
        private SnippetList _configurationTableSnippets;
        private SnippetList _diagnosticsSnippets;
        protected string _group;

        public abstract OptionType Type { get; }

        public SnippetList GetSnippets(SnippetType snippetType)
        {
            switch (snippetType)
            {
                case SnippetType.Config:
                    return _configurationTableSnippets;
                case SnippetType.Diagnostics:
                    return _diagnosticsSnippets;
                default:
                    // Undefined SnippetType values give null, as does a list never set.
                    return null;
            }
        }

        public void SetSnippets(SnippetType snippetType, SnippetList snippets)
        {
            switch (snippetType)
            {
                case SnippetType.Config:
                    _configurationTableSnippets = snippets;
                    break;
                case SnippetType.Diagnostics:
                    _diagnosticsSnippets = snippets;
                    break;
            }
        }

        public string Group
        {
            get { return _group; }
        }

        /// <summary>
        /// Unboxing to int works because the stored enums have int as their underlying type.
        /// </summary>
        public int Value { get { return (int)_value; } }

        public override string ToString()
        {
            return _value.ToString();
        }
    }

    public class OptionFactory
    {
        public static IOption Make(OptionType optionType, int optionValue)
        {
            if (Enum.IsDefined(typeof(OptionType), optionType))
            {
                var itemType = GetClassFromEnumItem(optionType);

                var valueTypeName = itemType.FullName + "Value";
                var itemValueType = Type.GetType(valueTypeName);
                // Make(RoughingPump, 3) resolves RoughingPumpValue, finds 3 defined as L40 and
                // returns RoughingPumpL40; Make(RoughingPump, 1) returns null.
                if (Enum.IsDefined(itemValueType, optionValue))
                {
                    return itemType.GetMethod("Make").Invoke(null, new object[] { optionValue }) as IOption;
                }
            }
            return null;
        }

        private static Type GetClassFromEnumItem(OptionType optionType)
        {
            var className = String.Format("{0}.{1}", typeof(IOption).Namespace, optionType.ToString());
            return Type.GetType(className);

        }
    }

}
