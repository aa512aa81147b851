namespace InstrumentPanelExternalInterface
{
    /// <summary>
    /// What a plug-in is told when the user selects a name it does not claim.
    /// </summary>
    public class ExternalUiDeselectData
    {
        public ExternalUiDeselectData(string selectedExtensionName)
        {
            SelectedExtensionName = selectedExtensionName;
        }

        /// <summary>
        /// The name the user selected instead.
        /// </summary>
        public string SelectedExtensionName { get; private set; }
    }
}
