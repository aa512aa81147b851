/*
 * Declares integer-coded enums for instrument model kinds and instrument families.
 */
namespace DRALAREN.PelsaRa.HardwareConfiguration
{
	public enum InstrumentModelTypeValue
	{
		Unknown = 0,
		S,
		XorXX,
		D,
		Q
	}

	public enum InstrumentTypeValue
	{
		PelsaRa,
		Gama
	}
}
