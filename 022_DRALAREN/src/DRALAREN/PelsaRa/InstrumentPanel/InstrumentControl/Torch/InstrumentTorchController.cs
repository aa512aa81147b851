namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Torch
{
	/// <summary>
	/// Has no members of its own.
	/// </summary>
	public class InstrumentTorchController : ITorchController
	{
	}
}
