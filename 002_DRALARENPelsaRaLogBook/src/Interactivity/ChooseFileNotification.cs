/*
 * Interaction payload carrying a starting directory for a file choice and the chosen Path.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class ChooseFileNotification : Notification
    {
        public string InitialDiretory { get; set; }

        public string Path { get; set; }
    }
}
