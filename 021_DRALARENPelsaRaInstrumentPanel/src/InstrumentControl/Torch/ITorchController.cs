namespace DRALAREN.PelsaRa.InstrumentPanel.InstrumentControl.Torch
{
    /// <summary>
    /// The torch XYZ stage, positions in mm. Reading an axis gives the live position; setting it
    /// moves the torch.
    /// </summary>
    public interface ITorchController
    {
        double X { get; set; }

        double Y { get; set; }

        double Z { get; set; }

        double XStep { get; set; }

        double YStep { get; set; }

        double ZStep { get; set; }

        /// <summary>
        /// Corrects a requested X position in place to one the torch can take.
        /// </summary>
        void GetValidX(ref double x);

        /// <summary>
        /// Corrects a requested Y position in place to one the torch can take.
        /// </summary>
        void GetValidY(ref double y);
    }
}
