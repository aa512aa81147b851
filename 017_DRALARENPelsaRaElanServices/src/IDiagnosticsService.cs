/*
 * Reads the current pressure and, by item mnemonic, takes items online or offline or overrides
 * their value.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
    public interface IDiagnosticsService
    {
        double CurrentPressure { get; }
        void MakeItemOnlineOffline(string mnemonic, bool offline);
        void SetOverrideValue(string mnemonic, string newValue);
    }
}
