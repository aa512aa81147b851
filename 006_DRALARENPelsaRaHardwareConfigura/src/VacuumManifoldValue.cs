/*
 * Names the vacuum manifold kinds a hardware configuration can record.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration {
  /// <summary>
  /// Unknown is zero, so an unset value reads as Unknown; Pneumatic is 1, Motorized 2.
  /// </summary>
  public enum VacuumManifoldValue { Unknown = 0, Pneumatic, Motorized }
}
