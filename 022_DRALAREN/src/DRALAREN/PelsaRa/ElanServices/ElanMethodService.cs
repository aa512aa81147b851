/*
 * Gives managed callers access to settings of the native method held in
 * Module1.g_pElanMethodCurrent. UseFias reads a flag from that method. SetPumpSetting opens a
 * method file, writes three pump times into the current method and saves it back to the same path.
 * RaiseUseFiasChanged lets outside code notify subscribers of UseFiasChanged through the
 * registered method service.
 */
using System;
using System.Runtime.InteropServices;

namespace DRALAREN.PelsaRa.ElanServices
{
	public partial class ElanMethodService : IMethodService
	{
		public virtual unsafe bool UseFias
		{
			[return: MarshalAs(UnmanagedType.U1)]
			get
			{
				bool result;
				// With no current method the flag reads false rather than dereferencing a null
				// pointer; only a native value of exactly 1 counts as true.
				if (Module1.g_pElanMethodCurrent != null)
				{
					result = (Module1.CElanMethodData_GetUseFias((CElanMethodData*)Module1.g_pElanMethodCurrent) == 1);
				}
				else
				{
					result = false;
				}
				return result;
			}
		}

		public virtual event EventHandler<EventArgs> UseFiasChanged;

		protected virtual void OnUseFiasChanged(object sender, EventArgs e)
		{
			EventHandler<EventArgs> handler = this.UseFiasChanged;
			if (handler != null)
			{
				handler(sender, e);
			}
		}

		public virtual unsafe void SetPumpSetting(string methodFilePath, int sampleFlushTime, int readDelayTime, int washTime)
		{
			this.OpenMethod(methodFilePath);
			CPumpSettings* ptr = Module1.CElanMethodData_GetPumpSettings((CElanMethodData*)Module1.g_pElanMethodCurrent);
			Module1.CPumpSettings_SetSampleFlushTime(ptr, sampleFlushTime);
			Module1.CPumpSettings_SetReadDelayTime(ptr, readDelayTime);
			Module1.CPumpSettings_SetWashTime(ptr, washTime);
			this.SaveMethod(methodFilePath);
		}

		public static void RaiseUseFiasChanged()
		{
			// The registered method service must be this class: any other type makes the cast
			// throw. That service, not this instance, is passed as the sender.
			ElanMethodService elanMethodService = (ElanMethodService)ServiceLocator.MethodService;
			elanMethodService.OnUseFiasChanged(ServiceLocator.MethodService, EventArgs.Empty);
		}
	}
}
