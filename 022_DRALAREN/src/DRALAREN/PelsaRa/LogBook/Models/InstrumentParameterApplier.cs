using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.LogBook.Models
{
	public class InstrumentParameterApplier : IInstrumentParameterApplier
	{
		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadConditionFile(string conditionFile)
		{
			// Returns the native loader's result for the condition file type.
			return Module1.LoadFile(ELANFILE_TYPE.ELANFILE_CONDITION, conditionFile);
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool LoadMassCalFile(string massCalFile)
		{
			// Same as above, but for the mass calibration file type.
			return Module1.LoadFile(ELANFILE_TYPE.ELANFILE_MASSCAL, massCalFile);
		}
	}
}
