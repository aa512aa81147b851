/*
 * Interaction payload for choosing an apply target: the requester fills DefaultTargetFolder,
 * TargetExtension and Title, and the dialog action writes back TargetType and TargetFileName on
 * acceptance.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using DRALAREN.PelsaRa.LogBook.ViewModels;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class ApplyTargetSelectNotification : Notification
    {
        public string DefaultTargetFolder { get; set; }

        public string TargetExtension { get; set; }

        public ApplyTargetType TargetType { get; set; }

        public string TargetFileName { get; set; }
    }
}
