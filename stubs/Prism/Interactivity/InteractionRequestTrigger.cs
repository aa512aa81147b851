// Stand-in for Prism 4 (Microsoft.Practices.Prism.Interactivity.InteractionRequest.InteractionRequestTrigger,
// assembly Microsoft.Practices.Prism.Interactivity): an event trigger on the Raised event of the interaction
// request bound to SourceObject; its actions get the request's InteractionRequestedEventArgs.
using System.Windows.Interactivity;

namespace Microsoft.Practices.Prism.Interactivity.InteractionRequest
{
    public class InteractionRequestTrigger : EventTrigger
    {
        protected override string GetEventName()
        {
            return "Raised";
        }
    }
}
