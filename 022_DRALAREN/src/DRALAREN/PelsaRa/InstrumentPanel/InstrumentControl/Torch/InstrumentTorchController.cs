using System;

namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Torch
{
	/// <summary>
	/// The torch XYZ stage of the instrument application: positions are read from and moved on its
	/// native torch axes; the steps are kept here as they are given.
	/// </summary>
	public class InstrumentTorchController : ITorchController
	{
		public double X
		{
			get { return Module1.Torch_GetPosition(Module1.TorchAxisX); }
			set { Module1.Torch_MoveTo(Module1.TorchAxisX, value); }
		}

		public double Y
		{
			get { return Module1.Torch_GetPosition(Module1.TorchAxisY); }
			set { Module1.Torch_MoveTo(Module1.TorchAxisY, value); }
		}

		public double Z
		{
			get { return Module1.Torch_GetPosition(Module1.TorchAxisZ); }
			set { Module1.Torch_MoveTo(Module1.TorchAxisZ, value); }
		}

		public double XStep { get; set; }

		public double YStep { get; set; }

		public double ZStep { get; set; }

		public void GetValidX(ref double x)
		{
			x = GetValid(Module1.TorchAxisX, x);
		}

		public void GetValidY(ref double y)
		{
			y = GetValid(Module1.TorchAxisY, y);
		}

		/// <summary>
		/// Brings a position into the axis's range, e.g. 5 on an axis of -3 to 3 becomes 3.
		/// </summary>
		private static double GetValid(int axis, double position)
		{
			double minimum, maximum;
			Module1.Torch_GetRange(axis, out minimum, out maximum);
			return Math.Max(minimum, Math.Min(maximum, position));
		}
	}
}
