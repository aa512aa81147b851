/*
 * Supplies a window-message hook that handles message 135 with result 128. Every other message
 * returns 0 and is left unhandled for later processing.
 */
using System;
using System.Windows.Interop;

namespace DRALAREN.PelsaRa.ElanServices.RealTime
{
	internal class HwndSourceHelper
	{
		public static IntPtr ChildHwndSourceHook(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
		{
			IntPtr result;
			if (msg == 135)
			{
				handled = true;
				result = new IntPtr(128);
			}
			else
			{
				result = new IntPtr(0);
			}
			return result;
		}
	}
}
