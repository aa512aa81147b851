/*
 * Declares two enums: exhaust fan contact source and high-throughput intro installation.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
	public enum ExhaustFanContactValue
	{
		Plasma = 0,
		RoughPump
	}

	public enum HighThroughputSampleIntroSystemValue
	{
		NotInstalled = 0,
		Installed
	}
}
