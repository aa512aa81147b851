namespace DRALAREN.PelsaRa.HardwareConfiguration 
{
  /// <summary>
  /// The type values that the ventilation strap sensors can have.
  /// </summary>
  public enum VentStrapValue
  {
    /// <summary>
    /// Values start at zero, so an unset field reads GamaEnabled, not Disabled.
    /// </summary>
    GamaEnabled,
    PelsaraEnabled,
    Disabled
  }
}
