namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Diagnostics
{
    /// <summary>
    /// The sections of the instrument that the schematic shows, one tile each.
    /// </summary>
    public enum DiagnosticsComponentType
    {
        Cell,
        Cones,
        Cooling,
        Detector,
        Gases,
        MainQuad,
        Power,
        Prefilter,
        QID,
        RF,
        Torch,
        VacuumPump,
        Ventilation,
        XYZ
    }
}
