// Stand-in for the native instrument application's torch XYZ globals that 022's InstrumentTorchController
// calls. Plain: the position of each axis is kept here, and a move takes effect at once; the host sets the
// range of each axis.
public static partial class Module1
{
    public const int TorchAxisX = 0;
    public const int TorchAxisY = 1;
    public const int TorchAxisZ = 2;

    /// <summary>
    /// The torch position of each axis, in mm.
    /// </summary>
    private static readonly double[] TorchPosition = new double[3];

    /// <summary>
    /// The lowest and highest position the torch can take on each axis, in mm; the host sets them.
    /// </summary>
    public static readonly double[] TorchMinimum = new double[3];
    public static readonly double[] TorchMaximum = new double[3];

    public static double Torch_GetPosition(int axis)
    {
        return TorchPosition[axis];
    }

    public static void Torch_MoveTo(int axis, double position)
    {
        TorchPosition[axis] = position;
    }

    public static void Torch_GetRange(int axis, out double minimum, out double maximum)
    {
        minimum = TorchMinimum[axis];
        maximum = TorchMaximum[axis];
    }
}
