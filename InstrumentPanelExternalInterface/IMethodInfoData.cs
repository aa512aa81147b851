namespace InstrumentPanelExternalInterface
{
    /// <summary>
    /// The current method's data, as the instrument application hands it to a plug-in when an
    /// acquisition starts. The application implements it; the panel only passes it on.
    /// </summary>
    public interface IMethodInfoData
    {
    }
}
