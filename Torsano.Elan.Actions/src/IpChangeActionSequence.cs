/*
 * Gives an ActionSequence the IP-change texts; the list the caller passes decides which actions
 * run and in what order.
 */
using System.Collections.Generic;

namespace Torsano.Elan.Actions
{
    public class IpChangeActionSequence : ActionSequence
    {
        public IpChangeActionSequence(List<IAction> actions)
            : base(actions)
        {
        }

        protected override string StartingText
        {
            get { return "Changing the IP settings..."; }
        }

        protected override string SuccessText
        {
            get { return "The IP settings were changed successfully."; }
        }
    }
}
