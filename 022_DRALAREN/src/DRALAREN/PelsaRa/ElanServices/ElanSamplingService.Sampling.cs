using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.ElanServices
{
	/// <summary>
	/// The sample file, batch run and sample ID half of ElanSamplingService.
	/// </summary>
	public partial class ElanSamplingService
	{
		public virtual bool IsAcqInProgress
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				return Module1.g_bAcquisitionInProgress != 0;
			}
		}

		public virtual void OpenSample(string sampleFilePath)
		{
			Module1.LoadFile(ELANFILE_TYPE.ELANFILE_SAMPLE, sampleFilePath);
		}

		/// <summary>
		/// Runs the sample batch rows from..to. The application reports the outcome through
		/// SetSamplingResult before the run returns; Unknown when it reported none.
		/// </summary>
		public virtual SamplingResult StartSampling(int from, int to)
		{
			ElanSamplingService.g_samplingResult = SamplingResult.Unknown;
			Module1.AnalyzeSampleBatch(from, to);
			return ElanSamplingService.g_samplingResult;
		}

		/// <summary>
		/// Writes the sample ID into the manual sample pane's sample ID box.
		/// </summary>
		public virtual unsafe void SetSampleID(string id)
		{
			fixed (char* text = id)
			{
				Module1.SetDlgItemTextW(Module1.hwndSampleManualPane, 181, text);
			}
		}

		[return: MarshalAs(UnmanagedType.U1)]
		public virtual bool ValidAutosampler()
		{
			return Module1.g_bAutosamplerValid != 0;
		}
	}
}
