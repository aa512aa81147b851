/*
 * Carries one numeric real-time point with the same fields as SignalData. The real-time service
 * picks its own overload for it by static type.
 */
namespace DRALAREN.PelsaRa.ElanServices
{
	public class NumericData : SignalData
	{
		public NumericData(int mode, double xTime, double yIntensity, int analyteIdx, int replicate, int reading, int totalReadings, int totalReplicates, string analyteName, double analyteMass) : base(mode, xTime, yIntensity, analyteIdx, replicate, reading, totalReadings, totalReplicates, analyteName, analyteMass)
		{
		}
	}
}
