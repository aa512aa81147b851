/*
 * Notification whose Note is a string view over the base Content, returning null when Content is
 * null, plus an IsCancelled flag.
 */
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;

namespace DRALAREN.PelsaRa.LogBook.Interactivity
{
    public class UpdateNoteNotification : Notification
    {
        public string Note
        {
            get { return (Content != null) ? Content.ToString() : null; }
            set { Content = value; }
        }

        public bool IsCancelled { get; set; }
    }
}
