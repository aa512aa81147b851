namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics
{
    /// <summary>
    /// How a diagnostics item may be overridden.
    /// </summary>
    public enum DiagnosticOverrideType
    {
        NO_OVERRIDE,
        NUMERIC_OVERRIDE,
        SELECT_OVERRIDE,
        SERVICE_MODE_DAC_PARAMETERS_BUTTONS
    }
}
