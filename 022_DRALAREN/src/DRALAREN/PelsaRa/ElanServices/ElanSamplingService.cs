/*
 * Lets managed callers set controls on the native sample panes. A manual-sampling control and a
 * write-to-dataset check box are set through Win32 dialog calls, and a sampling result is kept in
 * a static field.
 */
using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.ElanServices
{
	public unsafe partial class ElanSamplingService : ISamplingService
	{
		public virtual unsafe void SetUseManualSampling([MarshalAs(UnmanagedType.U1)] bool useManualSampling)
		{
			// If the control cannot be found, the call does nothing.
			HWND__* dlgItem = Module1.GetDlgItem(Module1.hwndSampleBatchPane, 51041);
			if (dlgItem != null)
			{
				Module1.SendMessage(dlgItem, 241U, (uint)(useManualSampling ? 1 : 0), 0);
			}
		}

		public static void SetSamplingResult(SamplingResult result)
		{
			ElanSamplingService.g_samplingResult = result;
		}

		public virtual void IsToDataSet([MarshalAs(UnmanagedType.U1)] bool isChecked)
		{
			int checkState;
			if (isChecked)
			{
				checkState = 1;
			}
			else
			{
				checkState = 0;
			}
			Module1.CheckDlgButton(Module1.hwndSampleManualPane, 180, (uint)checkState);
			// The check box and the native flag are both set, so the pane and the stored flag
			// match.
			Module1.bSampleWriteToDataset = (isChecked ? 1 : 0);
		}

		private static SamplingResult g_samplingResult = SamplingResult.Unknown;
	}
}
